namespace Fenvato.Smartpoint.Marketplace.Core.Viewmodels
{
    /// <summary>
    /// Where a package stands: idle (not downloaded, up to date, update available, error),
    /// downloading, downloaded or failed, or already installed.
    /// </summary>
    public enum DownloadStates
    {
        IdleNotDownloaded,
        IdleUpToDate,
        IdleUpdateAvailable,
        IdleError,
        DownloadInProgress,
        DownloadSuccess,
        DownloadCancelled,
        DownloadErrorConnection,
        DownloadErrorGeneric,
        Installed
    }

    /// <summary>
    /// The kind of a marketplace package.
    /// </summary>
    public enum PackageTypeEnum
    {
        Plugin,
        Application
    }
}
