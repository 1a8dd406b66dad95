using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using Fenvato.DesktopHelper;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Controls.CrypticSettingsConnection.ViewModels;
using Fenvato.Smartpoint.Controls.CrypticSettingsConnection.Views;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.InstallationData;
using Fenvato.Smartpoint.Logging;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Helpers.UI
{
    using DoubleTEControl = Fenvato.Smartpoint.Controls.DoubleTEControl;
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;
    /// <summary>
    /// Class for helper UI manipulation methods
    /// </summary>
    public partial class UIHelper
    {
        #region Properties

        /// <summary>
        /// Gets a reference to current SmartpointWindow of the Window
        /// </summary>
        public virtual SmartpointUserControl CurrentSmartpointUserControl
        {
            get
            {
                return UIHelper.Instance.CurrentTEControl.SmartpointUserControl;
            }
        }

        /// <summary>
        /// Gets a reference to current PnrViewer of the Window
        /// </summary>
        public virtual PnrViewerControl CurrentPnrViewerControl
        {
            get
            {
                return UIHelper.Instance.CurrentTEControl.SmartpointUserControl.PnrViewerControl;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates if the terminal is in insert mode
        /// </summary>
        public bool InsertMode
        {
            get
            {
                return insertMode;
            }
            set
            {
                insertMode = value;
            }
        }

        /// <summary>
        /// Gets a reference to current SmartTerminalWindow of the Window
        /// </summary>
        public virtual ISmartTerminalWindow CurrentSmartTerminalWindow
        {
            get
            {
                return UIHelper.Instance.CurrentTEControl.SmartpointUserControl.SmartTerminalWindow;
            }
        }

        /// <summary>
        /// Gets a reference to current WindowsManager
        /// </summary>
        public IWindowsManager CurrentWindowsManager
        {
            get { return currentWindowsManager; }
            set { currentWindowsManager = value; }
        }

        /// <summary>
        /// Gets the folder where Smartpoint saves data related to the user session
        /// </summary>
        public DirectoryInfo LocalAppDataFolder
        {
            get
            {
                // The folder is named after this product and version, so every session of this
                // version shares it under the installation's local application data folder.
                var folderPath = Path.Combine(InstalledData.LocalAppDataFolder.FullName, "Fenvato Smartpoint 7.1");
                var folder = new DirectoryInfo(folderPath);

                // Creation is tried on every read while the folder is missing, so a folder deleted
                // during the session is recreated the next time it is used.
                if (!folder.Exists)
                {
                    try
                    {
                        folder.Create();
                    }
                    catch (IOException e)
                    {
                        // On an IOException the user is told, the error is logged, and null is
                        // returned. Callers that dereference this property, such as
                        // WindowSettingsFile, must expect that.
                        var message = Resources.FOLDER_CREATION_ERROR_MESSAGE;

                        Tracing.LogError(e, message);
                        UIHelper.Instance.ShowMessageBox(message, MessageBoxImage.Error);
                        return null;
                    }
                }

                return folder;
            }
        }

        /// <summary>
        /// Gets list of custom quick commands configured by the user.
        /// </summary>
        public IEnumerable<QuickCommand> QuickCommands
        {
            get
            {
                return this.quickCommands;
            }
        }

        /// <summary>
        /// Gets a reference to the main Shell of Smartpoint.
        /// </summary>
        [Import("ShellWindow", typeof(Window), AllowDefault = true)]
        public Window ShellWindow { get; internal set; }

        /// <summary>
        /// Gets or sets the path of the skin file to be set.
        /// </summary>
        public string SkinFile { get; set; }

        /// <summary>
        /// Gets a reference to current instances of SmartTerminalWindow in Smartpoint
        /// </summary>
        public virtual ReadOnlyCollection<ISmartTerminalWindow> SmartTerminalWindows
        {
            // Each read takes a new snapshot, so later changes in the windows manager do not show
            // in a collection already returned.
            get { return CurrentWindowsManager.SmartTerminalWindows.ToList().AsReadOnly(); }
        }

        /// <summary>
        /// Gets a reference to current instances of Windows in Smartpoint
        /// </summary>
        public ReadOnlyCollection<ISmartpointWindow> SmartpointWindows
        {
            get { return CurrentWindowsManager.SmartpointWindows.ToList().AsReadOnly(); }
        }

        /// <summary>
        /// Gets the file where windows settings are stored.
        /// </summary>
        public FileInfo WindowSettingsFile
        {
            // The settings file name is appended with plain concatenation rather than
            // Path.Combine, so the resource value must carry its own leading separator.
            get { return new FileInfo(Instance.LocalAppDataFolder.FullName + Resources.WINDOW_SETTINGS_FILE); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Obtains the url of the airline icon
        /// </summary>
        /// <param name="airline">The airline IATA code.</param>
        /// <returns>A string with the url of the airline icon when succeeds; otherwise, returns an empty string 
        /// because could not found it.</returns>
        [ObsoleteAttribute("This method is Obsolete you have to use GetAirlineLogoUrl with parameters (string airline, bool isBigLogo)", false)]
        public static string GetAirlineLogoUrl(string airline)
        {
            return GetAirlineLogoUrl(airline, true);
        }

        /// <summary>
        /// Obtains the url of the airline icon
        /// </summary>
        /// <param name="airline">The airline IATA code.</param>
        /// <param name="isBigLogo">when it is true, the logo size to return is big otherwise it is the small logo size</param>
        /// <returns>A string with the url of the airline icon when succeeds; otherwise, returns an empty string 
        /// because could not found it.</returns>
        public static string GetAirlineLogoUrl(string airline, bool isBigLogo = true)
        {
            // The configured address for the chosen size wins. The built-in pattern below is used
            // only when the setting is absent or empty.
            var airlineLogoUrl = isBigLogo ? ConfigurationManager.AppSettings["AirlineLogoBigCdnUrl"]
                                            : ConfigurationManager.AppSettings["AirlineLogoSmallCdnUrl"];

            if (string.IsNullOrEmpty(airlineLogoUrl))
            {
                airlineLogoUrl = isBigLogo ? "http://c.totaltravel.sabre.com/media/com/getty/{0}.jpg"
                                       : "http://c.totaltravel.sabre.com/media/com/getty/{0}.gif";
            }

            // The airline code fills the {0} placeholder. A null, empty or whitespace-only code
            // yields an empty string rather than an address with a blank code.
            return (!string.IsNullOrEmpty(airline)) && !string.IsNullOrWhiteSpace(airline) ?
                                string.Format("" + airlineLogoUrl, airline) : string.Empty;
        }

        /// <summary>
        /// Gets the monitor in which the window is currently in.
        /// </summary>
        /// <param name="windowHandle">The window´s handle.</param>
        /// <returns>The <see cref="System.Windows.Forms.Screen"/> where the window is currently in.</returns>
        public System.Windows.Forms.Screen GetMonitorForWindow(IntPtr windowHandle)
        {
            return System.Windows.Forms.Screen.FromHandle(windowHandle);
        }

        /// <summary>
        /// Gets the monitor in which the window is currently in.
        /// </summary>
        /// <param name="window">The window in which the retrieval will be done.</param>
        /// <returns>The <see cref="System.Windows.Forms.Screen"/> where the window is currently in.</returns>
        public System.Windows.Forms.Screen GetMonitorForWindow(Window window)
        {
            // A null window falls back to the application's main window, so the result is the
            // screen that window is on.
            var hwnd = new System.Windows.Interop.WindowInteropHelper(window ?? Application.Current.MainWindow).Handle;
            return System.Windows.Forms.Screen.FromHandle(hwnd);
        }

        /// <summary>
        /// Enables and sets a helper to be used for testing purpose.
        /// </summary>
        /// <param name="testHelper">The UiHelper to be set and used during tests.</param>
        public static void EnableTestMode(UIHelper testHelper)
        {
            // This replaces the shared instance that every Instance call returns, so one test
            // helper affects all later callers until it is replaced.
            uiHelper = testHelper;
        }

        /// <summary>
        /// Enables the addition of new UI controls for a new Window.
        /// </summary>
        /// <param name="newSmartpointWindow">New SmartterminalWindow where the controls are added.</param>
        public void AddControlsToHeaderNewSmartTerminalWindow(ISmartTerminalWindow newSmartpointWindow)
        {
            // Order matters: the settings button, then the disabler, then the PCC text are
            // appended, so they appear in that order in the header.
            newSmartpointWindow.HeaderToolbar.Add(new CrypticSettingsConnectionButtonView() { DataContext = new CrypticSettingsConnectionFormViewModel(newSmartpointWindow) });
            newSmartpointWindow.HeaderToolbar.Add(new PluginDisablerControl());
            // The text block follows the window's own SmartpointUserControl, so each window shows
            // the PCC of its own connection.
            Binding binding = new Binding(BindingSourceNames.CURRENT_PCC) { Source = newSmartpointWindow.SmartpointUserControl };
            TextBlock textBlockCurrentPccConnectionTT = new TextBlock();
            var bb = textBlockCurrentPccConnectionTT.SetBinding(TextBlock.TextProperty, binding);
            textBlockCurrentPccConnectionTT.ToolTip = Resources.CURRENT_PCC_TOOLTIP;
            textBlockCurrentPccConnectionTT.Style = (Style)System.Windows.Application.Current.FindResource("HeaderTextBlocks");
            newSmartpointWindow.HeaderToolbar.Add(textBlockCurrentPccConnectionTT);
        }

        /// <summary>
        /// Adds the button to Draggable Toolbar.
        /// </summary>
        /// <param name="smartpointWindow">The smartpoint window.</param>
        /// <param name="view">The view.</param>
        public bool AddButtonToDraggableToolbar(ISmartTerminalWindow smartpointWindow, SmartCustomToolbarButton view)
        {
            // Buttons are matched by Name, so two distinct button instances with the same name
            // count as one.
            Func<SmartCustomToolbarButton, bool> IsEqualsName = r => r.Name.Equals(view.Name);

            var isAdded = false;
            var hiddenDraggableToolBar = smartpointWindow.DraggableToolbarHidden;
            // The dictionary is created on first use so the ContainsKey lookup below cannot meet a
            // null.
            this.InitializeListOfVisibleButtons(smartpointWindow);
            // A name missing from the visibility dictionary is treated as hidden, so the button
            // goes only to the hidden toolbar path.
            bool isVisible = smartpointWindow.ListOfVisibleButtons.ContainsKey(view.Name) ? smartpointWindow.ListOfVisibleButtons[view.Name] : false;
            var visibleDraggableToolBar = smartpointWindow.DraggableToolbarVisible;
            // A visible button is added to the visible toolbar only when no button of the same
            // name is there yet, which keeps repeated calls from duplicating it.
            if (isVisible)
            {
                var findControl = visibleDraggableToolBar.FirstOrDefault(IsEqualsName);
                if (findControl == null)
                    visibleDraggableToolBar.Add(view);
            }

            // The return value reports only whether the button went into the hidden toolbar. A
            // visible-toolbar insertion alone returns false.
            if (this.ExistInPanelForInsert(smartpointWindow, view, hiddenDraggableToolBar))
            {
                hiddenDraggableToolBar.Add(view);
                isAdded = true;
            }

            return isAdded;

        }

        /// <summary>
        /// Adds the button to Draggable Toolbar.
        /// </summary>
        /// <param name="smartpointWindow">The smartpoint window.</param>
        /// <param name="view">The view.</param>
        /// <param name="insertInDraggableVisibleToolbar">If true button is inserted into visible DragDrop toolbar otherwise button is inserted into invisible DragDrop toolbar.</param>
        public bool AddButtonToDraggableToolbar(ISmartTerminalWindow smartpointWindow, SmartCustomToolbarButton view, bool insertInDraggableVisibleToolbar)
        {
            Func<SmartCustomToolbarButton, bool> IsEqualsName = r => r.Name.Equals(view.Name);

            var isAdded = false;
            var hiddenDraggableToolBar = smartpointWindow.DraggableToolbarHidden;
            this.InitializeListOfVisibleButtons(smartpointWindow);
            bool existButtonInDragDropConfiguration = smartpointWindow.ListOfVisibleButtons.ContainsKey(view.Name);
            bool isVisible = existButtonInDragDropConfiguration ? smartpointWindow.ListOfVisibleButtons[view.Name] : false;
            var visibleDraggableToolBar = smartpointWindow.DraggableToolbarVisible;
            // A button the configuration has never seen is forced visible and recorded as visible,
            // so later calls take the isVisible branch instead of adding it again.
            if (insertInDraggableVisibleToolbar && !existButtonInDragDropConfiguration)
            {
                visibleDraggableToolBar.Add(view);
                // Dictionary.Add throws on a duplicate key. The branch condition guarantees the
                // name is not yet present.
                smartpointWindow.ListOfVisibleButtons.Add(view.Name, true);
            }

            else if (isVisible)
            {
                var findControl = visibleDraggableToolBar.FirstOrDefault(IsEqualsName);
                if (findControl == null)
                    visibleDraggableToolBar.Add(view);
            }

            // As in the other overload, the result reflects only the hidden toolbar insertion.
            if (this.ExistInPanelForInsert(smartpointWindow, view, hiddenDraggableToolBar))
            {
                hiddenDraggableToolBar.Add(view);
                isAdded = true;
            }

            return isAdded;

        }

        private void InitializeListOfVisibleButtons(ISmartTerminalWindow smartpointWindow)
        {
            if (smartpointWindow.ListOfVisibleButtons == null)
            {
                smartpointWindow.ListOfVisibleButtons = new Dictionary<string, bool>();
            }
        }

        /// <summary>
        /// Sets the window flow direction according to the culture language.
        /// </summary>
        /// <param name="window">Window to set location.</param>
        public void SetFlowDirectionToWindow(Window window)
        {
            // Without a current terminal control there is no culture to follow, so left-to-right
            // is used.
            window.FlowDirection = (Instance.CurrentTEControl == null)
                                    ? FlowDirection.LeftToRight
                                    : (FlowDirection)Instance.CurrentTEControl.SmartpointUserControl.FlowDirectionTextAccordingToCulture;
        }

        /// <summary>
        /// Adds the text to the current TerminalR
        /// </summary>
        /// <param name="message">Message to add to TE</param>
        /// <param name="TeControlControl">Destination TE</param>
        /// <param name="AddSOM">If true, the TE will end with SOM.</param>
        public void AddMessageInTerminal(string message, TEControl TeControlControl, bool AddSOM)
        {
            TeControlControl.TerminalRTB.AppendText(message);
            if (AddSOM)
            {
                // The SOM is appended after the message, so the terminal ends on the prompt ready
                // for the next entry.
                TeControlControl.TerminalRTB.AppendText(">");
            }

            // The caret is moved to the end so typing continues after the new text.
            TeControlControl.TerminalRTB.CaretPosition = TeControlControl.TerminalRTB.CaretPosition.DocumentEnd;
        }

        /// <summary>
        /// Adds an UIElement to the <paramref name="teControl"/> terminal, as an inline block.
        /// </summary>
        /// <param name="teControl">The <see cref="TEControl"/> in whose terminal <paramref name="content"/> will be added.</param>
        /// <param name="content">The <see cref="InlineUIContainer"/> to be added to the terminal.</param>
        public void AddTerminalUIContent(TEControl teControl, InlineUIContainer content)
        {
            // Each call adds its own paragraph, so content added by separate calls never shares a
            // line.
            teControl.TerminalRTB.Document.Blocks.Add(new Paragraph(content));
            teControl.TerminalRTB.CaretPosition = teControl.TerminalRTB.CaretPosition.DocumentEnd;
        }

        /// <summary>
        /// Looks for all words with HighLightFormat style and creates
        /// Hyperlinks with them with a defined format style representing
        /// the original HighLightFormat.
        /// </summary>
        /// <param name="document">Document that contains text to be highlighted</param>
        public void AutoHighlight(FlowDocument document)
        {
            // Matches are collected first and turned into hyperlinks in a second pass, so the
            // document walk never meets the links it would otherwise be inserting.
            List<HighlightedFormat> format = new List<HighlightedFormat>();

            // Only ElementEnd positions are handled, so each Run is inspected once, when its
            // closing tag is reached.
            for (TextPointer pointer = document.ContentStart; pointer != null && pointer.CompareTo(document.ContentEnd) <= 0; pointer = pointer.GetNextContextPosition(LogicalDirection.Forward))
            {
                if (pointer.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.ElementEnd)
                {
                    Run run = pointer.Parent as Run;

                    if (run != null)
                    {
                        int start = 0;
                        int end = 0;
                        int opening = 0;

                        // A run can hold several SOM…tab-stop pairs, and the loop keeps scanning
                        // until an index runs off the text or the tab stop falls before the SOM.
                        while (start >= 0 && end >= 0 && start < run.Text.Length
                            && end < run.Text.Length && !(end < start))
                        {
                            start = run.Text.IndexOf(CoreHelper.Instance.SOM, start);
                            end = run.Text.IndexOf(CoreHelper.Instance.TabStopCharacter, end);
                            // A second SOM found before the tab stop means the first SOM does not
                            // own that tab stop, so the start moves on one character and the
                            // search repeats.
                            opening = run.Text.IndexOf(CoreHelper.Instance.SOM, start + 1);

                            if (opening != -1 && opening < end)
                            {
                                start++;
                                continue;
                            }

                            if (start >= 0 && !(end < 0) && end > start)
                            {
                                // Offsets from ElementStart count the element start as one
                                // position. For a run with the SOM at index 1 and the tab stop at
                                // index 4, offsets 3 and 5 select the characters at indexes 2 and
                                // 3, leaving out both the SOM and the tab stop.
                                start += 2;
                                end += 1;
                                TextPointer textStart = run.ElementStart.GetPositionAtOffset(start);

                                TextPointer textEnd = run.ElementStart.GetPositionAtOffset(end);
                                TextRange textRange = new TextRange(textStart, textEnd);

                                HighlightedFormat highlightedFormat = new HighlightedFormat();
                                highlightedFormat.start = textStart;
                                highlightedFormat.end = textEnd;
                                highlightedFormat.format = textRange.Text;
                                format.Add(highlightedFormat);

                                // Without a later SOM no further pair can exist in this run, so
                                // the scan stops.
                                if (opening == -1)
                                {
                                    break;
                                }
                            }

                        }

                    }

                }
            }

            // The style lookup throws if the TerminalRunStyle resource is absent from the
            // application resources.
            Style itemStyle = (Style)Application.Current.FindResource("TerminalRunStyle");

            foreach (HighlightedFormat item in format)
            {
                // The plain text is removed first and a hyperlink with the same text is inserted
                // at the same pointer, so the visible characters stay unchanged.
                item.start.DeleteTextInRun(item.format.Length);
                SmartRunHyperlink link = new SmartRunHyperlink(item.format, item.start);
                // The matched text is stored in Tag so the click handler can tell which entry was
                // clicked.
                link.Tag = item.format;
                // The default hyperlink underline is removed so the link looks like terminal text
                // apart from its style.
                link.TextDecorations = null;
                link.Style = itemStyle;
                link.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(LinkClicked);
            }
        }

        /// <summary>
        /// Adds an item to the context menu of the current TE.
        /// </summary>
        /// <param name="terminalControl">The terminal control that will receive the menu item.</param>
        /// <param name="menuItem">The item to be added.</param>
        /// <returns>true if the menu item was successfully added; otherwise, false.</returns>
        public bool AddItemToTerminalContextMenu(TEControl terminalControl, SmartMenuItem menuItem)
        {
            // A null terminal control also takes this path, so it raises ArgumentNullException
            // with the menu item message.
            if (menuItem == null
                || terminalControl == null
                || string.IsNullOrEmpty(menuItem.Name))
            {
                throw new ArgumentNullException("MenuItem cannot be null nor have its name property empty. Please set it before calling this method.");
            }

            var menu = terminalControl.TerminalRTB.ContextMenu;

            // Items are matched by Name, so a different item with an existing name is rejected and
            // false is returned.
            if (!menu.Items.OfType<SmartMenuItem>().Any(m => m.Name.Equals(menuItem.Name)))
            {
                int index = menu.Items.Add(menuItem);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the items that are displayed in TE context menu.
        /// </summary>
        /// <param name="terminalControl">The terminal control which items will be retrieved.</param>
        /// <returns>The list of <see cref="SmartMenuItem"/> in the context menu.</returns>
        public IEnumerable<SmartMenuItem> GetItemsFromTerminalContextMenu(TEControl terminalControl)
        {
            if (terminalControl == null)
            {
                throw new ArgumentNullException("teControl parameter cannot be null.");
            }

            var menu = terminalControl.TerminalRTB.ContextMenu;

            // Only SmartMenuItem entries are returned. Separators and other item types in the menu
            // are skipped.
            return menu.Items.OfType<SmartMenuItem>();
        }

        /// <summary>
        /// Removes all items from TE context menu that are <see cref="SmartMenuItem"/>.
        /// </summary>
        /// <param name="terminalControl">The terminal control where context menu will be emptied.</param>
        /// <param name="onlySmartMenuItems">if set to <c>true</c> [only smart menu items].</param>
        public void RemoveAllItemsFromTerminalContextMenu(TEControl terminalControl, bool onlySmartMenuItems)
        {
            if (terminalControl == null)
            {
                throw new ArgumentNullException("teControl parameter cannot be null.");
            }

            if (!onlySmartMenuItems)
            {
                terminalControl.TerminalRTB.ContextMenu.Items.Clear();
            }
            else
            {
                // The items are copied to a list first because removing from the menu while
                // enumerating its Items would invalidate the enumeration.
                var smartMenuItems = terminalControl.TerminalRTB.ContextMenu.Items.OfType<SmartMenuItem>().ToList();

                foreach (var smartMenuItem in smartMenuItems)
                {
                    terminalControl.TerminalRTB.ContextMenu.Items.Remove(smartMenuItem);
                }
            }
        }


        /// <summary>
        /// Removes the item from context TE menu.
        /// </summary>
        /// <param name="terminalControl">The terminal control from which the item will be removed.</param>
        /// <param name="menuItem">The item to be removed.</param>
        /// <returns>true if the item was successfully removed; otherwise, false.</returns>
        public bool RemoveItemFromTerminalContextMenu(TEControl terminalControl, SmartMenuItem menuItem)
        {
            if (menuItem == null
                || terminalControl == null
                || string.IsNullOrEmpty(menuItem.Name))
            {
                throw new ArgumentNullException("MenuItem cannot be null nor have its name property empty. Please set it before calling this method.");
            }

            var menu = terminalControl.TerminalRTB.ContextMenu;

            // The name is checked, but the given instance is the one removed, so a match on a
            // different instance with the same name returns true without removing anything.
            if (menu.Items.OfType<SmartMenuItem>().Any(m => m.Name.Equals(menuItem.Name)))
            {
                menu.Items.Remove(menuItem);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Clears the content of the terminal.
        /// </summary>
        /// <param name="teControl">The terminal control to be cleared.</param>
        public void ClearContent(TEControl teControl)
        {
            teControl.TerminalRTB.Document.Blocks.Clear();
            // The terminal is left holding only the SOM prompt, with the caret after it, ready for
            // a new entry.
            teControl.TerminalRTB.Document.Blocks.Add(new Paragraph(new Run(CoreHelper.Instance.SOM)));
            teControl.TerminalRTB.CaretPosition = teControl.TerminalRTB.Document.ContentEnd;
        }

        /// <summary>
        /// Clears the content of the terminal.
        /// </summary>
        /// <param name="teControl">The terminal control to be cleared.</param>
        /// <param name="includeSom">
        /// true if the new paragraph after the clear should contain the prompt symbol (SOM); 
        /// otherwise, false.
        /// </param>
        public void ClearContent(TEControl teControl, bool includeSom)
        {
            if (teControl == null)
            {
                // This overload throws NullReferenceException on null, unlike the context menu
                // helpers, which throw ArgumentNullException.
                throw new NullReferenceException("Parameter teControl cannot be null.");
            }

            teControl.TerminalRTB.Document.Blocks.Clear();

            // Without the SOM the document is left empty, which suits callers that append their
            // own content next.
            if (includeSom)
            {
                teControl.TerminalRTB.Document.Blocks.Add(new Paragraph(new Run(CoreHelper.Instance.SOM)));
            }

            teControl.TerminalRTB.CaretPosition = teControl.TerminalRTB.Document.ContentEnd;
        }

        /// <summary>
        /// Clears the content of Dialog Panel.
        /// </summary>
        /// <param name="terminal">The terminal.</param>
        public void ClearDialogPanel(TEControl terminal)
        {
            terminal.SmartDialogPanel.Content = null;
        }

        /// <summary>
        /// Clears the text after active SOM.
        /// </summary>
        /// <param name="teControl">The te control.</param>
        public void ClearTextAfterActiveSOM(TEControl teControl)
        {
            if (teControl == null)
            {
                throw new NullReferenceException("Parameter teControl cannot be null.");
            }

            // The caret must sit inside a Run, or nothing is cleared.
            var pointer = teControl.TerminalRTB.CaretPosition;

            if (pointer == null)
            {
                return;
            }

            var runSom = pointer.Parent as Run;
            if (runSom == null)
            {
                return;
            }

            var text = this.GetTextLineInCaret(teControl);
            // The whole caret line is checked for a leading SOM, but only the caret's own run is
            // rewritten: it keeps a bare SOM when the run itself starts with one, or is emptied
            // otherwise.
            if (text.Trim().StartsWith(CoreHelper.Instance.SOM))
            {

                runSom.Text = runSom.Text.Trim().StartsWith(CoreHelper.Instance.SOM) ? CoreHelper.Instance.SOM : string.Empty;

                // The caret is put after the remaining prompt so typing resumes there.
                teControl.TerminalRTB.CaretPosition = runSom.ElementEnd;
            }
            else
            {
                // The same rule applies to a line that starts with the "»" marker before the SOM,
                // and the marker is kept together with the SOM.
                if (text.Trim().StartsWith("»" + CoreHelper.Instance.SOM))
                {
                    runSom.Text = runSom.Text.Trim().StartsWith("»" + CoreHelper.Instance.SOM) ? "»" + CoreHelper.Instance.SOM : string.Empty;

                    teControl.TerminalRTB.CaretPosition = runSom.ElementEnd;
                }
            }

        }

        /// <summary>
        /// Clones the list of button to drag drop to new SmartTerminalWindow.
        /// </summary>
        /// <param name="newSmartpointWindow">The new smartpoint window.</param>
        public void CloneListDragDropToNewSmartTerminalWindow(ISmartTerminalWindow newSmartpointWindow)
        {
            // Copying happens only into a window whose toolbars are both empty, so a window that
            // already has buttons is never given a second set.
            if (!newSmartpointWindow.DraggableToolbarVisible.Any() &&
                !newSmartpointWindow.DraggableToolbarHidden.Any())
            {
                //take any ISmartTerminalWindow, because all have the same
                var smartpointWindowTmp = UIHelper.Instance.SmartTerminalWindows.FirstOrDefault();
                if (smartpointWindowTmp != null)
                {
                    foreach (
                        SmartCustomToolbarButton view in
                            smartpointWindowTmp.DraggableToolbarVisible)
                    {
                        // The same button instances are added, not copies, so both windows'
                        // toolbar collections refer to the same objects.
                        newSmartpointWindow.DraggableToolbarVisible.Add(view);
                    }

                    foreach (
                        SmartCustomToolbarButton view in
                            smartpointWindowTmp.DraggableToolbarHidden)
                    {
                        newSmartpointWindow.DraggableToolbarHidden.Add(view);
                    }
                }
            }
        }

        /// <summary>
        /// Closes the window of the elsavan desktop application.
        /// </summary>
        /// <param name="windowTitle">Window title that identifies the window.</param>
        /// <param name="className">Window class name that identifies the window.</param>
        internal void CloseElsavanDesktopWindow(string windowTitle, string className)
        {
            // Both the title and the class name are needed to identify the window, so a missing
            // one means nothing is closed.
            if (string.IsNullOrEmpty(windowTitle) || string.IsNullOrEmpty(className))
            {
                return;
            }

            ElsavanDesktop desktop = ElsavanDesktop.Instance;

            int mainHandle = desktop.GetMainHandle();

            // A zero handle means no main window was found, so no Win32 call is made.
            if (mainHandle != 0)
            {
                Windows32APIHelper win32 = new Windows32APIHelper(new IntPtr(mainHandle));
                win32.CloseWindow(windowTitle, className);
            }
        }

        /// <summary>
        /// Closes the specified window.
        /// </summary>
        /// <param name="smartpointWindow">The window to be closed.</param>
        [Obsolete("This should not be called anymore. Use regular Window.Close() method.")]
        public void CloseWindow(ISmartpointWindow smartpointWindow)
        {
            // The cast throws if the property was never set. The prompt-on-close behavior is
            // switched off so this close happens without asking the user, and the old value is
            // restored afterwards.
            bool promptCloseBehavior = (bool)System.Windows.Application.Current.Properties[SmartpointWindowBehaviors.PROMPT_CLOSE_BEHAVIOR_ENABLED];
            System.Windows.Application.Current.Properties[SmartpointWindowBehaviors.PROMPT_CLOSE_BEHAVIOR_ENABLED] = false;
            smartpointWindow.Close();
            // The old value is restored only if Close returns normally. An exception from Close
            // would leave prompting switched off.
            System.Windows.Application.Current.Properties[SmartpointWindowBehaviors.PROMPT_CLOSE_BEHAVIOR_ENABLED] = promptCloseBehavior;
        }

        /// <summary>
        /// Set the double control to Split Screen mode
        /// </summary>
        /// <param name="teControl">Current teControl of the View.</param>
        public void SetSplitScreen(TEControl teControl)
        {
            DoubleTEControl dual = teControl.DoubleTEControl;

            if (dual == null)
            {
                throw new UIHelperException("The TEControl must be a child of a DoubleTEControl");
            }

            // Without the top row nothing changes, and the guard does not check the bottom row.
            if (dual.TopTeControlRow != null)
            {
                // Equal star weights give each terminal half of the available height.
                dual.TopTeControlRow.Height = new GridLength(50, GridUnitType.Star);
                dual.BottomTeControlRow.Height = new GridLength(50, GridUnitType.Star);
                dual.TopTEControl.ShowButtonBar();
                dual.BottomTEControl.ShowButtonBar();
            }
        }

        /// <summary>
        /// Copies the TE content to clipboard.
        /// </summary>
        public void CopyTEContentToClipboard(TEControl teControl)
        {
            CopyTEContentToClipboard(teControl, true);
        }

        /// <summary>
        /// Copies the TE content to clipboard.
        /// </summary>
        public void CopyTEContentToClipboard(TEControl teControl, bool includeMDtext)
        {
            // The text, selection, copy and the status changes below all use the teControl
            // argument.
            TEControl control = teControl;
            if (control != null)
            {
                string text = Instance.GetTextFromTerminal(control.TerminalRTB.Document);

                // if the user is using MD and found the text above (...MORE...)
                // then ask if he wishes to retrieves all text before copying it to clipboard
                // otherwise,
                // just regular copy will happen
                if (text.Trim().EndsWith(Resources.ASK_FOR_ALL_CONTENT_SYMBOL) && includeMDtext)
                {
                    if (ShowMessageBox(Resources.GET_ALL_CONTENT,
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        teControl.SmartTerminalWindow.ShowProcessing();
                        Connection connection = control.Connection;
                        // The last line of the previous response is dropped, so each page
                        // contributes its text without its trailing line.
                        int lastResponseCount = control.Connection.LastResponse.Count;
                        List<string> wholeMdCommand = control.Connection.LastResponse.Take(lastResponseCount - 1).ToList();

                        string temp = text;
                        while (true)
                        {
                            string cryptic = CommonConstants.MORE_COMMAND;
                              // Amadeus terminals use their own next-page command. Every other GDS
                              // uses the common one.
                              if (teControl.Gds == Gds.Amadeus)
                            {
                                cryptic = CommonConstants.MORE_PAGE_COMMAND_FOR_AMADEUS;
                            }

                            ReadOnlyCollection<string> moreData = connection.SendEntry(cryptic);
                            // Paging stops when the reply's last line starts with the enter
                            // command, when the reply equals the text first shown, or when the
                            // reply no longer ends with the more-content marker. The final page is
                            // still appended before stopping.
                            if (moreData[moreData.Count - 1].StartsWith(CommonConstants.ENTER_COMMAND)
                                || moreData.ToStringWithLineBreaks().Equals(temp)
                                || !moreData[moreData.Count - 1].Trim().EndsWith(Resources.ASK_FOR_ALL_CONTENT_SYMBOL))
                            {
                                ReadOnlyCollection<string> wholeMdCommandReadonly = moreData.Take(moreData.Count - 1).ToList().AsReadOnly();
                                wholeMdCommand.AddRange(wholeMdCommandReadonly);
                                break;
                            }

                            ReadOnlyCollection<string> wholeMdCommandToAdd = moreData.Take(moreData.Count - 1).ToList().AsReadOnly();
                            wholeMdCommand.AddRange(wholeMdCommandToAdd);
                            // Pending UI messages are processed between pages so the window stays
                            // responsive while entries are sent.
                            CoreHelper.Instance.DoEvents();
                        }

                        text = wholeMdCommand.AsReadOnly().ToStringWithLineBreaks();
                        var paragraph = new Paragraph(new Run(text));
                        var doc = new FlowDocument();
                        doc.Blocks.Add(paragraph);
                        // The terminal is cleared without being given a new prompt, then the
                        // joined pages are shown in it and highlighted again, so the copy below
                        // takes the complete output.
                        Instance.ClearContent(control);
                        Instance.SetTerminalContent(control, doc, false);
                        Instance.AutoHighlight(doc);
                    }
                    else
                    {
                        text = Instance.GetTextFromTerminal(control.TerminalRTB.Document);
                    }
                }

                // The whole terminal document is selected and copied, so the clipboard gets
                // everything shown, not just the text read above.
                teControl.TerminalRTB.SelectAll();

                ApplicationCommands.Copy.Execute(null, teControl.TerminalRTB);

                // The caret is sent back to the last prompt, and the window is marked ready,
                // including after ShowProcessing was called for paging.
                Instance.GoToLastSOM(teControl);
                teControl.SmartTerminalWindow.ShowReady();
            }
        }

        /// <summary>
        /// Create a FlowDocument using content to display on Smartpoint terminal.
        /// </summary>
        /// <param name="teControl">Instance of TerminalEmulator for storing document.</param>
        /// <param name="terminalResponseLines">The collection of terminal response lines to be used as content</param>
        /// <param name="backButtonName">The name of back button.</param>>
        /// <param name="clearSOM">True if remove SOM symbol.</param>
        /// <returns>Return a FlowDocument with terminal documents.</returns>
        public FlowDocument CreateFlowDocumentWithContent(TEControl teControl, IEnumerable<string> terminalResponseLines, string backButtonName = null, bool clearSOM = true, bool AddBlankLine = false)
        {
            //create the event to use when the smart button is clicked
            ICommand backEvent = null;
            if (!string.IsNullOrEmpty(backButtonName))
            {
                FlowDocument doc = teControl.TerminalRTB.Document;
                // The back command restores the document the terminal holds now, so going back
                // brings back the screen shown before the new content.
                Action<object> actionCommand = (o) => { Instance.ClearTextAfterActiveSOM(teControl); Instance.SetTerminalContent(teControl, doc); };
                backEvent = new RelayCommand(actionCommand);
            }

            return CreateFlowDocumentWithContent(teControl, terminalResponseLines, backEvent, backButtonName, clearSOM, AddBlankLine);
        }

        /// <summary>
        /// Create a FlowDocument using content to display on Smartpoint terminal.
        /// </summary>
        /// <param name="teControl">Instance of TerminalEmulator for storing document.</param>
        /// <param name="terminalResponseLines">The collection of terminal response lines to be used as content.</param>
        /// <param name="backButtonName">The name of back button.</param>
        /// <param name="backButtonCommand">The back button command.</param>
        /// <param name="clearSOM">True if remove SOM text from the terminal response lines.</param>
        /// <returns>Return a FlowDocument with terminal documents.</returns>
        public FlowDocument CreateFlowDocumentWithContent(TEControl teControl, IEnumerable<string> terminalResponseLines, ICommand backButtonCommand, string backButtonName = null, bool clearSOM = true, bool addBlankLine = false)
        {
            Paragraph paragraph = new Paragraph();

            //handle back button
            if (!string.IsNullOrEmpty(backButtonName) && backButtonCommand != null)
            {
                // The style comes from the current terminal control, not from teControl. If no
                // control is current this throws.
                SmartRunBackLink runBack = new SmartRunBackLink()
                {
                    Style = Instance.CurrentTEControl.FindResource("TerminalRunStyle") as Style,
                    BoundText = backButtonName,
                    PreviewMouseLeftButtonDownCommand = backButtonCommand
                };

                // if addBlankLine is true it adds two blank lines before sending the smartRunBackLink to the document,
                // it emulates the "three blank lines plus SOM"
                if (addBlankLine)
                {
                    paragraph.Inlines.Add(CoreHelper.Instance.SOM);
                    paragraph.Inlines.Add(new System.Windows.Documents.LineBreak());
                    paragraph.Inlines.Add(new System.Windows.Documents.LineBreak());
                }

                paragraph.Inlines.Add(runBack);
                paragraph.Inlines.Add(new LineBreak());
            }

            if (clearSOM)
            {
                // Lines holding only the SOM, once trimmed, are dropped so the document does not
                // show stray prompts. The filter is lazy and runs during the loop below.
                terminalResponseLines = terminalResponseLines.Where(line => !line.Trim().Equals(CoreHelper.Instance.SOM));
            }

            //handle terminal responses to get appropriate format
            foreach (string line in terminalResponseLines)
            {
                // Each response line becomes its own run followed by a line break, so
                // AutoHighlight can find SOM and tab-stop pairs within a single line.
                paragraph.Inlines.Add(new Run(line));
                paragraph.Inlines.Add(new LineBreak());
            }

            FlowDocument doc = new FlowDocument(paragraph);
            Instance.AutoHighlight(doc);
            return doc;
        }

        /// <summary>
        /// Creates the new sign off window.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="parentWindow">The parent window.</param>
        public ISignOffWindow CreateNewSignOffWindow(Connection connection, ISmartpointWindow parentWindow)
        {
            return CurrentWindowsManager.CreateNewSignOffWindow(connection, parentWindow);
        }

        /// <summary>
        /// Creates the new sign on window.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="parentWindow">The parent window.</param>
        public ISmartpointWindow CreateNewSignOnWindow(Connection connection, ISmartpointWindow parentWindow)
        {
            // The current terminal control is passed along, so the sign-on window relates to the
            // terminal that is active when it is created.
            return CurrentWindowsManager.CreateNewSignOnWindow(connection, parentWindow, Instance.CurrentTEControl);
        }
        #endregion
    }
}
