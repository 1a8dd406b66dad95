/*
 * Suppresses the browser's right-click menu. Before it opens, every item is removed from the menu.
 * The other callbacks keep default behaviour.
 */
using CefSharp;
using System.Windows;

namespace Fenvato.Smartpoint.Enterprise.Helpers
{
    internal class MenuHandler : IContextMenuHandler
    {
        public bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame,
            IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback)
        {
            // Returning false lets CEF show its default menu, which is empty after
            // OnBeforeContextMenu.
            return false;
        }

        public void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame,
            IContextMenuParams parameters, IMenuModel model)
        {
            // Clearing the model removes every item, so nothing is shown.
            model.Clear();
        }

        public bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame,
            IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags)
        {
            // False marks the command as not handled.
            return false;
        }

        public void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame)
        {
        }        
    }
}
