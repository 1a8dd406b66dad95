/*
 * Declares reads of the desktop version and theme, and get and set of the browser title.
 */
namespace Fenvato.Smartpoint.HybridCommonModule.Interfaces
{
    public interface IInfoHelperWrapper
    {
        string GetSmartpointDesktopVersion();

        string GetSmartpointTheme();

        void SetBrowserTitle(string title);

        string GetBrowserTitle();
    }
}
