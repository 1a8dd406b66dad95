/*
 * Hosts the multi-connection settings features inside the terminal application. The constructor
 * registers services and views with the shared container. Execute subscribes to the plugins-loaded
 * event, whose handler initializes the container, resolves the service fields and subscribes to
 * the core events. The service fields stay null until that handler runs, so no event handler can
 * run before it. Apart from that handler, the event handlers do nothing while
 * Settings.Default.IsEnabled is false. The handlers give each terminal window a connection
 * settings panel and a change-password menu item, open the sign-on window, run a synchronized
 * sign-off, and stop or restart keep-alive as the application goes idle or becomes active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Autofac;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Controls.CrypticSettingsConnection.Views;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Interfaces;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Properties;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Services;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.ViewModels;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Views;
using Fenvato.GallaDor.Container;
using Fenvato.GallaDor.Framework.Interfaces;
using SPProperties = Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Properties;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings
{
    /// <summary>
    /// Plugin entry class: other plugins can call SelectConnection as a command, and the core event
    /// handlers subscribed in OnPluginsLoaded keep each window's settings panel and the keep-alive
    /// state in step.
    /// </summary>
    [SmartPointPluginAttribute(Id = "{34A6996A-C763-469A-8706-D036155E370A}",
        Organisation = "{0613EB37-52BB-4B9E-9F8A-1447CA70634D}",
        Developer = "Jane Doe, John Roe, Alex Poe, Sam Moe",
        Company = "Fenvato",
        Description = "Provides a new control to setup the preferences per connection for multi GDS scenarios.",
        Version = "1.0",
        Build = "1")]
    public class Plugin : HostPlugin
    {
        #region Fields

        /// <summary>
        /// Null until OnPluginsLoaded resolves it from the container, like the three service fields
        /// below.
        /// </summary>
        private IWindowsManagerService windowsManagerService;
        private ISmartpointCoreService smartpointCoreService;
        private IConnectionsService connectionsService;
        private ISynchronizationService synchronizationService;
        /// <summary>
        /// True while keep-alive is stopped because the application went idle; StartIdleMode and
        /// StopIdleMode read it so that each of them acts once per change.
        /// </summary>
        private bool isIdleMode;

        #endregion

        #region Constructor

        public Plugin()
        {
            // Registrations go into the container builder here, so they are in place before
            // OnPluginsLoaded initializes the container and resolves services.
            RegisterServices();
        }

        #endregion

        #region Interface Implementation

        public override void Execute()
        {
            Tracing.LogInformation(Resources.TRACING_INITIALIZED);

            // Services are resolved when the loaded event fires, not here, so that every plugin
            // can register its types first.
            CoreHelper.Instance.OnPluginsLoaded += OnPluginsLoaded;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Select Connection from MultiGdsConnection Control
        /// </summary>
        /// <param name="pluginSender">The plugin that sends the call.</param>
        /// <param name="parameters">The parameters sended by the plugin.</param>
        /// <returns>Returns the response to the plugin.</returns>
        [PluginInvokedMethod(Command = "MULTIGDSCONNECTIONSETTINGS_SELECT_CONNECTION")]
        public Dictionary<string, object> SelectConnection(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            var responseParameters = new Dictionary<string, object>();
            // A request without the connection name key is rejected before any window is touched.
            if (!parameters.ContainsKey(NonLocalizableResources.PARAMETERS_CONNECTIONNAMEKEY))
            {
                throw new ArgumentException(Resources.EXCEPTION_SELECT_CONNECTION_PARAMNULL, NonLocalizableResources.EXCEPTION_PARAMETER);
            }

            string connectionName = parameters[NonLocalizableResources.PARAMETERS_CONNECTIONNAMEKEY].ToString();

            // An empty name is rejected as well, so only a non-empty name reaches SetConnection.
            if (string.IsNullOrEmpty(connectionName))
            {
                throw new ArgumentException(Resources.EXCEPTION_SELECT_CONNECTION_PARAMEMPTY, NonLocalizableResources.EXCEPTION_PARAMETER);
            }

            // When the current window has no settings panel attached, no selection happens and the
            // returned dictionary is empty.
            var viewModel = GetCurrentConnectionSettingsViewModel();
            if (viewModel != null)
            {
                // Passes true here, while OnTerminalConnectionChanged passes false for the same
                // call.
                viewModel.SetConnection(connectionName, true);
                // The response reports the view model's selection as it reads after SetConnection,
                // not the name that was requested.
                responseParameters.Add(NonLocalizableResources.PARAMETERS_CURRENTCONNECTIONKEY, viewModel.SelectedConnection.Connection.Description);
            }

            return responseParameters;
        }

        #endregion

        #region Private Methods

        private void AddSmartpointToolsMenu(ISmartTerminalWindow window)
        {
            // The check by item name keeps the menu to one entry per window, because
            // OnSmartpointReady and OnCreateSmartpointWindow can both reach this method for the
            // same window.
            var exists = smartpointCoreService.MenuExistsInToolsMenu(window.SmartpointUserControl, NonLocalizableResources.CHANGEPASSWORD_MENUITEM_NAME);
            if (!exists)
            {
                smartpointCoreService.SetMenuItemInToolsMenu(CreateChangePasswordMenuItem(), window.SmartpointUserControl);
            }
        }

        private SmartMenuItem CreateChangePasswordMenuItem()
        {
            var changepassword = new SmartMenuItem
            {
                Name = NonLocalizableResources.CHANGEPASSWORD_MENUITEM_NAME,
                Header = Resources.CHANGE_PASSWORD
            };
            // Each menu item gets its own handler; clicking it opens the change-passwords window
            // only when CanOpenChangePassword allows it, and otherwise shows a warning.
            RoutedEventHandler myDelegate = OnClickChangePassword;
            changepassword.Click += myDelegate;

            return changepassword;

            void OnClickChangePassword(object s, RoutedEventArgs e)
            {
                if (CanOpenChangePassword())
                {
                    windowsManagerService.OpenChangePasswordsWindow();
                    return;
                }

                smartpointCoreService.ShowMessageBox(Resources.WARNING_NOACTIVECONNECTIONS, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private bool CanOpenChangePassword()
        {
            List<MultiGdsConnectionType> connections = connectionsService.GetConnectionsToConnect();
            var isKeepAlive = synchronizationService.IsKeepAliveEnabled;

            // With keep-alive enabled the answer is true without looking at connections. Otherwise
            // there must be at least one connection, and only the first one's session is checked.
            // For example, with keep-alive off and an empty list the result is false and the
            // warning is shown.
            return isKeepAlive || (!isKeepAlive && connections.Any() && connectionsService.IsSessionActive(connections.First()));
        }

        private MultiGdsConnectionSettingsViewModel GetCurrentConnectionSettingsViewModel()
        {
            MultiGdsConnectionSettingsViewModel viewModel = null;
            // Looks only at the current window's first connection button. It returns null when the
            // window has no such button or when the button's View was never replaced by a
            // MultiGdsConnectionSettingsView, for example when the window was created while the
            // plugin was disabled.
            var buttonsList = UIHelper.Instance.CurrentSmartTerminalWindow.HeaderToolbar.OfType<CrypticSettingsConnectionButtonView>();
            if (buttonsList.Any())
            {
                if (buttonsList.First().View is MultiGdsConnectionSettingsView view)
                {
                    viewModel = (MultiGdsConnectionSettingsViewModel)view.DataContext;
                }
            }

            return viewModel;
        }

        /// <summary>
        /// Use IoC to register MEF Services.
        /// IoC (Inversion of Control) is a design pattern that is used to accomplish dependency injection. 
        /// See: http://en.wikipedia.org/wiki/Inversion_of_control.
        /// </summary>
        private void RegisterServices()
        {
            // Services are registered as single instances, so every window shares the same
            // connection, synchronization and other service state.
            PnrAssistContainer.Builder.RegisterType<WindowsManagerService>().As<IWindowsManagerService>().SingleInstance();
            PnrAssistContainer.Builder.RegisterType<SignOnService>().As<ISignOnService>().SingleInstance();
            PnrAssistContainer.Builder.RegisterType<ConnectionsService>().As<IConnectionsService>().SingleInstance();
            PnrAssistContainer.Builder.RegisterType<PasswordChangeService>().As<IPasswordChangeService>().SingleInstance();
            PnrAssistContainer.Builder.RegisterType<SynchronizationService>().As<ISynchronizationService>().SingleInstance();
            PnrAssistContainer.Builder.RegisterType<ConfigurationService>().As<IConfigurationService>().SingleInstance();

            // Views and view models are registered without SingleInstance, so each resolve builds
            // a new object.
            PnrAssistContainer.Builder.RegisterType<SignOnView>();
            PnrAssistContainer.Builder.RegisterType<SignOnViewModel>();

            PnrAssistContainer.Builder.RegisterType<ChangePasswordsView>();
            PnrAssistContainer.Builder.RegisterType<ChangePasswordsViewModel>();

            PnrAssistContainer.Builder.RegisterType<MultiGdsConnectionSettingsView>();
            // Null defaults for the view model's window and button constructor arguments;
            // OnCreateSmartpointWindow passes the real window and button as resolve parameters
            // when it builds each panel.
            var parameters = new List<TypedParameter>
            {
                new TypedParameter(typeof(ISmartTerminalWindow), null),
                new TypedParameter(typeof(CrypticSettingsConnectionButtonView), null)
            };

            PnrAssistContainer.Builder.RegisterType<MultiGdsConnectionSettingsViewModel>().WithParameters(parameters);

            PnrAssistContainer.Builder.RegisterType<EmailAddressView>();
            PnrAssistContainer.Builder.RegisterType<EmailAddressViewModel>();
        }

        private void StopIdleMode()
        {
            // The isIdleMode guard restarts keep-alive only after StartIdleMode stopped it. For
            // example, the event sequence idle, idle, entry calls StopKeepAlive once and
            // StartKeepAlive once.
            if (SPProperties.Settings.Default.IsEnabled && isIdleMode)
            {
                Tracing.LogInformation(Resources.TRACING_ENDS_IDLEMODE);

                isIdleMode = false;

                synchronizationService.StartKeepAlive();
            }
        }

        private void StartIdleMode()
        {
            if (SPProperties.Settings.Default.IsEnabled && !isIdleMode)
            {
                Tracing.LogInformation(Resources.TRACING_STARTS_IDLEMODE);

                isIdleMode = true;

                synchronizationService.StopKeepAlive();
            }
        }
        #endregion

        #region Events

        private void OnPluginsLoaded(object sender, CoreHelperEventArgs e)
        {
            // Initializes the container only when this has not happened yet, so the same container
            // is never initialized twice.
            if (!PnrAssistContainer.IsInitialized)
            {
                PnrAssistContainer.Initialize();
            }

            // Resolve the plugin services
            windowsManagerService = PnrAssistContainer.Instance.Resolve<IWindowsManagerService>();
            smartpointCoreService = PnrAssistContainer.Instance.Resolve<ISmartpointCoreService>();
            connectionsService = PnrAssistContainer.Instance.Resolve<IConnectionsService>();
            synchronizationService = PnrAssistContainer.Instance.Resolve<ISynchronizationService>();

            // assign events
            smartpointCoreService.OnSignOnWindowOpening += OnSignOnWindowOpening;
            // Each handler below checks IsEnabled, either itself or through StartIdleMode and
            // StopIdleMode.
            smartpointCoreService.OnUserSignedOff += OnUserSignedOff;
            smartpointCoreService.OnSmartpointReady += OnSmartpointReady;
            smartpointCoreService.OnIdle += OnIdleMode;
            smartpointCoreService.OnSendEntryInTE += OnSendEntryInTE;
            smartpointCoreService.OnCreateSmartpointWindow += OnCreateSmartpointWindow;
            smartpointCoreService.OnTerminalConnectionChanged += OnTerminalConnectionChanged;
        }

        private void OnSignOnWindowOpening(object sender, CoreHelperEventArgs e)
        {
            if (SPProperties.Settings.Default.IsEnabled)
            {
                var handlingEvent = e;
                // While the plugin is enabled the event is marked handled, even when the checks
                // below decide not to open the sign-on window.
                handlingEvent.Handled = true;
                List<MultiGdsConnectionType> connections = connectionsService.GetConnectionsToConnect();
                bool hasConnectionSettings = connections.Any();
                bool isActiveSession = hasConnectionSettings && connectionsService.IsSessionActive(connections.First());
                // The sign-on window opens only when there is at least one connection and the
                // first one has no active session. For example, with no connections, or with the
                // first session already active, nothing is shown.
                bool showSingOnWindow = hasConnectionSettings && !isActiveSession;

                if (showSingOnWindow)
                {
                    // The result is written back only when the event arguments can carry it.
                    if (handlingEvent is SignOnHelperEventArgs signOnHelperEventArgs)
                    {
                        // Opens the sign on window and returns the result
                        signOnHelperEventArgs.SignOnResult = windowsManagerService.OpenSignOnWindow();
                    }
                }
            }
        }

        private void OnUserSignedOff(object sender, CoreHelperEventArgs e)
        {
            if (SPProperties.Settings.Default.IsEnabled)
            {
                try
                {
                    var handlingEvent = e;
                    handlingEvent.Handled = true;
                    // The synchronized sign-off runs before keep-alive is stopped.
                    synchronizationService.SynchronizedSignOff();
                    synchronizationService.StopKeepAlive();
                }
                catch (AggregateException aggregateException)
                {
                    // Null inner exceptions are skipped. Each remaining one is logged, and a
                    // HostException also puts the host's response into the current terminal.
                    foreach (Exception exception in aggregateException.InnerExceptions.Where(ex => ex != null))
                    {
                        Tracing.LogError(exception, exception.Message);
                        if (exception is HostException hostException)
                        {
                            smartpointCoreService.SetMessageInCurrentTerminal(hostException.HostResponse);
                        }
                    }
                }
            }
        }

        private void OnSmartpointReady(object sender, EventArgs e)
        {
            if (SPProperties.Settings.Default.IsEnabled)
            {
                foreach (var window in UIHelper.Instance.SmartTerminalWindows)
                {
                    // The windows opened before the plug-ins loaded get what a window created later
                    // gets: the connection settings panel and the menu (AddSmartpointToolsMenu
                    // skips windows that already have the entry).
                    OnCreateSmartpointWindow(window, EventArgs.Empty);
                }

                // Restarts keep-alive only if an earlier idle event had stopped it.
                StopIdleMode();
            }
        }

        /// <summary>
        /// Both idle transitions go through the guarded helpers, which also check IsEnabled.
        /// </summary>
        private void OnIdleMode(object sender, CoreHelperEventArgs e)
        {
            StartIdleMode();
        }

        /// <summary>
        /// Sending a terminal entry counts as activity and ends idle mode.
        /// </summary>
        private void OnSendEntryInTE(object sender, CoreHelperEventArgs e)
        {
            StopIdleMode();
        }

        private void OnCreateSmartpointWindow(object sender, EventArgs e)
        {
            if (SPProperties.Settings.Default.IsEnabled)
            {
                // Gets the current window 
                if (sender is ISmartTerminalWindow window && window.HeaderToolbar != null)
                {
                    // Gets the MultiGdsConnectionSettingsView by existing MultiGdsConnectionSettingsButtonView on the window.
                    var multiconnectionButtonView = window.HeaderToolbar.OfType<CrypticSettingsConnectionButtonView>().FirstOrDefault();

                    // A window without the connection button gets no panel, but the menu item
                    // below is still added.
                    if (multiconnectionButtonView != null)
                    {
                        // Each window gets its own view and its own view model. The view model is
                        // built from the window and button that are passed in, so it is bound to
                        // that window only.
                        var multiconnectionSettingsView = new MultiGdsConnectionSettingsView();

                        // Pass container parameters to multiGdsConnectionSettingsViewModel and builds the User Control view
                        multiconnectionSettingsView.DataContext = PnrAssistContainer.Instance.Resolve<MultiGdsConnectionSettingsViewModel>(
                            new TypedParameter(typeof(ISmartTerminalWindow), window),
                            new TypedParameter(typeof(CrypticSettingsConnectionButtonView), multiconnectionButtonView));

                        multiconnectionButtonView.View = multiconnectionSettingsView;
                    }

                    AddSmartpointToolsMenu(window);
                }
            }
        }

        private void OnTerminalConnectionChanged(object sender, TerminalConnectionChangedArgs e)
        {
            if (SPProperties.Settings.Default.IsEnabled)
            {
                var viewModel = GetCurrentConnectionSettingsViewModel();
                if (viewModel != null)
                {
                    // Only the current window's panel follows the terminal's new connection; false
                    // is passed here, whereas SelectConnection passes true.
                    viewModel.SetConnection(e.NewConnectionType.Description, false);
                }
            }   
        }

        #endregion
    }
}
