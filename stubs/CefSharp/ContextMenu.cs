// Stand-in for the context menu handler interfaces of CefSharp, which no registry here serves.
// Only the members the product implements or calls.
namespace CefSharp
{
    /// <summary>Lets the host change or suppress the page's right-click menu.</summary>
    public interface IContextMenuHandler
    {
        void OnBeforeContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model);

        bool OnContextMenuCommand(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags);

        void OnContextMenuDismissed(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame);

        bool RunContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback);
    }

    public interface IContextMenuParams
    {
    }

    /// <summary>The items of a context menu.</summary>
    public interface IMenuModel
    {
        /// <summary>Removes every item; true if that worked.</summary>
        bool Clear();
    }

    public interface IRunContextMenuCallback
    {
    }

    /// <summary>The id of a context menu command.</summary>
    public enum CefMenuCommand
    {
    }

    /// <summary>The keyboard and mouse modifiers of an event.</summary>
    [System.Flags]
    public enum CefEventFlags
    {
    }
}
