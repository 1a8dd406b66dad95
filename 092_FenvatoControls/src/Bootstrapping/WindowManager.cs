/*
 * Shows and tracks the plugin's windows for Caliburn view models, keeping each model's window in a
 * weak-reference map so that showing the same model again reuses its window. The first ShowWindow
 * for a model creates and styles the window and wires ShellViewModel events. It then either shows
 * the window or only creates its handle, and attaches a close handler that undoes every
 * subscription and clears the session. Later calls forward terminal input, restore the last
 * non-minimized state, and show and focus the window. The application's main window is treated as
 * the terminal window. Minimize, maximize, bring-to-front and wait-cursor requests arrive as
 * aggregator events. ShowDialog opens styled non-modal windows through the same map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Caliburn.Micro;
using Fenvato.Controls.Enums;
using Fenvato.Controls.Events;
using Fenvato.Controls.Events.ViewModelEvents.ShellStateEvents;
using Fenvato.Controls.Extensions;
using Fenvato.Controls.Services.ApplicationDispatcher;
using Fenvato.Controls.ViewModels;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services.Interfaces;
using Fenvato.DataServices.Helper;
using Fenvato.Tracking;

namespace Fenvato.Controls.Bootstrapping
{
    public class WindowManager : Caliburn.Micro.WindowManager, 
        IHandle<TmcGuiMinimizeWindowEvent>, 
        IHandle<TmcGuiMaximizeWindowEvent>, 
        IHandle<TmcGuiBringToFrontEvent>,
        IHandle<DisableShellForInputEvent>
    {
        private const string AppIconPath = "pack://application:,,,/Fenvato.Controls;component/Resources/Icons/AppIcon.ico";
        /// <summary>
        /// Compared against DataContext.ToString() of open windows in ReActivatePluginWindow to
        /// find that dialog.
        /// </summary>
        private const string SmartpointReactivatePluginDialogWindowName = "Hotel Availability Search";
        /// <summary>
        /// Design size of the shell content; SetWindowMinSizeByContent adds the window chrome to
        /// these values to get the minimum window size.
        /// </summary>
        private const double WindowContentHeight = 530d;
        private const double WindowContentWidth = 1018d;
        
        /// <summary>
        /// Shared by all instances. Styles are looked up by key: MainWindowStyle,
        /// CustomWindowStyle, RoomsAndMoreWindowStyle and HelpDocumentWindowStyle.
        /// </summary>
        private static readonly ResourceDictionary CustomWindowResourceDictionary = new ResourceDictionary
        {
            Source = new Uri("/Fenvato.Controls;component/Resources/Styles/CustomWindowStyle.xaml", UriKind.RelativeOrAbsolute)
        };

        private readonly ILaunchParametersService launchParametersService;
        private readonly IEventAggregator eventAggregator;
        private readonly Action openSearchFormEventHandler;
        private readonly System.ComponentModel.CancelEventHandler shellClosingEventHandler;
        
        /// <summary>
        /// Keys weakly reference root models and values weakly reference their windows. Close
        /// handlers remove entries, and GetExistingWindow drops entries whose window has no handle.
        /// </summary>
        private readonly IDictionary<WeakReference, WeakReference> windows = new Dictionary<WeakReference, WeakReference>();
        private readonly IApplicationDispatcherService applicationDispatcherService;

        /// <summary>
        /// Last window passed through ShowWindow, even a hidden one; it is the target of the
        /// minimize and maximize events and the source of the exposed handle.
        /// </summary>
        private Window currentPluginWindow;
        /// <summary>
        /// Cursor that was active before the wait cursor, restored when waiting ends.
        /// </summary>
        private Cursor previousCursor;
        /// <summary>
        /// Last non-minimized state of the shell, reapplied when it is shown again; reset to null
        /// on close.
        /// </summary>
        private WindowState? lastWindowState;
        private Window smartpointTerminalWindow;
        private BookingViewModel bookingViewModel;

        public WindowManager(
            ILaunchParametersService launchParametersService, 
            IEventAggregator eventAggregator, 
            BookingViewModel bookingViewModel,
            IApplicationDispatcherService applicationDispatcherService
            , System.ComponentModel.CancelEventHandler shellClosingEventHandler = null
            , Action searchFormOpenEventHandler = null)
        {
            this.launchParametersService = launchParametersService;
            this.eventAggregator = eventAggregator;
            this.shellClosingEventHandler = shellClosingEventHandler;
            this.applicationDispatcherService = applicationDispatcherService;
            // One delegate instance is kept in a field so the += in ShowWindow and the -= in the
            // close handler refer to the same object; a fresh lambda each time could not be
            // unsubscribed.
            openSearchFormEventHandler = () =>
            {
                OpenNewSearchWindow(searchFormOpenEventHandler);
            };
            this.bookingViewModel = bookingViewModel;

            // Registers this instance for the IHandle events it implements.
            this.eventAggregator.Subscribe(this);
        }

        public IntPtr TmcGuiWindowMainWindowHandle
        {
            get
            {
                if (currentPluginWindow == null)
                {
                    return IntPtr.Zero;
                }

                // Zero until the window's HWND exists; ShowWindow creates it in both branches.
                return new System.Windows.Interop.WindowInteropHelper(currentPluginWindow).Handle;
            }
        }

        public void Handle(TmcGuiMinimizeWindowEvent message)
        {
            if (currentPluginWindow != null)
            {
               currentPluginWindow.WindowState = WindowState.Minimized;
            }
        }

        public void Handle(TmcGuiMaximizeWindowEvent message)
        {
            if (currentPluginWindow != null)
            {
                currentPluginWindow.WindowState = WindowState.Maximized;
            }
        }

        public void Handle(TmcGuiBringToFrontEvent message)
        {
            // Acts only while the terminal is visible, activating it first and the plugin window
            // second so the plugin ends up in front.
            if (smartpointTerminalWindow != null && smartpointTerminalWindow.IsVisible)
            {
                SystemWindows.GlobalActivate(smartpointTerminalWindow);

                if (currentPluginWindow != null)
                {
                    SystemWindows.GlobalActivate(currentPluginWindow);
                }
            }
        }

        public void Handle(DisableShellForInputEvent message)
        {
            // Marshals to the UI thread. A NeedWait=true message followed by a false one restores
            // the cursor that was active before.
            applicationDispatcherService.Invoke(() =>
            {
                if (message.NeedWait)
                {
                    previousCursor = Mouse.OverrideCursor;
                    Mouse.OverrideCursor = Cursors.Wait;
                }
                else
                {
                    Mouse.OverrideCursor = previousCursor;
                    previousCursor = null;
                }
            });
        }

        public override void ShowWindow(
            object rootModel, 
            object context = null, 
            IDictionary<string, object> settings = null)
        {
            // Reuse is decided by the identity of the root model.
            Window window = GetExistingWindow(rootModel);
            ShellViewModel shellViewModel = null;
            ILaunchParameters launchParameters = null;

            if (window == null)
            {
                // It is applied on first call because the creation of the new session
                AnalyticHelper.UseAnalytic();

                if (settings != null)
                {
                    // Without settings, launchParameters stays null, so the window below is only
                    // given a handle and not shown.
                    launchParameters = PrepareLaunchParameters(settings);

                    // The icon is written into the caller's dictionary before CreateWindow applies
                    // the settings to the window.
                    settings["Icon"] = new BitmapImage(new Uri(AppIconPath));
                }

                window = CreateWindow(rootModel, false, context, settings);
                window.UseLayoutRounding = true;

                // The application's main window is treated as the terminal window for activation
                // and Alt+Tab ordering.
                smartpointTerminalWindow = Application.Current.MainWindow;

                // No owner, so the shell can be minimized and activated independently of the
                // terminal.
                window.Owner = null;

                var weakReferenceKey = new WeakReference(rootModel);
                windows.Add(
                    weakReferenceKey,
                    new WeakReference(window));

                Action minimizeWindow = () =>
                {
                    window.WindowState = WindowState.Minimized;
                };

                // Every ShellState reported minimizes the window, whatever its value.
                Action<ShellState> stateChanged = (ShellState state) =>
                {
                    window.WindowState = WindowState.Minimized;
                };

                // Records whether the shell events were wired, so the close handler removes them
                // only in that case.
                bool shellViewModelEventsSubscribed = false;

                // Shell events are wired only when launch parameters were supplied; providers are
                // initialised first.
                if (settings != null && settings.ContainsKey("LaunchParameters"))
                {
                    shellViewModel = window.DataContext as ShellViewModel;

                    if (shellViewModel != null)
                    {
                        shellViewModel.InitProviders();                        

                        shellViewModel.CloseShell += window.Close;
                        shellViewModel.StateChanged += stateChanged;

                        shellViewModel.OpenSearchForm += minimizeWindow;
                        shellViewModel.OpenSearchForm += openSearchFormEventHandler;

                        shellViewModelEventsSubscribed = true;
                        
                        window.Closing += shellViewModel.HandleClosingShell;                        
                    }
                }

                window.SourceInitialized += WindowOnSourceInitialized;
                window.Style = CustomWindowResourceDictionary["MainWindowStyle"] as Style;

                // A terminal entry makes the window show and come to front. Otherwise only the
                // HWND is created, so the handle is available while the window stays hidden.
                if (string.IsNullOrEmpty(launchParameters?.TerminalEntry) == false)
                {
                    window.Show();
                    WindowManager.BringWindowToFront(window);
                }
                else
                {
                    new System.Windows.Interop.WindowInteropHelper(window).EnsureHandle();
                }

                // Closing handlers run in subscription order: HandleClosingShell, then this
                // external handler, then the cleanup handler.
                window.Closing += shellClosingEventHandler;
                window.Closing += DefineCloseHandler(shellViewModel, weakReferenceKey, window, shellViewModelEventsSubscribed, minimizeWindow, stateChanged);

                // Starts recording the window state for later reshows.
                KeepLastKnownWindowState(window);
            }
            else
            {
                // With null settings this returns null and the launch parameters service is left
                // unchanged.
                launchParameters = PrepareLaunchParameters(settings);

                // On reuse, a terminal entry is inserted into the existing shell's terminal as a
                // command rather than opening a new window.
                if (!string.IsNullOrWhiteSpace(launchParameters?.TerminalEntry))
                {
                    (window.DataContext as ShellViewModel)?
                        .TerminalViewModel
                        .InsertEnteredLine(launchParameters.TerminalEntry, isCommand: true);
                }
                
                // E.g. a window last maximized and then minimized has lastWindowState Maximized,
                // so it comes back maximized.
                if (lastWindowState != null)
                {
                    window.WindowState = lastWindowState.Value;
                }

                if (window.IsVisible == false)
                {
                    window.Show();
                }

                window.Focus();
            }

            // Runs only when visible, so ActualHeight is measured, and only when neither minimum
            // is set. E.g. window height 600 with content height 560 gives MinHeight 530 + 40 =
            // 570.
            if (window.IsVisible)
            {
                // -- double check because MinHeigh/MinWidht is read only in managed window
                if (window.MinHeight == 0 || Double.IsNaN(window.MinHeight))
                {
                    if (window.MinWidth == 0 || Double.IsNaN(window.MinWidth))
                    {
                        SetWindowMinSizeByContent(window);
                    }
                }
            }

            // Assigned even for a hidden window, so the event handlers and the handle refer to it.
            currentPluginWindow = window;

            // Activation order and dialog reactivation are set up only for a visible window.
            if (window.IsVisible)
            {
                SetAltTabSequence();
                ReActivatePluginWindow();
            }
        }

        //use it only if your dialog window use CustomMaximizationExtention
        public override bool? ShowDialog(
            object rootModel,
            object context = null,
            IDictionary<string, object> settings = null)
        {
            // Shows the window without a modal loop, so it returns true as soon as it is shown and
            // false on any exception.
            try
            {
                Window window = GetExistingWindow(rootModel);

                if (window == null)
                {
                    window = CreateDialogWindow(rootModel, context, settings);

                    window.Show();
                }
                else
                {
                    if (!window.IsVisible)
                    {
                        window.Show();
                    }

                    if (window.WindowState == WindowState.Minimized)
                    {
                        SystemCommands.RestoreWindow(window);
                    }

                    window.Focus();
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private Window CreateDialogWindow(
            object rootModel,
            object context,
            IDictionary<string, object> settings)
        {
            // Copies the settings so the caller's dictionary is not changed when the icon is
            // added.
            var parameters = settings != null
                                 ? settings.ToDictionary(x => x.Key, x => x.Value)
                                 : new Dictionary<string, object>();

            parameters["Icon"] = new BitmapImage(new Uri(AppIconPath));

            var window = CreateWindow(rootModel, true, context, parameters);
            window.UseLayoutRounding = true;
            window.Owner = null;

            var weakReferenceKey = new WeakReference(rootModel);
            windows.Add(
                weakReferenceKey,
                new WeakReference(window));

            window.Style = CustomWindowResourceDictionary["CustomWindowStyle"] as Style;

            window.SourceInitialized += WindowOnSourceInitialized;

            // On close the map entry and the SourceInitialized handler are removed once.
            SubscribeOnClosing(window, (sender, args) =>
            {
                windows.Remove(weakReferenceKey);

                window.SourceInitialized -= WindowOnSourceInitialized;
            });

            // Type-specific setup replaces the generic CustomWindowStyle set above.
            if (window.DataContext is RoomsAndMoreViewModel)
            {
                SetupRoomsAndMoreDialog(window);
            }
            else if (window.DataContext is HelpDocumentViewModel)
            {
                SetupHelpDocumentDialog(window);
            }

            return window;
        }

        /// <summary>
        /// Stores the parameters in the service and maps the startup source: TmcGui and SellConnect
        /// map to launch points of the same name, and anything else maps to Other. Returns the
        /// value read back from the service, or null when the key is absent.
        /// </summary>
        private ILaunchParameters PrepareLaunchParameters(IDictionary<string, object> settings)
        {
            object outParam = null;
            if (settings != null && settings.TryGetValue("LaunchParameters", out outParam))
            {
                var launchParameters = outParam as ILaunchParameters;

                launchParametersService.LaunchParameters = launchParameters;

                SearchLaunchPoint currentSearchPoint = launchParameters.StartupSource == ApplicationStartupSource.TmcGui
                    ? SearchLaunchPoint.TmcGui
                    : launchParameters.StartupSource ==
                      ApplicationStartupSource.SellConnect
                          ? SearchLaunchPoint.SellConnect
                          : SearchLaunchPoint.Other;

                launchParametersService.SetCurrentSearchLaunchPoint(currentSearchPoint);

                return launchParametersService.LaunchParameters;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Applies the dialog's own style and gives the view model its window.
        /// </summary>
        private void SetupRoomsAndMoreDialog(Window window)
        {
            var viewModel = window.DataContext as RoomsAndMoreViewModel;

            if (viewModel == null)
            {
                return;
            }

            window.Style = CustomWindowResourceDictionary["RoomsAndMoreWindowStyle"] as Style;
            viewModel.SetWindow(window);
        }

        private void SetupHelpDocumentDialog(Window window)
        {
            var viewModel = window.DataContext as HelpDocumentViewModel;

            if (viewModel == null)
            {
                return;
            }

            window.Style = CustomWindowResourceDictionary["HelpDocumentWindowStyle"] as Style;
        }

        /// <summary>
        /// Adds the custom maximization handling once the HWND exists; both close paths remove it.
        /// </summary>
        private void WindowOnSourceInitialized(object sender, EventArgs eventArgs)
        {
            Window window = sender as Window;

            if (!(sender is Window))
            {
                return;
            }

            window.AddCustomMaximizationHandler();
        }

        /// <summary>
        /// Activates the terminal first and the plugin window last, so the plugin is in front with
        /// the terminal next in the Alt+Tab order.
        /// </summary>
        private void SetAltTabSequence()
        {
            smartpointTerminalWindow?.Activate();
            smartpointTerminalWindow?.Focus();

            currentPluginWindow?.Activate();
            currentPluginWindow?.Focus();
        }
        
        /// <summary>
        /// E.g. a model whose window was closed: HasHandle is false, the entry is removed and null
        /// is returned, so the caller creates a new window.
        /// </summary>
        protected virtual Window GetExistingWindow(object model)
        {
            // find the window, where DataContext is model
            if (windows.Any(d => d.Key.IsAlive && d.Key.Target == model) == false)
            {
                return null;
            }

            var windowReference = windows.Single(d => d.Key.Target == model);

            Window window = windowReference.Value.IsAlive ? windowReference.Value.Target as Window : null;

            if (HasHandle(window))
            {
                return window;
            }

            windows.Remove(windowReference.Key);

            return null;
        }
        
        /// <summary>
        /// When the matching dialog is open, the terminal's next activation is hooked once and the
        /// dialog's close restores the activation order. Nothing is hooked when there is no
        /// terminal window.
        /// </summary>
        private void ReActivatePluginWindow()
        {
            var foundOpenSearchModule =
                System.Windows.Application.Current?.Windows.Cast<Window>()
                    .FirstOrDefault(openWindow => openWindow.DataContext != null
                        && openWindow.DataContext.ToString() == SmartpointReactivatePluginDialogWindowName);
            var smartpointTerminalWindow = this.smartpointTerminalWindow;
            if (smartpointTerminalWindow is null)
            {
                return;
            }
            if(foundOpenSearchModule != null)
            {
                smartpointTerminalWindow.Activated += SmartpointTerminalWindowActivated;

                foundOpenSearchModule.Closed += (sender, args) =>
                {
                    SetAltTabSequence();
                };
            }
        }

        /// <summary>
        /// One-shot handler: it unsubscribes itself on the first activation and then brings the
        /// plugin window forward.
        /// </summary>
        private void SmartpointTerminalWindowActivated(object sender, EventArgs eventArgs)
        {
            if (!(smartpointTerminalWindow is Window tmcGui))
            {
                return;
            }

            tmcGui.Activated -= this.SmartpointTerminalWindowActivated;
            
            currentPluginWindow?.Activate();
            currentPluginWindow?.Focus();
        }

        /// <summary>
        /// Chrome size is the window's actual size minus its content's actual size, added to the
        /// design content size. Content must be a FrameworkElement.
        /// </summary>
        private static void SetWindowMinSizeByContent(Window window)
        {
            FrameworkElement windowContent = (FrameworkElement)window.Content;

            window.MinHeight = WindowContentHeight + (window.ActualHeight - windowContent.ActualHeight);
            window.MinWidth = WindowContentWidth + (window.ActualWidth - windowContent.ActualWidth);
        }

        /// <summary>
        /// The handler is declared as null first so the lambda can remove itself from Closing.
        /// </summary>
        private System.ComponentModel.CancelEventHandler DefineCloseHandler(
            ShellViewModel shellViewModel,
            WeakReference weakReferenceKey,
            Window window,
            bool shellViewModelEventsSubscribed,
            Action minimizeWindow,
            Action<ShellState> stateChanged
            )
        {
            System.ComponentModel.CancelEventHandler closeEventHandler = null;
            closeEventHandler = (sender, args) =>
            {
                // A cancelled booking is counted when booking details exist, the shell's booking
                // view is visible, and the injected bookingViewModel has not booked successfully.
                if (shellViewModel?.BookingViewModel?.BookingDetails != null &&
                    shellViewModel.BookingViewModel.IsVisible &&
                    !bookingViewModel.IsSuccessfulBooking)
                {
                    AnalyticHelper.Analytic.CancelledBookings++;
                }

                shellViewModel?.ClearSession();

                // weak references is not working without it at all for situation when window has no dispose
                windows.Remove(weakReferenceKey);

                if (window != null)
                {
                    // Clears the content so the view tree is released with the closed window.
                    window.Content = null;
                }
                
                AnalyticHelper.Track();
                // Sends the tracked analytics and disposes the telemetry tracker on every shell
                // close.
                Telemetry.Tracker?.Dispose();

                window.Closing -= shellClosingEventHandler;
                window.Closing -= closeEventHandler;
                window.SourceInitialized -= WindowOnSourceInitialized;

                WindowMaximizationExtention.RemoveCustomMaximizationHandler(window);

                // Undoes exactly the subscriptions ShowWindow made, only when they were made.
                if (shellViewModel != null && shellViewModelEventsSubscribed)
                {
                    shellViewModel.StateChanged -= stateChanged;

                    shellViewModel.OpenSearchForm -= minimizeWindow;
                    shellViewModel.OpenSearchForm -= openSearchFormEventHandler;
                    window.Closing -= shellViewModel.HandleClosingShell;
                    shellViewModel.CloseShell -= window.Close;
                }
            };

            return closeEventHandler;
        }

        private static void BringWindowToFront(Window window)
        {
            SystemWindows.GlobalActivate(window);
        }

        /// <summary>
        /// Activates the terminal when it is visible, then calls the handler passed to the
        /// constructor, if any.
        /// </summary>
        private void OpenNewSearchWindow(Action searchFormOpenEventHandler)
        {
            if (smartpointTerminalWindow?.IsVisible == true)
            {
                SystemWindows.GlobalActivate(smartpointTerminalWindow);
            }

            if (searchFormOpenEventHandler != null)
            {
                searchFormOpenEventHandler();
            }
        }

        /// <summary>
        /// Keeps the initial state and then every non-minimized change, so minimizing never
        /// overwrites the state to restore.
        /// </summary>
        private void KeepLastKnownWindowState(Window window)
        {
            if (window == null)
            {
                return;
            }

            EventHandler saveLastNotMinimizedState = (sender, args) =>
            {
                if (window.WindowState != WindowState.Minimized)
                {
                    lastWindowState = window.WindowState;
                }
            };

            lastWindowState = window.WindowState;
            window.StateChanged += saveLastNotMinimizedState;

            SubscribeOnClosing(window, (sender, args) =>
            {
                lastWindowState = null;
                window.StateChanged -= saveLastNotMinimizedState;
            });
        }

        /// <summary>
        /// Runs the action on the first Closing and then unsubscribes it, so it fires once per
        /// window.
        /// </summary>
        private void SubscribeOnClosing(Window window, Action<object, System.ComponentModel.CancelEventArgs> action)
        {
            System.ComponentModel.CancelEventHandler unsubscribeOnClose = null;
            unsubscribeOnClose = (sender, args) =>
            {
                action(sender, args);

                window.Closing -= unsubscribeOnClose;
            };

            window.Closing += unsubscribeOnClose;
        }

        /// <summary>
        /// A zero handle means the HWND was never created or has been destroyed; any exception
        /// counts as no handle.
        /// </summary>
        private static bool HasHandle(Window window)
        {
            if (window == null)
            {
                return false;
            }

            try
            {
                return new System.Windows.Interop.WindowInteropHelper(window).Handle != IntPtr.Zero;
            }
            catch
            {
                return false;
            }
        }
    }
}
