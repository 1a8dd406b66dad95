using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shell;
using System.Windows.Threading;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.InstallationData;
using Fenvato.Smartpoint.Properties;

namespace Fenvato.Smartpoint.Helpers.UI
{
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;
    /// <summary>
    ///    This class manages different UI elements like Winodws, Panels, MessageBox ..etc 
    /// </summary>
    public partial class UIHelper
    {
        #region Public Methods and Operators

        /// <summary>
        ///     Show MessageBoxResult for Application.
        /// </summary>
        /// <param name="message">
        ///     Message of the box.
        /// </param>
        /// <param name="button">
        ///     MessageBoxButton object to be used
        /// </param>
        /// <param name="icon">
        ///     MessageBoxImage object to be used
        /// </param>
        /// <param name="owner">
        ///     Window owner. Can be null, or pass Application.Current.MainWindow to center it based on the MainMindow
        /// </param>
        /// <param name="dontDisplayMessageAgain">
        ///     DontDisplayMessageAgain checkBox is visible when true or hidden when false
        /// </param>
        /// <returns>
        ///     MessageBoxResult object reference
        /// </returns>
        public MessageBoxResult ShowMessageBox(string message, MessageBoxButton button, MessageBoxImage icon, Window owner, ref bool dontDisplayMessageAgain)
        {
            // The dialog service holds the checkbox state. It is read back after the dialog closes
            // so the caller's ref flag shows what the user chose, not what was passed in.
            var result = this.messageBoxService.Show(message, button, icon, dontDisplayMessageAgain, owner);
            dontDisplayMessageAgain = this.messageBoxService.DontDisplayMessageAgain;
            return result;
        }

        /// <summary>
        ///     Show MessageBoxResult for Application
        /// </summary>
        /// <param name="message">
        ///     Message of the box.
        /// </param>
        /// <param name="button">
        ///     MessageBoxButton for the MessageBox.
        /// </param>
        /// <param name="icon">
        ///     MessageBoxImage for the MessageBox.
        /// </param>
        /// <param name="defaultResult">
        ///     Default MessageBoxResult selected.
        /// </param>
        /// <returns>
        ///     Returns the MessageBoxResult.
        /// </returns>
        public MessageBoxResult ShowMessageBox(
            string message, 
            MessageBoxButton button, 
            MessageBoxImage icon, 
            MessageBoxResult defaultResult)
        {
            return this.messageBoxService.Show(message, button, icon, defaultResult, null);
        }

        /// <summary>
        ///     Show MessageBoxResult for Application
        /// </summary>
        /// <param name="message">
        ///     Message of the box.
        /// </param>
        /// <param name="button">
        ///     MessageBoxButton for the MessageBox.
        /// </param>
        /// <param name="icon">
        ///     MessageBoxImage for the MessageBox.
        /// </param>
        /// <param name="defaultResult">
        ///     Default MessageBoxResult selected.
        /// </param>
        /// <param name="owner">
        ///     Window owner. Can be null, or pass Application.Current.MainWindow to center it based on the MainMindow.
        /// </param>
        /// <returns>
        ///     Returns the MessageBoxResult.
        /// </returns>
        public MessageBoxResult ShowMessageBox(
            string message, 
            MessageBoxButton button, 
            MessageBoxImage icon, 
            MessageBoxResult defaultResult, 
            Window owner)
        {
            return this.messageBoxService.Show(message, button, icon, defaultResult, owner);
        }

        /// <summary>
        ///     Auxiliar method to display a Message Box with a "DontDisplayMessageAgain" checkBox.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="button"></param>
        /// <param name="icon"></param>
        /// <param name="defaultResult"></param>
        /// <param name="owner"></param>
        /// <param name="dontDisplayMessageAgain"></param>
        /// <returns></returns>
        public MessageBoxResult ShowMessageBox(
            string message, 
            MessageBoxButton button, 
            MessageBoxImage icon, 
            MessageBoxResult defaultResult, 
            Window owner, 
            ref bool dontDisplayMessageAgain)
        {
            // The incoming flag only sets the checkbox's starting state. The value that counts is
            // the one read back from the service once the dialog returns.
            var result = this.messageBoxService.Show(message, button, icon, defaultResult, dontDisplayMessageAgain, owner);
            dontDisplayMessageAgain = this.messageBoxService.DontDisplayMessageAgain;
            return result;
        }

        /// <summary>
        ///     Show MessageBoxResult for Application
        /// </summary>
        /// <param name="message">
        ///     Message of the box.
        /// </param>
        /// <param name="caption">
        ///     Caption of the MessageBox.
        /// </param>
        /// <param name="button">
        ///     MessageBoxButton for the MessageBox.
        /// </param>
        /// <param name="icon">
        ///     MessageBoxImage for the MessageBox.
        /// </param>
        /// <param name="defaultResult">
        ///     Default MessageBoxResult selected.
        /// </param>
        /// <returns>
        ///     Returns the MessageBoxResult.
        /// </returns>
        public MessageBoxResult ShowMessageBox(
            string message, 
            string caption, 
            MessageBoxButton button, 
            MessageBoxImage icon, 
            MessageBoxResult defaultResult)
        {
            return this.messageBoxService.Show(message, caption, button, icon, defaultResult, null);
        }

