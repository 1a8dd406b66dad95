namespace Fenvato.Marketplace.Updater.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Smartpoint update user control
    /// </summary>
    public partial class UpdateSmartpointControl : UserControl
    {
        public UpdateSmartpointControl()
        {
            // Loads the XAML layout. Named elements exist only after this call returns.
            InitializeComponent();
        }
    }
}
