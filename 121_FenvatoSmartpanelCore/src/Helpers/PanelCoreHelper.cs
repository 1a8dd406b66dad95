/*
 * Sends one or more cryptic host entries to terminal controls of the UI, spreading several entries
 * over separate terminals. SendCrypticEntriesToTerminal picks the route: a single entry goes to
 * the current terminal, while several go to the tile windows in the multi-window layout, or to the
 * top and bottom terminals of tabs in the classic layout. When searchInNewTab is set and there are
 * several entries, the last one is not sent but handed to the PRICE_AS_ONE_TICKET_SEARCH plugin
 * command. Every send in this class goes through SendHostCommandWrapper, which flags the call as
 * coming from the panel, clears the screen and handles exceptions from the host call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.CrypticConverter;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Controls.MultiWindow;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using DoubleTEControl = Fenvato.Smartpoint.Controls.DoubleTEControl;

namespace Fenvato.Smartpanel.Core.Helpers
{
    public static class PanelCoreHelper
    {
        /// <summary>
        /// Requires at least one entry; an empty list makes First throw. The spinner and ready
        /// state wrap all sends, and the ready call targets whichever terminal is current once
        /// sending ends.
        /// </summary>
        public static void SendCrypticEntriesToTerminal(IList<string> crypticEntries, bool searchInNewTab)
        {
            //Show spinner on first terminal to indicate commands executions
            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowSpinner();
            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowProcessing();

            TEControl firstTeControl;

            // The layout decides how terminals are obtained only when there are several entries. A
            // single entry always goes to the current terminal.
            if (crypticEntries.Count > 1)
            {
                if (UIHelper.Instance.IsMultiWindowLayout)
                {
                    firstTeControl = UIHelper.Instance.GetAllTEControls()?.FirstOrDefault();
                    SplitTicketFlexMode(crypticEntries, searchInNewTab, firstTeControl);
                }
                else
                {
                    firstTeControl = GetFirstTerminal(true);
                    SplitTicketClassicMode(crypticEntries, searchInNewTab, firstTeControl);
                }
            }
            else
            {
                var cypticEntry = crypticEntries.First();
                firstTeControl = UIHelper.Instance.CurrentTEControl;
                SendHostCommandWrapper(cypticEntry, firstTeControl, true);
            }

            //Show ready state on the tab after all commands has been executed
            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowReady();
        }

        /// <summary>
        /// Classic layout: entry 0 goes to firstTeControl and every odd index to the current bottom
        /// terminal. Every even index from 2 opens a new tab whose top terminal gets the entry.
        /// E.g. five entries: 0 to firstTeControl, 1 to its bottom terminal, 2 to the top of a new
        /// tab, 3 to that tab's bottom, and 4 to the top of another new tab.
        /// </summary>
        private static void SplitTicketClassicMode(IList<string> crypticEntries, bool searchInNewTab, TEControl firstTeControl)
        {
            //Get Current TE Tab
            var tabTe = UIHelper.Instance.CurrentCloseableTabItem.TETabControl;

            //Check if the bottom TE is collapse

            if (UIHelper.Instance.GetBottomTEControl().ActualHeight == 0)
            {
                // A collapsed bottom terminal has zero height. Clicking the top terminal's
                // expander opens it before any entry is sent.
                UIHelper.Instance.GetTopTEControl().TerminalExpanderControl.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
            }

            int totalCommand = crypticEntries.Count;
            //loop to send commands in terminal
            int currentCmdIndex = 0;
            foreach (var cypticEntry in crypticEntries)
            {
                // Checked first, so the final entry goes to the plugin even when its index would
                // otherwise open a tab or use a bottom terminal.
                if (searchInNewTab && currentCmdIndex == totalCommand - 1)
                {
                    // Get Last Cryptic to PR AS 1T
                    var bundle = new Dictionary<string, object>
                                {
                                    { "CRYPTICENTRY", cypticEntry }
                                };
                    CoreHelper.Instance.InvokePluginCommand("PRICE_AS_ONE_TICKET_SEARCH", bundle);
                }
                else if (currentCmdIndex == 0)
                {
                    //Send Cryptic On First Tab
                    SendHostCommandWrapper(cypticEntry, firstTeControl, true);
                }
                else if (currentCmdIndex % 2 == 0)
                {
                    // Nine items means eight terminal tabs plus the add-tab button. At that point
                    // the loop stops, and the remaining entries, including a last one meant for
                    // the plugin, are not sent.
                    if (tabTe.Items.Count >= 9)//TEControl collection + New tab creation button item.
                    {
                        break;
                    }
                    //Even Item then Create New Tab
                    //Needed to force the IsVisible property computation
                    //Do Events does not concern the headless mode.
                    CoreHelper.Instance.DoEvents();
                    var newItem = UIHelper.Instance.CreateTabItemWithDoubleTE(tabTe);
                    CoreHelper.Instance.DoEvents();
                    newItem.Focus();
                    CoreHelper.Instance.DoEvents();
                    // Selecting the new tab makes the current-terminal lookups that follow resolve
                    // to it.
                    tabTe.SelectedIndex = tabTe.Items.Count - 1;
                    tabTe.SizingMethod(true, false, false);
                    //Needed to force the sizing method
                    newItem.UpdateLayout();
                    //In Nomad headless mode, the creation of the tab does not trigger the refresh of the DoubleTEControl LayoutTransform
                    //Hence we force it
                    newItem.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(
                            () =>
                            {
                                UIHelper.Instance.SetFocusToTopTEControl(newItem.DoubleTEControl, false);
                            }));

                    SendHostCommandWrapper(cypticEntry, UIHelper.Instance.GetTopTEControl(), true);
                }
                else
                {
                    //Odd Item then If Bottom TE Collapsed Expand it
                    if (UIHelper.Instance.GetBottomTEControl().ActualHeight == 0)
                    {
                        UIHelper.Instance.GetTopTEControl().TerminalExpanderControl.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                    }
                    // Because the newest tab was selected on the previous even step, this bottom
                    // terminal belongs to that tab.
                    SendHostCommandWrapper(cypticEntry, GetFirstTerminal(false), true);
                }
                currentCmdIndex++;
            }
        }

        /// <summary>
        /// Multi-window layout: entry i goes to terminal i in the list of all terminals. While
        /// there are fewer terminals than entries, each pass first adds one smart window and
        /// reloads the list. E.g. three entries and two terminals: the first pass adds a window,
        /// then the entries go to terminals 0, 1 and 2.
        /// </summary>
        private static void SplitTicketFlexMode(IList<string> crypticEntries, bool searchInNewTab, TEControl firstTeControl)
        {
            var currentTeControl = UIHelper.Instance.CurrentTEControl;
            var tes = UIHelper.Instance.GetAllTEControls().ToList();
            int totalCommand = crypticEntries.Count;

            var needMoreTerminal = false;
            needMoreTerminal = totalCommand > tes.Count;

            //loop to send commands in terminal
            int currentCmdIndex = 0;
            foreach (var cypticEntry in crypticEntries)
            {
                if (needMoreTerminal)
                {
                    //Request a new smart window
                    UIHelper.Instance.AddWindowToMultiWindowControl(SmartTileViewItemType.SmartWindow, 1);
                    tes = UIHelper.Instance.GetAllTEControls().ToList();
                    needMoreTerminal = (totalCommand > tes.Count);
                }

                TEControl te = tes[currentCmdIndex];

                if (searchInNewTab && currentCmdIndex == totalCommand - 1)
                {
                    // Unlike the classic layout, the bundle also carries the index of the terminal
                    // meant for the last entry.
                    var bundle = new Dictionary<string, object>
                    {
                        { "TERMINALNUMBER", currentCmdIndex },
                        { "CRYPTICENTRY", cypticEntry }
                    };
                    CoreHelper.Instance.DoEvents();
                    CoreHelper.Instance.InvokePluginCommand("PRICE_AS_ONE_TICKET_SEARCH", bundle);
                }
                else
                {
                    //Send Cryptic
                    SendHostCommandWrapper(cypticEntry, te, true);
                }

                currentCmdIndex++;
            }
        }

        /// <summary>
        /// Stores the IsLaunchedFromSmartPanel flag in general storage before each send. An
        /// InvalidCrypticEntryException is logged and its message is shown in the same terminal.
        /// Any other exception is logged and, if it wraps an invalid-entry exception, the screen is
        /// cleared and the inner message is shown.
        /// </summary>
        public static void SendHostCommandWrapper(string hostCommand, TEControl teControl, bool showInTe = true)
        {
            try
            {
                CoreHelper.Instance.StoreValueInGeneralStorage("IsLaunchedFromSmartPanel", true);
                teControl.ClearScreen();
                CoreHelper.Instance.SendHostCommand(hostCommand, teControl, showInTe);
            }
            catch (InvalidCrypticEntryException ex)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogError(ex, "Exception launched by Smartpoint when the cryptic is an invalid Entry.");
                UIHelper.Instance.AddMessageInTerminal(ex.Message, teControl, true);
            }
            catch (Exception ex)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogError(ex, "Exception launched by Smartpoint when the cryptic entry is not supported.");
                //Send imputted Cryptic into Host TE in case of exception
                if (ex.InnerException is InvalidCrypticEntryException)
                {
                    UIHelper.Instance.ClearContent(teControl);
                    UIHelper.Instance.AddMessageInTerminal(ex.InnerException.Message, teControl, true);
                }
                else
                {
                    // For other exceptions the entry is resent with a trailing semicolon, e.g. XYZ
                    // becomes XYZ;. This call is outside the try, so an exception from it reaches
                    // the caller.
                    CoreHelper.Instance.SendHostCommand(hostCommand + ";", teControl);
                }
            }
        }

        /// <summary>
        /// In the multi-window layout, returns the current terminal. Otherwise it takes the top or
        /// bottom terminal of the current double terminal. It first opens a new double-terminal tab
        /// when the last tab holds something else. When the chosen terminal belongs to no
        /// double-terminal tab, it falls back to the selected tab's terminal and moves focus there.
        /// </summary>
        private static TEControl GetFirstTerminal(bool isTop)
        {
            TEControl firstTeControl = null;

            if (UIHelper.Instance.IsMultiWindowLayout)
            {
                firstTeControl = UIHelper.Instance.CurrentTEControl;
            }
            else
            {
                firstTeControl = isTop ? UIHelper.Instance.CurrentTEControl.TopTEControl : UIHelper.Instance.CurrentTEControl.BottomTEControl;
                //create new double TE to send the rest of the ticket if tab with the firstTE doesn't exist anymore
                if (!(UIHelper.Instance.CurrentSmartpointUserControl.TETabControl.Items.OfType<CloseableTabItem>().Last().Content is DoubleTEControl))
                {
                    var tabTe = UIHelper.Instance.CurrentCloseableTabItem.TETabControl;
                    var newItem = UIHelper.Instance.CreateTabItemWithDoubleTE(tabTe);
                    newItem.Focus();
                    tabTe.SelectedIndex = tabTe.Items.Count - 1;
                    tabTe.SizingMethod(true, false, false);
                    //Needed to force the sizing method
                    newItem.UpdateLayout();
                    //In Nomad headless mode, the creation of the tab does not trigger the refresh of the DoubleTEControl LayoutTransform
                    //Hence we force it
                    newItem.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(
                                () =>
                                {
                                    UIHelper.Instance.SetFocusToTopTEControl(newItem.DoubleTEControl, false);
                                }));
                    // Read again after the new tab is selected, so the terminal comes from the new
                    // tab.
                    firstTeControl = isTop ? UIHelper.Instance.CurrentTEControl.TopTEControl : UIHelper.Instance.CurrentTEControl.BottomTEControl;
                }
                else
                {
                    if (isTop)
                    {
                        // Tabs whose content is not a DoubleTEControl are skipped in this lookup.
                        if (!UIHelper.Instance.CurrentSmartpointUserControl.TETabControl.Items.OfType<CloseableTabItem>().Any(c => (c.Content as DoubleTEControl)?.TopTEControl.Guid == firstTeControl.Guid))
                        {
                            // Requires the selected tab's content to be a DoubleTEControl.
                            firstTeControl = ((DoubleTEControl)UIHelper.Instance.CurrentSmartpointUserControl.TETabControl.SelectedContent).TopTEControl;
                            UIHelper.Instance.SetFocusToTEControl(firstTeControl);
                        }
                    }
                    else
                    {
                        if (!UIHelper.Instance.CurrentSmartpointUserControl.TETabControl.Items.OfType<CloseableTabItem>().Any(c => (c.Content as DoubleTEControl)?.BottomTEControl.Guid == firstTeControl.Guid))
                        {
                            // Same fallback as the top case, using the selected tab's bottom
                            // terminal.
                            firstTeControl = ((DoubleTEControl)UIHelper.Instance.CurrentSmartpointUserControl.TETabControl.SelectedContent).BottomTEControl;
                            UIHelper.Instance.SetFocusToTEControl(firstTeControl);
                        }
                    }
                }
            }
            return firstTeControl;
        }
    }
}
