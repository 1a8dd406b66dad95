namespace Fenvato.Marketplace.Updater.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Message box user control
    /// </summary>
    public partial class MessageBoxControl : UserControl
    {
        public MessageBoxControl()
        {
            // InitializeComponent loads the XAML and creates the three named buttons, so they are
            // null until this call returns.
            InitializeComponent();
        }
    }
}
