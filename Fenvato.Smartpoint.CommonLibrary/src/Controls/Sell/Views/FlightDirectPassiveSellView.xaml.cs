using System.Windows.Controls;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.Sell.Views
{
    /// <summary>The flight direct and passive sell form (its DataContext is the view model; the window closes when the view model asks).</summary>
    public partial class FlightDirectPassiveSellView : UserControl
    {
        public FlightDirectPassiveSellView()
        {
            this.InitializeComponent();
            DialogCloser.Attach(this);
        }
    }
}
