using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.Exceptions;

namespace Fenvato.Smartpoint.Helpers.UI
{
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;
    /// <summary>
    /// <para>
    /// The SmartMenuHelper handles adding, removing, and disabling of specific custom Menu Items from the Smartpoint Menu.  
    /// </para>
    /// </summary>
    public class SmartMenuHelper
    {
        #region singleton

        /// <summary>
        /// Created lazily on first use of Instance and never reset, so every caller shares one
        /// helper.
        /// </summary>
        private static SmartMenuHelper _smartMenuHelper;

        /// <summary>
        /// The null check and assignment are not locked, so two threads hitting this first at once
        /// could each build a helper; callers are expected to stay on the UI thread.
        /// </summary>
        internal static SmartMenuHelper Instance => _smartMenuHelper ?? (_smartMenuHelper = new SmartMenuHelper());


        #endregion

        #region SmartMenu Events


        /// <summary>
        ///  <para>
        ///  Retrieves the current application menu
        ///  </para>
        /// </summary>
        public SmartMenuItem GetApplicationMenu(TEControl teControl)
        {
            var smartpointUserControl = teControl.SmartpointUserControl;
            return smartpointUserControl.SmartTerminalMenu.AppMenu;
        }

        /// <summary>
        ///  <para>        
        ///   Retrieves the current TE Menu
        ///  </para>
        /// </summary>
        public SmartMenuItem GetTerminalMenu(TEControl teControl)
        {
            var smartpointUserControl = teControl.SmartpointUserControl;
            return smartpointUserControl.SmartTerminalMenu.TEMenu;
        }

        /// <summary>
        ///   <para>
        ///   Retrieves the current History Menu
        ///   </para>
        /// </summary>
        public SmartMenuItem GetHistoryMenu(TEControl teControl)
        {
            var smartpointUserControl = teControl.SmartpointUserControl;
            return smartpointUserControl.SmartTerminalMenu.HistoryMenu;
        }

        /// <summary>
        ///   <para>
        ///   Retrieves the current windows menu
        ///   </para>
        /// </summary>
        public SmartMenuItem GetWindowMenu(TEControl teControl)
        {
            var smartpointUserControl = teControl.SmartpointUserControl;
            return smartpointUserControl.SmartTerminalMenu.WindowsMenu;
        }

        public SmartMenuItem GetPNRMenu(TEControl teControl)
        {
            var smartpointUserControl = teControl.SmartpointUserControl;
            return smartpointUserControl.SmartTerminalMenu.PnrMenu;
        }

        public SmartMenuItem GetSearchMenu(TEControl teControl)
        {
            var smartpointUserControl = teControl.SmartpointUserControl;
            return smartpointUserControl.SmartTerminalMenu.SearchMenu;
        }

        public SmartMenuItem GetSellMenu(TEControl teControl)
        {
            var smartpointUserControl = teControl.SmartpointUserControl;
            return smartpointUserControl.SmartTerminalMenu.SellMenu;
        }

        public SmartMenuItem GetToolsMenu(TEControl teControl)
        {
            var smartpointUserControl = teControl.SmartpointUserControl;
            return smartpointUserControl.SmartTerminalMenu.ToolsMenuItem;
        }

        public SmartMenuItem GetHelpMenu(TEControl teControl)
        {
            var smartpointUserControl = teControl.SmartpointUserControl;
            return smartpointUserControl.SmartTerminalMenu.HelpMenuItem;
        }

        #endregion

        #region addMenu methods

