/*
 * Hooks the plugin into the host. When the host is ready and the UpdateRefData setting is on, it
 * adds the update menu item to every terminal window, including windows created later, and starts
 * the incremental update cycle. Two terminal commands toggle the feature at run time: they add or
 * remove the menu items, save the setting, and start or pause the dispatcher. The command entry is
 * then marked handled and cleared. A factory reset only sets the saved setting back to on.
 */
using System;
using System.Windows;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.AgentAlerts;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.Dispatchers;
using Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.Properties;

namespace Fenvato.Smartpoint.Plugins.ReferenceDataUpdater
{
    [SmartPointPlugin(Id = "{2C9593B3-7920-4D84-8166-E5D949394764}", Organisation = "{0613EB37-52BB-4B9E-9F8A-1447CA70634D}")]
    public class Plugin : HostPlugin
    {
        private const string EnableUpdates = "#UPDATEREFDATAON";
        private const string DisableUpdatesCommand = "#UPDATEREFDATAOFF";
        private GetRefDataUpdatesDispatcher updatesDispatcher;

        /// <summary>
        /// Only subscribes to host events; all work waits for the ready event, terminal entries and
        /// factory resets.
        /// </summary>
        public override void Execute()
        {
            CoreHelper.Instance.OnSmartpointReady += OnSmartpointReady;
            CoreHelper.Instance.TerminalCommunication.OnTerminalPreSend += this.TerminalPreSend;
            CoreHelper.Instance.OnResetToFactoryDefaults += ResetTofactoryDefaults;
        }

        private void OnSmartpointReady(object sender, CoreHelperEventArgs e)
        {
            if (Settings.Default.UpdateRefData)
            {
                // Subscribed only here, so windows opened later get the menu item only when
                // updates were on at ready time.
                UIHelper.Instance.OnCreateSmartpointWindow += this.OnCreateSmartpointWindowHandler;
                MenuItemCreator menuItemCreator = new MenuItemCreator();

                foreach (ISmartTerminalWindow window in UIHelper.Instance.SmartTerminalWindows)
                {
                    menuItemCreator.AddReferenceDataUpdateMenuToToolsMenu(window);
                }

                // Kept in a field so the terminal commands can pause or restart this same
                // instance.
                updatesDispatcher = new GetRefDataUpdatesDispatcher();
                updatesDispatcher.StartGetIncrementalUpdatesCycle();
            }
        }

        private void OnCreateSmartpointWindowHandler(object sender, EventArgs eventArgs)
        {
            ISmartTerminalWindow window = sender as ISmartTerminalWindow;

            if (window != null)
            {
                MenuItemCreator menuItemCreator = new MenuItemCreator();
                menuItemCreator.AddReferenceDataUpdateMenuToToolsMenu(window);
            }
        }

        private void TerminalPreSend(object sender, TerminalEventArgs e)
        {
            // Matching is exact and culture-invariant, so lower case or extra spaces do not match
            // and the entry passes through untouched.
            if (e.TerminalEntry.Equals(EnableUpdates, StringComparison.InvariantCulture) ||
                e.TerminalEntry.Equals(DisableUpdatesCommand, StringComparison.InvariantCulture))
            {
                MenuItemCreator menuItemCreator = new MenuItemCreator();
                
                if (e.TerminalEntry.Equals(DisableUpdatesCommand, StringComparison.InvariantCulture))
                {
                    foreach (ISmartTerminalWindow window in UIHelper.Instance.SmartTerminalWindows)
                    {
                        menuItemCreator.RemoveReferenceDataUpdateMenuFromToolsMenu(window);
                    }

                    UpdateRefDataSetting(false);
                    // Null when updates were off at ready time and have not been enabled since.
                    if (updatesDispatcher != null)
                    {
                        updatesDispatcher.Pause();
                    }
                }
                else if (e.TerminalEntry.Equals(EnableUpdates, StringComparison.InvariantCulture))
                {
                    foreach (ISmartTerminalWindow window in UIHelper.Instance.SmartTerminalWindows)
                    {
                        // Checked first because AddReferenceDataUpdateMenuToToolsMenu does not
                        // test for an existing item.
                        if (!menuItemCreator.MenuItemExists(window))
                        {
                            menuItemCreator.AddReferenceDataUpdateMenuToToolsMenu(window);
                        }
                    }

                    UpdateRefDataSetting(true);

                    // Created lazily when updates were off at ready time; otherwise the existing
                    // dispatcher is restarted.
                    if (updatesDispatcher == null)
                    {
                        updatesDispatcher = new GetRefDataUpdatesDispatcher();
                    }

                    updatesDispatcher.StartGetIncrementalUpdatesCycle();
                }

                // Runs for both commands: the entry is marked handled and emptied, and
                // confirmation text is shown in the terminal.
                e.Handled = true;
                e.TerminalEntry = string.Empty;
                UIHelper.Instance.ShowMessageInTerminal("SETTINGS UPDATED", e.TEControl);
                e.TEControl.SmartTerminalWindow.HideSpinner();
            }
        }

        /// <summary>
        /// Only restores the saved setting to on; the menus and the dispatcher are left as they
        /// are.
        /// </summary>
        private void ResetTofactoryDefaults(object sender, CoreHelperEventArgs e)
        {
            UpdateRefDataSetting(true);
        }

        /// <summary>
        /// Saves at once so the value persists beyond the current in-memory settings.
        /// </summary>
        private void UpdateRefDataSetting(bool value)
        {
            Settings.Default.UpdateRefData = value;
            Settings.Default.Save();
        }
    }
}
