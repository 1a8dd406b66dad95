/*
 * Adds a Search panel entry to a terminal window's menu. AddMenuItem takes the window's first
 * terminal control and the Search menu from the current user control's menu. The entry and a
 * window command binding to the panel's search handler are added only when no entry with that
 * header text exists yet.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.CommonLibrary;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.Smartpanel.Properties;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Helpers
{
    class MenuHelper
    {
        // The command of the Search menu entry: its text is the entry's header (the duplicate check
        // below reads it), and the window binds it to the search panel.
        private static readonly RoutedUICommand SmartPanelShow = new RoutedUICommand(Resources.SMARTPANEL_HEADER_ITEM, "SmartPanelShow", typeof(MenuHelper));
        /// <summary>
        /// Menu items and bindings made here all share this one static command.
        /// </summary>
        public static RoutedUICommand AddSmartPanel
        {
            get { return SmartPanelShow; }
        }

        internal static void AddMenuItem(ISmartTerminalWindow window)
        {
            var teControl = GetTerminalControlFromWindow(window);

            // Proceeds only for a TEControl; a null result also fails this test.
            if (teControl is TEControl)
            {
                var uiHelper = UIHelper.Instance;
                var smartpointUserControl = uiHelper.CurrentSmartpointUserControl;

                var menu = smartpointUserControl.SmartTerminalMenu;
                if (menu != null)
                {
                    // Only the sixth top-level entry of the terminal menu, its Search menu, is
                    // used; if it is missing or is not a MenuItem, nothing is added.
                    var exeControl = menu.Items[5] as MenuItem;
                    if (exeControl != null)
                    {
                        AddSmartpanelSearchItem(exeControl, window);
                    }

                }

            }
        }

        private static DependencyObject GetTerminalControlFromWindow(ISmartTerminalWindow window)
        {
            // Single throws unless the window is registered exactly once, and First throws when
            // the window has no terminal controls.
            var wnd = UIHelper.Instance.SmartTerminalWindows.Single(s => s == window);
            var smartTerminalControl = wnd.GetTEControls().First();
            return smartTerminalControl;
        }

        private static void AddSmartpanelSearchItem(MenuItem toolsMenuItem, ISmartTerminalWindow window)
        {
            // A header matching the command text, ignoring case, marks the entry as present, so
            // repeated calls add neither a second item nor a second binding.
            if (!toolsMenuItem.Items.OfType<MenuItem>()
                .Any(x => x.Header.ToString().Equals(Resources.SMARTPANEL_HEADER_ITEM,
                    System.StringComparison.InvariantCultureIgnoreCase)))
            {
                CreateBindingForCommand(AddSmartPanel, window);
                // No Header is set; WPF fills it from the command's text, which the check above
                // compares.
                MenuItem searchItem = new MenuItem
                {
                    Command = AddSmartPanel,
                };
                toolsMenuItem.Items.Add(searchItem);
            }
        }

        private static void CreateBindingForCommand(RoutedUICommand addSmartPanel, ISmartTerminalWindow window)
        {
            if (addSmartPanel != null && window != null)
            {
                CommandBinding searchPaneCommandBinding = new CommandBinding(addSmartPanel,
                    PanelUiHelper.Instance.SearchMenuCommand);
                // Without a binding on the window or an ancestor, the routed command finds no
                // handler and the menu item stays disabled.
                window.CommandBindings.Add(searchPaneCommandBinding);
            }
        }
    }
}
