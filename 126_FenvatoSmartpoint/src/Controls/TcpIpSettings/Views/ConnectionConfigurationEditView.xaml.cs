using System.Windows.Controls;

namespace Fenvato.Smartpoint.Controls.TcpIpSettings.Views
{
    /// <summary>
    /// The editor of one host connection (its view model is a
    /// <see cref="ViewModels.ConnectionConfigurationEditViewModel"/>).
    /// </summary>
    public partial class ConnectionConfigurationEditView : UserControl
    {
        public ConnectionConfigurationEditView()
        {
            this.InitializeComponent();
        }
    }
}
