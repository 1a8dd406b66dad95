using System.Windows.Controls;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.Sell.Views
{
    /// <summary>The hotel direct sell and modify form (its DataContext is the view model; the window closes when the view model asks).</summary>
    public partial class HotelDirectSellModifyView : UserControl
    {
        public HotelDirectSellModifyView()
        {
            this.InitializeComponent();
            DialogCloser.Attach(this);
        }
    }
}