        /// <summary>
        ///     Show MessageBoxResult for Application
        /// </summary>
        /// <param name="message">
        ///     Message of the box.
        /// </param>
        /// <param name="caption">
        ///     Caption of the MessageBox.
        /// </param>
        /// <param name="button">
        ///     MessageBoxButton for the MessageBox.
        /// </param>
        /// <param name="icon">
        ///     MessageBoxImage for the MessageBox.
        /// </param>
        /// <param name="defaultResult">
        ///     Default MessageBoxResult selected.
        /// </param>
        /// <param name="owner">
        ///     Window owner. Can be null, or pass Application.Current.MainWindow to center it based on the MainMindow.
        /// </param>
        /// <returns>
        ///     Returns the MessageBoxResult.
        /// </returns>
        public MessageBoxResult ShowMessageBox(
            string message, 
            string caption, 
            MessageBoxButton button, 
            MessageBoxImage icon, 
            MessageBoxResult defaultResult, 
            Window owner)
        {
            return this.messageBoxService.Show(message, caption, button, icon, defaultResult, owner);
        }

        /// <summary>
        ///     Auxiliar method to display a Message Box with a "DontDisplayMessageAgain" checkBox.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        /// <param name="button"></param>
        /// <param name="icon"></param>
        /// <param name="defaultResult"></param>
        /// <param name="owner"></param>
        /// <param name="dontDisplayMessageAgain"></param>
        /// <returns></returns>
        public MessageBoxResult ShowMessageBox(
            string message, 
            string caption, 
            MessageBoxButton button, 
            MessageBoxImage icon, 
            MessageBoxResult defaultResult, 
            Window owner, 
            ref bool dontDisplayMessageAgain)
        {
            var result = this.messageBoxService.Show(message, button, icon, defaultResult, dontDisplayMessageAgain, owner);
            dontDisplayMessageAgain = messageBoxService.DontDisplayMessageAgain;
            return result;
        }

        /// <summary>
        /// Replaces all the charcater Replace variable placed in Resources for placeholders but don't touhc strings coming from host responses.
        /// </summary>
        /// <param name="stringToReplace"></param>
        public string ReplaceCharacterNewline(string stringToReplace)
        {
            // Every occurrence of the placeholder token becomes Environment.NewLine. Host
            // responses should not be passed here.
            string newString = stringToReplace.Replace(SpecialKeysSmartpoint.Replace, Environment.NewLine);
            return newString;
        }
        #endregion


        #region Methods
        /// <summary>
        /// Takes a message and displays it on the provided terminal without going to the host.
        /// Useful for displaying local messages flicking host errors or warnings and such.
        /// Even though it does not go to the host it clears the message Que the same way a time 
        /// response going to the host would do it.
        /// </summary>
        /// <param name="_message"></param>
        /// <param name="TeControlControl">Desired terminal where we want to display the message.</param>
        public void ShowMessageInTerminal(string _message, TEControl TeControlControl, bool _addSOM)
        {
            ShowMessageInTerminal(_message, TeControlControl, _addSOM, true);
        }

        /// <summary>
        /// Takes a message and displays it on the provided terminal without going to the host.
        /// Useful for displaying local messages flicking host errors or warnings and such.
        /// Even though it does not go to the host it clears the message Que the same way a time 
        /// response going to the host would do it.
        /// </summary>
        /// <param name="_message"></param>
        /// <param name="TeControlControl">Desired terminal where we want to display the message.</param>
        public void ShowMessageInTerminal(string _message, TEControl TeControlControl, bool _addSOM, bool setFocusInTerminal)
        {
            // Clear previous terminal text
            TeControlControl.TerminalRTB.Document.Blocks.Clear();
            // This overload marks the window ready right after clearing. The two-argument overload
            // does it after writing the text.
            TeControlControl.SmartTerminalWindow.ShowReady();

            // Add the new document (paragraph with the response message) to the RichTextBox display.
            TeControlControl.TerminalRTB.AppendText(_message);

            // Only in the case we want to add the SOM after we show our response
            if (_addSOM)
            {
                // The start marker goes after the message so that, once the caret moves to the
                // document end, input starts after the marker.
                TeControlControl.TerminalRTB.AppendText(SpecialKeysSmartpoint.StartOfMarker);
            }

            // The caret is still moved to the end even when focus is not taken.
            if (setFocusInTerminal)
                TeControlControl.TerminalRTB.Focus();

            // Set caret to the end of text
            TeControlControl.TerminalRTB.CaretPosition = TeControlControl.TerminalRTB.CaretPosition.DocumentEnd;
        }

        /// <summary>
        ///     Takes a message and displays it on the provided terminal without going to the host.
        ///     Useful for displaying local messages flicking host errors or warnings and such.
        ///     Even though it does not go to the host it clears the message Que the same way a time
        ///     response going to the host would do it.
        /// </summary>
        /// <param name="_message"></param>
        /// <param name="TeControlControl">Desired terminal where we want to display the message.</param>
        public void ShowMessageInTerminal(string _message, TEControl TeControlControl)
        {
            // Clear previous terminal text
            TeControlControl.TerminalRTB.Document.Blocks.Clear();

            // Add the new document (paragraph with the response message) to the RichTextBox display.
            TeControlControl.TerminalRTB.AppendText(_message);
            // This overload always appends the start marker and always takes focus.
            TeControlControl.TerminalRTB.AppendText(SpecialKeysSmartpoint.StartOfMarker);

            TeControlControl.SmartTerminalWindow.ShowReady();
            bool k = TeControlControl.TerminalRTB.Focus();

            // Set caret to the end of text
            TeControlControl.TerminalRTB.CaretPosition = TeControlControl.TerminalRTB.CaretPosition.DocumentEnd;
        }

