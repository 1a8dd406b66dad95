using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using System.Collections.ObjectModel;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Animations;
using Fenvato.DesktopHelper;
using Fenvato.Smartpoint.Common;
using Microsoft.Win32;
using Fenvato.Smartpoint.Helpers;
using System.Windows.Media.Imaging;
using System.Drawing;

namespace Fenvato.Smartpoint
{
    /// <summary>
    /// This class represents the SmartpointWindow, allows a certain behavior setting flags
    /// in this class, options such as 'NoClose', 'NoResize', etc.
    /// </summary>
    public partial class SmartpointWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        /// <summary>
        /// The message identifying that the window is sizing.
        /// </summary>
        private const int WM_SIZING = 0x0214;

        /// <summary>
        /// The message identifying that the window is closed.
        /// </summary>
        private const int WM_CLOSE = 0x0010; 

        /// <summary>
        /// Gets the CustomPanel added to the bottom area 
        /// </summary>
        public System.Windows.Controls.StackPanel CustomBottomPanel
        {
            // Template.FindName returns null when no template is applied or the part is absent, so
            // callers must check the result before using it.
            get
            {
                StackPanel _custPanel = Template.FindName("PART_BottomPanel", this) as StackPanel;
                return _custPanel;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this window has no Close button.
        /// </summary>
        public bool NoClose;

        /// <summary>
        /// Represents the visibilitymode of the footer
        /// </summary>
        public System.Windows.Visibility FooterVisibility
        {
            get
            {
                // When no footer part exists, the getter reports Visible and the setter drops the
                // value, so a value set before the template is applied is lost.
                var footer = Template.FindName("Footer", this) as StackPanel;
                if (footer != null)
                {
                    return footer.Visibility;
                }
                return System.Windows.Visibility.Visible;
            }
            set
            {
                var footer = Template.FindName("Footer", this) as StackPanel;
                if(footer!=null)
                {
                    footer.Visibility = value;
                }
            }
        }

        /// <summary>
        /// Method that shows the Footer area
        /// </summary>
        public void ShowFooter()
        {
            var footer = Template.FindName("Footer", this) as StackPanel;
            if (footer != null)
            {
                footer.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Method that hides the Footer area
        /// </summary>
        public void HideFooter()
        {
            var footer = Template.FindName("Footer", this) as StackPanel;
            if (footer != null)
            {
                footer.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        #region Members
        /// <summary>
        /// The ID of this window, unique identifier
        /// </summary>
        public string SmartWindowID { get; internal set; }

        /// <summary>
        /// Collection of Child Controls for this Smartpoint Window
        /// </summary>
        internal Dictionary<string, SmartpointUserControl> _smartpointChildControls = new Dictionary<string, SmartpointUserControl>();

        /// <summary>
        /// Object used for reducing/widening the window
        /// </summary>
        ContextMenu menu = new ContextMenu();
        /// <summary>
        /// The grip sets this on mouse down and clears it on mouse up. While it is true, mouse
        /// moves over the grip resize the window.
        /// </summary>
        bool isWiden = false;

        /// <summary>
        /// the generic animation object for the window animations (currently only the spinner animation)
        /// </summary>
        GeneralAnimation _anim = AnimationFactory.GetAnimation(AnimationFactory.AnimationType.Generic) as GeneralAnimation;

        /// <summary>
        /// last timestamp on which the mouse button was pressed
        /// </summary>
        private DateTime _lastLeftMouseButtonClickTime = DateTime.MinValue;

        /// <summary>
        /// In case of resizing, this is to set minimum height
        /// </summary>
        public bool AllowWidthResize = false;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new smartpoint window
        /// </summary>
        internal SmartpointWindow()
        {
            this.InitializeComponent();
            App.UIHelper.SetAllowTransparency(this);

            // Activation publishes this window as the host's current window and handle.
            // Deactivation clears both, so between the two events no window is current.
            this.Activated += SmartpointWindow_Activated;
            this.Deactivated += (c, d) => 
            {
                HostContainerClass.CurrentSmartpointWindow = null;
                HostContainerClass.CurrentWindowHandle = IntPtr.Zero;
            };

            this.Loaded += SmartpointWindow_Loaded;
            this.Closed += SmartpointWindow_Closed;
            this.ContentRendered += SmartpointWindow_ContentRendered;
            
            // Name is reset to an empty string here and again in CreateControl.
            this.Name = "";

            CommandBinding _monthCalendarBinding = new CommandBinding(SmartpointCommands.MonthCalendar,
                                                                       new ExecutedRoutedEventHandler(MonthCalendarExecute));
            CommandBinding _closeWindow = new CommandBinding(ApplicationCommands.Close,
                new ExecutedRoutedEventHandler(CloseExecute));

            this.CommandBindings.Add(_monthCalendarBinding);
            this.CommandBindings.Add(_closeWindow);
        }

        /// <summary>
        /// Called when the template changes (before it is applied: its parts do not exist yet).
        /// </summary>
        /// <param name="oldTemplate">Old WindowTemplate </param>
        /// <param name="newTemplate">New WindowTemplate </param>
        protected override void OnTemplateChanged(ControlTemplate oldTemplate, ControlTemplate newTemplate)
        {
            base.OnTemplateChanged(oldTemplate, newTemplate);
            var footer = newTemplate.FindName("Footer", this) as StackPanel;
            if (footer != null)
            {
                // This reapplies FooterVisibility to the new footer. Because the getter reads the
                // same footer it just found, the value comes from that footer, not from the old
                // template.
                footer.Visibility = FooterVisibility;
            } 
        }

        /// <summary>
        /// Called when the template is applied. We want to override the minimize behaviour
        /// so that the window doesn't animate: the part's Click handler sets the state directly.
        /// If the template has no PART_Minimize, the button does nothing.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var _minimize = Template.FindName("PART_Minimize", this) as System.Windows.Controls.Button;
            if (_minimize != null)
            {
                _minimize.Click += (c, d) =>
                {
                        WindowState = System.Windows.WindowState.Minimized;
                };
            }
        }

        /// <summary>
        /// EventHandler Method to respond to a closing window
        /// </summary>
        void SmartpointWindow_Closed(object sender, EventArgs e)
        {
            // Powerbuilder embedded window removed from application
            // We need to unhook references
            App.UIHelper.UnRegisterUIElement(this);
            Windows32APIHelper.OnWindowsRectChanged -= ElsavanDesktopSizeChanged;
        }

        /// <summary>
        /// EventHandler Method to respond to the last active window (to show it as active) 
        /// </summary>
        void SmartpointWindow_Activated(object sender, EventArgs e)
        {
            // clean up title indication of previous active window
            string _activeWindowString = TranslationManager.Instance.Translate("ACTIVE_WINDOW").ToString();
            
            // Every application window has the marker removed before it is appended here, so only
            // the active window carries it. The casts assume that every entry is a Window with a
            // non-null Title.
            foreach (var window in Application.Current.Windows)
            {
                (window as Window).Title = (window as Window).Title.Replace(_activeWindowString, "");
            }

            // set indicator to this window
            this.Title = this.Title.Trim() + " " + _activeWindowString;
            
            HostContainerClass.CurrentSmartpointWindow = this;
            IntPtr windowHandle = new WindowInteropHelper(this).Handle;
            HostContainerClass.CurrentWindowHandle = windowHandle;
            if (this is ISmartTerminalWindow terminalWindow)
            {
                Helpers.UI.UIHelper.Instance.TerminalWindowActivated(terminalWindow);
            }
        }

        /// <summary>
        /// EventHandler Method to respond to a left mouse button down.
        /// </summary>
        void NavBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // on double clicking, the window should maximize. This is handled in this method, because
            // a window is moved, dragging. Therefore this method catches the doubleclick.
            // it is done by setting a value to the timestamp of the last double click and comparing it
            // to the actual timestamp. If the result is nearly zero, we have a doubleClick
            if (e.ClickCount > 1)
            {
                // A double click maximizes only if it arrives within 500 ms of the previous
                // recorded press. ClickCount alone would not be enough, because DragMove swallows
                // the first click's follow-up.
                if (DateTime.Now.Subtract(_lastLeftMouseButtonClickTime).TotalMilliseconds < 500)
                {
                    HandleMaximizeWindow(null, null);
                    return;
                }
            }

            // This time is recorded before DragMove, because DragMove blocks until the button is
            // released.
            _lastLeftMouseButtonClickTime = DateTime.Now;

            try
            {
                if (Mouse.LeftButton == MouseButtonState.Pressed)
                {
                    // DragMove throws InvalidOperationException when the button is not down. The
                    // Pressed check narrows that gap, and the catch covers a release in between.
                    this.DragMove();
                }
            }
            catch (System.InvalidOperationException ex)
            {
                Tracing.LogWarning("The left mouse button was released while the window " + SmartWindowID + " was moving. On SmartpointWindow.xaml.cs " + ex.ToString());
                return;
            }
        }

        /// <summary>
        /// handles the minimize button
        /// </summary>
        private void HandleMinimizeWindow(object sender, ExecutedRoutedEventArgs e)
        {
            if (WindowState != System.Windows.WindowState.Minimized)
            {
                WindowState = System.Windows.WindowState.Minimized;
            }            
        }

        /// <summary>
        /// handles the next window command given by the smartpoint
        /// </summary>
        private void HandleNextWindow(object sender, ExecutedRoutedEventArgs e)
        {
            // build a list of visible windows and search for the current
            List<System.Windows.Window> _activeWindows = new List<System.Windows.Window>();
            foreach (Window _window in Application.Current.Windows)
            {
                if (_window.IsVisible)
                {
                    _activeWindows.Add(_window);
                }
            }
            
            // show next in list
            Window _currentWindow = this;
            Window _nextWindow = null;
            // count is the 1-based position of the window being checked, so index = count points
            // at the following window. Past the last window it wraps to 0. For example, with 3
            // visible windows and this one third, count is 3 and index becomes 0.
            int count = 1, index = 0;
            foreach (Window _window in _activeWindows)
            {
                // If this window is not visible it is not in the list, and nothing is activated.
                if (_window.Equals(this))
                {
                    if (count >= _activeWindows.Count)
                    {
                        index = 0;
                    }
                    else
                    {
                        index = count;
                    }
                    _nextWindow = _activeWindows[index];

                    if (_nextWindow != null)
                    {
                        _nextWindow.Activate();
                        return;
                    }
                }
                count++;
            }
        }

        /// <summary>
        /// handle the maximize/restore button
        /// </summary>
        private void HandleMaximizeWindow(object sender, ExecutedRoutedEventArgs e)
        {
            // need to do nothing if the window is minimized
            // app would minimize otherwise
            switch (WindowState)
            {
                // Maximized restores to Normal, and Normal maximizes.
                case System.Windows.WindowState.Maximized:
                    WindowState = System.Windows.WindowState.Normal;
                    break;

                case System.Windows.WindowState.Normal:
                    WindowState = System.Windows.WindowState.Maximized;
                    break;

                case System.Windows.WindowState.Minimized:
                    // do nothing, because otherwise the window seems to restore and redraw the window
                    break;
            }
        }

        /// <summary>
        /// handle the close window
        /// </summary>
        private void HandleCloseWindow(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Called when the window loads
        /// </summary>
        private void SmartpointWindow_Loaded(object sender, RoutedEventArgs e)
        {
            var spinner = Template.FindName("Spinner", this) as Grid;
            if (spinner != null)
            {
                // This cast assumes the template's RenderTransform is a TransformGroup whose first
                // child is a RotateTransform. The property path below depends on the same layout.
                TransformGroup layoutTransform = (TransformGroup)spinner.RenderTransform;
                RotateTransform rotateTransform = layoutTransform.Children.First() as RotateTransform;
                _anim.TargetElement = spinner;

                PropertyPath ppath = new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(RotateTransform.Angle)");
                // The spinner turns one full circle per second and repeats until HideSpinner stops
                // the storyboard.
                _anim.AddAnimation(TimeSpan.FromMilliseconds(1000), 0.0, 360.0, ppath);
                _anim.StoryBoard.RepeatBehavior = System.Windows.Media.Animation.RepeatBehavior.Forever;

                Tracing.LogVerbose("Spinner initialized for window " + SmartWindowID);
            }

            bool _softwareRenderMode = false;

            try
            {
                // If reading the setting fails, the method returns early. Render mode, UI
                // registration, desktop embedding and the NoClose style are then all skipped.
                _softwareRenderMode = Properties.Settings.Default.SoftwareRenderingOnly;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Could not the SoftwareRenderingOnly setting from app.config.\n" + ex.Message));
                return;
            }

            Tracing.LogVerbose("Using Software Rendering only: " + _softwareRenderMode.ToString());

            HwndSource hsrc = PresentationSource.FromVisual(this) as HwndSource;
            // hsrc is non-null only when the window is hosted in an HwndSource, which holds once
            // it is loaded.
            HwndTarget hTarget = hsrc.CompositionTarget;

            if (_softwareRenderMode)
                hTarget.RenderMode = RenderMode.SoftwareOnly;
            else
                hTarget.RenderMode = RenderMode.Default;

            // Registration here pairs with the unregistration in the Closed handler.
            App.UIHelper.RegisterUIElement(this);

            #region GD Section

            if (App.HostContainer.GetCurrentDesktopEnvironment == Fenvato.Smartpoint.Helpers.HostContainerClass.DesktopType.GD)
            {
                ElsavanDesktop gd = new ElsavanDesktop();
                // A handle of zero or less means the desktop's MDI area was not found.
                int gdMdiaChildHandle = gd.GetMdiAreaHandle();
                
                if (gdMdiaChildHandle > 0)
                {
                    try
                    {
                        Windows32APIHelper win32API = new Windows32APIHelper(new IntPtr(gdMdiaChildHandle));
                        // This subscribes to a static event; the Closed handler unsubscribes, so the
                        // closed window is no longer referenced or moved. The shared timer is left
                        // running for the other windows.
                        Windows32APIHelper.OnWindowsRectChanged += ElsavanDesktopSizeChanged;
                        win32API.StartTimer();
                    }
                    catch (ArgumentException ex)
                    {
                        throw ex;
                    }
                }

                else
                {
                    Tracing.LogWarning("Couldn't find the GD Handle during the SmartpointWindow loaded event.");
                }
            }
            #endregion GD Section


            // Clearing WS_SYSMENU removes the caption's system menu and its close box. It must run
            // after loading, once the HWND exists.
            if (this.NoClose == true)
            {

                IntPtr hwnd = new WindowInteropHelper(this).Handle;
                Win32API.SetWindowLong(hwnd, Win32API.GWL_STYLE, Win32API.GetWindowLongPtr(hwnd, Win32API.GWL_STYLE) & ~Win32API.WS_SYSMENU);
            }
        }

        private void ElsavanDesktopSizeChanged(object sender, Windows32APIHelperArguments e)
        {
            // The window follows the host desktop's movement by the same offset. For example, if
            // the host moves from X=100 to X=130, Left grows by 30.
            double hDiffer = e.NewX - e.OldX;
            double vDiffer = e.NewY - e.OldY;

            this.Top += vDiffer;
            this.Left += hDiffer;
            Tracing.LogVerbose(String.Format("GD Window changed. _differenceY= {0}, _differenceX={1}", vDiffer.ToString(), hDiffer.ToString()));
        }

        /// <summary>
        /// EventHandler Method to respond to a rendering smartpoint window content 
        /// </summary>
        void SmartpointWindow_ContentRendered(object sender, EventArgs e)
        {
            // Saved locations are applied only after the first render, so the window's size is
            // known when they are placed.
            App.UIHelper.RestoreWindowLocations(Properties.Settings.Default.WindowLayoutTemplate, SmartWindowID);
            
        }
        
        #region Overrides of window
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            HwndSource hsrc = PresentationSource.FromVisual(this) as HwndSource;
        }

        protected override void OnInitialized(EventArgs e)
        {
            if(App.HostContainer.GetCurrentDesktopEnvironment==Fenvato.Smartpoint.Helpers.HostContainerClass.DesktopType.GD)
            {
               // Embedding happens before base.OnInitialized, so Initialized handlers already see
               // the window embedded.
               App.UIHelper.EmbedInDesktop(this);
            }
            base.OnInitialized(e);
        }
        #endregion

        #region ContextMenu and Resize Operations

        private void window_Resize(object sender, MouseEventArgs e)
        {
            ResizeGrip grip = (ResizeGrip)sender;
            if (this.isWiden == true)
            {
                // Capture keeps moves reaching the grip while the pointer is outside it. The new
                // size is the cursor position plus a 5 px margin, and values of zero or less are
                // ignored.
                grip.CaptureMouse();
                double height = (e.GetPosition(this).Y + 5);
                double width = (e.GetPosition(this).X + 5);
                if (height > 0)
                    this.Height = height;
                if (width > 0)
                    this.Width = width;
            }

        }

        private void window_endResize(object sender, MouseEventArgs e)
        {
            this.isWiden = false;
            ResizeGrip grip = (ResizeGrip)sender;
            grip.ReleaseMouseCapture();
        }


        private void window_initiateResize(object sender, MouseEventArgs e)
        {
            this.isWiden = true;
        }

        #endregion
        #endregion

        #region Utility Methods
        /// <summary>
        /// Create a new Smartpoint Window, container to our Smartpoint User Controls
        /// </summary>
        /// <param name="ID">the ID of the window</param>
        public static SmartpointWindow CreateControl(string ID)
        {
            SmartpointWindow _tc = new SmartpointWindow();
            // The constructor already calls SetAllowTransparency, so this call runs a second time.
            App.UIHelper.SetAllowTransparency(_tc);
            _tc.SmartWindowID = ID;
            _tc.Name = "";

            // Subscribers are told right away, before the window is shown or loaded. The terminal
            // variant instead waits for Loaded.
            if (App.UIHelper.AnyCreateSmartpointWindowSubscriber)
            {
                App.UIHelper.TriggerCreateSmartpointWindowEvent(_tc);
            }
            
            return _tc;

        }

        /// <summary>
        /// The collection of Child Controls for this Window
        /// </summary>
        public ReadOnlyCollection<SmartpointUserControl> SmartpointChildControls
        {
            get
            {
                // Each call returns a fresh snapshot, so later additions do not appear in a
                // collection already returned.
                return _smartpointChildControls.Values.ToList<SmartpointUserControl>().AsReadOnly();
            }
        }

        /// <summary>
        /// shows and starts the spinner
        /// </summary>
        public void ShowSpinner()
        {
            var spinner = Template.FindName("Spinner", this) as Grid;

            if (spinner != null)
            {
                spinner.Visibility = System.Windows.Visibility.Visible;
                _anim.Begin();
            }
        }

        /// <summary>
        /// hides and releases the spinner
        /// </summary>
        public void HideSpinner()
        {
            var spinner = Template.FindName("Spinner", this) as Grid;

            if (spinner != null)
            {
                // The spinner is set to Hidden, not Collapsed as in the template, so it keeps its
                // 16 px space in the footer.
                spinner.Visibility = System.Windows.Visibility.Hidden;
                _anim.StoryBoard.Stop();
            }
        }
                
        /// <summary>
        /// shows a message in the status area
        /// </summary>
        /// <param name="text"></param>
        public void ShowStatusText(string text)
        {
                    TextBlock _tb = Template.FindName("StatusText", this) as TextBlock;
                    if (_tb != null)
                    {
                        _tb.Text = text;
                        // Refresh forces the new text to draw immediately, so it shows even while
                        // the UI thread is busy with long work.
                        this.Refresh();
                    }
        }

        /// <summary>
        /// indicates the user that the bookings are currently processed
        /// </summary>
        public void ShowProcessing()
        {
                ShowSpinner();

                ShowStatusText(TranslationManager.Instance.Translate("PROCESSING_PLUGIN").ToString());
        }

        /// <summary>
        /// indicates the user that we are ready
        /// </summary>
        public void ShowReady()
        {
                HideSpinner();

                ShowStatusText(TranslationManager.Instance.Translate("READY").ToString());
            
        }
        #endregion

        #region Public Interface
        /// <summary>
        /// Adding a child Tabcontrol in collection for the current Smartpoint Container
        /// </summary>
        /// <param name="_tc">smartpoint user control to add to this container</param>
        internal void AddChildControlInCollection(SmartpointUserControl _tc)
        {
            try
            {
                // The child is keyed by Name. A duplicate name throws ArgumentException, which is
                // swallowed, so the second control is neither stored nor given a parent.
                _smartpointChildControls.Add(_tc.Name, _tc);
                // store a reference to the parent, some plugins need information
                // regarding the parent smartpoint window
                _tc.ParentSmartpointContainer = this;
            }
            catch (ArgumentException)
            {
            }
        }
        #endregion

        #region Command Bindings

        /// <summary>
        /// Opens the GD month calendar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MonthCalendarExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Outside the GD desktop, the MonthCalendar command does nothing.
            if (App.HostContainer.GetCurrentDesktopEnvironment == HostContainerClass.DesktopType.GD)
            {
                // Check for existence of plugin
                if (App.HostContainer.GetAllKeysFromGeneralStorage().Contains("IsCalendarViewerPluginPressent"))
                {
                    // Show calendar viewer plugin
                    ShowCalendarPlugin();
                }
                else
                {
                    // Use old code and show GD calendar
                    ShowElsavanDesktopCalendar();
                }
            }
        }

        private void ShowCalendarPlugin()
        {
            try
            {
                Dictionary<string, object> _arguments = new Dictionary<string, object>();
                // Plugin failures are swallowed, so the command gives no feedback.
                Dictionary<string, object> _output = App.HostContainer.InvokePluginCommand("ShowCalendarViewer", _arguments, null);
            }
            catch (Exception)
            {
            }
        }

        private void ShowElsavanDesktopCalendar()
        {
            // If the ProgID is not registered, type is null and CreateInstance throws outside the
            // try block.
            Type type = Type.GetTypeFromProgID("Elsavan.PartitionManager");
            object obj = Activator.CreateInstance(type);

            // The first parameter represents the component ID that needs to be activated.
            // The second parameter represents the action.
            // 1 represents activation, and -1 represents de-activate.
            object[] paramList = { "MonthView.MonthViewObj", 1 };

            try
            {
                object result = type.InvokeMember("ActivateComponent", BindingFlags.InvokeMethod, null, obj, paramList);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Close the Window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseExecute(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// executes the copy window handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CopyWindowExecute(object sender, ExecutedRoutedEventArgs e)
        {
            CreateContextMenu();
            this.ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// creates the context menu, items are added in here everytime the user requests the options
        /// </summary>
        void CreateContextMenu()
        {
            // The shared menu is cleared and refilled on each request, so the items always match
            // the current window type and ID.
            ContextMenu = menu;
            menu.Items.Clear();
            menu.HasDropShadow = true;

            if (SmartWindowID != "PNRVIEWER")
            {
                // nth. to do for pnr viewer, options are set in the control itself
                // COPY WINDOW
                MenuItem mi = new MenuItem();
                mi.Header = TranslationManager.Instance.Translate("WINDOW_COPY_WINDOW");
                // The Tag value selects the action in menuItem_Click: 1 copies the whole window, 2
                // copies the content, 3 copies the text.
                mi.Tag = 1;
                mi.Style = ((Style)this.FindResource("MenuItemStyle"));
                mi.Click += new RoutedEventHandler(menuItem_Click);
                this.menu.Items.Add(mi);
            }

            // COPY IMAGE
            MenuItem mi2 = new MenuItem();
            mi2.Header = TranslationManager.Instance.Translate("WINDOW_COPY_IMAGE");
            mi2.Tag = 2;
            mi2.Style = ((Style)this.FindResource("MenuItemStyle"));
            mi2.Click += new RoutedEventHandler(menuItem_Click);
            this.menu.Items.Add(mi2);

            if (this is SmartTerminalWindow || SmartWindowID == "PNRVIEWER")
            {
                MenuItem mi3 = new MenuItem();
                mi3.Header = TranslationManager.Instance.Translate("WINDOW_COPY_CONTENT");
                mi3.Tag = 3;
                mi3.Style = ((Style)this.FindResource("MenuItemStyle"));
                mi3.Click += new RoutedEventHandler(menuItem_Click);
                this.menu.Items.Add(mi3);
            }
        }

        /// <summary>
        /// fires when a context menu item is clicked
        /// </summary>
        private void menuItem_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            // The unboxing cast requires Tag to hold an int, as set in CreateContextMenu.
            int menuAction = (int)item.Tag;

            if (menuAction == 1) // Copy Window
            {
                BitmapSource bmp = this.toBitmapSource(1);
                Clipboard.SetImage(bmp);
            }

            else if (menuAction == 2) // Copy Image
            {
                // This assumes Content is a FrameworkElement. Other content gives a null reference
                // here.
                BitmapSource bmp = (this.Content as FrameworkElement).toBitmapSource(1);
                Clipboard.SetImage(bmp);
            }

            else if (menuAction == 3) // copy content (PNR, Terminal, ...)
            {
                if (SmartWindowID == "PNRVIEWER")
                {
                    Dictionary<string, object> _outputArguments = App.HostContainer.InvokePluginCommand("GetFlowDocumentReader", null, null);

                    if (_outputArguments != null)
                    {
                        if (_outputArguments.ContainsKey("Reader"))
                        {
                            FlowDocumentReader _fvr = _outputArguments["Reader"] as FlowDocumentReader;
                            // This needs a "Reader" entry that is a FlowDocumentReader. Any other
                            // type is null and fails here.
                            string _terminalContent = App.UIHelper.GetTextFromTerminal(_fvr.Document);
                            Clipboard.SetText(_terminalContent);
                        }
                    }
                }

                else if (this is SmartTerminalWindow)
                {
                    TEControl _tb = App.UIHelper.CurrentTEControl;
                    Clipboard.SetText(App.UIHelper.GetTextFromTerminal(_tb.TerminalRTB.Document));
                }
            }
        }

        /// <summary>
        /// eventhandler to check if the copy window can be executed
        /// </summary>
        private void CanCopyWindow(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }



        /// <summary>
        /// focus in on all open (and visible) windows.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ShowAllWindowsExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // The cast assumes every entry in App.SmartpointWindows is a SmartpointWindow. Only
            // visible windows are activated, in collection order, so the last one activated ends
            // up with focus.
            foreach (SmartpointWindow _smartpointWindow in App.SmartpointWindows)
            {
                if (_smartpointWindow.IsVisible)
                {
                    // Show() brings them above other applications, but does not focus in on them.
                    // Activate() brings focus to the selected window(s).
                    _smartpointWindow.Activate();
                }
            }
        }

        /// <summary>
        /// Check whether all visible smartpoint windows can be shown.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CanShowAllWindows(object sender, CanExecuteRoutedEventArgs e)
        {
            // up to now, they can allways be executed

            e.CanExecute = true;
        }
        #endregion

        /// <summary>
        /// Rectangle structure of a window
        /// </summary>
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
    }
}
