using System.Collections.Generic;
using System.Configuration.Install;
using System.ComponentModel;
using System.Windows.Forms;
using Fenvato.LimoBooking.Installer;


namespace Fenvato.LimoBooking
{
    /// <summary>
    /// Runs as a custom action of the setup project; the work happens in Commit, after the base
    /// installer has laid the files down.
    /// </summary>
    [RunInstaller(true)]
    public class InstallerClass : System.Configuration.Install.Installer
    {
        private IContainer components;

        private string _assemblyPath;
        private string _applicationPathname;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
       
        public InstallerClass()
            : base()
        {
            InitializeComponent();
            // Fixed install folder; Commit expects the setup project to have unpacked the support
            // files under TemporaryInstallFiles here.
            _assemblyPath = @"C:\fp\swdir\CustomViewpoint\LocalScripts\LimoBooking\";
            _applicationPathname = _assemblyPath + "Fenvato.LimoBooking.exe";
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand)]
        public override void Install(System.Collections.IDictionary stateSaver)
        {
            base.Install(stateSaver);
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand)]
        public override void Commit(System.Collections.IDictionary savedState)
        {
            base.Commit(savedState);

            // Checked before any file is touched, so a machine without Elsavan Desktop fails the
            // setup with a readable message instead of a COM error.
            bool elsavanDesktopIsInstalled = MiscInstaller.IsElsavanDesktopInstalled();
            if (!elsavanDesktopIsInstalled)
            {
                throw new InstallException("In order to install Ticket Report for Elsavan Desktop you need to install Elsavan Desktop first.");
            }
            try
            {
                // The two-argument constructor sets the shared source folder that the nested
                // installers read; the parameterless one takes the same folder beside the assembly.
                MiscInstaller installer = new MiscInstaller(_assemblyPath, @"TemporaryInstallFiles\");
                installer.Install(_applicationPathname);
            }
            catch (FocalpointPathnames.ElsavanDesktopNotInstalledException exception)
            {
                // Rethrown as InstallException so the setup reports the failure and runs Rollback.
                throw new InstallException("Error while gathering information about Elsavan Desktop installation. Elsavan Desktop is not installed or the installation is corrupted. It's not possible to continue with the installation of Smartpoint for Elsavan Desktop.", exception);
            }
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand)]
        public override void Rollback(System.Collections.IDictionary savedState)
        {
            base.Rollback(savedState);

            try
            {
                MiscInstaller miscInstaller = new MiscInstaller();
                // Removes the toolbar button only; copied DFL files stay in place.
                miscInstaller.Uninstall(_applicationPathname);
            }
            catch (FocalpointPathnames.ElsavanDesktopNotInstalledException)
            {
                // This could happen in the following situation:
                // the application cannot install itsef because Elsavan Desktop is not installed. 
                // After installation failed, Rollback is called and this class tries to create an instance 
                // of MiscInstaller, which throws an exception signalling that Elsavan Desktop is not installed.
                // We just catch the exception and proceed with the normal setup Rollback.
            }

        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand)]
        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            base.Uninstall(savedState);

            try
            {
                // Same removal as Rollback, so Uninstall after a partly failed install still
                // reaches the base cleanup.
                MiscInstaller miscInstaller = new MiscInstaller();
                miscInstaller.Uninstall(_applicationPathname);
            }
            catch (FocalpointPathnames.ElsavanDesktopNotInstalledException)
            {
                // This could happen in the following situation:
                // the application cannot install itsef because Elsavan Desktop is not installed. 
                // After installation failed, Uninstall is called and this class tries to create an instance 
                // of MiscInstaller, which throws an exception signalling that Elsavan Desktop is not installed.
                // We just catch the exception and proceed with the normal setup Uninstall.
            }
        }


    }
}
