namespace Fenvato.Marketplace.Manifest.Actions
{
    /// <summary>
    /// Runs the installer a manifest names (PackageManifest(msiName)) the way SmartpointMsiExecute
    /// does, for a package that is not a full Smartpoint update.
    /// </summary>
    public class InstallMsi : SmartpointMsiExecute
    {
        public InstallMsi(string msiName)
            : base(msiName)
        {
        }
    }

    /// <summary>
    /// Exit code of an installer process (Windows Installer codes); 0 is success.
    /// </summary>
    public enum MsiExitCodes
    {
        Success = 0
    }
}