        /// <summary>
        /// Add a SmartMenuItem to the Terminal menu with a given name in the terminal control
        /// </summary>
        /// <param name="terminalControl">terminal control in which to add the menu</param>
        /// <param name="menuItem">SmartMenuItem which needs to be added</param>
        /// <returns>True if the menu is added</returns>
        public bool AddMenuInTerminalMenu(TEControl terminalControl, SmartMenuItem menuItem)
        {
            // A missing control, item or name is treated alike, because the duplicate test below
            // matches on Name and an empty name cannot be compared meaningfully.
            if (menuItem == null || terminalControl == null || string.IsNullOrEmpty(menuItem.Name))
            {
                throw new ArgumentNullException(Strings.EXCEP_DOM_SMARTHELP_NOT_FOUND);
            }
            var terminalMenu = terminalControl.SmartpointUserControl.SmartTerminalMenu;
            // Only the top level of the terminal menu is checked for a clash, so an item whose
            // name matches a nested submenu entry is still added; duplicates are refused with
            // false rather than an exception.
            if (!(terminalMenu.Items.OfType<SmartMenuItem>().Any(menu => menu.Name.Equals(menuItem.Name))))
            {
                terminalMenu.Items.Add(menuItem);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Insert a SmartMenuItem at a specific index in the Terminal menu with a given name in the terminal control
        /// </summary>
        /// <param name="terminalControl">terminal control in which to insert the menu</param>
        /// <param name="menuItem">SmartMenuItem which needs to be inserted</param>
        /// <param name="insertIndex">Index of the menu at which to insert</param>
        /// <returns>True if the menu is added</returns>
        public bool InsertMenuInTerminalMenu(TEControl terminalControl, SmartMenuItem menuItem, int insertIndex)
        {
            // Same preconditions as adding, since insertion also relies on Name for the duplicate
            // test.
            if (menuItem == null || terminalControl == null || string.IsNullOrEmpty(menuItem.Name))
            {
                throw new ArgumentNullException(Strings.EXCEP_DOM_SMARTHELP_NOT_FOUND);
            }
            var terminalMenu = terminalControl.SmartpointUserControl.SmartTerminalMenu;
            // Duplicate names at the top level return false; an insertIndex outside 0..Count is
            // passed straight to Items.Insert, which throws instead of returning false.
            if (!(terminalMenu.Items.OfType<SmartMenuItem>().Any(menu => menu.Name.Equals(menuItem.Name))))
            {
                terminalMenu.Items.Insert(insertIndex, menuItem);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces existing menu with the given menu item in the Terminal menu
        /// </summary>
        /// <param name="terminalControl">terminal control in which to replace the menu</param>
        /// <param name="replaceMenuItem">Menu item which needs to be replaced</param>
        /// <param name="withMenuItem">Menu item which needs to be added</param>
        /// <returns>True if the menu is replaced</returns>
        public bool ReplaceMenuInTerminalMenu(TEControl terminalControl, SmartMenuItem replaceMenuItem, SmartMenuItem withMenuItem)
        {
            // Both items need a name because the existence test below compares names, not
            // references.
            if (replaceMenuItem == null || withMenuItem == null || terminalControl == null || string.IsNullOrEmpty(replaceMenuItem.Name) || string.IsNullOrEmpty(withMenuItem.Name))
            {
                throw new ArgumentNullException(Strings.EXCEP_APP_MENU_ITEM_NOT_FOUND);
            }
            var terminalMenu = terminalControl.SmartpointUserControl.SmartTerminalMenu;
            // The test matches by name, and the lookup below also finds the existing entry by
            // name, so a different object with the same name still replaces that entry.
            if (terminalMenu.Items.OfType<SmartMenuItem>().Any(menu => menu.Name.Equals(replaceMenuItem.Name)))
            {
                // Setting the slot in place keeps the new item at the old one's position instead
                // of appending it.
                var index = terminalMenu.Items.IndexOf(terminalMenu.Items.OfType<SmartMenuItem>().First(menu => menu.Name.Equals(replaceMenuItem.Name)));
                terminalMenu.Items[index] = withMenuItem;
                return true;
            }
            return false;
        }

        #endregion

        #region find and disable menu

        /// <summary>
        /// Get the specific menu from the terminal of given name
        /// </summary>
        /// <param name="terminalControl">terminal control in which to get the menu</param>
        /// <param name="menuName">Name of the menu to get</param>
        /// <returns>The menu with the given name</returns>
        /// <exception cref="ArgumentNullException"/>
        /// <exception cref="MenuItemNotFoundException"/>
        public MenuItem GetMenu(TEControl terminalControl, string menuName)
        {
            // An empty name is refused here so that no unnamed item can be matched by the search
            // below.
            if (terminalControl == null || string.IsNullOrEmpty(menuName))
            {
                throw new ArgumentNullException(Strings.EXCEP_SMARTMENU_UI_CONFIG_TE);
            }
            SmartMenuItem toReturn = null;
            // The search walks the whole tree, including submenus, unlike the add and insert
            // checks, which look at the top level only.
            FindMenu(menuName, terminalControl.SmartpointUserControl.SmartTerminalMenu.Items, ref toReturn);
            // Not finding the name is an error rather than a null return, so DisableMenu,
            // RemoveMenu and HideMenu all throw MenuItemNotFoundException for unknown names.
            if (toReturn == null)
            {
                throw new MenuItemNotFoundException(String.Format(Strings.EXCEP_MENU_WITH_NAME_DOES_NOT_EXIST, menuName));
            }
            return toReturn;
        }

        /// <summary>
        /// Recursive method to find a menu of the given name in specific menu item collection
        /// </summary>
        /// <param name="menuName">The name of menu to find</param>
        /// <param name="itemCollection">Menu collection in which to find the given menu</param>
        /// <param name="toReturn">Output menu</param>
        private void FindMenu(string menuName, ItemCollection itemCollection, ref SmartMenuItem toReturn)
        {
            // Entries that are not SmartMenuItem, such as separators or plain MenuItems, are
            // skipped along with everything beneath them.
            foreach (var item in itemCollection.OfType<SmartMenuItem>())
            {
                // The comparison is ordinal and case-sensitive.
                if (string.Equals(item.Name,menuName))
                {
                    // The loop does not stop on a match and keeps descending, so with duplicate
                    // names the last match in depth-first order wins.
                    toReturn = item;
                }
                // Recursion depth equals the menu nesting depth, which in practice is a few
                // levels.
                if (item.HasItems)
                    FindMenu(menuName, item.Items, ref toReturn);
            }
        }

        /// <summary>
        /// Disable a specific menu given name
        /// </summary>
        /// <param name="terminalControl">terminal control in which to disable the menu</param>
        /// <param name="menuName">The menu to disable</param>
        public void DisableMenu(TEControl terminalControl, string menuName)
        {
            // Checked here as well as in GetMenu so that this method's own message is used for bad
            // arguments.
            if (terminalControl == null || string.IsNullOrEmpty(menuName))
            {
                throw new ArgumentNullException(Strings.EXCEP_INVALID_ARGUMENT_GET_MENU);
            }
            // Throws MenuItemNotFoundException when no item has the name; nothing is changed in
            // that case.
            var toEdit = GetMenu(terminalControl, menuName);
            toEdit.IsEnabled = false;
        }

        /// <summary>
        /// Remove an existing menu from the terminal given name
        /// </summary>
        /// <param name="terminalControl">terminal control from which to remove the menu</param>
        /// <param name="menuName">The name of menu to remove</param>
        public bool RemoveMenu(TEControl terminalControl, string menuName)
        {
            // Checked here as well as in GetMenu so that this method's own message is used for bad
            // arguments.
            if (terminalControl == null || string.IsNullOrEmpty(menuName))
            {
                throw new ArgumentNullException(Strings.EXCEP_INVALID_ARGUMENT_GET_MENU);
            }
            // Whenever this returns, the result is true; a missing name throws instead of
            // returning false.
            var toEdit = GetMenu(terminalControl, menuName);
            (toEdit.Parent as ItemsControl)?.Items.Remove(toEdit);
            return true;
        }

        /// <summary>
        /// hide a specific specific menu given a name
        /// </summary>
        /// <param name="terminalControl">terminal control in which to hide the menu</param>
        /// <param name="menuName">name of the menu to hide</param>
        public void HideMenu(TEControl terminalControl, string menuName)
        {
            // Checked here as well as in GetMenu so that this method's own message is used for bad
            // arguments.
            if (terminalControl == null || string.IsNullOrEmpty(menuName))
            {
                throw new ArgumentNullException(Strings.EXCEP_INVALID_ARGUMENT_GET_MENU);
            }
            var toEdit = GetMenu(terminalControl, menuName);
            // Collapsed rather than Hidden, so the entry takes no space and the items around it
            // close up.
            toEdit.Visibility = System.Windows.Visibility.Collapsed;
        }

        #endregion

        #region helper functions


        /// <summary>
        /// Gets the menu items from the breadth first traversal of 
        /// Terminal Menu
        /// </summary>
        private IEnumerable<SmartMenuItem> GetAllMenuItems(TEControl terminalControl)
        {
            // Because this is an iterator, the null check runs only when enumeration starts, not
            // at the call.
            if (terminalControl == null)
            {
                throw new ArgumentNullException(Strings.EXCEP_CONFIG_TE_CONTROL);
            }
            var menu = terminalControl.SmartpointUserControl.SmartTerminalMenu;
            var itemCollection = (menu.Items.OfType<SmartMenuItem>());
            // The queue is seeded with the top-level items so that each level is yielded before
            // the one below it; for top items A, B with A holding A1, the order is A, B, A1.
            var queue = new Queue<SmartMenuItem>(itemCollection);
            while (queue.Any())
            {
                var current = queue.Dequeue();
                // Children are queued before the parent is yielded, so a caller changing the menu
                // during enumeration sees the children as they were before the yield.
                if (current.HasItems)
                {
                    foreach (var item in current.Items.OfType<SmartMenuItem>())
                    {
                        queue.Enqueue(item);
                    }
                }
                yield return current;
            }
        }
        #endregion
    }
}
