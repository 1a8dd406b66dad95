using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Fenvato.Marketplace.Client.App.ViewModels;
using Fenvato.Smartpoint.Marketplace.Core.Licensing;

namespace Fenvato.Marketplace.Client.App
{
    /// <summary>
    /// The marketplace client: signs the user in (the remembered user goes straight on), then
    /// shows the installed products and the available updates and calls the marketplace home.
    /// UIContext is where downloads and callbacks report back to the windows.
    /// </summary>
    public partial class App : Application
    {
        private ClientViewModel clientViewModel;

        public static SynchronizationContext UIContext { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            UIContext = new DispatcherSynchronizationContext(Dispatcher);
            clientViewModel = new ClientViewModel(new ClientLicenseManager(new ClientLicenseManagerRegPaths
            {
                AppLicensesRegKeyPath = Client.App.Properties.Settings.Default.AppLicensesRegKeyPath,
                PluginLicensesRegKeyPath = Client.App.Properties.Settings.Default.PluginLicensesRegKeyPath,
                UniversalDesktopLicensesRegKeyPath = Client.App.Properties.Settings.Default.UniversalDesktopLicensesRegKeyPath
            }));

            if (clientViewModel.LoginViewModel.HasUserRemembered)
            {
                ShowMainWindow();
            }
            else
            {
                MainWindow = new LoginWindow { DataContext = clientViewModel.LoginViewModel };
                MainWindow.Show();
            }
        }

        public void ShowMainWindow()
        {
            Window login = MainWindow;
            clientViewModel.Initialize();
            clientViewModel.StartCallbackCycle();
            MainWindow = new MainWindow { DataContext = clientViewModel };
            MainWindow.Show();
            login?.Close();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            clientViewModel?.CancelAllPendingTasks();
            base.OnExit(e);
        }
    }
}
