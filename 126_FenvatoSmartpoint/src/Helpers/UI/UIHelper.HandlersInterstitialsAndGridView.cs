/*
 * Gives UIHelper its busy-cursor handling, terminal window event handlers, interstitial progress
 * messages, image URL checking, an input dialog, grid-view switching and XML serialization of
 * window layouts. The busy state is a flag plus a wait cursor, and an idle-priority dispatcher
 * timer clears it once queued UI work has run. ActivateGridViewMode enters grid view: it takes the
 * DoubleTEControls out of the first two tabs, hosts them in a grid control in the left panel,
 * moves the Tools menu items and subscribes SmartpointUserControl_OnLeftPanelClosed. That handler
 * reverses these steps when the left panel closes and then unsubscribes itself.
 * AppendWindowElement calls SetAttributesWindowsLocations for position and size attributes, adds
 * terminal settings for terminal windows and appends the result to a template element.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.CommonLibrary.Services;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.PNR;
using Brushes = System.Windows.Media.Brushes;
using Color = System.Windows.Media.Color;

namespace Fenvato.Smartpoint.Helpers.UI
{
    using DoubleTEControl = Fenvato.Smartpoint.Controls.DoubleTEControl;
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;
    using TETabControl = Fenvato.Smartpoint.Controls.TETabControl;
    using SmartDialogInputWindow = Fenvato.Smartpoint.Controls.SmartDialogInputWindow;
    /// <summary>
    ///   This class provides basic user interface services that are independent of the type of
    ///   client.
    /// </summary>
    public partial class UIHelper
    {
        /// <summary>Sets the busy state for applications and cursors.</summary>
        /// <param name="busy">True to set the state to busy, false to set the state to not busy.</param>
        private void SetBusyState(bool busy)
        {
            // The guard makes repeated calls with the same value do nothing, so a busy period
            // starts at most one idle timer and the cursor changes once per change of state.
            if (busy != isBusy)
            {
                isBusy = busy;
                // Cursors.Wait applies to the whole application while busy; a null OverrideCursor
                // hands the cursor choice back to each element.
                Mouse.OverrideCursor = busy ? Cursors.Wait : null;

                if (isBusy)
                {
                    // This DispatcherTimer constructor starts the timer itself. With a zero
                    // interval at ApplicationIdle priority, its tick runs as soon as the
                    // dispatcher has drained its higher-priority work. dispatcherTimer_Tick then
                    // clears the busy state, so the wait cursor lasts until the UI has caught up
                    // with what was queued while busy. The timer is not stored in a field.
                    new DispatcherTimer(TimeSpan.FromSeconds(0), DispatcherPriority.ApplicationIdle,
                                        dispatcherTimer_Tick, Application.Current.Dispatcher);
                }
            }
        }

        /// <summary>
        /// Closes the sender when it is an ISmartpointWindow; any other sender is ignored.
        /// </summary>
        private void TerminalWindowClosed(object sender, EventArgs e)
        {
            ISmartpointWindow hotPadWindow = sender as ISmartpointWindow;
            if (hotPadWindow != null)
            {
                hotPadWindow.Close();
            }
        }

        /// <summary>
        /// Closing is raised before the window is gone, so passing the cancelable args on lets
        /// CheckLastTerminalWindow act while the close can still be cancelled through them.
        /// </summary>
        private void TerminalWindow_Closing(object sender, CancelEventArgs e)
        {
            CheckLastTerminalWindow(e);
        }

        /// <summary>Handles the Tick event of the dispatcherTimer control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // The timer arrives as the sender. Stopping it after clearing the busy state keeps the
            // zero-interval timer from ticking again on every idle pass.
            var dispatcherTimer = sender as DispatcherTimer;
            if (dispatcherTimer != null)
            {
                SetBusyState(false);
                dispatcherTimer.Stop();
            }
        }

        /// <summary>Handles the Loaded event of the spw control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void spw_Loaded(object sender, RoutedEventArgs e)
        {
            // Fix the TEControls
            ISmartTerminalWindow smarterm = sender as ISmartTerminalWindow;
            // Only terminal windows have TEControls to format; other senders that raise Loaded are
            // skipped.
            if (smarterm != null)
            {
                // Each TEControl of the window's user control is formatted once the window has
                // loaded.
                foreach (TEControl te in smarterm.SmartpointUserControl.TEControls)
                {
                    te.FormatTEControl();
                }
            }
        }

        /// <summary>The set attributes windows locations.</summary>
        /// <param name = "window">The window.</param>
        /// <param name = "xmlDocument">The xml Doc.</param>
        /// <param name="containingArea">The new containingArea.</param>
        /// <returns>The System.Xml.XmlElement.</returns>
        private XmlElement SetAttributesWindowsLocations(ISmartpointWindow window, XmlDocument xmlDocument, object containingArea = null)
        {
            // Initialize size and x,y if the containing boundaries are provided.
            var providedArea = new Rect();
            // containingArea is typed object but must hold a boxed Rect when given, because any
            // other type makes the cast throw InvalidCastException. Without it, providedArea stays
            // an empty Rect at 0,0 and is only read after being replaced by the container area.
            if (containingArea != null)
            {
                providedArea = (Rect)containingArea;
            }

            var windowNode = xmlDocument.CreateElement("SmartpointWindow");

            // The window ID is also written to the verbose trace for each window serialized.
            var attrWindowId = xmlDocument.CreateAttribute("SmartWindowID");
            attrWindowId.InnerText = window.SmartWindowID;
            Tracing.LogVerbose("Window with Name: " + attrWindowId.InnerText);

            var attrWindowTitle = xmlDocument.CreateAttribute("Title");
            attrWindowTitle.InnerText = window.Title;

            // Positions are written with the invariant number format, so 1024.5 is stored as
            // "1024.5" whatever the user's culture.
            var attrWindowLocationX = xmlDocument.CreateAttribute("LocationX");
            var attrWindowLocationY = xmlDocument.CreateAttribute("LocationY");
            // Set the window to its appropriate position
            if (containingArea != null)
            {
                // An unset WPF Left or Top is NaN, which the invariant format prints as the NaN
                // symbol, and comparing the strings detects that case. If either coordinate of the
                // given area is NaN, both coordinates are taken from GetContainerArea.
                if (providedArea.Left.ToString(CultureInfo.InvariantCulture.NumberFormat) == CultureInfo.InvariantCulture.NumberFormat.NaNSymbol ||
                    providedArea.Top.ToString(CultureInfo.InvariantCulture.NumberFormat) == CultureInfo.InvariantCulture.NumberFormat.NaNSymbol)
                {
                    providedArea = Instance.GetContainerArea();
                }

                attrWindowLocationX.InnerText = providedArea.Left.ToString(CultureInfo.InvariantCulture.NumberFormat);
                attrWindowLocationY.InnerText = providedArea.Top.ToString(CultureInfo.InvariantCulture.NumberFormat);
            }
            else
            {
                // Here each coordinate falls back on its own: the container area is fetched when
                // either one is NaN, but only the NaN coordinate is replaced. For example, Left
                // 200 and Top NaN give LocationX "200" and a LocationY taken from the container
                // area's Top.
                if (window.Left.ToString(CultureInfo.InvariantCulture.NumberFormat) == CultureInfo.InvariantCulture.NumberFormat.NaNSymbol ||
                    window.Top.ToString(CultureInfo.InvariantCulture.NumberFormat) == CultureInfo.InvariantCulture.NumberFormat.NaNSymbol)
                {
                    providedArea = Instance.GetContainerArea();
                }

                attrWindowLocationX.InnerText = window.Left.ToString(CultureInfo.InvariantCulture.NumberFormat) == CultureInfo.InvariantCulture.NumberFormat.NaNSymbol
                                            ? providedArea.Left.ToString(CultureInfo.InvariantCulture.NumberFormat)
                                            : window.Left.ToString(CultureInfo.InvariantCulture.NumberFormat);
                attrWindowLocationY.InnerText = window.Top.ToString(CultureInfo.InvariantCulture.NumberFormat) == CultureInfo.InvariantCulture.NumberFormat.NaNSymbol
                                            ? providedArea.Top.ToString(CultureInfo.InvariantCulture.NumberFormat)
                                            : window.Top.ToString(CultureInfo.InvariantCulture.NumberFormat);
            }

            // ActualWidth is zero before the window has been laid out, so the requested Width is
            // saved instead. For example, ActualWidth 0 and Width 800 store "800", while a
            // rendered ActualWidth of 812 stores "812". Height follows the same rule.
            var attrWindowWidth = xmlDocument.CreateAttribute("Width");
            attrWindowWidth.InnerText = window.ActualWidth > 0
                                           ? window.ActualWidth.ToString(CultureInfo.InvariantCulture.NumberFormat)
                                           : window.Width.ToString(CultureInfo.InvariantCulture.NumberFormat);
            var attrWindowHeight = xmlDocument.CreateAttribute("Height");
            attrWindowHeight.InnerText = window.ActualHeight > 0
                                           ? window.ActualHeight.ToString(CultureInfo.InvariantCulture.NumberFormat)
                                           : window.Height.ToString(CultureInfo.InvariantCulture.NumberFormat);
            // This marker is created and appended only when a containing area was passed, and then
            // it always reads "True"; its absence means the position came from the window itself.
            XmlAttribute attrLocationIsContained = null;
            if (containingArea != null)
            {
                attrLocationIsContained = xmlDocument.CreateAttribute("ContainerExistsAtCurrentResolution");
                attrLocationIsContained.InnerText = bool.TrueString;
            }

            XmlAttribute attrWindowInterfaceName = xmlDocument.CreateAttribute("Interface");
            attrWindowInterfaceName.InnerText = GetInterfaceAsString(window);

            // Attributes are appended in a fixed order: ID, title, X, Y, width, height, the
            // optional container marker, then the interface name.
            windowNode.Attributes.Append(attrWindowId);
            windowNode.Attributes.Append(attrWindowTitle);
            windowNode.Attributes.Append(attrWindowLocationX);
            windowNode.Attributes.Append(attrWindowLocationY);
            windowNode.Attributes.Append(attrWindowWidth);
            windowNode.Attributes.Append(attrWindowHeight);
            if (containingArea != null)
            {
                windowNode.Attributes.Append(attrLocationIsContained);
            }

            windowNode.Attributes.Append(attrWindowInterfaceName);
            return windowNode;
        }

        /// <summary>Activates the interstitial.</summary>
        /// <param name="message">The message.</param>
        /// <param name="useAsync">if set to <c>true</c> [use async].</param>
        public void StartInterstitial(string message, bool useAsync = false)
        {
            // With no current terminal window there is no interstitial to show, so the call does
            // nothing.
            if (CurrentSmartTerminalWindow == null)
            {
                return;
            }

            // Dispatcher.Invoke runs the assignment on the UI thread and blocks the caller until
            // it is done; Send is the highest dispatcher priority, so it runs ahead of queued
            // work. This branch only sets the messages and does not call StartProgress.
            if (useAsync)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            CurrentSmartTerminalWindow.Interstitial.Message1 = message;
                            CurrentSmartTerminalWindow.Interstitial.Message2 = string.Empty;
                        }), DispatcherPriority.Send);
            }
            else
            {
                // The direct branch sets the interstitial on the calling thread without
                // marshaling. StartProgress receives true here because useAsync is false in this
                // branch.
                CurrentSmartTerminalWindow.Interstitial.Message1 = message;
                CurrentSmartTerminalWindow.Interstitial.Message2 = string.Empty;
                CurrentSmartTerminalWindow.Interstitial.StartProgress(!useAsync);
            }
        }

        /// <summary>Activates the interstitial.</summary>
        /// <param name="message1">The message1.</param>
        /// <param name="message2">The message2.</param>
        /// <param name="useAsync">if set to <c>true</c> [use async].</param>
        public void StartInterstitial(string message1, string message2, bool useAsync = false)
        {
            if (CurrentSmartTerminalWindow == null)
            {
                return;
            }

            // This follows the same flow as the single-message overload, except that Message2
            // comes from the caller instead of being cleared.
            if (useAsync)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            CurrentSmartTerminalWindow.Interstitial.Message1 = message1;
                            CurrentSmartTerminalWindow.Interstitial.Message2 = message2;
                        }), DispatcherPriority.Send);
            }
            else
            {
                CurrentSmartTerminalWindow.Interstitial.Message1 = message1;
                CurrentSmartTerminalWindow.Interstitial.Message2 = message2;
                CurrentSmartTerminalWindow.Interstitial.StartProgress(!useAsync);
            }
        }

        /// <summary>The update interstitial.</summary>
        /// <param name="message1">The message 1.</param>
        /// <param name="message2">The message 2.</param>
        /// <param name="useAsync">if set to <c>true</c> the messages are updated asynchronously.</param>
        public void UpdateInterstitial(string message1, string message2, bool useAsync = false)
        {
            if (CurrentSmartTerminalWindow == null)
            {
                return;
            }

            if (useAsync)
            {
                // Unlike StartInterstitial, BeginInvoke queues the update and returns at once.
                // CurrentSmartTerminalWindow is read again when the delegate runs, not captured at
                // the time of the call.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(
                    new Action(
                        () =>
                        {
                            CurrentSmartTerminalWindow.Interstitial.Message1 = message1;
                            CurrentSmartTerminalWindow.Interstitial.Message2 = message2;
                        }), DispatcherPriority.Send);
            }
            else
            {
                // The synchronous update also calls StartProgress(true), so an update without
                // useAsync starts progress as well as changing the text.
                CurrentSmartTerminalWindow.Interstitial.Message1 = message1;
                CurrentSmartTerminalWindow.Interstitial.Message2 = message2;
                CurrentSmartTerminalWindow.Interstitial.StartProgress(!useAsync);
            }
        }

        /// <summary>Ends the interstitial.</summary>
        public void EndInterstitial()
        {
            if (CurrentSmartTerminalWindow == null)
            {
                return;
            }

            // EndProgress is called directly on the calling thread; unlike the async start and
            // update paths, no dispatcher marshaling happens here.
            CurrentSmartTerminalWindow.Interstitial.EndProgress();
        }

        /// <summary>
        ///   Verifies if the Absolute Url of an Image exist (not Null) and also is available for web download
        /// </summary>
        /// <param name="absoluteUrl">
        ///   Image AbsoluteURI is the String Representation of the Uri
        /// </param>
        /// <returns>
        ///   True if ImageAbsoluteURI exists and is an available Image for download.
        /// </returns>
        public static bool ValidateUrlImage(string absoluteUrl)
        {
            // Validates Image Exist
            Uri uris;

            // Only an absolute URI passes this step. Null, empty or relative input such as
            // "images/logo.png" makes TryCreate fail, and the method returns false without
            // touching the cache or the network.
            bool flag = Uri.TryCreate(absoluteUrl, UriKind.Absolute, out uris);

            if (flag)
            {
                // Image is not in the cache, so check if it is valid
                if (!ImageCacheService.Instance.ExistImageInCache(uris))
                {                    
                        // Validates Image can be downloaded as Image for Smartpoint other wise use resources image
                        using (WebClient browser = new WebClient())
                        {
                            try
                            {
                                // A cached image counts as valid without a download. Otherwise the
                                // image is fetched and decoded with System.Drawing only to prove
                                // it is readable, and the decoded object is not kept.
                                using (Stream imageStream = browser.OpenRead(uris))
                                {
                                    if (imageStream != null)
                                    {
                                        System.Drawing.Image newBackgroundButtonImage = System.Drawing.Image.FromStream(imageStream);
                                    }
                                }
                            }
                            catch (ArgumentException)
                            {
                                // Image.FromStream throws ArgumentException when the data is not a
                                // valid image format, so content such as an HTML page yields
                                // false.
                                flag = false;
                            }
                            catch (WebException)
                            {
                                // WebClient reports network failures and HTTP error statuses as
                                // WebException, which also yields false. Other exception types are
                                // not caught and reach the caller.
                                flag = false;
                            }
                        }
                    }
                }
            

            return flag;
        }

        /// <summary>
        ///   Verifies if the location of the window is different than default
        /// </summary>
        /// <paramref name="window"/>
        /// The owner (passed by ref, be careful)
        /// <returns>Return <c>true</c> if the window position has been saved before, otherwise it returns <c>false</c></returns>
        public bool AreWindowPositionsSaved(ISmartpointWindow window)
        {
            // Delegates to CurrentWindowsManager on the shared Instance.
            return Instance.CurrentWindowsManager.AreWindowPositionsSaved(window);
        }

        /// <summary>
        ///   Shows the input dialog.
        /// </summary>
        /// <param name = "title">The title.</param>
        /// <param name = "caption">The caption.</param>
        /// <param name = "inputText">The input text.</param>
        /// <param name="editedText">The edited text, or an empty string if the dialog was not accepted.</param>
        /// <returns>True if the Accept button is click.</returns>
        public bool ShowInputDialog(string title, string caption, string inputText, out string editedText)
        {
            SmartDialogInputWindow smartDialogInputWindow = new SmartDialogInputWindow();
            smartDialogInputWindow.Title = title;
            smartDialogInputWindow.CaptionText = caption;
            smartDialogInputWindow.InputText = inputText;
            // ShowDialog blocks until the modal window closes.
            smartDialogInputWindow.ShowDialog();

            // DialogResult is a nullable bool, so only an explicit true counts as accepted.
            // Closing the window any other way leaves null or false, and the caller gets an empty
            // string and false rather than the partly edited text.
            if (smartDialogInputWindow.DialogResult == true)
            {
                editedText = smartDialogInputWindow.InputText;
                return true;
            }
            else
            {
                editedText = string.Empty;
                return false;
            }
        }

        /// <summary>
        /// The activate grid view mode.
        /// </summary>
        /// <param name="smartpointUserControl">
        /// The smartpoint user control.
        /// </param>
        public void ActivateGridViewMode(SmartpointUserControl smartpointUserControl)
        {
            // Grid view is gated by the EnableGridView setting; when it is off, nothing changes.
            if (Fenvato.Smartpoint.Properties.Settings.Default.EnableGridView == false)
            {
                return;
            }

            var currentTeControl = smartpointUserControl.CurrentTEControl;
            TETabControl tabControl = smartpointUserControl.TETabControl;

            // Grid view needs two tabs. The loop bound 2 - Count is recomputed on each pass as
            // tabs are added. With one tab, i=1 passes, a tab is added, and then i=2 against 2-2=0
            // stops. Each new tab is selected, and DoEvents lets the UI process it before
            // continuing.
            if (tabControl.Items.Count < 2)
            {
                for (int i = 1; i <= (2 - tabControl.Items.Count); i++)
                {
                    SmartpointCommands.NewTerminalTab.Execute(null, null);

                    tabControl.SelectedItem = tabControl.Items.OfType<CloseableTabItem>().Last();

                    CoreHelper.Instance.DoEvents();
                }
            }

            // If two tabs still do not exist, grid view is abandoned before anything is moved.
            if (tabControl.Items.Count < 2)
            {
                return;
            }

            // Pumping events and updating the layout here gives the TE controls the ActualWidth
            // values that the window width calculation below reads.
            CoreHelper.Instance.DoEvents();

            smartpointUserControl.UpdateLayout();

            // The grid control is created lazily and kept on the user control; the left-panel
            // close handler sets it back to null.
            if (smartpointUserControl.gridTerminalControl == null)
            {
                smartpointUserControl.gridTerminalControl = new SmartTerminalGridControl();
            }

            // A WPF element can have only one logical parent, so each DoubleTEControl is detached
            // from its tab by clearing Content before it is placed in the grid control.
            DoubleTEControl firstTE = ((CloseableTabItem)tabControl.Items[0]).DoubleTEControl;
            ((CloseableTabItem)tabControl.Items[0]).Content = null;

            DoubleTEControl secondTE = ((CloseableTabItem)tabControl.Items[1]).DoubleTEControl;
            ((CloseableTabItem)tabControl.Items[1]).Content = null;

            // Only the first two tabs are moved into the grid. When the focused TE sits in the
            // third or a later tab, focus goes to the first tab's top TE; otherwise the current TE
            // keeps focus.
            TEControl focusedTeControl = this.FocusNotOnFirstOrSecondTe(smartpointUserControl, currentTeControl) ?
                firstTE.TopTEControl : currentTeControl;

            // The Tools menu items are moved into a new menu at the top of the grid control, since
            // a menu item can sit in only one menu at a time; the close handler moves them back.
            var menu = new SmartTerminalMenu();
            ChangeToolMenuItemsVisualParent(smartpointUserControl.SmartTerminalMenu.ToolsMenuItem, menu.ToolsMenuItem);

            smartpointUserControl.gridTerminalControl.TopMenuControl = menu;
            smartpointUserControl.gridTerminalControl.LeftTopTEControl = firstTE;
            smartpointUserControl.gridTerminalControl.RightTopTEControl = secondTE;

            smartpointUserControl.LeftPanel.Content = smartpointUserControl.gridTerminalControl;
            smartpointUserControl.IsInGridView = true;
            // Manual sizing stops the window from resizing to its content, so the explicit width
            // set below holds. PreviousWidth is saved so the close handler can restore it.
            smartpointUserControl.SmartTerminalWindow.SizeToContent = SizeToContent.Manual;
            smartpointUserControl.SmartTerminalWindow.PreviousWidth = smartpointUserControl.SmartTerminalWindow.Width;

            if (smartpointUserControl.gridTerminalControl != null && 
                smartpointUserControl.gridTerminalControl.LeftTopTEControl != null &&
                smartpointUserControl.gridTerminalControl.RightTopTEControl != null)
            {
                // The new width is both TE widths plus fixed extras of 84 and 245, capped at the
                // current screen width. For example, two 600-wide TEs give 600 + 600 + 329 = 1529,
                // so on a 1366-wide screen MinWidth and Width both become 1366.
                double width = smartpointUserControl.gridTerminalControl.LeftTopTEControl.ActualWidth +
                               smartpointUserControl.gridTerminalControl.RightTopTEControl.ActualWidth + 84 + 245;

                if (width > CurrentScreen.Bounds.Width)
                {
                    smartpointUserControl.SmartTerminalWindow.MinWidth = smartpointUserControl.SmartTerminalWindow.Width = CurrentScreen.Bounds.Width;                    
                }
                else
                {
                    smartpointUserControl.SmartTerminalWindow.MinWidth = smartpointUserControl.SmartTerminalWindow.Width = width;
                }
            }
            else
            {
                // Without both TE controls, the minimum falls back to the user control's
                // TotalMinWidth, and Width is left as it was.
                smartpointUserControl.SmartTerminalWindow.MinWidth = smartpointUserControl.SmartTerminalWindow.SmartpointUserControl.TotalMinWidth;
            }

            // MaxWidth is capped at the screen width in every case.
            smartpointUserControl.SmartTerminalWindow.MaxWidth = CurrentScreen.Bounds.Width;

            smartpointUserControl.SmartTerminalWindow.UpdateLayout();
            // Remaximize reapplies the maximized state so that a maximized window takes up the new
            // width limits.
            Remaximize(smartpointUserControl.SmartTerminalWindow);

            // The close handler is subscribed each time grid view is entered and removes itself
            // when it runs.
            Instance.OnPanelClosed += SmartpointUserControl_OnLeftPanelClosed;

            EventHandler<UIHelperArgs> eventHandler = null;
            // The lambda refers to its own variable so it can unsubscribe itself. It acts once, on
            // the first Left panel open after this point, and focuses the TE chosen above; opens
            // of other panels leave it subscribed.
            eventHandler = (sender, e) =>
            {
                if (e.Panel == Panels.Left)
                {
                    smartpointUserControl.SmartTerminalWindow.FocusInput(focusedTeControl);
                    Instance.OnPanelOpened -= eventHandler;
                }
            };

            Instance.OnPanelOpened += eventHandler;

            // Because the subscription comes before ShowPanel, an OnPanelOpened raised during this
            // call reaches the focus handler.
            Instance.ShowPanel(smartpointUserControl, Panels.Left);

            // Both TE pairs are formatted again now that they are hosted in the grid control.
            firstTE.GetTEControls().ToList().ForEach(t => t.FormatTEControl());
            secondTE.GetTEControls().ToList().ForEach(t => t.FormatTEControl());
        }

        /// <summary>
        /// Returns true only when the current TE is the top or bottom TE of some tab and that tab
        /// is the third or a later one, because the loop breaks on the match with counter equal to
        /// the tab's position. For example, a match in the first tab gives counter 1 and false, a
        /// match in the third tab gives counter 3 and true, and no match gives false whatever the
        /// tab count.
        /// </summary>
        private bool FocusNotOnFirstOrSecondTe(SmartpointUserControl smartpointUserControl, TEControl currentTeControl)
        {
            int counter = 0;
            bool isFocusOnFirstOrSecondTeControl = false;
            // The foreach cast assumes every tab item is a CloseableTabItem; any other item type
            // throws InvalidCastException.
            foreach (CloseableTabItem closeableTabItem in smartpointUserControl.TETabControl.Items)
            {
                counter++;

                if (object.Equals(closeableTabItem.DoubleTEControl.TopTEControl, currentTeControl) ||
                    object.Equals(closeableTabItem.DoubleTEControl.BottomTEControl, currentTeControl))
                {
                    isFocusOnFirstOrSecondTeControl = true;
                    break;
                }
            }

            return isFocusOnFirstOrSecondTeControl && counter > 2;
        }

        private void SmartpointUserControl_OnLeftPanelClosed(object sender, UIHelperArgs e)
        {
            var receivedUc = sender as SmartpointUserControl;
            // Acts only when a SmartpointUserControl reports its Left panel closing and still
            // holds a grid control.
            if (receivedUc != null && e.Panel == Panels.Left)
            {
                TETabControl tabControl = receivedUc.TETabControl;
                if (receivedUc.gridTerminalControl != null)
                {
                    // The Tools menu items are restored first, and then each DoubleTEControl goes
                    // back to its original tab; tabs 0 and 1 must still exist, or the indexing
                    // throws.
                    ChangeToolMenuItemsVisualParent(receivedUc.gridTerminalControl.TopMenuControl.ToolsMenuItem, receivedUc.SmartTerminalMenu.ToolsMenuItem);

                    ((CloseableTabItem)tabControl.Items[0]).Content = receivedUc.gridTerminalControl.LeftTopTEControl;
                    ((CloseableTabItem)tabControl.Items[1]).Content = receivedUc.gridTerminalControl.RightTopTEControl;

                    // Clearing the grid control's references releases the TE controls from it
                    // before the grid control itself is dropped, so the next activation builds a
                    // new one.
                    receivedUc.gridTerminalControl.LeftTopTEControl = null;
                    receivedUc.gridTerminalControl.RightTopTEControl = null;
                    receivedUc.gridTerminalControl = null;

                    // Both CurrentSmartpointUserControl and the received control are marked as out
                    // of grid view; these are different objects when the event comes from a
                    // control that is not current.
                    CurrentSmartpointUserControl.IsInGridView = false;
                    receivedUc.LeftPanelWidth = 50;

                    // The PNR results are refreshed from the current TE's connection once the
                    // controls are back in their tabs.
                    PnrHelper.Instance.RefreshResultsByBookingFile(PnrHelper.Instance.RefreshCurrentBookingFile(
                        false, receivedUc.CurrentTEControl, receivedUc.CurrentTEControl.Connection));

                    receivedUc.IsInGridView = false;

                    // Width limits are restored only when the terminal area is visible. A null
                    // parent skips this step, while a parent of another type makes the cast throw.
                    if (receivedUc.IsTerminalAreaVisible)
                    {
                        var smartTerminalWindow = (ISmartTerminalWindow)receivedUc.Parent;
                        if (smartTerminalWindow != null)
                        {
                            // With the PNR viewer hidden, the window width is fixed: MinWidth
                            // equals MaxWidth equals TotalMinWidth + 52, so 700 gives 752. With
                            // the viewer shown, the width saved on activation returns, MaxWidth is
                            // unbounded, and MinWidth is the tab control's width plus both
                            // vertical resize borders.
                            if (receivedUc.IsPnrViewerVisible == false)
                            {
                                smartTerminalWindow.MaxWidth = receivedUc.TotalMinWidth +
                                    52;
                                smartTerminalWindow.MinWidth = smartTerminalWindow.MaxWidth;
                            }
                            else
                            {
                                smartTerminalWindow.MaxWidth = double.PositiveInfinity;
                                smartTerminalWindow.Width = smartTerminalWindow.PreviousWidth;
                                smartTerminalWindow.MinWidth = receivedUc.TETabControl.ActualWidth +
                                                     SystemParameters.ResizeFrameVerticalBorderWidth * 2;
                            }

                            smartTerminalWindow.UpdateLayout();
                            Remaximize(smartTerminalWindow);
                        }
                    }

                    // This pairs with the subscription made on activation and happens only when a
                    // grid control was present.
                    Instance.OnPanelClosed -= SmartpointUserControl_OnLeftPanelClosed;

                    // Focus returns to the current TE once the layout is restored.
                    SmartpointCommands.GoToCurrentTE.Execute(null, null);
                }
            }
        }

        /// <summary>
        /// Always takes the first item. currentCollection is the same collection as origin.Items,
        /// so each Remove shrinks Count, and the loop ends when origin is empty.
        /// </summary>
        private static void ChangeToolMenuItemsVisualParent(SmartMenuItem origin, SmartMenuItem destiny)
        {
            var currentCollection = origin.Items;
            while (currentCollection.Count > 0)
            {
                var item = currentCollection[0];
                // The item is removed before being added elsewhere, because a WPF element cannot
                // be the logical child of two items controls.
                origin.Items.Remove(item);

                // Only SmartTerminalMenu or MenuItem items whose Name is not already found in the
                // destination's name scope are added. Anything else, such as a Separator, is
                // removed from the origin and not placed anywhere.
                if ((item is SmartTerminalMenu
                    && destiny.FindName(((SmartTerminalMenu)item).Name) == null)
                        || (item is MenuItem
                        && destiny.FindName(((MenuItem)item).Name) == null)
                    )
                {
                    destiny.Items.Add(item);
                }
            }
        }

        private static void Remaximize(ISmartTerminalWindow smartTerminalWindow)
        {
            // Only a maximized window is toggled to Normal and back, which makes it maximize again
            // under its changed MinWidth and MaxWidth; normal or minimized windows are left alone.
            if (smartTerminalWindow != null && smartTerminalWindow.WindowState == WindowState.Maximized)
            {
                smartTerminalWindow.WindowState = WindowState.Normal;
                smartTerminalWindow.WindowState = WindowState.Maximized;
            }
        }

        private void AppendWindowElement(ISmartpointWindow window, XmlDocument xmldoc, XmlElement Template)
        {
            // No containing area is passed, so the position comes from the window's own Left and
            // Top, with the container area as fallback.
            XmlElement xmlElementWindow = this.SetAttributesWindowsLocations(window, xmldoc);

            if (window is ISmartTerminalWindow)
            {
                // Only terminal windows get the extra attributes. A non-null but empty TEControls
                // collection makes First throw InvalidOperationException.
                IEnumerable<TEControl> teControls = ((ISmartTerminalWindow)window).SmartpointUserControl.TEControls;
                if (teControls != null)
                {
                    // Append font size and other properties to the window element
                    TEControl teControl = teControls.First();

                    // Font values come from the first TE control only.
                    var xmlAttrWindowFontFamily = xmldoc.CreateAttribute("FontFamily");
                    xmlAttrWindowFontFamily.InnerText = teControl.TerminalRTB.FontFamily.ToString();

                    var xmlAttrFontSize = xmldoc.CreateAttribute("FontSize");
                    // FontSize uses the invariant culture, so 12.5 stays "12.5".
                    xmlAttrFontSize.InnerText = teControl.TerminalRTB.FontSize.ToString(CultureInfo.InvariantCulture);

                    var xmlAttrFontWeight = xmldoc.CreateAttribute("FontWeight");
                    xmlAttrFontWeight.InnerText = teControl.TerminalRTB.Document.FontWeight.ToString();

                    var xmlAttrIsPnrViewerVisible = xmldoc.CreateAttribute("IsPnrViewerVisible");
                    // Booleans are written with bool.ToString, giving "True" or "False".
                    xmlAttrIsPnrViewerVisible.InnerText = teControl.SmartpointUserControl.IsPnrViewerVisible.ToString();

                    var xmlAttrIsTerminalAreaVisible = xmldoc.CreateAttribute("IsTerminalAreaVisible");
                    xmlAttrIsTerminalAreaVisible.InnerText = teControl.SmartpointUserControl.IsTerminalAreaVisible.ToString();

                    var xmlAttrIsInGridView = xmldoc.CreateAttribute("IsInGridView");
                    xmlAttrIsInGridView.InnerText = teControl.SmartpointUserControl.IsInGridView.ToString();

                    var xmlAttrPnrViewerZoomLevel = xmldoc.CreateAttribute("PnrViewerZoomLevel");
                    xmlAttrPnrViewerZoomLevel.InnerText = teControl.SmartpointUserControl.PnrViewerControl.ZoomLevel.ToString(CultureInfo.InvariantCulture);

                    var xmlAttrConnectionTypeId = xmldoc.CreateAttribute("ConnectionTypeId");
                    // A missing connection type is filled in on the live configuration with the
                    // default available type before saving, so the window keeps that default
                    // afterwards too.
                    if (((ISmartTerminalWindow)window).SmartpointUserControl.TEConfiguration.ConnectionType == null)
                    {
                        ((ISmartTerminalWindow)window).SmartpointUserControl.TEConfiguration.ConnectionType = CoreHelper.Instance.TerminalCommunication.GetDefaultAvalilableConnectionType;
                    }

                    xmlAttrConnectionTypeId.InnerText = ((ISmartTerminalWindow)window).SmartpointUserControl.TEConfiguration.ConnectionType.Id;

                    var xmlAttrPrimaryCrypticLanguage = xmldoc.CreateAttribute("PrimaryCrypticLanguage");
                    xmlAttrPrimaryCrypticLanguage.InnerText = ((ISmartTerminalWindow)window).SmartpointUserControl.TEConfiguration.PrimaryCrypticLanguage;

                    var xmlAttrSecondaryCrypticLanguage = xmldoc.CreateAttribute("SecondaryCrypticLanguage");
                    // A null or empty secondary language is taken from GetSecondaryCrypticLanguage
                    // for the first TE control instead.
                    if (!string.IsNullOrEmpty(((ISmartTerminalWindow)window).SmartpointUserControl.TEConfiguration.SecondaryCrypticLanguage))
                    {
                        xmlAttrSecondaryCrypticLanguage.InnerText = ((ISmartTerminalWindow)window).SmartpointUserControl.TEConfiguration.SecondaryCrypticLanguage;
                    }
                    else
                    {
                        // Figure out based on the descendant tool.
                        xmlAttrSecondaryCrypticLanguage.InnerText = Instance.GetSecondaryCrypticLanguage(teControl);
                    }

                    var xmlAttrAllowWidthResize = xmldoc.CreateAttribute("AllowWidthResize");
                    xmlAttrAllowWidthResize.InnerText = ((ISmartTerminalWindow)window).SmartpointUserControl.TEConfiguration.AllowWidthResize.ToString();

                    var xmlAttrKeyboardMapping = xmldoc.CreateAttribute("KeyboardMapping");
                    // A null keyboard mapping is stored as an empty string rather than leaving the
                    // attribute out.
                    xmlAttrKeyboardMapping.InnerText = ((ISmartTerminalWindow)window).SmartpointUserControl.TEConfiguration.KeyboardMapping != null ? ((ISmartTerminalWindow)window).SmartpointUserControl.TEConfiguration.KeyboardMapping.Name : string.Empty;

                    // The terminal attributes follow the location ones in this fixed order, with
                    // AllowWidthResize last.
                    xmlElementWindow.Attributes.Append(xmlAttrWindowFontFamily);
                    xmlElementWindow.Attributes.Append(xmlAttrFontSize);
                    xmlElementWindow.Attributes.Append(xmlAttrFontWeight);
                    xmlElementWindow.Attributes.Append(xmlAttrIsPnrViewerVisible);
                    xmlElementWindow.Attributes.Append(xmlAttrIsTerminalAreaVisible);
                    xmlElementWindow.Attributes.Append(xmlAttrIsInGridView);
                    xmlElementWindow.Attributes.Append(xmlAttrPnrViewerZoomLevel);
                    xmlElementWindow.Attributes.Append(xmlAttrConnectionTypeId);
                    xmlElementWindow.Attributes.Append(xmlAttrPrimaryCrypticLanguage);
                    xmlElementWindow.Attributes.Append(xmlAttrSecondaryCrypticLanguage);
                    xmlElementWindow.Attributes.Append(xmlAttrKeyboardMapping);
                    xmlElementWindow.Attributes.Append(xmlAttrAllowWidthResize);
                }
            }

            // The finished element, with or without terminal attributes, is added as the last
            // child of Template.
            var appendedNode = Template.AppendChild(xmlElementWindow);
        }
    }
}
