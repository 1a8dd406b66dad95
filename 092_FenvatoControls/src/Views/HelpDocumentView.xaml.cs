using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

using CefSharp;

using Fenvato.Controls.ViewModels;
using Fenvato.Core.Domain;
using Fenvato.Controls.Events.Args;
using Fenvato.Controls.Extensions;

namespace Fenvato.Controls.Views
{
    /// <summary>
    /// Represents a view for displaying a help document in a Chromium-based browser.
    /// </summary>
    public partial class HelpDocumentView : UserControl
    {
        /// <summary>
        /// The view model associated with this view.
        /// </summary>
        private HelpDocumentViewModel viewModel;

        /// <summary>
        /// The Back button control within the browser window.
        /// </summary>
        private Button backButton;

        /// <summary>
        /// The Forward button control within the browser window.
        /// </summary>
        private Button forwardButton;

        /// <summary>
        /// The browser window containing this view.
        /// </summary>
        private Window window;

        /// <summary>
        /// Initializes a new instance of the <see cref="HelpDocumentView"/> class.
        /// </summary>
        public HelpDocumentView()
        {
            InitializeComponent();

            // The view model arrives through DataContext, so its navigation events are bound there
            // rather than here.
            DataContextChanged += HandleDataContextChanged;
            Loaded += OnLoaded;
        }

        /// <inheritdoc/>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // This is subscribed in OnInitialized because Browser is created by
            // InitializeComponent; it is detached again only when the window closes.
            Browser.LoadingStateChanged += BrowserNavigated;
        }

        /// <summary>
        /// Handles the Loaded event of the user control to bind a browser window and associated buttons.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The buttons live in the hosting window, not in this control, so nothing is bound
            // when the view has no Window ancestor.
            window = this.TryFindParent<Window>();
            if (window is null)
            {
                return;
            }

            // The lookup is by element name; if either name is missing, the field stays null and
            // UpdateButtonsState skips that button.
            backButton = window.FindChildByName("GoBackButton") as Button;
            forwardButton = window.FindChildByName("GoForwardButton") as Button;

            window.Closing += OnWindowClosing;

            // Buttons are set from the browser's current history so that they are correct before
            // the first loading event.
            UpdateButtonsState();

