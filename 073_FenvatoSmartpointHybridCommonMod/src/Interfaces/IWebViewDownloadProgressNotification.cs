/*
 * Declares callbacks for when a download starts and when it completes, with a success flag.
 */
namespace Fenvato.Smartpoint.HybridCommonModule.Interfaces
{
    internal interface IWebViewDownloadProgressNotification
    {
        void DownloadStarted();

        void DownloadCompleted(bool success);
    }
}
