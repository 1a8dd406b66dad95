/*
 * Hosts the Smartpoint main menu, the connection selector and the command handlers for a terminal
 * window. When it loads, it needs a parent SmartpointUserControl, registers itself with
 * App.UIHelper and builds a context menu of the host's available connection types. Picking a
 * connection type switches the connection of every TEControl in the same window, and each terminal
 * keeps one document per connection type id. The command handlers act on
 * App.UIHelper.CurrentTEControl and walk its parent chain TEControl → CloseableTabItem →
 * TETabControl. Copy-as-text can fetch further pages with repeated "MD" entries before it fills
 * the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Properties;


namespace Fenvato.Smartpoint
{
    /// <summary>
    /// Interaction logic for ContentWindow.xaml
    /// </summary>
    public partial class ContentWindow : UserControl
    {
        /// <summary>
        /// Backs ParentSmartpointContainer so the parent can be set from XAML; ContentWindow_Loaded
        /// throws a UIHelperException if it is still null by then.
        /// </summary>
        public static readonly DependencyProperty ParentSmartpointContainerProperty = DependencyProperty.Register("ParentSmartpointContainer", typeof(SmartpointUserControl), typeof(ContentWindow));
        /// <summary>
        /// Keyed by each TETabControl's Name. Adding a second control with the same name throws, so
        /// names must be unique per ContentWindow.
        /// </summary>
        internal System.Collections.Generic.Dictionary<string, TETabControl> _smartpointChildControls = new System.Collections.Generic.Dictionary<string, TETabControl>();

        /// <summary>
        /// In design mode no Guid is created and no Loaded handler is attached, so the designer
        /// never runs the registration and host lookups in ContentWindow_Loaded.
        /// </summary>
        public ContentWindow()
        {
            this.InitializeComponent();
            this.Name = "";
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                this.Guid = System.Guid.NewGuid();
                this.Loaded += new RoutedEventHandler(this.ContentWindow_Loaded);
            }
        }

        #region Properties
        /// <summary>
        /// Get the menu from the smartpoint
        /// </summary>
        public Menu MainMenu
        {
            get
            {
                return this.Menu;
            }
        }

        /// <summary>
        /// Get the tools menu of Smartpoint, for adding plugins
        /// </summary>
        public MenuItem ToolsMenu
        {
            get
            {
                return ToolsMenuItem;
            }
        }

        /// <summary>
        /// Set in the constructor outside design mode, and replaced with a fresh value by
        /// CreateControl.
        /// </summary>
        public System.Guid Guid { get; internal set; }

        public SmartpointUserControl ParentSmartpointContainer
        {
            get
            {
                return (SmartpointUserControl)GetValue(ParentSmartpointContainerProperty);
            }
            set
            {
                this.SetValue(ParentSmartpointContainerProperty, value);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a TE control to the smartpointChildControls dictionary
        /// </summary>
        /// <param name="_teTab"></param>
        internal void AddChildControlInCollection(TETabControl _teTab)
        {
            // Dictionary.Add throws if another control with the same Name is already present, so a
            // control cannot be added twice.
            _smartpointChildControls.Add(_teTab.Name, _teTab);
        }

        /// <summary>
        /// Factory that sets the parent container the Loaded handler requires, gives the instance a
        /// new Guid in place of the constructor's one and registers it with App.UIHelper.
        /// </summary>
        public static ContentWindow CreateControl(SmartpointUserControl spuc)
        {
            ContentWindow _output = new ContentWindow();
            //Generate a unique GUID for each SmartpointCommandWindow instance
            _output.Guid = System.Guid.NewGuid();
            _output.ParentSmartpointContainer = spuc;

            //Don't forget to add the control to the collection of registered TEControls
            App.UIHelper.RegisterUIElement(_output);
            return _output;
        }

        /// <summary>
        /// Clear cws
        /// </summary>
        public void Clear()
        {
            // ContainerPanel is looked up by name in this control's XAML namescope. Only its
            // visual children are removed, and _smartpointChildControls is left as it is.
            Panel _panelContainer = FindName("ContainerPanel") as Panel;
            if (_panelContainer == null)
            {
                throw new UIHelperException("The ContainerPanel has not been found in the given ContentWindow object.\nin ContentWindow.xaml.cs");
            }

            _panelContainer.Children.Clear();
        }

        public override string ToString()
        {
            return string.Format("ContentWindow name is : {0}, it's GUID is {1}", this.Name, this.Guid);
        }
        #endregion
        #region public methods / properties

        /// <summary>
        /// Overview of a TETabControl container's ContentRectangleControls
        /// </summary>
        public ReadOnlyCollection<TETabControl> SmartpointChildControls
        {
            get
            {
                // Builds a new list on every call, so the returned collection is a snapshot and
                // does not show controls added after it was taken.
                return _smartpointChildControls.Values.ToList().AsReadOnly();
            }
        }

        #endregion
        #region private methods / events

        /// <summary>
        /// Runs each time the control is loaded. It rebuilds the connection selector's context menu
        /// from scratch and then sets the selector text from the hosting window's configuration.
        /// </summary>
        private void ContentWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The parent container must already be set, either from XAML or by CreateControl,
            // before the control enters the visual tree.
            if (ParentSmartpointContainer == null)
                throw new UIHelperException("The ParentSmartpointControl property MUST be declared in SmartpointUserControl.xaml for this control");

            // Register the Control to UIControls collection
            App.UIHelper.RegisterUIElement(this);

            //Get the current Window
            SmartTerminalWindow thisWindow = Window.GetWindow(this) as SmartTerminalWindow;

            // One menu item per available connection type: Header holds the description shown to
            // the user, and Tag holds the id used to look the type up again on click. The click
            // handler captures menuItem and thisWindow.
            System.Windows.Controls.ContextMenu contextMenu = new System.Windows.Controls.ContextMenu();
            foreach (ConnectionType ct in App.HostContainer.TerminalCommunication.AvailableConnectionTypes)
            {
                MenuItem menuItem = new MenuItem();
                menuItem.Header = ct.Description;
                menuItem.Tag = ct.Id;
                menuItem.Style = (Style)FindResource("MenuItemStyle");
                menuItem.Click +=
                    (object s, RoutedEventArgs arg) =>
                    {
                        // Selecting the connection already shown in the selector (compared
                        // case-insensitively with its text) changes nothing.
                        if (menuItem.Header.ToString().Equals(this.ConnectionSelectorTextBlock.Text, StringComparison.OrdinalIgnoreCase)) return;
                        this.ConnectionSelectorTextBlock.Text = menuItem.Header as string;
                        string id = menuItem.Tag as string;
                        ConnectionType newConnectionType = App.HostContainer.TerminalCommunication.GetAvailableConnectionById(id);
                        thisWindow.TEConfiguration.ConnectionType = newConnectionType;
                        // An existing connection of the chosen type is reused. Otherwise a new one
                        // is created and registered against the current TE control, if there is
                        // one.
                        Connection newConn = App.HostContainer.TerminalCommunication.GetConnectionByType(newConnectionType);
                        //The connection does not exist in the Connections collection. Let's create one and register it.
                        if (newConn == null)
                        {
                            newConn = App.HostContainer.TerminalCommunication.CreateConnection(newConnectionType);
                            TEControl ce = App.UIHelper.CurrentTEControl;
                            if (ce != null)
                            {
                                App.HostContainer.TerminalCommunication.RegisterConnection(ce, newConn);
                            }
                        }
                        // Only terminals in this control's window are switched. Example: switching
                        // from type A to type B stores each terminal's document under A's id, then
                        // shows the document stored earlier under B's id or, if none exists, a
                        // fresh document with a ">" prompt. Switching back to A later brings its
                        // saved document back.
                        foreach (TEControl x in App.UIHelper.GetRegisteredUIElementsByType(typeof(TEControl)))
                        {
                            if (Window.GetWindow(x).Equals(Window.GetWindow(this)))
                            {
                                FlowDocument flowDocument = new FlowDocument();
                                // The storage key comes from the terminal's current connection, so
                                // this save has to run before x.Connection is reassigned below.
                                x.StoreValueInTerminalStorage(x.Connection.ConnectionType.Id, x.TerminalRTB.Document);
                                x.TerminalRTB.Document = flowDocument;
                                if (x.KeyExistsInTerminalStorage(newConn.ConnectionType.Id))
                                {
                                    flowDocument = x.GetObjectFromTerminalStorage(newConn.ConnectionType.Id) as FlowDocument;
                                    x.TerminalRTB.Document = flowDocument;
                                }
                                else
                                {
                                    x.TerminalRTB.Document = flowDocument;
                                    App.UIHelper.ShowMessageInTerminal(">", x, false);
                                }
                                // Placing the caret at the end lets typing continue after the last
                                // line shown in the document now displayed.
                                x.TerminalRTB.CaretPosition = x.TerminalRTB.Document.ContentEnd;
                                x.Connection = newConn;
                            }
                        }
                        Dictionary<string, object> parameters = new Dictionary<string, object>();
                        try
                        {
                            // Lets a plugin refresh its data after the switch. If the call fails,
                            // a warning is logged and the connection change still completes.
                            App.HostContainer.InvokePluginCommand("REFRESHBOOKINGFILE", parameters, null);
                        }
                        catch (Exception ex)
                        {
                            Tracing.LogWarning("PNRViewer plugin not installed. Error when invoking REFRESHBOOKINGFILE command.\n" + ex.Message);
                        }

                        // The window is looked up again at click time to notify it of the new
                        // connection type.
                        SmartTerminalWindow window = Window.GetWindow(this) as SmartTerminalWindow;
                        if (window != null)
                        {
                            App.UIHelper.TerminalConnectionChangeNotify(window, newConnectionType);
                        }
                    };
                contextMenu.Items.Add(menuItem);
            }
            ConnectionSelector.ContextMenu = contextMenu;

            // Casting to object makes this a plain reference null check, bypassing any == operator
            // the window type might define.
            if ((object)thisWindow != null)
            {
                // The selector shows the configured connection's description, "Not available" if
                // no type is configured, or an error text if the host window is not a
                // SmartTerminalWindow.
                if (thisWindow.TEConfiguration.ConnectionType != null)
                {
                    this.ConnectionSelectorTextBlock.Text = thisWindow.TEConfiguration.ConnectionType.Description;
                }
                else
                    this.ConnectionSelectorTextBlock.Text = "Not available";
            }
            else
            {
                this.ConnectionSelectorTextBlock.Text = "Error couldn't retrieve Window";
            }
        }

        /// <summary>
        /// Static, so every ContentWindow in the process shares one settings window.
        /// </summary>
        private static SmartpointWindow applicationConfigurationWindow = null;

        /// <summary>
        /// The settings window is created on first use only. Its Closing handler cancels the close
        /// and hides the window instead, so later clicks show the same instance with the same
        /// AppSettings control.
        /// </summary>
        private void AppSettingsMenu_Click(object sender, RoutedEventArgs e)
        {
            if (applicationConfigurationWindow == null)
            {
                SmartpointWindow _window = SmartpointWindow.CreateControl("APP_SETTINGS");
                _window.Title = "Application Settings";

                AppSettings _appSettingsControl = new AppSettings();
                _window.Content = _appSettingsControl;
                _window.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
                applicationConfigurationWindow = _window;
                _window.Closing += new System.ComponentModel.CancelEventHandler((closingSender, ev) =>
                {
                    Window w = closingSender as Window;
                    if (w != null)
                    {
                        w.Hide();
                    }
                    ev.Cancel = true;
                });
            }
            applicationConfigurationWindow.Show();
            // Topmost is cleared so the settings window does not stay above the other application
            // windows.
            applicationConfigurationWindow.Topmost = false;
            applicationConfigurationWindow.Show();
            applicationConfigurationWindow.Focus();
        }

        private void ResetWindowPositionsMenu_Click(object sender, RoutedEventArgs e)
        {
            // Hands the reset of window positions entirely to the host container.
            App.HostContainer.RevertToFactoryDefaults();
        }

        private void QuiteApplicationMenu_Click(object sender, RoutedEventArgs e)
        {
            //Force shut down even the Dialog off parameter is specified in the app configuration
            Application.Current.Properties["ShowDialogAtShutdown"] = false;
            Application.Current.Shutdown();
        }
        /// <summary>
        /// The Windows menu is rebuilt every time the mouse enters it. Each visible window gets an
        /// item with its title as the header and the window itself in Tag, and clicking the item
        /// activates that window. Hidden windows, such as the settings window after it has been
        /// closed, are left out. A "show all windows" command item is always appended last.
        /// </summary>
        private void WindowsMenu_MouseEnter(object sender, RoutedEventArgs e)
        {
            MenuItem windowsMenu = sender as MenuItem;
            if (windowsMenu != null)
            {
                windowsMenu.Items.Clear();
            }
            foreach (Window window in Application.Current.Windows)
            {
                if (window.IsVisible)
                {
                    MenuItem menuItem = new MenuItem { Header = window.Title, Tag = window };
                    // A resource reference resolves MenuItemStyle dynamically once the item is
                    // placed in the tree, unlike the direct FindResource call used in the Loaded
                    // handler.
                    menuItem.SetResourceReference(MenuItem.StyleProperty, "MenuItemStyle");
                    menuItem.Click +=
                        (object source, RoutedEventArgs arg) =>
                        {
                            MenuItem item = source as MenuItem;
                            if (item != null)
                            {
                                Window win = item.Tag as Window;
                                if (win != null) win.Activate();
                            }
                        };
                    if (windowsMenu != null) windowsMenu.Items.Add(menuItem);
                }
            }
            MenuItem menuItem_ShowAllWindows = new MenuItem { Header = TranslationManager.Instance.Translate("SHOWALLWINDOWSMENU") };
            menuItem_ShowAllWindows.SetResourceReference(MenuItem.StyleProperty, "MenuItemStyle");
            menuItem_ShowAllWindows.Command = SmartpointCommands.ShowAllWindows;
            if (windowsMenu != null) windowsMenu.Items.Add(menuItem_ShowAllWindows);
        }

        private void AboutMenu_Click(object sender, RoutedEventArgs e)
        {
            // Shown modally, centred on the window of the current TE control, which owns it. It
            // cannot be resized.
            SmartpointWindow _aboutWindow = SmartpointWindow.CreateControl("AboutWindow");
            _aboutWindow.Content = new SmartpointAboutInformation();
            _aboutWindow.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
            _aboutWindow.Title = TranslationManager.Instance.Translate("ABOUT_SMARTPOINT_WINDOW_TITLE").ToString();
            _aboutWindow.Owner = App.UIHelper.CurrentTEControl.GetParentWindow();
            _aboutWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            _aboutWindow.ResizeMode = ResizeMode.NoResize;
            _aboutWindow.ShowDialog();
        }

        private void UserGuideMenu_Click(object sender, RoutedEventArgs e)
        {
            //Verify if file exists
            string userGuideFilePath = "Fenvato.Smartpoint.UserGuide.pdf";
            // File.Exists and Process.Start resolve this relative file name against the process's
            // current working directory.
            if (System.IO.File.Exists(userGuideFilePath))
            {
                try
                {
                    // Starting a document path opens it through its associated shell application.
                    // Any failure, such as no PDF reader being installed, is logged and the user
                    // is asked to install one.
                    Process.Start(userGuideFilePath);
                }
                catch (Exception ex)
                {
                    Tracing.LogError(ex, "Failed to open " + userGuideFilePath);
                    string mesg = TranslationManager.Instance.Translate("ENSURE_PDF_READER_INSTALLED").ToString();
                    App.UIHelper.ShowMessageDialog(mesg);
                }
            }
            else
            {
                // GetDirectoryName of the assembly's CodeBase URI still begins with "file:\",
                // which is removed so the message shows a plain directory path.
                string assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Replace("file:\\", "");
                string mesg = "The user guide could not be found." + Environment.NewLine +
                                     "Path: " + assemblyPath + userGuideFilePath + Environment.NewLine;
                App.UIHelper.ShowMessageDialog(mesg);
            }
        }
       
        /// <summary>
        /// With no command parameter the handler runs in full-response mode. A shortcut passes a
        /// bool, and true means "copy only what is on screen", which switches full mode off.
        /// </summary>
        private void CopyAsTextExecute(object sender, ExecutedRoutedEventArgs e)
        {
            bool retrieveFullResponse = true;
            if (e.Parameter != null)//Called from shortcut
            {
                retrieveFullResponse = !((bool)e.Parameter);
            }

            TEControl teControl = App.UIHelper.CurrentTEControl;
            if (teControl != null)
            {
                string textFromTerminal = App.UIHelper.GetTextFromTerminal(teControl.TerminalRTB.Document);
                // Text that, once trimmed, ends with ")>" is treated as having further pages. The
                // user is asked whether to fetch them, and the dialog defaults to No.
                if (retrieveFullResponse && textFromTerminal.Trim().EndsWith(")>"))
                {
                    if (MessageBox.Show(TranslationManager.Instance.Translate("GET_ALL_CONTENT").ToString(),
                        TranslationManager.Instance.Translate("ALERT").ToString(), MessageBoxButton.YesNo,
                        MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        this.GetParentWindow().ShowProcessing();
                        Connection conn = teControl.Connection;
                        // Each page, the first one included, contributes only its first Count-1
                        // lines, where Count is the size of the last response. Example: with 5
                        // lines in LastResponse, 4 lines are kept from it and 4 from each page
                        // fetched with "MD".
                        int itemsToTake = teControl.Connection.LastResponse.Count;
                        List<string> prevResults =
                            teControl.Connection.LastResponse.Take(itemsToTake - 1).ToList();
                        string previousData = textFromTerminal;
                        ReadOnlyCollection<string> newResults;
                        // The loop has no count limit and stops only on the end test below.
                        // DoEvents lets the UI process messages between page requests.
                        while (true)
                        {
                            newResults = conn.SendEntry("MD");
                            // Paging ends when a page's last line starts with ">" or when the
                            // joined page equals the page fetched before it (at first, the text
                            // that was on screen when the copy began).
                            // Only the first Count-1 lines of that final page are kept as well.
                            if (newResults[newResults.Count - 1].StartsWith(">") ||
                                newResults.ToStringWithLineBreaks().Equals(previousData))
                            {
                                List<string> listToRemoveCommand =
                                    newResults.Take(itemsToTake - 1).ToList();
                                prevResults.AddRange(listToRemoveCommand.AsReadOnly());
                                break;
                            }
                            // Pages that do not end the loop are appended the same way, and the
                            // joined text of each one becomes the comparison value for the next
                            // page.
                            ReadOnlyCollection<string> prev = newResults.Take(itemsToTake - 1).ToList().AsReadOnly();
                            prevResults.AddRange(prev);
                            previousData = newResults.ToStringWithLineBreaks();
                            App.HostContainer.DoEvents();
                        }
                        // The collected lines replace the terminal content as a single paragraph,
                        // so the screen shows the same text that goes to the clipboard.
                        textFromTerminal = prevResults.AsReadOnly().ToStringWithLineBreaks();
                        Paragraph paragraph = new Paragraph(new Run(textFromTerminal));

                        FlowDocument flowDocument = new FlowDocument();
                        flowDocument.Blocks.Add(paragraph);
                        App.UIHelper.ClearContent(teControl);
                        App.UIHelper.SetTerminalContent(teControl, flowDocument, false);
                    }
                    else
                    {
                        // When the user declines, the text on screen is read again and copied as
                        // it is.
                        textFromTerminal = App.UIHelper.GetTextFromTerminal(teControl.TerminalRTB.Document);
                    }
                }
                // ShowReady runs on every path through the handler, including the ones that never
                // called ShowProcessing. The warning box appears only in full-response mode,
                // whatever the user answered.
                Clipboard.SetText(textFromTerminal);
                this.GetParentWindow().ShowReady();
                if (retrieveFullResponse)
                {
                    MessageBox.Show(TranslationManager.Instance.Translate("EXCEPTION_WARNING_COPY_CLIPBOARD").ToString());
                }
            }
        }

        /// <summary>
        /// Copy-as-text is always enabled. Execute itself does nothing when there is no current TE
        /// control.
        /// </summary>
        private void CanCopyAsText(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// The tab control is reached through CurrentTEControl → CloseableTabItem → TETabControl.
        /// No tab is added once the count reaches Settings.Default.MaxTabs.
        /// </summary>
        private void NewTerminalTabExecute(object sender, ExecutedRoutedEventArgs e)
        {
            //Get the current TabControl
            TETabControl currentTabControl = App.UIHelper.CurrentTEControl.ParentSmartpointContainer.ParentSmartpointContainer;
            if (currentTabControl.Items.Count >= Settings.Default.MaxTabs)
            {
                return;
            }
            CloseableTabItem newTabItem = App.UIHelper.CreateTabItemWithDoubleTE(
                App.UIHelper.CurrentTEControl.ParentSmartpointContainer.ParentSmartpointContainer);
            // Focus goes first to the new tab item and then to the first terminal inside it, if
            // the tab holds any. The refreshes between these steps come before each focus change.
            newTabItem.Refresh();
            this.Refresh();
            FocusManager.SetFocusedElement(this.GetParentWindow(), newTabItem);
            newTabItem.Refresh();
            if (newTabItem.SmartpointChildControls.Count > 0)
            {
                FocusManager.SetFocusedElement(this.GetParentWindow(), newTabItem.SmartpointChildControls.First().TerminalRTB);
            }
        }

        private void CanNewTerminalTab(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void RemoveTerminalTabExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Assumes the current TE control sits directly in a CloseableTabItem.
            CloseableTabItem currentTab = App.UIHelper.CurrentTEControl.ParentSmartpointContainer;
            // Removal itself is handed to UIHelper.
            App.UIHelper.RemoveCloseableTabItem(currentTab);
        }

        /// <summary>
        /// Disabled when there is no current TE control, or when the current tab is the first item
        /// of its tab control. Example: with tabs [T0, T1], focus in T1 allows removal, while focus
        /// in T0 does not.
        /// </summary>
        private void CanRemoveTerminalTab(object sender, CanExecuteRoutedEventArgs e)
        {
            if (App.UIHelper.CurrentTEControl == null)
            {
                e.CanExecute = false;
                return;
            }
            CloseableTabItem currentTabItem = App.UIHelper.CurrentTEControl.ParentSmartpointContainer;
            TETabControl currentTabControl = currentTabItem.ParentSmartpointContainer;
            //This sould be the last terminal tab (not counting always present plugins)
            if (currentTabItem == currentTabControl.Items[0])
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
        }

        private void GoToCurrentTEExecute(object sender, ExecutedRoutedEventArgs e)
        {
            App.UIHelper.SetFocusCurrentTEControl();
        }

        private void CanGoToCurrentTE(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Cycles through the tabs and wraps around: with 3 tabs, the selected index goes 0 → 1 → 2
        /// → 0. Nothing happens when there is no current TE control.
        /// </summary>
        private void NextTabExecute(object sender, ExecutedRoutedEventArgs e)
        {
            TEControl teControl = App.UIHelper.CurrentTEControl;
            if (teControl != null)
            {
                CloseableTabItem ctc = teControl.ParentSmartpointContainer;
                TETabControl tec = ctc.ParentSmartpointContainer;
                if (tec.SelectedIndex < tec.Items.Count - 1)
                {
                    tec.SelectedIndex += 1;
                }
                else
                {
                    tec.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Finds the first SmartMoreResultsLink in the current terminal's document and raises a
        /// synthetic left-button MouseDown on it, so the link's own handler runs as if it had been
        /// clicked. Any later links are ignored.
        /// </summary>
        private void MoreLinkExecute(object sender, ExecutedRoutedEventArgs e)
        {
            TEControl teControl = App.UIHelper.CurrentTEControl;
            FlowDocument flowDocument = teControl.TerminalRTB.Document;
            ReadOnlyCollection<Hyperlink> hyperlinks = App.UIHelper.GetHyperLinksInFlowDocument(flowDocument);
            foreach(Hyperlink link in hyperlinks)
            {
                if (link is SmartMoreResultsLink)
                {
                    MouseButtonEventArgs e1 = new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left);
                    e1.RoutedEvent = ContentElement.MouseLeftButtonDownEvent;
                    e1.Source = link;
                    link.RaiseEvent(e1);
                    break;
                }
            }
        }

        /// <summary>
        /// Enabled only when a current TE control exists and its document holds at least one
        /// SmartMoreResultsLink. The loop runs on after a match, which does not change the result.
        /// </summary>
        private void CanMoreLink(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            TEControl teControl = App.UIHelper.CurrentTEControl;
            if (teControl == null)
            {
                e.CanExecute = false;
            }
            else
            {
                FlowDocument flowDocument = teControl.TerminalRTB.Document;
                ReadOnlyCollection<Hyperlink> hyperlinks = App.UIHelper.GetHyperLinksInFlowDocument(flowDocument);
                if (hyperlinks == null)
                {
                   e.CanExecute = false;
                }
                else
                {
                    foreach (Hyperlink link in hyperlinks)
                    {
                        if (link is SmartMoreResultsLink)
                        {
                           e.CanExecute = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same mechanism as MoreLinkExecute, but for the first SmartBackLink in the document.
        /// </summary>
        private void MoveBackLinkExecute(object sender, ExecutedRoutedEventArgs e)
        {
            TEControl teControl = App.UIHelper.CurrentTEControl;
            FlowDocument flowDocument = teControl.TerminalRTB.Document;
            ReadOnlyCollection<Hyperlink> hyperlinks = App.UIHelper.GetHyperLinksInFlowDocument(flowDocument);
            foreach (Hyperlink link in hyperlinks)
            {
                if (link is SmartBackLink)
                {
                    MouseButtonEventArgs e1 = new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left);
                    e1.RoutedEvent = ContentElement.MouseLeftButtonDownEvent;
                    e1.Source = link;
                    link.RaiseEvent(e1);
                    break;
                }
            }
        }

        /// <summary>
        /// Enabled only when a current TE control exists and its document holds at least one
        /// SmartBackLink.
        /// </summary>
        private void CanMoveBackLink(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            TEControl teControl = App.UIHelper.CurrentTEControl;
            if (teControl == null)
            {
                e.CanExecute = false;
            }
            else
            {
                FlowDocument flowDocument = teControl.TerminalRTB.Document;
                ReadOnlyCollection<Hyperlink> hyperlinks = App.UIHelper.GetHyperLinksInFlowDocument(flowDocument);
                if (hyperlinks == null)
                {
                    e.CanExecute = false;
                }
                else
                {
                    foreach (Hyperlink link in hyperlinks)
                    {
                        if (link is SmartBackLink)
                        {
                            e.CanExecute = true;
                        }
                    }
                }
            }
        }

        private void SaveWinLocationsExecute(object sender, ExecutedRoutedEventArgs e)
        {
            App.UIHelper.SaveWindowLocations("");
        }

        private void CanSaveWinLocations(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void RestoreWinLocationsExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Restoring applies the layout template named in Settings.Default.WindowLayoutTemplate
            // through UIHelper.
            App.UIHelper.RestoreWindowLocations(Settings.Default.WindowLayoutTemplate, "");
        }

        private void CanRestoreWinLocations(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Returns whatever ContextMenu the ConnectionSelector border has at the moment, which
        /// becomes the connection-type menu once the Loaded handler has run. Returns null if the
        /// border is absent.
        /// </summary>
        public ContextMenu ConnectionSelectorMenu
        {
            get
            {
                Border b = ConnectionSelector;
                if (b != null)
                {
                    return b.ContextMenu;
                }
                else return null;
            }
        }

        /// <summary>
        /// Shared CanExecute handler that leaves its command always enabled.
        /// </summary>
        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        
        #endregion
    }
}
