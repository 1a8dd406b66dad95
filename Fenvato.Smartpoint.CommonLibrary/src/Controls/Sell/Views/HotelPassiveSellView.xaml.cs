using System.Windows.Controls;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.Sell.Views
{
    /// <summary>The hotel passive sell form (its DataContext is the view model; the window closes when the view model asks).</summary>
    public partial class HotelPassiveSellView : UserControl
    {
        public HotelPassiveSellView()
        {
            this.InitializeComponent();
            DialogCloser.Attach(this);
        }
    }
}
