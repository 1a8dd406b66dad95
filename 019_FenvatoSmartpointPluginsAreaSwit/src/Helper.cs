/*
 * Switches the active area for terminal windows whose connection has the same connection type id
 * as the given connection. For each such window that has a bottom-panel switcher control, it sends
 * an entry over the given connection, checks that window's area toggle, stores the area in general
 * storage and asks another plugin to refresh. It then resets the current terminal view.
 * GetWindowConnection and GetAreaSwitcherControl find the terminal control and the switcher
 * control inside a window. Plugin must be assigned before SelectArea runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Fenvato.DesktopHelper;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpoint.Plugins.AreaSwitcher
{
    class Helper
    {
        /// <summary>
        /// Passed as the calling plugin to InvokePluginCommand and cast to AreaSwitcher in
        /// SelectArea, whose result is used without a null check, so it must hold an AreaSwitcher
        /// first.
        /// </summary>
        internal static IPlugin Plugin;

        /// <summary>
        /// A null connection makes this a no-op. An area other than "A" through "E" sends no entry
        /// and checks no toggle, but the storage, refresh and focus steps still run for each
        /// matching window.
        /// </summary>
        internal static void SelectArea(String area, Common.Connection connection)
        {
            if (connection != null)
            {
                string connectionTypeId = connection.ConnectionType.Id;

                foreach (SmartpointWindow smartpointWindow in App.SmartpointWindows)
                {
                    if (smartpointWindow is SmartTerminalWindow)
                    {
                        Common.Connection windowConnection = GetWindowConnection((SmartTerminalWindow)smartpointWindow);
                        // Windows match by connection type id, not by connection identity. Entries
                        // always go over the passed connection, once per matching window, so two
                        // matching windows send "SA" twice for area "A".
                        if (windowConnection.ConnectionType.Id == connectionTypeId && smartpointWindow.CustomBottomPanel != null)
                        {
                            AreaSwitcherControl areaSwitcherControl = GetAreaSwitcherControl(smartpointWindow);
                            if (areaSwitcherControl != null)
                            {
                                if (area == "A")
                                {
                                    connection.SendEntry("SA");
                                    areaSwitcherControl.AreaA.IsChecked = true;
                                }
                                else if (area == "B")
                                {
                                    connection.SendEntry("SB");
                                    areaSwitcherControl.AreaB.IsChecked = true;
                                }
                                else if (area == "C")
                                {
                                    connection.SendEntry("SC");
                                    areaSwitcherControl.AreaC.IsChecked = true;
                                }
                                else if (area == "D")
                                {
                                    connection.SendEntry("SD");
                                    areaSwitcherControl.AreaD.IsChecked = true;
                                }
                                else if (area == "E")
                                {
                                    connection.SendEntry("SE");
                                    areaSwitcherControl.AreaE.IsChecked = true;
                                }

                                // The current PCC is refreshed only when the current terminal
                                // control is not in switchable access.
                                if (!App.UIHelper.IsInSwitchableAccess(App.UIHelper.CurrentTEControl)) App.UIHelper.CurrentTEControl.Connection.HostUserSettings.RefreshCurrentPcc();

                                App.HostContainer.StoreValueInGeneralStorage("ACTIVE_AREA", area);
                                Dictionary<string, object> parameters = new Dictionary<string, object>();
                                // A failing plugin command is logged as a warning rather than
                                // rethrown, so the emulation check, clearing and focus still
                                // happen.
                                try
                                {
                                    App.HostContainer.InvokePluginCommand("REFRESHBOOKINGFILE", parameters, Helper.Plugin);
                                }
                                catch (Exception ex)
                                {
                                    Helpers.Tracing.LogWarning("PNRViewer plugin not installed. Error when invoking REFRESHBOOKINGFILE command.\n" + ex.Message);
                                }

                                AreaSwitcher thisAreaSwitcher = Plugin as AreaSwitcher;
                                thisAreaSwitcher.CheckForUserEmulation(false);
                                
                                App.UIHelper.ClearContent(App.UIHelper.CurrentTEControl);                                
                                App.UIHelper.SetFocusCurrentTEControl();
                            }
                        }
                    }
                }
            }
        }

        internal static Common.Connection GetWindowConnection(SmartTerminalWindow window)
        {
            // First() throws InvalidOperationException if the window contains no TEControl
            // descendant.
            DependencyObject teControlDepObj = window.Descendants().Where(descendant => descendant is TEControl).First();
            return ((TEControl)teControlDepObj).Connection;
        }

        internal static AreaSwitcherControl GetAreaSwitcherControl(SmartpointWindow window)
        {
            AreaSwitcherControl result = null;
            StackPanel stackPanel = window.CustomBottomPanel;
            if (stackPanel != null)
            {
                // Returns null when the panel holds no AreaSwitcherControl. If it holds several,
                // only the first is used.
                result = stackPanel.Children.OfType<AreaSwitcherControl>().FirstOrDefault();
            }
            return result;
        }
    }
}
