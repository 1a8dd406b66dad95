/*
 * Runs the background update check inside the host. On Execute it fires a remote marketplace
 * status check. Once the host is ready and the signed-on user's workstation identity can be read,
 * it starts a GetUpdatesDispatcher with a random period. Responses that contain updates go to a
 * DownloadHelper, and its DownloadsFinished event restarts the dispatcher, using the retry delay
 * after an error. Sign-off and close cancel the cycle and clear the identity, and the next user
 * emulation reads it again. A command path runs a forced one-shot cycle on a fresh Plugin
 * instance.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Text;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Threading;
using Fenvato.DesktopHelper;
using Fenvato.Marketplace.Services.Interface;
using Fenvato.Marketplace.Services.Interface.Authentication;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.AgentAlerts;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Instrumentation;
using Fenvato.Smartpoint.InstallationData;
using Fenvato.Smartpoint.Marketplace.Core;
using Fenvato.Smartpoint.Plugins.SmartpointUpdates.Alerts;
using Fenvato.Smartpoint.Plugins.SmartpointUpdates.Dispatchers;
using Fenvato.Smartpoint.Plugins.SmartpointUpdates.Helpers;
using Fenvato.Smartpoint.Wrappers;
using System.Threading.Tasks;
using Fenvato.Smartpoint.Plugins.SmartpointUpdates.Properties;

namespace Fenvato.Smartpoint.Plugins.SmartpointUpdates
{
    /// <summary>
    /// The plugin instance owns the dispatcher, the download helper and the request identity; its
    /// event handlers move those through start, cancel and restart.
    /// </summary>
    [SmartPointPlugin(Id = "{DC9EE0B3-BEA2-4958-B656-2A61B5643CE7}",
     Organisation = "{0613EB37-52BB-4B9E-9F8A-1447CA70634D}",
     Developer = "Jordan Blake",
     Company = "Fenvato, Inc", Description = "Searches for Smartpoint updates and prepares the installation if they are available")]
    public class Plugin : HostPlugin
    {
        /// <summary>
        /// Static plugin configuration
        /// </summary>
        internal static SmartpointUpdatesConfig Configuration;

        /// <summary>
        /// Milliseconds before the first non-forced request, drawn once per instance: with the
        /// default InitialMaximumDelayTime of 3600 it is between 1 and 3,599,999 ms, so under one
        /// hour.
        /// </summary>
        readonly double initialFrequency = new Random().Next(1, (1000 * Settings.Default.InitialMaximumDelayTime));

        /// <summary>
        /// Created per response that has updates and disposed when its downloads finish or the
        /// cycle is cancelled.
        /// </summary>
        DownloadHelper downloadHelper = null;

        /// <summary>
        /// Read by the handler lambdas at callback time, so setting it to null stops later Restart
        /// calls from those handlers.
        /// </summary>
        GetUpdatesDispatcher getUpdatesDispatcher = null;

        System.Timers.Timer initialDelayTimer;

        /// <summary>
        /// Remembers the previous result of IsRequestInfoLoaded so the success trace is written
        /// only on the change from not-loaded to loaded.
        /// </summary>
        bool isRequestInfoLoaded = false;

        /// <summary>
        /// Workstation identity sent with every update request; null until LoadRequestInfo succeeds
        /// and reset by CancelSmartpointUpdatesProcesses.
        /// </summary>
        SmartpointIncrementalUpdateRequest requestInfo;

        /// <summary>
        /// Set to the UI dispatcher's synchronization context when a cycle is started by
        /// TryStartGetIncrementalUpdatesCycle.
        /// </summary>
        internal static SynchronizationContext Context { get; private set; }

        /// <summary>
        /// Gets a value indicating if the request info has been loaded
        /// </summary>
        private bool IsRequestInfoLoaded
        {
            get
            {
                // CityCode and GdsName are not required; every other identity field must be
                // present, the product id must not be Guid.Empty and the version must not be null.
                var result = requestInfo != null
                        && requestInfo.SmartpointUserInfo != null
                        && !string.IsNullOrEmpty(requestInfo.SmartpointUserInfo.SignOn)
                        && !string.IsNullOrEmpty(requestInfo.SmartpointUserInfo.ClientId)
                        && !string.IsNullOrEmpty(requestInfo.SmartpointUserInfo.Pcc)
                        && !string.IsNullOrEmpty(requestInfo.SmartpointUserInfo.CountryCode)
                        && requestInfo.GallaDorductGuid != Guid.Empty
                        && requestInfo.SmartpointCurrentVersion != null;

                if (result && !isRequestInfoLoaded)
                {
                    MpTracing.TraceVerbose("Smartpoint Updates plugin successfully retrieved the workstation identity");
                }
                else if (!result)
                {
                    // Written on every read that finds the identity incomplete, so each failed
                    // check adds a warning.
                    MpTracing.TraceWarning("Smartpoint Updates plugin isnot ready for searching updates due to workstation identity is missing or it's not available");
                }

                // The getter has a side effect: it stores its result for the next transition
                // check.
                isRequestInfoLoaded = result;

                return isRequestInfoLoaded;
            }
        }

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Plugin" /> class.
        /// </summary>
        public Plugin()
            : base()
        {
            // Throws if the configuration file or one of its required elements is missing, so
            // plugin construction fails with it.
            Configuration = LoadConfiguration(Settings.Default.ConfigFileName);
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        ///  Smartpoint calls to this method after plugin initialization is done.
        /// </summary>
        public override void Execute()
        {
            // Runs in the background and is not awaited; Execute returns right away.
            CheckMarketplaceStatusAsync();

            MpTracing.TraceInfo("Execute -> SmartpointUpdates client plugin does nothing because it has been disabled by settings.");
        }

        /// <summary>
        /// Exposed method invoked by PluginsControl to get smartpoint updates
        /// </summary>
        /// <param name="pluginSender">The Smartpoint plugin</param>
        /// <param name="parameters">List of params</param>
        /// <returns>A dictionary notifying the success of the operation</returns>
        [PluginInvokedMethod(Command = "ForceGetSmartpointUpdatesCommand")]
        public Dictionary<string, object> ForceGetSmartpointUpdatesCommand(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            // Only callers other than a Plugin instance get a forced run; a call from a Plugin
            // returns null.
            if (pluginSender == null || pluginSender.GetType() != typeof(Plugin))
            {
                // A separate instance, so the forced cycle has its own dispatcher and identity and
                // does not touch the running cycle's fields.
                var plugin = new Plugin();

                TEControl terminal = null;

                if (parameters != null)
                {
                    // The terminal only gates the run and receives the confirmation text; the
                    // connection is read from the current terminal control instead.
                    if (parameters.ContainsKey("Terminal") && parameters["Terminal"] != null)
                    {
                        terminal = (TEControl)parameters["Terminal"];
                    }
                }

                if (terminal != null)
                {
                    if (!plugin.IsRequestInfoLoaded)
                    {
                        MpTracing.TraceInfo("Smartpoint is getting workstation identity to search for new updates..");

                        // A connection of another type gives null here, LoadRequestInfo then
                        // returns null, and the forced cycle starts with no identity.
                        var connection = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType as GdConnection;

                        plugin.requestInfo = plugin.LoadRequestInfo(connection);
                    }

                    // Runs even when the identity could not be loaded.
                    plugin.StartGetIncrementalUpdatesCycle(true);

                    UIHelper.Instance.ShowMessageInTerminal(string.Format("The request was sent from version {0}", InstalledData.Instance.CurrentVersion), terminal);

                    // Returns the caller's dictionary unchanged to signal success; null means
                    // there was no terminal or the sender was a Plugin.
                    return parameters;
                }
            }

            return null;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Cancel all the executions of plugins
        /// </summary>
        private void CancelSmartpointUpdatesProcesses()
        {
            // Clearing the identity makes IsRequestInfoLoaded false, which lets OnUserEmulated
            // reload it for the next user.
            requestInfo = null;

            if (getUpdatesDispatcher != null)
            {
                // Paused before the reference is dropped; handler lambdas that fire later find the
                // field null and do not restart.
                getUpdatesDispatcher.Pause();
                getUpdatesDispatcher = null;
            }

            if (downloadHelper != null)
            {
                downloadHelper.Dispose();
                downloadHelper = null;
            }
        }

        private void CheckMarketplaceStatus()
        {
            // Only the case-insensitive text "false" disables the marketplace; null, empty or any
            // other reply leaves it unchanged.
            string result = CheckMarketplaceStatusServiceHelper.CheckMarketplaceStatusWebClient();
            if (!string.IsNullOrEmpty(result) && result.ToLowerInvariant() == "false")
            {
                if (new MarketplaceSettingsWrapper().DisableMarketplace())
                {
                    MpTracing.TraceInfo("Marketplace has been remotely disabled successfully");
                }
                else
                {
                    MpTracing.TraceInfo("Marketplace hasn't been remotely disabled due to an error");
                }
            }
        }

        private void CheckMarketplaceStatusAsync()
        {
            // Runs on the thread pool; an exception thrown inside stays in the task, which nothing
            // observes.
            Task t = new Task(this.CheckMarketplaceStatus);
            t.Start();
        }

        private string EncodeSignOnToASCII(string signOn)
        {
            // Encoding.ASCII replaces characters outside ASCII with '?', byte 63.
            byte[] asciiBytes = Encoding.ASCII.GetBytes(signOn);

            string result = string.Empty;

            // Joins the decimal byte values with dashes: "AB" gives "65-66". An empty sign-on
            // gives an empty string, which the identity check rejects.
            foreach (var item in asciiBytes)
            {
                // Testing for an empty result identifies the first byte, because every byte
                // appends at least one digit.
                if (string.IsNullOrEmpty(result))
                {
                    result += item;
                }
                else
                {
                    result += "-" + item;
                }
            }

            return result;
        }

        /// <summary>
        /// Loads the configuration of the plugin
        /// </summary>
        /// <param name="fileName">Our plugin configuration file</param>
        /// <returns>The configuration</returns>
        private SmartpointUpdatesConfig LoadConfiguration(string fileName)
        {
            var result = new SmartpointUpdatesConfig();

            XDocument document = XDocument.Load(fileName);

            // Element and Attribute return null when absent, so a missing node surfaces as a
            // NullReferenceException.
            var smartpointUpdatesRequestBaseUri = document.Element("configuration").Element("SmartpointUpdatesRequestBaseUri").Attribute("url").Value;

            var smartpointUpdatesPackagesUri = document.Element("configuration").Element("SmartpointUpdatesPackagesUri").Attribute("url").Value;

            var getMarketplaceStatusUri = document.Element("configuration").Element("GetMarketplaceStatusUri").Attribute("url").Value;

            // Each URI must be absolute and well formed; otherwise it is stored as an empty string
            // rather than rejected.
            result.SmartpointUpdatesRequestBaseUri = Uri.IsWellFormedUriString(smartpointUpdatesRequestBaseUri, UriKind.Absolute) ? smartpointUpdatesRequestBaseUri : string.Empty;

            result.SmartpointUpdatesPackagesUri = Uri.IsWellFormedUriString(smartpointUpdatesPackagesUri, UriKind.Absolute) ? smartpointUpdatesPackagesUri : string.Empty;

            result.GetMarketplaceStatusUri = Uri.IsWellFormedUriString(getMarketplaceStatusUri, UriKind.Absolute) ? getMarketplaceStatusUri : string.Empty;

            return result;
        }

        /// <summary>
        /// Loads the user data that will be sent to our server 
        /// to know if there are new updates
        /// </summary>
        /// <returns>The smartpoint request info</returns>
        private SmartpointIncrementalUpdateRequest LoadRequestInfo(GdConnection connection)
        {
            SmartpointIncrementalUpdateRequest result = null;

            try
            {
                // A null connection yields a null request, which IsRequestInfoLoaded treats as not
                // loaded.
                if (connection != null)
                {
                    // Every field except ClientId and GdsName is read from the current terminal
                    // control rather than the passed connection.
                    result = new SmartpointIncrementalUpdateRequest
                    {
                        SmartpointUserInfo = new SmartpointUserInfo
                        {
                            SignOn = this.EncodeSignOnToASCII(UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentSession.ActiveArea.SignOnIdentifier),
                            ClientId = connection.ConnectionName.ClientID,
                            CountryCode = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.LocalCity.CountryCode,
                            CityCode = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.LocalCity.CityCode,
                            Pcc = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc,
                            GdsName = connection.ConnectionName.Gds.ToString()
                        },
                        SmartpointCurrentVersion = InstalledData.Instance.CurrentVersion,
                        GallaDorductGuid = InstalledData.Instance.ProductId
                    };
                }
            }
            catch (Exception ex)
            {
                MpTracing.TraceError(ex, "Smartpoint Updates: The user info could not be retrieved");

                // Traced here and rethrown; TryStartGetIncrementalUpdatesCycle catches it, while
                // ForceGetSmartpointUpdatesCommand does not.
                throw;
            }

            return result;
        }

        /// <summary>
        /// This method is executed when Smartpoint will close the session.
        /// </summary>
        /// <param name="sender">Smarpoint ConnectionServices</param>
        /// <param name="e">Event args</param>
        private void OnSmartpointClose(object sender, CoreHelperEventArgs e)
        {
            this.CancelSmartpointUpdatesProcesses();
        }

        /// <summary>
        /// This method is executed when Smartpoint finished loading
        /// </summary>
        /// <param name="sender">Smarpoint ConnectionServices</param>
        /// <param name="e">Event args</param>
        private void OnSmartpointReady(object sender, CoreHelperEventArgs e)
        {
            // Runs only after an update has been installed. SmartpointUpdatedMessage clears the
            // flag, so the counter and alert happen once per update.
            if (InstalledData.InstalledDataFileExists && InstalledData.Instance.NewVersionHasBeenUpdated)
            {
                // The counter name is "{0}_INSTALLED" formatted with the current version, giving
                // one counter per installed version.
                SpCounterWrapper installationCounter = CoreHelper.Instance.Instrumentation.GetCounter(Guid, "{0}_INSTALLED", InstalledData.Instance.CurrentVersion);
                installationCounter.Increment();
                UpdatesAgentAlertMessage alertMessage = UpdatesAgentAlertMessage.SmartpointUpdatedMessage(InstalledData.Instance.PreviousVersion != null);
                AgentAlertsHelper.Instance.PushMessage(alertMessage, false, true);
            }

            // Event arguments of any other type skip the rest, and this handler stays subscribed.
            var signOnHelperArgs = e as SignOnHelperEventArgs;
            if (signOnHelperArgs != null)
            {
                // SignOnResult.None tries to start the cycle; any other sign-on result
                // unsubscribes this handler without starting.
                if (e == null || signOnHelperArgs.SignOnResult == SignOnResult.None)
                {
                    // If the start attempt reports false, the next user emulation tries again
                    // through OnUserEmulated.
                    if (!TryStartGetIncrementalUpdatesCycle())
                    {
                        CoreHelper.Instance.OnUserEmulated += new EventHandler<CoreHelperEventArgs>(OnUserEmulated);
                    }
                }
                else
                {
                    CoreHelper.Instance.OnSmartpointReady -= new EventHandler<CoreHelperEventArgs>(OnSmartpointReady);
                }
            }
        }

        /// <summary>
        /// This method is executed when Smartpoint will start a new session for an emulation
        /// </summary>
        /// <param name="sender">Smarpoint ConnectionServices</param>
        /// <param name="e">Event args</param>
        private void OnUserEmulated(object sender, CoreHelperEventArgs e)
        {
            // An emulation that arrives while the identity is already loaded changes nothing and
            // keeps the subscription.
            if (!IsRequestInfoLoaded)
            {
                // Unsubscribed before the attempt, so one emulation triggers at most one start
                // attempt even if it fails.
                CoreHelper.Instance.OnUserEmulated -= new EventHandler<CoreHelperEventArgs>(OnUserEmulated);

                TryStartGetIncrementalUpdatesCycle();
            }
        }

        /// <summary>
        /// This method is executed when the user has signed off.
        /// </summary>
        /// <param name="sender">Smarpoint ConnectionServices</param>
        /// <param name="e">Event args</param>
        private void OnUserSignedOff(object sender, CoreHelperEventArgs e)
        {
            CancelSmartpointUpdatesProcesses();

            // Re-arms the emulation handler so the next user's identity is loaded and a new cycle
            // starts.
            CoreHelper.Instance.OnUserEmulated += new EventHandler<CoreHelperEventArgs>(OnUserEmulated);
        }

        /// <summary>
        /// Starts the cycle that periodically sends a request to our server and downloads new updates
        /// </summary>
        /// <param name="force">Indicates if the cycle must be forced</param>
        private void StartGetIncrementalUpdatesCycle(bool force)
        {
            MpTracing.TraceInfo("Smartpoint Updates plugin is searching for new updates..");

            if (force && downloadHelper != null)
            {
                // A forced run clears any existing download helper state before it starts.
                downloadHelper.Reset();
            }

            // The seed uses only the low 16 bits of the clock ticks. With the defaults of 14400
            // and 21600 seconds, the period is between 14,400,000 and 21,599,999 ms, between four
            // and six hours.
            var frequency = new Random((int)DateTime.Now.Ticks & 0x0000FFFF)
                                .Next(Settings.Default.IncrementalUpdatesRequestFrequencyInitial * 1000,
                                Settings.Default.IncrementalUpdatesRequestFrequencyFinal * 1000);

            MpTracing.TraceInfo(string.Format("Smartpoint Incremental Updates will be called again in the next {0} seconds after the previous call", frequency / 1000));

            // A forced run gets 1 instead of the random frequency and is a one-shot: every handler
            // below sets the field to null when force is set, so nothing restarts it.
            getUpdatesDispatcher = force ? new GetUpdatesDispatcher(1, requestInfo)
                                         : new GetUpdatesDispatcher(frequency, requestInfo);

            // When get update succeeds
            getUpdatesDispatcher.WithSuccesfulHandler((SmartpointIncrementalUpdateResponse result) =>
            {
                // If there are new incremental updates
                if (result != null && (!PluginHelper.Instance.IsTerminalServicesEnabled || !InstalledData.Instance.IsRemoteSession))
                {
                    // While any download is in progress, this response is ignored and this
                    // callback does not restart the dispatcher.
                    if (!DownloadHelper.IsDownloadInProgress)
                    {
                        try
                        {
                            // Initialize Download Helper object

                            downloadHelper = new DownloadHelper(result.IncrementalUpdatesList.ToList());

                            // Handle DownloadHelper.DowloadsFinished event
                            // When DownloadHelper will have finished to download all the files, it will dispatch
                            // the DonwloadsFinished event.
                            // The GetUpdates cycle is then restarted, with the retry delay if an error happened,
                            // and the download helper instance is disposed.
                            downloadHelper.DownloadsFinished += new DownloadHelper.DownloadsFinishedHandler((DownloadHelper sender, bool isError) =>
                            {
                                // If we are looking for an update forced by marketplace, stop the cycle
                                if (force)
                                {
                                    // Drops the forced dispatcher so the restart below is skipped.
                                    getUpdatesDispatcher = null;
                                }

                                if (!isError)
                                {
                                    // Restart the GetUpdates cycle
                                    if (getUpdatesDispatcher != null)
                                    {
                                        // After a clean download the dispatcher is restarted with
                                        // null, not the retry delay.
                                        getUpdatesDispatcher.Restart(null);
                                    }
                                }
                                else
                                {
                                    // Restart (reinitialize) Getupdates cycle as well
                                    if (getUpdatesDispatcher != null)
                                    {
                                        // DelayToRetry defaults to 30.
                                        getUpdatesDispatcher.Restart(Settings.Default.DelayToRetry);
                                    }
                                }

                                if (downloadHelper != null)
                                {
                                    // Disposes the instance that the field holds when the event
                                    // fires, which is the latest helper.
                                    downloadHelper.Dispose();
                                }
                            });

                            // Start downloading the update files
                            downloadHelper.StartDownloadingSmartpointUpdates();
                        }
                        catch (Exception ex)
                        {
                            // The helper can be null here if the throw came before construction
                            // finished, for example from ToList.
                            if (downloadHelper != null)
                            {
                                downloadHelper.Reset();
                            }

                            MpTracing.TraceError(ex, "ERROR: Get for Smartpoint Updates returned a response with error(s)");

                            // Restart the GetUpdates cycle
                            if (force)
                            {
                                getUpdatesDispatcher = null;
                            }

                            if (getUpdatesDispatcher != null)
                            {
                                getUpdatesDispatcher.Restart(Settings.Default.DelayToRetry);
                            }
                        }
                    }
                }
                else // Result is null or this is a remote session
                {
                    // Also reached when the response is not null but terminal services are enabled
                    // in a remote session; both cases retry after DelayToRetry.
                    MpTracing.TraceWarning("Get for Smartpoint Updates returned NULL response");

                    // Restart the GetUpdates cycle
                    if (force)
                    {
                        getUpdatesDispatcher = null;
                    }

                    if (getUpdatesDispatcher != null)
                    {
                        getUpdatesDispatcher.Restart(Settings.Default.DelayToRetry);
                    }
                }
            });

            // When success handler throws an exception
            getUpdatesDispatcher.WithErrorHandler((Exception ex) =>
            {
                // Handles exceptions reported by the dispatcher itself, including those thrown
                // from the success handler.
                MpTracing.TraceError(ex, "ERROR: Get for Smartpoint Updates returned a response with error(s)");

                // Restart the GetUpdates cycle
                if (force)
                {
                    getUpdatesDispatcher = null;
                }

                if (getUpdatesDispatcher != null)
                {
                    getUpdatesDispatcher.Restart(Settings.Default.DelayToRetry);
                }
            });

            // Both handlers are attached before Init and the first Restart.
            getUpdatesDispatcher.Init();

            // The first wait is 1 for a forced run, otherwise the random initialFrequency chosen
            // at construction.
            getUpdatesDispatcher.Restart(force ? 1 : initialFrequency);
        }

        /// <summary>
        /// Tries to start the updates cycle
        /// </summary>
        /// <returns>A value indicating whether the workstation identity was retrieved correctly and if the updates cycle could be started</returns>
        private bool TryStartGetIncrementalUpdatesCycle()
        {
            bool result = false;

            try
            {
                // Application.Current must exist; if it is null, the exception is caught below and
                // no cycle starts.
                var syncContext = new DispatcherSynchronizationContext(Application.Current.Dispatcher);

                // Installs the UI dispatcher context on the calling thread and publishes it
                // through Context.
                SynchronizationContext.SetSynchronizationContext(syncContext);
                Context = syncContext;

                // A previously loaded identity is reused; only a missing or incomplete one is read
                // again.
                if (!IsRequestInfoLoaded)
                {
                    MpTracing.TraceInfo("Smartpoint Updates plugin is getting workstation identity to search for new updates..");

                    var connection = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType as GdConnection;
                    requestInfo = LoadRequestInfo(connection);
                }

                // Evaluated again after loading; if the identity is still incomplete, no cycle
                // starts and a warning is traced.
                if (IsRequestInfoLoaded)
                {
                    MpTracing.TraceInfo(string.Format(
                    "Smartpoint Incremental Updates will be called initially when {0} seconds have elapsed", initialFrequency / 1000));

                    StartGetIncrementalUpdatesCycle(false);
                }

            }
            catch (Exception ex)
            {
                MpTracing.TraceError(ex, "When trying to start getting incremental updates");
            }
            finally
            {
                // Runs whatever the outcome, so the ready handler stops receiving events after its
                // first start attempt.
                CoreHelper.Instance.OnSmartpointReady -= new EventHandler<CoreHelperEventArgs>(OnSmartpointReady);
            }

            return result;
        }
        #endregion
    }
}
