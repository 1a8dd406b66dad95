/*
 * Adds, removes and detects a reference data update item in a terminal window's Tools menu; the
 * item is identified by the fixed name RefDataMenuItem. Clicking the item runs
 * UpdaterHelper.UpdateReferenceData. Adding does not check for an existing item, so callers that
 * may repeat the add check MenuItemExists first to avoid duplicates.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.Helpers;
using Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.Properties;


namespace Fenvato.Smartpoint.Plugins.ReferenceDataUpdater
{
    class MenuItemCreator
    {
        private const string MenuItemName = "RefDataMenuItem";

        internal void AddReferenceDataUpdateMenuToToolsMenu(ISmartTerminalWindow window)
        {
            SmartMenuItem referenceDataMenuItem = new SmartMenuItem
                                                  {
                                                      Header = Resources.REFERENCE_DATA_UPDATE_MENU_ITEM,
                                                      Name = MenuItemName
                                                  };


            referenceDataMenuItem.Click += delegate
                                                     {
                                                         UpdaterHelper.UpdateReferenceData();
                                                     };

            UIHelper.Instance.SetMenuItemInToolsMenu(referenceDataMenuItem, window.SmartpointUserControl, 4);
        }

        internal void RemoveReferenceDataUpdateMenuFromToolsMenu(ISmartTerminalWindow window)
        {
            // Removes only the first matching item, so duplicates added earlier would remain.
            if (UIHelper.Instance.MenuExistsInToolsMenu(window.SmartpointUserControl, MenuItemName))
            {
                SmartMenuItem toolsMenu = UIHelper.Instance.GetToolsMenu(window.SmartpointUserControl);

                // A missing or empty Tools menu leaves nothing to remove.
                if (toolsMenu != null && !toolsMenu.Items.IsEmpty)
                {
                    SmartMenuItem refDataMenuItem = toolsMenu.Items.OfType<SmartMenuItem>().FirstOrDefault(m => m.Name.Equals(MenuItemName));

                    if (refDataMenuItem != null)
                    {
                        toolsMenu.Items.Remove(refDataMenuItem);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when the window has no Tools menu. The name comparison is exact and
        /// case-sensitive.
        /// </summary>
        internal bool MenuItemExists(ISmartTerminalWindow window)
        {
            bool result = false;
            SmartMenuItem toolsMenu = UIHelper.Instance.GetToolsMenu(window.SmartpointUserControl);

            if (toolsMenu != null)
            {
                result = toolsMenu.Items.OfType<SmartMenuItem>().Any(m => m.Name.Equals(MenuItemName));
            }

            return result;
        }
    }
}
