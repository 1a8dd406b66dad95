using System.Windows;

namespace Fenvato.Marketplace.Client.App
{
    /// <summary>
    /// Installs a downloaded package through the marketplace updater (InstallWindowViewModel).
    /// </summary>
    public partial class InstallWindow : Window
    {
        public InstallWindow()
        {
            InitializeComponent();
        }
    }
}