        /// <summary>
        ///     Toggle a panel. Panels are Left, Right, Top and Bottom defined in Enumerator Panels.
        /// </summary>
        /// <param name="spUserControl">
        ///     Current SmartpointUserControl that we want to control.
        /// </param>
        /// <param name="panel">
        ///     Panel to be toggled.
        /// </param>
        public void ShowPanel(SmartpointUserControl spUserControl, Panels panel)
        {
            // Check the userControl exists and not is disposed already.
            if (spUserControl != null)
            {
                //First we check which panel we want to open
                switch (panel)
                {
                    // Every branch only makes its panel visible. None of them hides the other
                    // panels.
                    case Panels.Left:

                        spUserControl.LeftPanel.Visibility = System.Windows.Visibility.Visible;


                        // This only applies to Grid Management
                        if (spUserControl.IsInGridView)
                        {
                            // If both TEControls are not null calculate of panels width required.
                            if (spUserControl.gridTerminalControl != null && spUserControl.gridTerminalControl.LeftTopTEControl != null &&
                                spUserControl.gridTerminalControl.RightTopTEControl != null)
                            {
                                // The 84 and 245 are fixed extra widths added to the two top
                                // terminals. For example, 600 + 600 + 84 + 245 = 1529.
                                double expectedWidthRequired = spUserControl.gridTerminalControl.LeftTopTEControl.ActualWidth +
                                                               spUserControl.gridTerminalControl.RightTopTEControl.ActualWidth + 84d +
                                                               245d;

                                // If the expected Width is greater than available width just use a thinner Panel.
                                spUserControl.LeftPanelWidth = (expectedWidthRequired <= CurrentScreen.Bounds.Width) || Math.Abs(CurrentScreen.Bounds.Width - expectedWidthRequired) <= 5d ? LeftPanelLargeWidth : LeftPanelSmallWidth;
                            }
                        }
                        spUserControl.IsPanelVisible = Visibility.Collapsed;
                        break;

                    case Panels.Top:
                        spUserControl.TopPanel.Visibility = System.Windows.Visibility.Visible;

                        spUserControl.IsPanelVisible = Visibility.Collapsed;
                        break;

                    case Panels.Right:
                        spUserControl.RightPanel.Visibility = System.Windows.Visibility.Visible;

                        spUserControl.IsPanelVisible = Visibility.Collapsed;
                        break;

                    case Panels.Bottom:
                        spUserControl.BottomPanel.Visibility = System.Windows.Visibility.Visible;

                        spUserControl.IsPanelVisible = Visibility.Collapsed;
                        break;

                    default:
                        // Panels.None and any undefined value throw here, so callers must pass a
                        // real panel.
                        throw new ArgumentOutOfRangeException("panel");
                }

                // After all notify the PropertyChanged
                spUserControl.OnPropertyChanged("LeftPanel");
                // Change notifications are raised for the left, top and bottom panels.
                spUserControl.OnPropertyChanged("TopPanel");
                spUserControl.OnPropertyChanged("BottomPanel");

                // Processes all UI messages currently in the message queue.
                CoreHelper.Instance.DoEvents();

                // The event is raised after pending UI messages are processed, so handlers see the
                // panel already laid out.
                Instance.RaisePanelOpenedEvent(spUserControl, panel);
            }
        }

        /// <summary>
        ///     Get current visible panel.
        /// </summary>
        /// <param name="spUserControl">SmartpointUserControl that contains the panels.</param>
        /// <returns></returns>
        public Panels GetCurrentVisiblePanel(SmartpointUserControl spUserControl)
        {
            // If more than one panel is visible, the first match in the order Left, Top, Right,
            // Bottom wins.
            if (spUserControl.LeftPanel.Visibility == System.Windows.Visibility.Visible)
            {
                return Panels.Left;
            }
            if (spUserControl.TopPanel.Visibility == System.Windows.Visibility.Visible)
            {
                return Panels.Top;
            }
            if (spUserControl.RightPanel.Visibility == System.Windows.Visibility.Visible)
            {
                return Panels.Right;
            }
            if (spUserControl.BottomPanel.Visibility == System.Windows.Visibility.Visible)
            {
                return Panels.Bottom;
            }

            // None is returned only when no panel is visible.
            return Panels.None;
        }

        /// <summary>
        ///     True when any panel is opened.
        /// </summary>
        /// <param name="spUserControl">
        ///     Current SmartpointUserControl that we want to control.
        /// </param>
        public bool IsThereAnyPanelOpened(SmartpointUserControl spUserControl)
        {
            return (Instance.GetCurrentVisiblePanel(spUserControl) != Panels.None) ? true : false;
        }

