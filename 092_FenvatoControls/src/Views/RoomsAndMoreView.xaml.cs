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
    /// Represents a view for displaying a Rooms and More Chromium-based browser with Back/Forward controls and window-scoped event subscriptions.
    /// </summary>
    public partial class RoomsAndMoreView : UserControl
    {
        /// <summary>
        /// Represents the URL of an empty web page.
        /// </summary>
        private const string BlankPageAddress = "about:blank";

        /// <summary>
        /// Represents the URL of a loaded web page.
        /// </summary>
        private const string Address = "https://www.hotel-portal.example/login";

        /// <summary>
        /// The view model associated with this view.
        /// </summary>
        private RoomsAndMoreViewModel viewModel;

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
        /// Initializes a new instance of the <see cref="RoomsAndMoreView"/> class.
        /// </summary>
        public RoomsAndMoreView()
        {
            InitializeComponent();

            DataContextChanged += HandleDataContextChanged;
            Loaded += OnLoaded;
        }

        /// <summary>
        /// Rebinds <see cref="viewModel"/> on DataContext change and subscribes to navigation commands.
        /// </summary>
        /// <param name="sender">The event source (view).</param>
        /// <param name="e">DataContext change data.</param>
        private void HandleDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // As in HelpDocumentView, repeated DataContext changes stack handlers without removing
            // the earlier ones.
            viewModel = DataContext as RoomsAndMoreViewModel;
            if (viewModel is null)
            {
                return;
            }

            viewModel.NavigationRequested += HandleNavigationRequested;
            viewModel.RefreshPageRequested += HandleRefreshPageRequested;
            viewModel.NavigationForwardRequested += HandleNavigationForwardRequested;
            viewModel.NavigationBackwardRequested += HandleNavigationBackwardRequested;
        }

        /// <summary>
        /// Handles <see cref="RoomsAndMoreViewModel"/> navigation request to the destination address and triggers navigation.
        /// </summary>
        /// <param name="sender">Event sender (RoomsAndMoreViewModel).</param>
        /// <param name="args">Navigation parameters.</param>
        private void HandleNavigationRequested(object sender, NavigationRequestedEventArgs args)
        {
            // A null Uri clears the browser to about:blank rather than leaving the previous page
            // in place.
            if (args.Uri != null)
            {
                Browser.Load(args.Uri.AbsoluteUri);
            }
            else
            {
                Browser.Load(BlankPageAddress);
            }
        }

        /// <summary>
        /// Handles <see cref="RoomsAndMoreViewModel"/> application's web browser page refresh request and triggers refresh command.
        /// </summary>
        /// <param name="sender">Event sender (RoomsAndMoreViewModel).</param>
        /// <param name="args">Any additional parameters.</param>
        private void HandleRefreshPageRequested(object sender, EventArgs args)
        {
            Browser.Reload();
        }

        /// <summary>
        /// Handles <see cref="RoomsAndMoreViewModel"/> application's web browser forward navigation request.
        /// </summary>
        /// <param name="sender">Event sender (RoomsAndMoreViewModel).</param>
        /// <param name="args">Any additional parameters.</param>
        private void HandleNavigationForwardRequested(object sender, EventArgs args)
        {
            if (Browser.CanGoForward)
            {
                Browser.Forward();
            }
        }

        /// <summary>
        /// Handles <see cref="RoomsAndMoreViewModel"/> application's web browser back navigation request.
        /// </summary>
        /// <param name="sender">Event sender (RoomsAndMoreViewModel).</param>
        /// <param name="args">Any additional parameters.</param>
        private void HandleNavigationBackwardRequested(object sender, EventArgs args)
        {
            if (Browser.CanGoBack)
            {
                Browser.Back();
            }
        }

        /// <summary>
        /// On view loaded: capture owning <see cref="Window"/>, restore last window size and position.
        /// </summary>
        /// <param name="sender">The event source (view).</param>
        /// <param name="args">Event data.</param>
        private void OnLoaded(object sender, EventArgs args)
        {
            // The pattern variable shadows the viewModel field, so the field is still set only by
            // HandleDataContextChanged.
            if (!(DataContext is RoomsAndMoreViewModel viewModel))
            {
                return;
            }

            // The window comes from the view model rather than from the visual tree, so the window
            // is not bound unless CurrentWindow is set.
            window = viewModel.CurrentWindow;

            if (window is null)
            {
                return;
            }

            // Bounds are restored before the buttons and handlers are bound, and all of this is
            // skipped when there is no window.
            RestoreWindowSize(viewModel.InitialState);
            BindButtons();
            SubscribeOnEvents();
        }

        /// <summary>
        /// Handles the <see cref="Window.Closed"/> event. Unsubscribes from all events and clears view contents.
        /// </summary>
        /// <param name="sender">The event source (window).</param>
        /// <param name="args">Event data.</param>
        private void OnWindowClosed(object sender, EventArgs args)
        {
            // The handlers are detached before ClearView, so loading about:blank does not update
            // buttons that are about to be released.
            UnsubscribeFromEvents();
            ClearView();

            // The references are cleared so that a later Loaded will look up the buttons again in
            // BindButtons.
            window = null;
            backButton = null;
            forwardButton = null;
        }

        /// <summary>
        /// Resets <see cref="ChromiumWebBrowser"/> content to an empty page.
        /// </summary>
        private void ClearView()
        {
            Browser.Load(BlankPageAddress);
        }

        /// <summary>
        /// Subscribes to <see cref="ChromiumWebBrowser"/> and <see cref="Window"/> events.
        /// </summary>
        private void SubscribeOnEvents()
        {
            // The browser handler is attached even without a window, but OnLoaded only calls this
            // after a window was found.
            Browser.LoadingStateChanged += OnBrowserNavigated;

            if (window is null)
            {
                return;
            }

            window.Closed += OnWindowClosed;
        }

        /// <summary>
        /// Unsubscribes from <see cref="ChromiumWebBrowser"/> and <see cref="Window"/> events.
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            // The view model handlers are removed here, yet a later DataContext change will add
            // them again.
            Browser.LoadingStateChanged -= OnBrowserNavigated;

            viewModel.NavigationRequested -= HandleNavigationRequested;
            viewModel.RefreshPageRequested -= HandleRefreshPageRequested;
            viewModel.NavigationForwardRequested -= HandleNavigationForwardRequested;
            viewModel.NavigationBackwardRequested -= HandleNavigationBackwardRequested;

            if (window is null)
            {
                return;
            }

            window.Closed -= OnWindowClosed;
        }

        /// <summary>
        /// Locates and stores references to Back/Forward buttons and updates their state.
        /// </summary>
        private void BindButtons()
        {
            if (window is null)
            {
                return;
            }

            // The guard keeps buttons already found; after a close they were cleared, so they are
            // looked up afresh.
            if (backButton is null)
            {
                backButton = window.FindChildByName("GoBackButton") as Button;
            }

            if (forwardButton is null)
            {
                forwardButton = window.FindChildByName("GoForwardButton") as Button;
            }

            UpdateButtonsState();
        }

        /// <summary>
        /// Handles the <see cref="ChromiumWebBrowser.LoadingStateChanged"/> event.
        /// This keeps Back/Forward button states in sync with the actual browser navigation.
        /// </summary>
        /// <param name="sender">The event source (browser).</param>
        /// <param name="args">Loading state change data.</param>
        private void OnBrowserNavigated(object sender, LoadingStateChangedEventArgs args)
        {
            // The update is marshalled to the UI thread; a button that was not found or was cleared
            // by a close is skipped.
            Dispatcher.BeginInvoke(new Action(() =>
            {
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
        /// Updates the Back/Forward buttons state based on <see cref="ChromiumWebBrowser"/>'s navigation capabilities.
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
        private void RestoreWindowSize(HotelRetailWindowState savedWindowState)
        {
            if (window is null)
            {
                return;
            }

            // This follows the same restore rules as HelpDocumentView: position then maximize, or
            // all four bounds only when none is NaN.
            if (savedWindowState?.WindowIsMaximized == true)
            {
                // Window is maximized
                window.Left = savedWindowState.WindowX;
                window.Top = savedWindowState.WindowY;
                window.WindowState = WindowState.Maximized;
            }
            else if (savedWindowState != null
                     && !double.IsNaN(savedWindowState.WindowX)
                     && !double.IsNaN(savedWindowState.WindowY)
                     && !double.IsNaN(savedWindowState.WindowHeight)
                     && !double.IsNaN(savedWindowState.WindowWidth))
            {
                // Window is not maximized but size and position are retrieved from the settings file
                window.WindowState = WindowState.Normal;
                window.Left = savedWindowState.WindowX;
                window.Top = savedWindowState.WindowY;
                window.Width = savedWindowState.WindowWidth;
                window.Height = savedWindowState.WindowHeight;
            }
        }
    }
}