            // This assumes the DataContext has already delivered a HelpDocumentViewModel; a null
            // viewModel here would throw.
            RestoreWindowSize(viewModel.InitialState, window);
        }

        /// <summary>
        /// Handles the Closing event of the browser window.
        /// Releases handlers and notifies the view model that the window is closing.
        /// </summary>
        /// <param name="sender">The event source (window).</param>
        /// <param name="e">Cancel event data.</param>
        private void OnWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (window is null)
            {
                return;
            }

            // The handler is detached first so that a second Closing on the same window does not
            // repeat the cleanup.
            window.Closing -= OnWindowClosing;

            // CloseWindow is not detached here, so the view model keeps a reference to this view
            // after closing.
            UnsubscribeFromEvents();

            // The view model is notified only when the window has a native handle, so a window
            // that never got one is skipped.
            if (new WindowInteropHelper(window).Handle != IntPtr.Zero)
            {
                viewModel.OnWindowClose();
            }
        }

        /// <summary>
        /// Detaches all event handlers used by this view instance.
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            Browser.LoadingStateChanged -= BrowserNavigated;
            viewModel.NavigationRequested -= HandleNavigationRequested;
            viewModel.RefreshPageRequested -= HandleRefreshPageRequested;
            viewModel.NavigationForwardRequested -= HandleNavigationForwardRequested;
            viewModel.NavigationBackwardRequested -= HandleNavigationBackwardRequested;
        }

        /// <summary>
        /// Handles the <see cref="ChromiumWebBrowser.LoadingStateChanged"/> event.
        /// This keeps Back/Forward button states in sync with the actual browser navigation.
        /// </summary>
        /// <param name="sender">The event source (browser).</param>
        /// <param name="args">Loading state change data.</param>
        private void BrowserNavigated(object sender, LoadingStateChangedEventArgs args)
        {
            // LoadingStateChanged may be raised off the UI thread, so the button updates are
            // marshalled to the dispatcher.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // A button that was not found in the window is skipped.
                if (backButton != null)
                {
                    backButton.IsEnabled = args.CanGoBack;
                }

                if (forwardButton != null)
                {
                    forwardButton.IsEnabled = args.CanGoForward;
                }
            }));
        }

        /// <summary>
        /// Rebinds <see cref="viewModel"/> on DataContext change and subscribes to navigation commands.
        /// </summary>
        /// <param name="sender">The event source (view).</param>
        /// <param name="e">DataContext change data.</param>
        private void HandleDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // When the DataContext is not a HelpDocumentViewModel, viewModel becomes null but
            // handlers on the previous model are not detached.
            viewModel = DataContext as HelpDocumentViewModel;
            if (viewModel is null)
            {
                return;
            }

            // Each DataContext change adds another set of handlers, so setting the same model
            // twice makes it navigate twice.
            viewModel.NavigationRequested += HandleNavigationRequested;
            viewModel.RefreshPageRequested += HandleRefreshPageRequested;
            viewModel.NavigationForwardRequested += HandleNavigationForwardRequested;
            viewModel.NavigationBackwardRequested += HandleNavigationBackwardRequested;
            viewModel.CloseWindow += HandleCloseWindow;
        }

        /// <summary>
        /// Handles <see cref="HelpDocumentViewModel"/> window close request and triggers window closure.
        /// </summary>
        /// <param name="sender">Event sender (HelpDocumentViewModel).</param>
        /// <param name="e">Event data.</param>
        private void HandleCloseWindow(object sender, EventArgs e)
        {
            window?.Close();
        }

        /// <summary>
        /// Handles <see cref="HelpDocumentViewModel"/> navigation request to the destination address and triggers navigation.
        /// </summary>
        /// <param name="sender">Event sender (HelpDocumentViewModel).</param>
        /// <param name="args">Navigation parameters.</param>
        private void HandleNavigationRequested(object sender, NavigationRequestedEventArgs args)
        {
            // A request with no Uri is ignored here, whereas RoomsAndMoreView loads a blank page
            // instead.
            if (args.Uri != null)
            {
                Browser.Load(args.Uri.AbsoluteUri);
            }
        }

        /// <summary>
        /// Handles <see cref="HelpDocumentViewModel"/> application's web browser page refresh request and triggers refresh command.
        /// </summary>
        /// <param name="sender">Event sender (HelpDocumentViewModel).</param>
        /// <param name="args">Any additional parameters.</param>
        private void HandleRefreshPageRequested(object sender, EventArgs args)
        {
            Browser.Reload();
        }

        /// <summary>
        /// Handles <see cref="HelpDocumentViewModel"/> application's web browser forward navigation request.
        /// </summary>
        /// <param name="sender">Event sender (HelpDocumentViewModel).</param>
        /// <param name="args">Any additional parameters.</param>
        private void HandleNavigationForwardRequested(object sender, EventArgs args)
        {
            // The CanGoForward guard turns the request into a no-op when there is no forward
            // history.
            if (Browser.CanGoForward)
            {
                Browser.Forward();
            }
        }

        /// <summary>
        /// Handles <see cref="HelpDocumentViewModel"/> application's web browser back navigation request.
        /// </summary>
        /// <param name="sender">Event sender (HelpDocumentViewModel).</param>
        /// <param name="args">Any additional parameters.</param>
        private void HandleNavigationBackwardRequested(object sender, EventArgs args)
        {
            if (Browser.CanGoBack)
            {
                Browser.Back();
            }
        }

        /// <summary>
        /// Updates the Back/Forward buttons state based on the browser's navigation capabilities.
        /// </summary>
        private void UpdateButtonsState()
        {
            if (backButton != null)
            {
                backButton.IsEnabled = Browser.CanGoBack;
            }

            if (forwardButton != null)
            {
                forwardButton.IsEnabled = Browser.CanGoForward;
            }
        }
        
        /// <summary>
        /// Restores the window size and position.
        /// </summary>
        /// <param name="savedWindowState">A <see cref="HotelRetailWindowState"/> window state.</param>
        /// <param name="wnd">A <see cref="Window"/> window.</param>
        private void RestoreWindowSize(HotelRetailWindowState savedWindowState, Window wnd)
        {
            // When the saved window was maximized, only the position is restored before
            // maximizing, so it opens on that monitor; its size stays at the XAML default.
            if (savedWindowState?.WindowIsMaximized == true)
            {
                // Window is maximized
                wnd.Left = savedWindowState.WindowX;
                wnd.Top = savedWindowState.WindowY;
                wnd.WindowState = WindowState.Maximized;
            }
            else if (savedWindowState != null 
                && !double.IsNaN(savedWindowState.WindowX) 
                && !double.IsNaN(savedWindowState.WindowY) 
                && !double.IsNaN(savedWindowState.WindowHeight) 
                && !double.IsNaN(savedWindowState.WindowWidth))
            {
                // Window is not maximized but size and position are retrieved from the settings file
                wnd.WindowState = WindowState.Normal;
                wnd.Left = savedWindowState.WindowX;
                wnd.Top = savedWindowState.WindowY;
                wnd.Width = savedWindowState.WindowWidth;
                wnd.Height = savedWindowState.WindowHeight;
            }
        }
    }
}