        /// <summary>
        ///     Show a popup with a time out -popup is not closed when mouse move over it.
        /// </summary>
        /// <param name="content">
        ///     Content of popup.
        /// </param>      
        /// <param name="seconds">
        ///     Time in seconds this popup will stay open.
        /// </param>
        public void ShowPopup(object content, int seconds)
        {
            // Each call creates a new popup window and stores it in the popup field, replacing the
            // reference to any earlier one.
            this.popup = CurrentWindowsManager.CreateNewSmartPopupWindow("SmartPopupWindow");
            this.popup.Content = content;
            // Zero or a negative number of seconds gives a duration of TimeSpan.Zero. A positive
            // value becomes a whole number of seconds, so 5 gives 00:00:05.
            this.popup.Duration = seconds > 0 ? new TimeSpan(0, 0, 0, seconds) : TimeSpan.Zero;
            this.popup.Show();
        }

        /// <summary>
        ///     Returns true when popup is being closed
        /// </summary>
        /// <returns></returns>
        public bool IsCurrentPopupBeingClosed()
        {
            bool isClosing = false;
            if (AdsPopups != null)
            {
                // There is at most one ads popup per owner window, found through the parent window
                // of the current user control. If that window has none, the result is "not
                // closing".
                var adsPopups = AdsPopups.Find(tempPopup => Equals(tempPopup.Owner, Instance.CurrentSmartpointUserControl.GetParentWindow()));
                if (adsPopups != null)
                {
                    isClosing = adsPopups.IsPopupClosing;
                }
            }

            return isClosing;
        }

        /// <summary>
        ///     Show an SmartAdsPopup.
        /// </summary>
        /// <param name="content">
        ///     Content of popup.
        /// </param>        
        public void ShowAdsPopup(object content)
        {
            //To avoid navigations of different crypticcommand's adspopups we must find the right Adspopup
            if (AdsPopups == null)
                AdsPopups = new List<ISmartAdsPopup>();

            // The popup is looked up by owner window, so a command in one window never changes the
            // content of another window's ads popup.
            ISmartAdsPopup tempPopup = AdsPopups.
                    Find(tempsadsPopup => Equals(tempsadsPopup.Owner, Instance.CurrentSmartpointUserControl.GetParentWindow()));

            // This flag is set whether or not the popup is shown below, including when the
            // existing popup is closing.
            popupDisplayed = true;

            if (tempPopup == null)
            {
                tempPopup = CurrentWindowsManager.CreateNewSmartAdsPopup();
                AdsPopups.Add(tempPopup);
            }

            // A popup that is in the middle of closing is left alone. Its content is not replaced
            // and it is not shown again.
            if (!tempPopup.IsPopupClosing)
            {
                try
                {
                    // A failure while swapping the content is swallowed, so the popup is still
                    // given an owner, shown and positioned.
                    tempPopup.Content = content;
                }
                catch
                {
                    //documents was on display. Was changing, sliently ignore
                }
                tempPopup.Owner = Instance.GetOwnerWindow(Instance.CurrentSmartpointUserControl.GetParentWindow());
                tempPopup.ShowActivated = false;
                tempPopup.Show();

                // Under some circumstances a popup is created under or behind the SaEditor or RTC
                // To avoid this the popup position is fixed after the AdsPopup is shown by force
                tempPopup.PositionPopup();
                tempPopup.Closed += this.AdsPopup_Closed;                
            }            
        }


        /// <summary>
        /// Once the adpopup has been closed clear the reference to the Popup to allow GC to dispose popup properly.
        /// </summary>
        /// <param name="sender">Closed Popup</param>
        /// <param name="e">Event args</param>
        private void AdsPopup_Closed(object sender, EventArgs e)
        {
            // The closed popup is removed from the list, so the next call for that owner window
            // creates a new popup instead of reusing it.
            ISmartAdsPopup popup = AdsPopups.Find(adsPopup => Equals(adsPopup, sender));

            if (popup != null)
            {
                popup.Closed -= this.AdsPopup_Closed;
                AdsPopups.Remove(popup);
            }
        }


        /// <summary>
        /// Show a popup without relation to the main window.
        /// </summary>
        /// <param name="message">Message to display</param>
        /// <param name="time">Timeout of message in seconds</param>
        public void ShowPopupTemporaly(string message, int time)
        {
            Popup messagePopup = new Popup();
            TextBlock textblock = new TextBlock();
            textblock.Text = message;
            textblock.Background = Brushes.White;
            textblock.Foreground = Brushes.Blue;
            messagePopup.Child = textblock;
            
            messagePopup.AllowsTransparency = true;

            // With StaysOpen false, the popup closes when focus or a click moves outside it.
            messagePopup.StaysOpen = false;
            
            messagePopup.IsOpen = true;
        }

        /// <summary>
        ///     Method that control shows the SmartPoint Splash screen
        /// </summary>
        public void ShowSplashScreen()
        {
            Assembly myAssembly = Assembly.GetAssembly(typeof(UIHelper));
            // Remote sessions use a separate embedded splash image. The resource names must match
            // the embedded resources in this assembly exactly.
            string resourceName = !CoreHelper.Instance.IsRemoteSession
                                      ? "Fenvato.Smartpoint.Resources.images.misc.splash.jpg"
                                      : "Fenvato.Smartpoint.Resources.images.misc.Core.splash.jpg";
            splashScreen = new SplashScreen(myAssembly, resourceName);
            // Passing false means the splash stays up until HideSplashScreen closes it, rather
            // than closing on its own when the app loads.
            splashScreen.Show(false);
        }


