using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Controls.MultiWindow;

namespace Fenvato.Smartpoint.Helpers.UI
{
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;

    /// <summary>
    /// The Search menu and the menus of the left toolbar, as the plug-ins reach them. This program
    /// has the classic layout only, whose Search menu is the one of the terminal window's menu bar.
    /// </summary>
    public partial class UIHelper
    {
        /// <summary>
        /// The current window of the multi-window layout: its first window; null in the classic
        /// layout, which has no multi-window control.
        /// </summary>
        public SmartTileViewItem GetCurrentWindowFromMultiWindowControl()
        {
            return this.GetWindowFromMultiWindowControl(1);
        }

        /// <summary>
        /// The Search menu the search grid view offers; the classic layout has no grid view, so it
        /// is the Search menu of the menu bar of <paramref name="userControl"/>.
        /// </summary>
        public MenuItem GetSearchGridViewMenu(SmartpointUserControl userControl)
        {
            return userControl?.SmartTerminalMenu?.SearchMenu;
        }

        /// <summary>
        /// The menu items of the buttons (their context menus) of the left toolbar of the window of
        /// <paramref name="userControl"/>.
        /// </summary>
        public IEnumerable<MenuItem> GetAllMenuItemsFromLeftToolbar(SmartpointUserControl userControl)
        {
            var buttons = userControl?.SmartTerminalWindow?.LeftToolbar ?? Enumerable.Empty<SmartToolbarButtonBase>();
            return buttons.Where(button => button.ContextMenu != null).SelectMany(button => button.ContextMenu.Items.OfType<MenuItem>()).ToList();
        }

        /// <summary>
        /// Puts <paramref name="menuItem"/> in the Search menu of <paramref name="userControl"/>, at
        /// <paramref name="index"/>, or last when it is -1 (or past the end).
        /// </summary>
        public void SetMenuItemInSearchMenu(MenuItem menuItem, SmartpointUserControl userControl, int index = -1)
        {
            var searchMenu = userControl?.SmartTerminalMenu?.SearchMenu;
            if (searchMenu == null)
            {
                return;
            }

            if (index < 0 || index > searchMenu.Items.Count)
            {
                searchMenu.Items.Add(menuItem);
            }
            else
            {
                searchMenu.Items.Insert(index, menuItem);
            }
        }
    }
}
