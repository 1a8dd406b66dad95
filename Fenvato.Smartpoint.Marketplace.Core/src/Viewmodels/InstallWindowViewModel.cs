using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Input;
using Fenvato.Smartpoint.InstallationData;
using Fenvato.Smartpoint.Marketplace.Core.InstallationCatalogue;
using Fenvato.Smartpoint.Marketplace.Core.PackageCache;

namespace Fenvato.Smartpoint.Marketplace.Core.Viewmodels
{
    /// <summary>
    /// Installs a downloaded package: InstallCommand runs the marketplace updater
    /// (Fenvato.Marketplace.Updater.exe beside the program), which installs the pending packages
    /// of the plugins cache; Installed then tells whether the installation catalogue lists the
    /// package's version as installed.
    /// </summary>
    public class InstallWindowViewModel : ViewModelBase
    {
        public const string UpdaterFileName = "Fenvato.Marketplace.Updater.exe";

        private bool installed;

        public InstallWindowViewModel(PluginsPackageModel package)
        {
            Package = package;
            InstallCommand = new DelegateCommand(_ => Install());
        }

        public PluginsPackageModel Package { get; private set; }

        public ICommand InstallCommand { get; private set; }

        public bool Installed
        {
            get { return installed; }
            private set { installed = value; OnPropertyChanged("Installed"); }
        }

        private void Install()
        {
            string updater = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, UpdaterFileName);
            using (Process process = Process.Start(updater))
            {
                process.WaitForExit();
            }

            var catalogue = new PluginsPackageCache(InstalledData.Instance.PluginsCacheDir).InstallationCatalogue;
            Installed = catalogue.GetInstallationState(Environment.UserName, Package.Guid, Package.Version.ToString(), Package.Scope) == InstallationState.Installed;
        }
    }
}