        /// <summary>
        ///     Method that control hides the SmartPoint Splash screen
        /// </summary>
        public void HideSplashScreen()
        {
            if (splashScreen != null)
            {
                // A zero fade closes the splash at once. Clearing the field makes a repeated call
                // do nothing.
                splashScreen.Close(TimeSpan.FromSeconds(0));
                splashScreen = null;
            }
        }

        /// <summary>
        ///     Wrap a standard Cryptic command with the appropiate modifiers to make the terminal display a message, then send the
        ///     command to the host.
        ///     This is useful every time we received an unsupported cryptic command. The command is send to the host and the host
        ///     is the one that displays
        ///     the error message, and the terminal is the one that gets the warning / error condition raised.
        /// </summary>
        /// <param name="Terminal"></param>
        /// <param name="Command"></param>
        /// <param name="Modifier">Modifier used after the / (slash) character for the standard cryptic command.</param>
        public void ShowUnsupportedMessage(TEControl Terminal, string Command, string Modifier)
        {
            // We take the previous command from the history to replace it with the standard one used for errors
            CommandHistory previousHistoryCommand = CoreHelper.Instance.GetPreviousCommandInHistory(Terminal);

            string updateMsg = previousHistoryCommand != null
                                   ? String.Format(Fenvato.Smartpoint.Properties.Resources.UNSUPPORTED_HOST_CMD, previousHistoryCommand.TerminalEntry)                                     
                                   : string.Empty;
                                    
            // The entry is tagged with this source label before the command is sent, so it is
            // marked as coming from the unsupported-command path.
            Terminal.SourceUIForCrytpicEntry = "Unsupported Host Command";
                    
            // The modifier is joined directly to the command text, so it must already include any
            // separator it needs.
            CoreHelper.Instance.SendHostCommand(Command + Modifier, Terminal, false, false);
            // The warning icon is set on the current terminal control, which may not be the
            // terminal passed in.
            Instance.ShowWarningIcon(Instance.CurrentTEControl);
        }

        /// <summary>
        /// Shows the warning/alert icon silently.
        /// </summary>
        public void ShowWarningIcon(TEControl teControl)
        {
            // A terminal without a warning button is skipped. The icon is only made visible and no
            // notification is raised.
            TerminalWarningButton warningButton = teControl.TerminalWarningButton;
            if (warningButton != null)
            {
                //We don't want to show the notification.
                warningButton.Visibility = Visibility.Visible;
            }
        }
        #endregion

