/*
 * Hosts a WebView2-based browser inside a WPF user control and exposes navigation, zoom, script
 * execution, page HTML and window-title handling to bindings and callers. The constructor builds a
 * two-row grid with the browser in the lower row, then starts the async WebView2 setup that hooks
 * the navigation, title, context-menu and response events. Navigation events toggle
 * IsBrowserProgressing, which drives the busy cursor, the status bar and the terminal window's
 * processing state. DOMContentLoaded caches the page HTML, and NavigationCompleted registers the
 * optional host object. Close detaches the handlers and releases the browser, so the control is
 * unusable afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;

using Newtonsoft.Json;

using Fenvato.MvvmHelper;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.HybridCommonModule.Enums;
using Fenvato.Smartpoint.HybridCommonModule.Properties;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using Settings = Fenvato.Smartpoint.HybridCommonModule.Properties.Settings;

namespace Fenvato.Smartpoint.HybridCommonModule.Controls
{
    public partial class SmartWebView2BrowserControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Used as a substring test, so any URL containing about:blank, not only the exact blank
        /// page, is treated as blank when the status bar is updated.
        /// </summary>
        private const string AboutBlank = "about:blank";
        /// <summary>
        /// The HTTP 412 Precondition Failed status; a POST answered with it marks the page as
        /// expired.
        /// </summary>
        private const int PreconditionFailedStatusCode = 412;
        /// <summary>
        /// Set only through the two-argument constructor and readonly afterwards; the one-argument
        /// constructor leaves it at the enum's default value.
        /// </summary>
        private readonly BrowserTitleMode browserTitleMode;

        private Visibility closeVisibility = Visibility.Visible;
        private bool isHostedInSmartpointWindow;
        private string currentUri = String.Empty;
        private string browserDocumentTitle = String.Empty;
        private bool isBrowserProgressing;
        private string htmlWebContent = string.Empty;
        private ISmartpointWindow smartpointWindowParent;
        private ISmartpointWindow parentWindow;
        private bool isControlInitialized;
        /// <summary>
        /// Last document title received, reused as status text when the target URL is about:blank
        /// on a loaded browser.
        /// </summary>
        private string currentTitle;

        private RelayCommand zoomInCommand;
        private RelayCommand zoomOutCommand;

        /// <summary>
        /// Hides UIElement.Visibility with new so that a change raises PropertyChanged; a set made
        /// through a base-class reference bypasses this notification.
        /// </summary>
        public new Visibility Visibility
        {
            get => base.Visibility;
            set
            {
                if (base.Visibility != value)
                {
                    base.Visibility = value;
                    NotifyPropertyChanged("Visibility");
                }
            }
        }

        public Visibility CloseVisibility
        {
            get
            {
                return closeVisibility;
            }
            set
            {
                if (closeVisibility != value)
                {
                    closeVisibility = value;
                    NotifyPropertyChanged("CloseVisibility");
                }
            }
        }

        /// <summary>
        /// When set with a non-empty Name and a non-null Object, it is added to the page's script
        /// after every completed navigation.
        /// </summary>
        public WebView2HostObject HostObject
        {
            get;
            set;
        }

        public SmartWebView2Browser WebBrowserControl
        {
            get;
            set;
        }

        public string WindowTitleCustom
        {
            get;
            set;
        }

        /// <summary>
        /// The getter returns an empty string in AlwaysBlank mode, otherwise the last stored title.
        /// </summary>
        public string WindowTitle
        {
            get
            {
                if (browserTitleMode == BrowserTitleMode.AlwaysBlank)
                {
                    return string.Empty;
                }

                return browserDocumentTitle;
            }

            set
            {
                if (browserTitleMode == BrowserTitleMode.AlwaysBlank)
                {
                    browserDocumentTitle = string.Empty;
                }
                else
                {
                    // A non-empty WindowTitleCustom wins over the page title; for example, with
                    // WindowTitleCustom "Reports", a page title "Login" still stores "Reports".
                    browserDocumentTitle = String.IsNullOrEmpty(WindowTitleCustom) ? value : WindowTitleCustom;
                }

                // Reading IsHostedInSmartpointWindow may look up and cache the parent window, so
                // the hosting window's title follows the stored title.
                if (IsHostedInSmartpointWindow)
                {
                    SmartpointWindowParent.Title = browserDocumentTitle;
                }
                else if (ParentWindow != null)
                {
                    ParentWindow.Title = browserDocumentTitle;
                }
            }
        }

        /// <summary>
        /// Shared by every instance and passed to EnsureCoreWebView2Async; when it is null,
        /// WebView2 creates a default environment.
        /// </summary>
        public static CoreWebView2Environment Environment
        {
            get;
            internal set;
        }

        public ICommand ZoomInCommand
        {
            get
            {
                if (zoomInCommand == null)
                {
                    // Created lazily and cached, so bindings always get the same command instance;
                    // it calls ZoomIn with no sender or arguments.
                    zoomInCommand = new RelayCommand(a => ZoomIn(null, null));
                }
                return zoomInCommand;
            }
        }

        public ICommand ZoomOutCommand
        {
            get
            {
                if (zoomOutCommand == null)
                {
                    zoomOutCommand = new RelayCommand(a => ZoomOut(null, null));
                }
                return zoomOutCommand;
            }
        }

        public string ZoomInToolTip => Resource.ZoomInToolTip;

        public string ZoomOutToolTip => Resource.ZoomOutToolTip;

        public string MinimizeToolTip => Resource.MinimizeToolTip;

        public string MaximizeToolTip => Resource.MaximizeToolTip;

        public string RestoreToolTip => Resource.RestoreToolTip;

        public string CloseToolTip => Resource.CloseToolTip;

        /// <summary>
        /// Static, so it is shared across all instances: the first CloseAll in the process skips
        /// Dispose and sets it, and every later CloseAll disposes its browser.
        /// </summary>
        private static bool IsDisposeRequired = false;

        public bool IsRunningInEmbeddedMode { get; private set; }

        /// <summary>
        /// Set true in WebBrowserWebResourceResponseReceived, after which that handler ignores all
        /// further responses.
        /// </summary>
        internal bool IsPageExpired { get; private set; }

        /// <summary>
        /// The setter always raises the change under the name NativeView rather than
        /// IsControlInitialized; other code writes the field directly and raises nothing.
        /// </summary>
        public bool IsControlInitialized
        {
            get
            {
                return isControlInitialized;
            }

            set
            {
                isControlInitialized = value;
                NotifyPropertyChanged("NativeView");
            }
        }

        /// <summary>
        /// Only a real change does anything: true shows the busy state, false shows the ready
        /// state, and both raise notifications for this property and CanStop.
        /// </summary>
        public bool IsBrowserProgressing
        {
            get
            {
                return isBrowserProgressing;
            }
            internal set
            {
                if (value != isBrowserProgressing)
                {
                    isBrowserProgressing = value;
                    if (value)
                    {
                        ShowProcessing();
                    }
                    else
                    {
                        ShowReady();
                    }
                    NotifyPropertyChanged("IsBrowserProgressing");
                    NotifyPropertyChanged("CanStop");
                }
            }
        }

        /// <summary>
        /// Written after each completed navigation from the browser's Source; it can become null if
        /// Source is null.
        /// </summary>
        public string CurrentUri
        {
            get
            {
                return currentUri;
            }
            private set
            {
                currentUri = value;
                NotifyPropertyChanged("CurrentUri");
            }
        }

        /// <summary>
        /// Becomes true once a parent window is found and then stays true, so after the first
        /// positive check the lookup is not repeated.
        /// </summary>
        private bool IsHostedInSmartpointWindow
        {
            get
            {
                if (isHostedInSmartpointWindow)
                {
                    return true;
                }

                if (smartpointWindowParent == null)
                {
                    if (ParentWindow != null)
                    {
                        isHostedInSmartpointWindow = true;
                    }
                }
                return isHostedInSmartpointWindow;
            }
        }

        /// <summary>
        /// Resolves the parent through UIHelper on first successful use and caches it; while the
        /// lookup returns null it is retried on each access.
        /// </summary>
        private ISmartpointWindow ParentWindow
        {
            get
            {
                return parentWindow ?? (parentWindow = UIHelper.Instance.GetParentWindow(this));
            }
        }

        /// <summary>
        /// Mirrors ParentWindow and also latches isHostedInSmartpointWindow when a parent is found.
        /// </summary>
        private ISmartpointWindow SmartpointWindowParent
        {
            get
            {
                if (smartpointWindowParent == null)
                {
                    if (ParentWindow != null)
                    {
                        smartpointWindowParent = ParentWindow;
                        isHostedInSmartpointWindow = true;
                    }
                }
                return smartpointWindowParent;
            }
        }

        public SmartWebView2BrowserControl(BrowserTitleMode browserTitleMode, bool isRunningInEmbeddedMode = false)
            : this(isRunningInEmbeddedMode)
        {
            this.browserTitleMode = browserTitleMode;
        }

        public SmartWebView2BrowserControl(bool isRunningInEmbeddedMode = false)
        {
            // The visual tree must exist first because InitializeBrowserControl works on the
            // WebBrowserControl created here.
            InitializeVisualComponents();

            // This async void call returns at its first await, so the constructor finishes before
            // WebView2 is ready and before the event handlers are attached.
            InitializeBrowserControl();

            // Assigned after the async setup has started; ZoomFactorChanged reads it later, once
            // that setup has subscribed the handler.
            IsRunningInEmbeddedMode = isRunningInEmbeddedMode;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        internal delegate void AddressChangedEventHandler(string url);
        /// <summary>
        /// Raised with the browser's Source as a string whenever the WebView2 Source property
        /// changes.
        /// </summary>
        internal event AddressChangedEventHandler AddressChanged;

        internal delegate void CloseAndExitEventHandler();
        /// <summary>
        /// Raised when the custom Close and Exit item added to the page context menu is selected.
        /// </summary>
        internal event CloseAndExitEventHandler CloseAndExitClicked;

        internal delegate void PageExpiredEventHandler();
        /// <summary>
        /// Raised on the dispatcher at most once per instance, when a POST gets a 412 response.
        /// </summary>
        internal event PageExpiredEventHandler PageExpired;

        private delegate void SetNewStatusBarDelegate(string text);

        public async Task<string> ExecuteScriptAsync(string javaScript)
        {
            return await WebBrowserControl.ExecuteScriptAsync(javaScript);
        }

        public async Task<string> ExecuteScriptAsync(string function, string parameter)
        {
            // The parameter is JSON-serialized so it becomes a quoted, escaped JavaScript string
            // literal; for example, function "show" with a"b runs show("a\"b");, and a null
            // parameter becomes show("");.
            return await WebBrowserControl.ExecuteScriptAsync(function + "(" + JsonConvert.SerializeObject(parameter ?? string.Empty) + ");");
        }

        /// <summary>
        /// Navigates to the given uri.
        /// </summary>
        /// <param name="uri">A valid uri.</param>
        public void NavigateTo(Uri uri)
        {
            try
            {
                // Only ObjectDisposedException is caught, so a null WebBrowserControl after Close
                // throws NullReferenceException to the caller.
                WebBrowserControl.Source = uri;
            }
            catch (ObjectDisposedException ex)
            {
                Tracing.LogError(ex, @"Error when exiting Smartpoint after opening a WebBrowserControl.");
            }
        }

        /// <summary>
        /// Cleanup resources
        /// </summary>
        public void Close()
        {
            CloseAll();
        }

        #region Toolbar buttons event handlers

        /// <summary>
        /// ZoomIn
        /// </summary>
        /// <param name="sender">ZoomIn</param>
        /// <param name="e">RoutedEventArgs</param>
        public void ZoomIn(object sender, RoutedEventArgs e)
        {
            if (WebBrowserControl != null)
            {
                // Steps by 0.1 from the current factor; from 1.0 this gives 1.1, and SetZoomLevel
                // then stores 1.1 in the settings.
                SetZoomLevel(this.WebBrowserControl.ZoomFactor + 0.1);
            }
        }

        /// <summary>
        /// ZoomOut
        /// </summary>
        /// <param name="sender">ZoomOut</param>
        /// <param name="e">RoutedEventArgs</param>
        public void ZoomOut(object sender, RoutedEventArgs e)
        {
            if (WebBrowserControl != null)
            {
                SetZoomLevel(WebBrowserControl.ZoomFactor - 0.1);
            }
        }

        /// <summary>
        /// Restore ZoomLevel.
        /// </summary>
        public void RestoreZoomLevel()
        {
            // The flag is set only after a zoom has been saved, so until then the WebView2 default
            // zoom is kept.
            if (Settings.Default.BrowserZoomLevelAvailable)
            {
                SetZoomLevel(Settings.Default.BrowserZoomLevel);
            }
        }

        /// <summary>
        /// Set ZoomLevel.
        /// </summary>
        /// <param name="zoomLevel"></param>
        public void SetZoomLevel(double zoomLevel)
        {
            // Each explicit zoom change is also saved to user settings, so it persists across
            // sessions.
            if (WebBrowserControl != null)
            {
                this.WebBrowserControl.ZoomFactor = zoomLevel;
                SaveZoomLevel();
            }
        }

        /// <summary>
        /// Writes the browser's current factor and the availability flag, then saves the settings
        /// immediately.
        /// </summary>
        private void SaveZoomLevel()
        {
            if (WebBrowserControl != null)
            {
                Settings.Default.BrowserZoomLevel = this.WebBrowserControl.ZoomFactor;
                Settings.Default.BrowserZoomLevelAvailable = true;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Go back.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void GoBack(object sender, RoutedEventArgs e)
        {
            // Does nothing when there is no history to go back to, so the button never throws on
            // an empty history.
            if (WebBrowserControl != null && WebBrowserControl.CanGoBack)
            {
                WebBrowserControl.GoBack();
            }
        }

        /// <summary>
        /// Go forward.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void GoForward(object sender, RoutedEventArgs e)
        {
            if (WebBrowserControl != null && WebBrowserControl.CanGoForward)
            {
                WebBrowserControl.GoForward();
            }
        }

        /// <summary>
        /// Navigates to the given URL.
        /// </summary>
        /// <param name="uri">A valid URL.</param>
        public void NavigateTo(string uri)
        {
            try
            {
                // Uri parsing happens here; a null or relative string throws from the Uri
                // constructor and is not caught.
                WebBrowserControl.Source = new Uri(uri);
            }
            catch (ObjectDisposedException ex)
            {
                Tracing.LogError(ex, @"Error when exiting Smartpoint after opening a WebBrowserControl.");
            }
        }

        /// <summary>
        /// Reload the page.
        /// </summary>
        /// <param name="sender">RefreshSplitButton</param>
        /// <param name="e">RoutedEventArgs</param>
        public void Refresh(object sender, RoutedEventArgs e)
        {
            if (WebBrowserControl != null)
            {
                WebBrowserControl.Refresh();
            }
        }

        public string GetHtml()
        {
            // Returns null while a navigation is in progress, so callers never receive HTML from a
            // half-loaded page.
            return IsBrowserProgressing ? null : htmlWebContent;
        }

        #endregion

        #region private method

        /// <summary>
        ///  initialize widget visual component
        /// </summary>
        private void InitializeVisualComponents()
        {
            // Bindings in this control resolve against its own properties, such as the commands
            // and tooltips.
            DataContext = this;
            Name = @"uiThis";

            // FindResource throws if the application does not define this brush key.
            Background = (System.Windows.Media.Brush)Application.Current.FindResource("DefaultColorBrushBlue1Header");
            Grid hostGrid = new Grid()
                            {
                                HorizontalAlignment = HorizontalAlignment.Stretch,
                                VerticalAlignment = VerticalAlignment.Stretch
                            };
            RowDefinition rowDef = new RowDefinition() { Height = GridLength.Auto };
            hostGrid.RowDefinitions.Add(rowDef);

            rowDef = new RowDefinition();
            // Star sizing lets the second row take all remaining height, and the same applies to
            // the second column below.
            object rowHeight = new GridLengthConverter().ConvertFromString(@"*");

            if (rowHeight != null)
            {
                rowDef.Height = (System.Windows.GridLength)rowHeight;
            }

            hostGrid.RowDefinitions.Add(rowDef);

            ColumnDefinition columnDef = new ColumnDefinition() { Width = GridLength.Auto };
            hostGrid.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            object columnWidth = new GridLengthConverter().ConvertFromString(@"*");

            if (columnWidth != null)
            {
                columnDef.Width = (System.Windows.GridLength)columnWidth;
            }

            hostGrid.ColumnDefinitions.Add(columnDef);

            WebBrowserControl = new SmartWebView2Browser()
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch
            };

            // The browser fills row 1 across both columns, leaving row 0 and column 0 auto-sized.
            Grid.SetColumnSpan(WebBrowserControl, 2);
            Grid.SetRow(WebBrowserControl, 1);

            hostGrid.Children.Add(WebBrowserControl);
            // Keeps the browser's render size in step with the grid whenever the grid is resized.
            hostGrid.SizeChanged += HostGrid_SizeChanged;

            AddChild(hostGrid);
        }

        private void HostGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (WebBrowserControl != null)
            {
                WebBrowserControl.RenderSize = e.NewSize;
            }
        }

        /// <summary>
        /// Subscribes to events on the browser control
        /// </summary>
        private async void InitializeBrowserControl()
        {
            // The rest of the setup depends on CoreWebView2, which exists only after the awaited
            // EnsureCoreWebView2Async completes.
            if (WebBrowserControl != null)
            {
                await WebBrowserControl.EnsureCoreWebView2Async(Environment);
                WebBrowserControl.CoreWebView2.Profile.IsGeneralAutofillEnabled = true;
                WebBrowserControl.CoreWebView2.Profile.IsPasswordAutosaveEnabled = true;
                PreviewKeyDown += new KeyEventHandler(SmartBrowserControlPreviewKeyDown);
                WebBrowserControl.CoreWebView2.DocumentTitleChanged += BrowserDocumentTitleChanged;
                WebBrowserControl.Loaded += WebBrowserControlLoaded;

                WebBrowserControl.CoreWebView2.NavigationStarting += new EventHandler<CoreWebView2NavigationStartingEventArgs>(WebBrowserNavigationStarting);
                WebBrowserControl.CoreWebView2.NavigationCompleted += new EventHandler<CoreWebView2NavigationCompletedEventArgs>(WebBrowserNavigationCompleted);
                WebBrowserControl.CoreWebView2.DOMContentLoaded += new EventHandler<CoreWebView2DOMContentLoadedEventArgs>(WeBrowserDOMContentLoaded);

                WebBrowserControl.TargetUpdated += WebBrowserControlTargetUrlChanged;
                WebBrowserControl.ContentLoading += WebBrowserControlContentLoading;
                WebBrowserControl.MouseRightButtonDown += WebBrowserControlMouseRightButtonDown;
                WebBrowserControl.CoreWebView2.ContextMenuRequested += WebBrowserContextMenuRequested;
                WebBrowserControl.CoreWebView2.WebResourceResponseReceived += WebBrowserWebResourceResponseReceived;
                WebBrowserControl.ZoomFactorChanged += WebBrowserControl_ZoomFactorChanged;

                // WebView2 exposes no change event for Source, so a value-changed hook on the
                // dependency property feeds OnAddressChanged.
                System.ComponentModel.DependencyPropertyDescriptor.FromProperty(WebView2.SourceProperty, typeof(WebView2)).AddValueChanged(WebBrowserControl, OnAddressChanged);
                // Raises nothing on first run because the field already defaults to false and the
                // setter acts only on a change.
                IsBrowserProgressing = false;

                IsControlInitialized = true;
            }
        }

        /// <summary>
        /// Only in embedded mode does a zoom change from any source, including Ctrl+wheel, get
        /// saved; otherwise only the zoom methods save it.
        /// </summary>
        private void WebBrowserControl_ZoomFactorChanged(object sender, EventArgs e)
        {
            if (IsRunningInEmbeddedMode)
            {
                SaveZoomLevel();
            }
        }

        /// <summary>
        /// Appends a Close and Exit command to the bottom of WebView2's native context menu and
        /// removes its Reload entry.
        /// </summary>
        private void WebBrowserContextMenuRequested(object sender, CoreWebView2ContextMenuRequestedEventArgs args)
        {
            var menuItems = args.MenuItems;

            // Add new custom menu item "CloseAndExit".
            CoreWebView2ContextMenuItem newMenuItem = WebBrowserControl.CoreWebView2.Environment.CreateContextMenuItem(
                Resource.CloseAndExit, null, CoreWebView2ContextMenuItemKind.Command);
            // Selecting the item only raises CloseAndExitClicked; closing is left to the
            // subscribers.
            newMenuItem.CustomItemSelected += (send, ex) =>
            {
                CloseAndExitClicked?.Invoke();
            };

            // Inserting at Count places the new item last.
            menuItems.Insert(menuItems.Count, newMenuItem);

            // Remove "Reload" menu item.
            CoreWebView2ContextMenuItem reloadMenuItem = menuItems.FirstOrDefault(item => item.Name == "reload");

            if (reloadMenuItem != null)
            {
                menuItems.Remove(reloadMenuItem);
            }
        }

        private void WebBrowserWebResourceResponseReceived(object sender, CoreWebView2WebResourceResponseReceivedEventArgs args)
        {
            // Once the page is expired, and for responses without a request or response, nothing
            // more is checked.
            if (IsPageExpired || args?.Request == null || args.Response == null)
            {
                return;
            }

            // Only POST requests are checked, and the method comparison ignores case; a 412 on GET
            // is not treated as expiry.
            if (string.Equals(args.Request.Method, "POST", StringComparison.OrdinalIgnoreCase)
                && args.Response.StatusCode == PreconditionFailedStatusCode)
            {
                IsPageExpired = true;
                // The flag is set first, so repeated 412s cannot raise the event twice; the event
                // itself is queued asynchronously on the UI thread.
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    PageExpired?.Invoke();
                }));
            }
        }

        /// <summary>
        /// Converts the new Source to a string for subscribers; it assumes Source is not null at
        /// that point.
        /// </summary>
        private void OnAddressChanged(object sender, EventArgs e)
        {
            AddressChanged?.Invoke(WebBrowserControl.Source.ToString());
        }

        /// <summary>
        /// After this call WebBrowserControl is null, so any method that does not check for null
        /// throws.
        /// </summary>
        private void CloseAll()
        {
            CleanUpEvents();
            if (WebBrowserControl != null)
            {
                // The first close in the process only drops the reference; closes after it also
                // dispose the browser.
                if (IsDisposeRequired)
                {
                    WebBrowserControl.Dispose();
                }
                IsDisposeRequired = true;
                WebBrowserControl = null;
            }
        }

        /// <summary>
        /// Handlers are removed only while the browser still exists, and those on CoreWebView2 only
        /// when the core has been created.
        /// </summary>
        private void CleanUpEvents()
        {
            if (WebBrowserControl != null)
            {
                // A new delegate built from the same method and target compares equal, so this
                // removes the handler added during setup.
                PreviewKeyDown -= new KeyEventHandler(SmartBrowserControlPreviewKeyDown);
                WebBrowserControl.Loaded -= WebBrowserControlLoaded;
                WebBrowserControl.TargetUpdated -= WebBrowserControlTargetUrlChanged;
                WebBrowserControl.ContentLoading -= WebBrowserControlContentLoading;
                WebBrowserControl.MouseRightButtonDown -= WebBrowserControlMouseRightButtonDown;
                System.ComponentModel.DependencyPropertyDescriptor.FromProperty(WebView2.SourceProperty, typeof(WebView2)).RemoveValueChanged(WebBrowserControl, OnAddressChanged);

                if (WebBrowserControl.CoreWebView2 != null)
                {
                    WebBrowserControl.CoreWebView2.DocumentTitleChanged -= BrowserDocumentTitleChanged;
                    WebBrowserControl.CoreWebView2.NavigationStarting -= WebBrowserNavigationStarting;
                    WebBrowserControl.CoreWebView2.NavigationCompleted -= WebBrowserNavigationCompleted;
                    WebBrowserControl.CoreWebView2.DOMContentLoaded -= WeBrowserDOMContentLoaded;
                    WebBrowserControl.CoreWebView2.WebResourceResponseReceived -= WebBrowserWebResourceResponseReceived;
                }
            }
        }

        /// <summary>
        /// Hides this control's WPF context menu on a right click.
        /// </summary>
        private void WebBrowserControlMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ContextMenu != null)
            {
                ContextMenu.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Shows the fixed text Loading when WebView2 starts loading content.
        /// </summary>
        private void WebBrowserControlContentLoading(object sender, CoreWebView2ContentLoadingEventArgs e)
        {
            ChangeStatusBar(@"Loading");
        }

        /// <summary>
        /// Any non-empty target URL also switches the control into the busy state.
        /// </summary>
        private void WebBrowserControlTargetUrlChanged(object sender, DataTransferEventArgs e)
        {
            string url = WebBrowserControl?.Source?.ToString();

            if (!string.IsNullOrEmpty(url))
            {
                IsBrowserProgressing = true;
                // For a blank page, a loaded browser shows the last document title, and one that
                // is not loaded passes an empty string, which ChangeStatusBar ignores.
                if (!url.Contains(AboutBlank))
                {
                    ChangeStatusBar(url);
                }
                else if (WebBrowserControl.IsLoaded)
                {
                    ChangeStatusBar(currentTitle);
                }
                else
                {
                    ChangeStatusBar(String.Empty);
                }
            }
        }

        /// <summary>
        /// Runs on every DOMContentLoaded, replacing the cached HTML that GetHtml returns.
        /// </summary>
        private async void WeBrowserDOMContentLoaded(object sender, CoreWebView2DOMContentLoadedEventArgs e)
        {
            // ExecuteScriptAsync returns the result as JSON, so the HTML arrives as a quoted
            // string literal with escapes.
            htmlWebContent = await WebBrowserControl.CoreWebView2.ExecuteScriptAsync("document.documentElement.outerHTML");

            // Unescaping turns sequences like \" and \n back into characters, and the trim then
            // strips the surrounding quote marks; quotes at the very ends of the HTML itself would
            // also be stripped.
            htmlWebContent = Regex.Unescape(htmlWebContent);
            htmlWebContent = htmlWebContent.Trim(new char[] { '"' });
        }

        /// <summary>
        /// The host object is registered before the busy state is cleared, so CurrentUri and the
        /// ready state change only after that await.
        /// </summary>
        private async void WebBrowserNavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            await AddHostObject();
            CurrentUri = WebBrowserControl?.Source?.ToString();
            IsBrowserProgressing = false;
            NotifyPropertyChanged("CanGoBack");
            NotifyPropertyChanged("CanGoForward");
            // Writes the field directly, so the NativeView notification raised by the property
            // setter is not raised here.
            isControlInitialized = true;
            ChangeStatusBar(@"Done");
        }

        /// <summary>
        /// Registers HostObject under its own name, then aliases window.callbackobj to the host
        /// object registered as callbackobj; the alias script always reads that fixed name.
        /// </summary>
        private async Task AddHostObject()
        {
            if (HostObject != null && !string.IsNullOrEmpty(HostObject.Name) && HostObject.Object != null)
            {
                WebBrowserControl.CoreWebView2.AddHostObjectToScript(HostObject.Name, HostObject.Object);
                await WebBrowserControl.ExecuteScriptAsync(@"window.callbackobj = window.chrome.webview.hostObjects.callbackobj;");
            }
        }

        /// <summary>
        /// Dispatcher.Invoke runs the change synchronously on the UI thread, so the busy state is
        /// set before the navigation continues.
        /// </summary>
        private void WebBrowserNavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                IsBrowserProgressing = true;
            }));
        }

        /// <summary>
        /// Sets the field without notification, marking the control ready when the WPF browser
        /// element loads.
        /// </summary>
        private void WebBrowserControlLoaded(object sender, RoutedEventArgs e)
        {
            isControlInitialized = true;
        }

        /// <summary>
        /// CoreWebView2_DocumentTitleChanged
        /// </summary>
        /// <param name="sender">WebBrowserControl</param>
        /// <param name="e">CoreWebView2_DocumentTitleChanged EventArgument</param>
        private void BrowserDocumentTitleChanged(object sender, object e)
        {
            // In AlwaysFixed mode page titles are ignored, so the window title and status bar keep
            // their text.
            if (browserTitleMode == BrowserTitleMode.AlwaysFixed) return;
            // A control not yet placed in a parent does not update the title or status bar.
            if (Parent != null)
            {
                // currentTitle keeps the raw page title, while WindowTitle may store a blank or
                // custom title depending on the mode.
                currentTitle = WindowTitle = WebBrowserControl.CoreWebView2.DocumentTitle;

                ChangeStatusBar(this.currentTitle);
            }
        }

        /// <summary>
        /// Raise an event to set the text of the status bar
        /// </summary>
        /// <param name="text">Text to set when raise the event</param>
        private void ChangeStatusBar(string text)
        {
            // Null or empty text is dropped, so the status bar keeps its previous message.
            if (!String.IsNullOrEmpty(text))
            {
                SetNewStatusBarDelegate d = new SetNewStatusBarDelegate(SetNewStatusBar);
                // Dispatcher.Invoke blocks until SetNewStatusBar has run on the UI thread; called
                // from the UI thread it runs at once.
                Dispatcher.Invoke(d, new object[] { text });
            }
        }

        /// <summary>
        /// Preview key down from Browser Control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SmartBrowserControlPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // While Alt is held, WPF reports Key.System and puts the real key in SystemKey, so
            // Alt+Left and Alt+Right are read from there.
            Key key = e.Key == Key.System ? e.SystemKey : e.Key;

            // Exactly Alt is required; Alt with Shift or Ctrl does not navigate.
            if (key == Key.Left && e.KeyboardDevice.Modifiers == ModifierKeys.Alt && WebBrowserControl.CanGoBack)
            {
                WebBrowserControl.GoBack();
            }
            else if (key == Key.Right && e.KeyboardDevice.Modifiers == ModifierKeys.Alt && WebBrowserControl.CanGoForward)
            {
                WebBrowserControl.GoForward();
            }
            else if (key == Key.F5)
            {
                WebBrowserControl.Reload();
            }
            else if (key == Key.F12)
            {
                WebBrowserControl.CoreWebView2.OpenDevToolsWindow();
            }
        }

        /// <summary>
        /// Raises PropertyChanged synchronously on the calling thread with the given name.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Show the processing cursor
        /// - the busy icon
        /// - a "Loading" message in the status bar
        /// </summary>
        private void ShowProcessing()
        {
            // The terminal window's processing display is used only when the control has a parent
            // and a hosting window was found.
            if (this.Parent != null && IsHostedInSmartpointWindow)
            {
                UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowProcessing();
            }

            // Queued on the dispatcher, so the cursor and status update run after the current work
            // instead of inside the property setter.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                ForceCursor = true;  // Required to forcee the cursor to update its icon
                Cursor = Cursors.AppStarting;
                if (WebBrowserControl != null)
                {
                    WebBrowserControl.ForceCursor = true;
                    WebBrowserControl.Cursor = Cursors.AppStarting;
                    ChangeStatusBar("Loading");
                }
            }));
        }

        /// <summary>
        /// Show the ready state cursor
        /// - the ready icon
        /// - an "Done" message in the status bar
        /// </summary>
        private void ShowReady()
        {
            // The terminal window's ready call follows the same parent and hosting check as
            // ShowProcessing.
            if (this.Parent != null && IsHostedInSmartpointWindow)
            {
                UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowReady();
            }

            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                // A null cursor reverts to the inherited cursor; the control's own ForceCursor is
                // left as ShowProcessing set it.
                Cursor = null;
                if (WebBrowserControl != null)
                {
                    WebBrowserControl.ForceCursor = true;
                    WebBrowserControl.Cursor = null;
                    ChangeStatusBar("Done");
                }
            }));
        }
        #endregion
    }
}
