namespace Fenvato.UnusedTicketGateway.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// The tabs of unused tickets shown by <see cref="UnusedTicketGateway.ShowUtt"/>; its data
    /// context is a <see cref="ViewModels.UttTabsViewModel"/>.
    /// </summary>
    public partial class UttTabsView : UserControl
    {
        public UttTabsView()
        {
            this.InitializeComponent();
        }
    }
}