        /// <summary>
        /// Shut down smartpoint.
        /// </summary>
        public bool ShutDownSmartPoint()
        {
            // Convert.ToBoolean returns false for a missing (null) property, so without the flag
            // no confirmation is asked and shutdown goes ahead at once.
            if (Convert.ToBoolean(Application.Current.Properties["IsFocusedArea"]))
            {
                // No is the default button, so accepting the dialog without choosing leaves the
                // application running.
                MessageBoxResult shtDwnResult = this.ShowMessageBox(Fenvato.Smartpoint.Properties.Resources.EXIT_APP, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                if (shtDwnResult == MessageBoxResult.No)
                {
                    return false;
                }                
            }

            // The lock file is removed before core shutdown starts, so the next launch does not
            // find it left over.
            DeleteFileLock();
            CoreHelper.Instance.Shutdown();
            return true;
        }

        /// <summary>
        /// This method delete the lock file when closing SmartPoint.
        /// </summary>
        public void DeleteFileLock()
        {
            // The path is built from the local app data folder, the cache folder name and the lock
            // file name. File.Delete is reached only when the file exists.
            string path = Path.Combine(InstalledData.LocalAppDataFolder.FullName, Common.AppSettings.Folders.CacheFolderName, Common.AppSettings.Filenames.LockAppFile);    
            if(File.Exists(path))
            {
                File.Delete(path);
            }    
        }      

        /// <summary>
        /// Notifies all subscribers that the terminal window has been updated (Typically when PCC changes)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void TerminalUpdateNotify(TEControl sender, TerminalEventArgs e)
        {
            if (TerminalUpdated != null)
            {
                TerminalUpdated(sender, e);
            }
        }

        /// <summary>
        /// Toggle native mode for specific CloseableTabItem
        /// </summary>
        /// <param name="closeableTabItem"></param>
        public void ToggleNativeMode(CloseableTabItem closeableTabItem)
        {
            if (Settings.Default.EnableNativeMode)
            {
                // The toggle and the NativeMode event happen only when no ChangingNativeMode
                // subscriber marks the change as handled.
                if (!Instance.RaiseOnChangingNativeMode(closeableTabItem))
                {
                    // Toggle Native Mode state.
                    closeableTabItem.IsNativeMode = !closeableTabItem.IsNativeMode;
                    // The tab item and the current terminal window are kept in step so both report
                    // the same native mode state.
                    CurrentSmartTerminalWindow.IsNativeMode = closeableTabItem.IsNativeMode;

                    if (Instance.CurrentSmartpointUserControl.IsInGridView)
                    {
                        Instance.GoToLastSOM(Instance.currentTEControl);
                    }

                    // Subscribers are given the state after the toggle, not the state before it.
                    Instance.RaiseOnNativeMode(closeableTabItem, closeableTabItem.IsNativeMode);
                }
            }
        }

        /// <summary>
        /// Fixes toolbar direction.
        /// </summary>
        /// <param name="sender">
        ///     Collection of toolbars.
        /// </param>
        public void ToolbarCollectionChanged(object sender)
        {
            // A collection of any other type is ignored.
            if (sender is ObservableCollection<SmartPnrCustomToolbarButton>)
            {
                // Only buttons whose direction differs from the culture direction are changed, so
                // buttons that already match are not touched.
                foreach (var button in ((ObservableCollection<SmartPnrCustomToolbarButton>)sender).Where(button => button.FlowDirection != CurrentTEControl.SmartpointUserControl.FlowDirectionTextAccordingToCulture))
                {
                    button.FlowDirection = CurrentTEControl.SmartpointUserControl.FlowDirectionTextAccordingToCulture;
                }
            }
            else if (sender is ObservableCollection<SmartCustomToolbarButton>)
            {
                foreach (var button in ((ObservableCollection<SmartCustomToolbarButton>)sender).Where(button => button.FlowDirection != CurrentTEControl.SmartpointUserControl.FlowDirectionTextAccordingToCulture))
                {
                    button.FlowDirection = CurrentTEControl.SmartpointUserControl.FlowDirectionTextAccordingToCulture;
                }
            }
            else if (sender is ObservableCollection<SmartContextualToolbarButton>)
            {
                foreach (var button in ((ObservableCollection<SmartContextualToolbarButton>)sender).Where(button => button.FlowDirection != CurrentTEControl.SmartpointUserControl.FlowDirectionTextAccordingToCulture))
                {
                    button.FlowDirection = CurrentTEControl.SmartpointUserControl.FlowDirectionTextAccordingToCulture;
                }
            }
            else if (sender is ObservableCollection<SmartCommandToolbarButton>)
            {
                foreach (var button in ((ObservableCollection<SmartCommandToolbarButton>)sender).Where(button => button.FlowDirection != CurrentTEControl.SmartpointUserControl.FlowDirectionTextAccordingToCulture))
                {
                    button.FlowDirection = CurrentTEControl.SmartpointUserControl.FlowDirectionTextAccordingToCulture;
                }
            }
        }
        #region Internal Methods

        /// <summary>
        /// Raises an event log when a panel has been opened.
        /// </summary>
        /// <param name="spuc">Current Userdesired</param>
        /// <param name="panel">Panel within the user control opened.</param>
        internal void RaisePanelOpenedEvent(SmartpointUserControl spuc, Panels panel)
        {
            if (PanelOpened != null)
            {
                PanelOpened(spuc, new UIHelperArgs { Panel = panel });
            }
        }

        /// <summary>
        /// Raises an event log when a panel has been closed.
        /// </summary>
        /// <param name="panel">Panel within the user control closed.</param>
        internal void RaisePanelClosedEvent(SmartpointUserControl spuc, Panels panel)
        {
            if (PanelClosed != null)
            {
                PanelClosed(spuc, new UIHelperArgs { Panel = panel });
            }
        }

        /// <summary>
        ///     This method add the smartpoints window in the dictionary collections (_smartpointWindows)
        /// </summary>
        /// <param name="smartpointWindow"></param>
        internal void AddSmartpointWindowInCollection(ISmartpointWindow smartpointWindow)
        {
            try
            {
                // Dictionary.Add throws ArgumentException when the name is already a key. The
                // first window registered under a name is kept and later duplicates are dropped.
                _smartpointWindows.Add(smartpointWindow.Name, smartpointWindow);
            }
            catch (ArgumentException)
            {
                // ignore. If we can't add that means the elemnt was added before (standard behaviour when loading windows)  
            }
        }

        /// <summary>
        ///     This method check if the SmartPoint Window will close is the last window (TerminalWindow).
        /// </summary>
        /// <param name="e"></param>
        internal void CheckLastTerminalWindow(CancelEventArgs e)
        {
            ReadOnlyCollection<ISmartTerminalWindow> terminalWindowCollection = Instance.GetTerminalWindows();

            // A count of 0 or 1 means the window being closed is the last terminal window, so
            // closing it shuts the whole application down.
            if (terminalWindowCollection.Count() <= 1)
            {
                // If the option is accepted, the SmartPoint will closed.
                var result = ShutDownSmartPoint();
                if (!result)
                {
                    // If the user declines shutdown, the window close is cancelled so the
                    // application does not go on running with no terminal window.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Iterate over the element's Logical Tree and stores in a list every
        /// element type "FrameworkElement" to use later in the visualTree.
        /// </summary>
        /// <param name="obj"></param>
        internal void ProcessLogicalTree(object obj)
        {
            // The depth is raised on entry and lowered on exit, so it is back to its start value
            // after every call, whatever the type of obj.
            indentDepth++;

            if (obj is FrameworkElement)
            {
                // Only FrameworkElements are recorded and walked into. Other logical children are
                // skipped together with anything beneath them.
                _LogicalTreeList.Add(obj as FrameworkElement);

                FrameworkElement fe = (FrameworkElement)obj;
                System.Collections.IEnumerable children = LogicalTreeHelper.GetChildren(fe);
                foreach (object child in children)
                {
                    ProcessLogicalTree(child);
                }
            }

            indentDepth--;
        }

        /// <summary>
        ///     Raises the create teControl event.
        /// </summary>
        /// <param name="teControl"></param>
        internal void RaiseCreateTEControl(TEControl teControl)
        {
            if (teControlCreated != null)
            {
                teControlCreated(teControl, new EventArgs());
            }
        }

        /// <summary>
        /// Raise Native Mode Changing event for CloseableTabItem
        /// </summary>
        /// <returns>
        /// Return true if Native Mode change handled and must do not changed it.
        /// </returns>
        internal bool RaiseOnChangingNativeMode(CloseableTabItem tabItem)
        {
            if (this.ChangingNativeMode != null)
            {
                var args = new UIHelperArgs();
                // Handlers are called one at a time so a handler can stop the chain. Once any
                // handler sets Handled, the later handlers are never invoked.
                Delegate[] delegates = this.ChangingNativeMode.GetInvocationList();
                foreach (Delegate @delegate in delegates)
                {
                    if (args.Handled)
                        break;

                    // Each handler gets this helper as the sender and the shared args, so a
                    // Handled set by one handler is seen by the next check.
                    @delegate.DynamicInvoke(this, args);
                }

                // True means a subscriber has taken over the change, so the caller must leave
                // native mode unchanged.
                return args.Handled;
            }

            return false;
        }

        /// <summary>
        /// Raise On Closeable TabItem Created
        /// </summary>
        /// <param name="tabItem"></param>
        internal void RaiseOnCloseableTabItemCreated(SmartpointUserControl spuc, CloseableTabItem tabItem)
        {
            if (CloseableTabItemCreate != null)
            {
                var args = new UIHelperArgs();
                // The args carry the tab's native mode and the user control's full-screen state as
                // they are at creation.
                args.NativeMode = tabItem.IsNativeMode;
                args.FullScreenMode = spuc.IsFullScreenMode;
                args.Source = spuc;
                // The event delegate itself is passed as the sender. The source user control
                // travels in args.Source.
                this.CloseableTabItemCreate(this.CloseableTabItemCreate, args);
            }
        }

        /// <summary>
        /// Raise On FullScreenMode for a terminal window
        /// </summary>
        /// <param name="window"></param>
        /// <param name="screenMode"></param>
        internal void RaiseOnFullScreenMode(ISmartTerminalWindow window, bool screenMode)
        {
            if (this.FullScreenMode != null)
            {
                var args = new UIHelperArgs();
                args.FullScreenMode = screenMode;
                this.FullScreenMode(window, args);
            }
        }
        /// <summary>
        /// Raise On NativeMode for a CloseableTabItem
        /// </summary>
        /// <param name="tabItem"></param>
        /// <param name="nativeMode"></param>
        internal void RaiseOnNativeMode(CloseableTabItem tabItem, bool nativeMode)
        {
            if (this.NativeMode != null)
            {
                var args = new UIHelperArgs();
                args.NativeMode = nativeMode;
                this.NativeMode(tabItem, args);
            }
        }

        /// <summary>
        ///     Set smartRichTextBox character casing to capitalize first character
        /// </summary>
        /// <param name="smartRichTextBox">
        ///     The smartRichTextBox.
        /// </param>
        internal void SetCapsLock(SmartRichTextBox smartRichTextBox)
        {
            // Call internal _editor member
            object editorObj = typeof (TextBoxBase).InvokeMember(
                "_editor",
                BindingFlags.GetField | BindingFlags.NonPublic | BindingFlags.Instance,
                null,
                smartRichTextBox,
                null);

            // Call internal _flags member
            // ReSharper disable PossibleNullReferenceException            
            editorObj.GetType().InvokeMember(
                "_flags",
                BindingFlags.SetField | BindingFlags.NonPublic | BindingFlags.Instance,
                null,
                editorObj,
                new object[] { false });
            // ReSharper restore PossibleNullReferenceException
            smartRichTextBox.SetValue(TextBox.CharacterCasingProperty, CharacterCasing.Upper);
        }

        /// <summary>
        ///     Notifies all subscribers that the terminal window connection status has changed (Cmd to Native / Native to Cmd)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="newType"></param>
        internal void TerminalConnectionChangeNotify(ISmartTerminalWindow sender, ConnectionType newType)
        {
            var args = new TerminalConnectionChangedArgs();
            args.NewConnectionType = newType;

            // The args are built even when nobody is subscribed, and the event is raised only when
            // there are handlers.
            if (ConnectionChange != null)
            {
                ConnectionChange(sender, args);
            }
        }

        /// <summary>
        /// Toggles between the Insert and Normal modes of the Caret.
        /// </summary>
        /// <param name="teControl"></param>
        internal void ToggleInsertNormalMode(TEControl teControl)
        {
            //Get the Caret    
            PropertyInfo XIBeam =
                typeof (TextBox).GetProperty("Caret",
                                             BindingFlags.Instance | BindingFlags.NonPublic);
            // The caret is read through a non-public property found by reflection. If the property
            // lookup fails, a null reference is thrown here.
            object obj_caret = XIBeam.GetValue(teControl.TerminalRTB, null);
            PropertyInfo Ins =
                obj_caret.GetType().GetProperty("IsInInsertMode",
                                                BindingFlags.NonPublic |
                                                BindingFlags.Instance);
            // Insert mode is set to the opposite of InsertMode, and character casing is then
            // reapplied.
            Ins.SetValue(obj_caret, !InsertMode, null);

            SetCapsLock(teControl.TerminalRTB);
        }       

        protected virtual void RaiseOnPCCChanged(EventArgs e)
        {
            // The handler is copied to a local first so that an unsubscribe between the null check
            // and the call cannot cause a null call.
            EventHandler<EventArgs> handler = this.OnPCCChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        internal virtual void RaiseOnBrowserStartNavigation(Awesomium.Core.CoreStartEventArgs arguments)
        {
            EventHandler<Awesomium.Core.CoreStartEventArgs> handler = this.OnBrowserStartNavigation;
            if (handler != null)
            {
                handler(this, arguments);
            }
        }

        internal virtual void RaiseOnClosingBrowserWindow(ISmartpointWindow browserWindow)
        {
            EventHandler<SmartpointWindowEventArgs> handler = this.OnClosingBrowserWindow;
            if (handler != null)
            {
                SmartpointWindowEventArgs eventArgs = new SmartpointWindowEventArgs { Window = browserWindow };
                handler(this, eventArgs);
            }
        }

        private static void WbNavigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            WebBrowser wb = sender as WebBrowser;
            if (wb != null)
            {
                // The browser takes focus after every completed navigation.
                wb.Focus();
            }
        }
        private static void WbNavigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
            WebBrowser wb = sender as WebBrowser;
            FieldInfo fiComWebBrowser = typeof(WebBrowser).GetField("_axIWebBrowser2",
                                                   BindingFlags.Instance | BindingFlags.NonPublic);
            // If the non-public COM field is missing or not yet set, the browser is left as it is.
            if (fiComWebBrowser == null)
                return;

            object objComWebBrowser = fiComWebBrowser.GetValue(wb);
            if (objComWebBrowser == null)
                return;
            // Setting Silent on the underlying browser stops it from showing its own script error
            // dialogs.
            objComWebBrowser.GetType().InvokeMember("Silent", BindingFlags.SetProperty,
                                                                              null, objComWebBrowser, new object[] { true });
        }

        #endregion

        #region Methods

        private static void SaveSettings(bool dontDisplayMessageAgain)
        {
            // The setting is the inverse of the checkbox: ticking "don't display again" stores
            // false.
            Settings.Default.DisplayWhenResolutionChanges = !dontDisplayMessageAgain;
            Settings.Default.Save();
        }

        private void ResetResolutionChanged()
        {
            // The lock file is removed first because the application restarts at the end of this
            // method.
            DeleteFileLock();

            //We delete the WindowSettings.bin file to avoid loading lastsettings
            if (Instance.WindowSettingsFile.Exists)
                Instance.WindowSettingsFile.Delete();

            //the size of the display changed, we need to reload the windows locations settings but resetting the default RuntimeFileData instead of the previous data.
            bool result = Instance.CurrentWindowsManager.LoadWindowLocationsSettings(true);

            // The message box is queued on the terminal's dispatcher rather than shown inline, so
            // this method goes on to the restart without waiting for the user.
            Instance.CurrentTEControl.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() => Instance.ShowMessageBox(Fenvato.Smartpoint.Properties.Resources.RECALCULATE_WINDOW_POSTIONS, MessageBoxButton.OK, MessageBoxImage.Information, Application.Current.MainWindow)));

            // The handler is detached before restarting so a further display change cannot start
            // this reset a second time.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= this.SystemEvents_DisplaySettingsChanged;
            CoreHelper.Instance.RestartSmartpoint();
        }
        

        private bool ExistInPanelForInsert(ISmartTerminalWindow smartpointWindow, SmartCustomToolbarButton view, ObservableCollection<SmartCustomToolbarButton> panel)
        {
            bool exists = false;

            // Null entries in the visible toolbar are skipped. Names are compared without regard
            // to case.
            foreach (SmartCustomToolbarButton ccCommand in smartpointWindow.DraggableToolbarVisible)
            {
                if (ccCommand != null && ccCommand.Name.Equals(view.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    exists = true;
                    break;
                }                
            }

            // Insert is allowed only when the panel exists and the button's name is in neither the
            // visible nor the hidden toolbar. Hidden names are compared by upper-casing both.
            return panel != null && !exists && !smartpointWindow.DraggableToolbarHidden.Any(tempView => tempView.Name.ToUpper().Equals(view.Name.ToUpper()));        
        }


        /// <summary>
        /// Process the visual tree recursively.
        /// </summary>
        /// <param name="v"></param>
        private void ProcessVisualTree(Visual v)
        {
            string vname = null;

            indentDepth++;

            if (v is FrameworkElement)
            {
                vname = ((FrameworkElement)v).Name;
            }

            // Every visual is recorded, whether or not it is a FrameworkElement. The element name
            // is read only for FrameworkElements.
            _VisualTreeList.Add(v);

            // The child count is read again on each pass, and each child is walked depth-first
            // before the next one.
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(v); i++)
            {
                ProcessVisualTree(VisualTreeHelper.GetChild(v, i) as Visual);
            }

            indentDepth--;
        }


        #endregion
    }
}
