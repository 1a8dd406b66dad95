using System.Windows.Controls;

namespace Fenvato.Smartpoint.Controls.TcpIpSettings.Views
{
    /// <summary>
    /// The list of the host connections (its view model is a
    /// <see cref="ViewModels.ConnectionConfigurationViewModel"/>).
    /// </summary>
    public partial class ConnectionConfigurationView : UserControl
    {
        public ConnectionConfigurationView()
        {
            this.InitializeComponent();
        }
    }
}
