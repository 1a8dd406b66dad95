using System.Windows.Controls;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.Sell.Views
{
    /// <summary>The car passive sell form (its DataContext is the view model; the window closes when the view model asks).</summary>
    public partial class CarPassiveSellView : UserControl
    {
        public CarPassiveSellView()
        {
            this.InitializeComponent();
            DialogCloser.Attach(this);
        }
    }
}
