/*
 * Hosts a web page for booking-file work in a browser window and keeps that window in step with
 * the desktop session. It builds query-string URLs and camel-case JSON from HybridCommonModel and
 * pushes connection updates into the page through script. It also reacts to each address the
 * browser reports by retrieving a booking file, refreshing the PNR viewer, resizing the window or
 * hiding it. Size values are resolved once by AssignWindowSizeParameters and then read by
 * SetWindowSize and AdjustBrowserWindow. A shared transactionInProgress flag makes re-entrant
 * address notifications be ignored while a retrieve or refresh runs. Closing is governed by an
 * optional cancel callback, a hide-in-background feature flag and a one-shot force-close flag,
 * which logoff navigation and CloseAndExit set and the closing handler clears.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Windows;
using System.Windows.Input;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Container;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.HybridCommonModule.Common;
using Fenvato.Smartpoint.HybridCommonModule.Controls;
using Fenvato.Smartpoint.HybridCommonModule.Implementations;
using Fenvato.Smartpoint.HybridCommonModule.Implementations.Common;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.Smartpoint.HybridCommonModule.Models;
using Fenvato.Smartpoint.HybridCommonModule.Properties;
using Fenvato.Smartpoint.HybridCommonModule.Views;
using Autofac;
using Fenvato.Smartpoint.HybridCommonModule.ViewModels;
using System.ComponentModel;
using Fenvato.Logging;
using UnlocalizableResources = Fenvato.Smartpoint.HybridCommonModule.Properties.UnlocalizableResources;

namespace Fenvato.Smartpoint.HybridCommonModule.Wrappers
{
    /// <summary>
    /// One instance serves one window id, which is passed to the per-window size defaults and
    /// attached to every telemetry event. Most members are virtual or protected so that derived
    /// wrappers can change opening, connection updates and closing behaviour.
    /// </summary>
    public class BrowserHelperWrapper : IBrowserHelperWrapper
    {
        /// <summary>
        /// Compared against the lower-cased browser address with Contains, so any address that
        /// merely includes this text, in any letter case, makes the next close a real close instead
        /// of a hide.
        /// </summary>
        private const string LogoffEnpoint = "tplogoffform.fcc";
        private readonly IUIHelperWrapper _uiHelperWrapper;
        private readonly Common.Logger logger = Common.Logger.Create(nameof(BrowserHelperWrapper));
        protected readonly IInfoHelperWrapper _infoHelperWrapper;
        protected readonly IPnrHelperWrapper _pnrHelperWrapper;
        /// <summary>
        /// URL text that the F2 handler opens externally and that UpdateUrlWithAdditionalParameters
        /// extends; it starts empty.
        /// </summary>
        private string _urlValue = string.Empty;
        /// <summary>
        /// Width supplied by the caller of Open; zero means use the per-window default for the
        /// expanded width.
        /// </summary>
        protected int __windowWidth = 0;
        /// <summary>
        /// Resolved width for full-screen mode; AdjustBrowserWindow and SetWindowSize use it, and
        /// SetWindowSize also uses it as the minimum width.
        /// </summary>
        protected double _browserWidthExpanded = 0;
        /// <summary>
        /// Resolved width for the narrow, non-full-screen mode.
        /// </summary>
        protected double _browserWidth = 0;
        /// <summary>
        /// Narrow width supplied by the caller of Open; zero means use the per-window default.
        /// </summary>
        protected double _browserWindowWidth = 0;
        /// <summary>
        /// Resolved window height, either caller-supplied or the per-window default.
        /// </summary>
        protected double _browserHeight = 0;
        /// <summary>
        /// Height supplied by the caller of Open; zero means use the per-window default.
        /// </summary>
        protected int _windowHeight = 0;
        /// <summary>
        /// One-shot flag: while true, HideInBackground returns false, so the next close really
        /// closes the window. BrowserWindowClosing clears it at the end of every close that it does
        /// not cancel.
        /// </summary>
        private bool _forceCloseBrowserWindow = false;
        /// <summary>
        /// Turned on by EnableHideBrowserWindowFeature; no member of this class turns it off again.
        /// </summary>
        private bool _isHideBrowserWindowFeature = false;
        private DateTime lastRefreshTime;
        /// <summary>
        /// Re-entrancy guard shared by ManageAddressChanges, TryRetrieve and RefreshPnrViewer. It
        /// is set only while a retrieve or a viewer refresh is running, so address changes raised
        /// during that work are dropped.
        /// </summary>
        private bool transactionInProgress = false;
        private ConnectionSyncChecker _connectionChangeNotifier;
        /// <summary>
        /// Single subscriber notified before a PNR viewer refresh; a later subscription replaces
        /// the earlier one.
        /// </summary>
        private Action<string> _bookingFileRefreshed;
        /// <summary>
        /// Single close guard; when it returns true, the close is cancelled before any other
        /// closing work runs.
        /// </summary>
        private Func<bool> _beforeBrowserWindowClose;
        /// <summary>
        /// Dialog currently shown modally by OpenCustomEnvInputWindow, so that a later call with
        /// open false can close it; null while no dialog is shown.
        /// </summary>
        private ISmartDialogWindow _customDialogWindow;

        /// <summary>
        /// Only stores the collaborators. The connection checker shares the same UI helper that
        /// this wrapper uses.
        /// </summary>
        public BrowserHelperWrapper(
            IInfoHelperWrapper infoHelperWrapper,
            IPnrHelperWrapper pnrHelperWrapper,
            IUIHelperWrapper uiCommonWrapper,
            string windowId)
        {
            this._infoHelperWrapper = infoHelperWrapper;
            this._pnrHelperWrapper = pnrHelperWrapper;
            this._uiHelperWrapper = uiCommonWrapper;
            this._connectionChangeNotifier = new ConnectionSyncChecker(uiCommonWrapper);
        this.WindowId = windowId;
        }

        /// <summary>
        /// Last full-screen state taken from a browser address. AdjustBrowserWindow resizes only
        /// when a new address carries a different value.
        /// </summary>
        public bool PreviousFullScreen
        {
            get;
            set;
        }

        public bool IsControlKeyPressed { get; set; }
        public string WindowId { get; set; }

        /// <summary>
        /// When true, closing neither refreshes the PNR viewer nor hides the window in the
        /// background.
        /// </summary>
        public bool HideWindow { get; set; }

        public bool NoCloseWindow { get; set; }

        /// <summary>
        /// Builds a new dictionary on every read from the current application settings, keyed with
        /// nameof so the keys match the setting names. Changes made to the returned dictionary are
        /// not written back to the settings.
        /// </summary>
        public Dictionary<string, object>
               CommonSettings
        {
            get => new Dictionary<string, object>
                {
                    {
                        nameof(Settings.Default.Url),
                        Settings.Default.Url
                    },
                    {
                        nameof(Settings.Default.RefDataUrl),
                        Settings.Default.RefDataUrl
                    },
                    {
                        nameof(Settings.Default.BrowserHeight),
                        Settings.Default.BrowserHeight
                    },
                    {
                        nameof(Settings.Default.BrowserTitle),
                        Settings.Default.BrowserTitle
                    },
                    {
                        nameof(Settings.Default.BrowserWidth),
                        Settings.Default.BrowserWidth
                    },
                    {
                        nameof(Settings.Default.BrowserWidthExpanded),
                        Settings.Default.BrowserWidthExpanded
                    },
                    {
                        nameof(Settings.Default.ConnectionTimeOut),
                        Settings.Default.ConnectionTimeOut
                    },
                    {
                        nameof(Settings.Default.EnvDisableCommand),
                        Settings.Default.EnvDisableCommand
                    },
                    {
                        nameof(Settings.Default.EnvEnableInternalCommand),
                        Settings.Default
                            .EnvEnableInternalCommand
                    },
                    {
                        nameof(Settings.Default.EnvEnableCommand),
                        Settings.Default.EnvEnableCommand
                    },
                    {
                        nameof(Settings.Default.Environment),
                        Settings.Default.Environment
                    },
                    {
                        nameof(Settings.Default.EnvStatus),
                        Settings.Default.EnvStatus
                    },
                    {
                        nameof(Settings.Default.EnvInternalStatus),
                        Settings.Default.EnvInternalStatus
                    },
                    {
                        nameof(Settings
                            .Default
                            .LoadErrorMessageMask),
                        Settings
                            .Default
                            .LoadErrorMessageMask
                    },
                    {
                        nameof(Settings.Default.RouteOptionPnr),
                        Settings.Default.RouteOptionPnr
                    },
                    {
                        nameof(Settings.Default.UatDisable),
                        Settings.Default.UatDisable
                    },
                    {
                        nameof(Settings.Default.UatEnable),
                        Settings.Default.UatEnable
                    },
                    {
                        nameof(Settings.Default.UatStatus),
                        Settings.Default.UatStatus
                    },
                    {
                        nameof(Settings.Default.ZoomLevel),
                        Settings
                            .Default
                            .ZoomLevel
                    },
                    {
                        nameof(Settings
                            .Default
                            .ZoomLevelIncreament),
                        Settings
                            .Default
                            .ZoomLevelIncreament
                    }
                };
        }

        /// <summary>
        /// Protected access to the same backing field that the F2 handler and
        /// UpdateUrlWithAdditionalParameters use.
        /// </summary>
        protected string UrlValue
        {
            get => this._urlValue;
            set => this._urlValue = value;
        }

        /// <summary>
        /// Reloads the page against another endpoint when the browser window is showing; a hidden
        /// window is closed instead, so the next open starts fresh.
        /// </summary>
        public void ChangeEnvironment(string endpointName)
        {
            IUIHelperWrapper uiHelperWrapper =
                this.GetUIHelperWrapper();
            IWpfWebBrowserAdapter wpfWebBrowser =
                uiHelperWrapper.GetSmartChromiumWebBrowser();
            ISmartpointWindow smartBrowserWindow =
                uiHelperWrapper.GetSmartBrowserWindow();

            // Does nothing when either the browser control or its window is missing.
            if (wpfWebBrowser != null && smartBrowserWindow != null)
            {
                if (smartBrowserWindow.Visibility ==
                    Visibility.Visible)
                {
                    // The model is first parsed from the current address, so values from the
                    // existing query string carry over. The properties set below then overwrite
                    // them with the live session context, and FullScreen is forced to true.
                    HybridCommonModel param =
                        new HybridCommonModel(wpfWebBrowser.Address)
                        {
                            Pnr =
                                this._pnrHelperWrapper
                                    .GetCurrentRecordLocator() ??
                                string.Empty,
                            Pcc =
                                uiHelperWrapper
                                    .GetCurrentPcc(),
                            CurrentWorkArea =
                                uiHelperWrapper
                                    .GetCurrentWorkArea(),
                            Gds =
                                uiHelperWrapper
                                    .GetCurrentGds(),
                            SpVersion =
                                this._infoHelperWrapper
                                    .GetSmartpointDesktopVersion(),
                            WorkflowId =
                                uiHelperWrapper
                                    .GetWorkflowId(),
                            Gtid =
                                uiHelperWrapper
                                    .GetGtid(),
                            DesktopSessionId =
                                ApplicationsInsightsTraceListenerWrapper
                                    .GetDesktopSessionId(),
                            AgencyCountry =
                                uiHelperWrapper
                                    .GetAgencyCountry(),
                            AgencyCity =
                                uiHelperWrapper
                                    .GetAgencyCity(),
                            AgencyState =
                                uiHelperWrapper
                                    .GetAgencyState(),
                            AgentSignOn =
                                uiHelperWrapper
                                    .GetAgentSignOnInformation(),
                            FullScreen = true
                        };

                    // GetUrl turns every non-empty model property into a query parameter after the
                    // endpoint path.
                    wpfWebBrowser.Load(
                        this.GetUrl(
                            param,
                            endpointName));
                }
                else
                {
                    // NoClose is cleared before Close so that this flag does not hold the hidden
                    // window open.
                    smartBrowserWindow.NoClose = false;
                    smartBrowserWindow.Close();
                }
            }
        }

        /// <summary>
        /// Open the HybridBooking window. The parameters are used to communicate to the Booking File
        /// Enpoint application, in particular the booking file the Booking File Endpoint should use.
        /// The endpoint name identifies which Booking File Endpoint to connect.
        /// </summary>
        /// <param name="parameters">The HybridBooking parameters.</param>
        /// <param name="endpointName">The booking file endpoint name.</param>
        /// <param name="additionalParameters">Additional parameters that can be passed
        /// to the end URL version 21.1</param>
        /// <param name="browserCallbackobj">The browser callback.</param> Optional object to notify the caller when browser loads
        /// <param name="windowWidth">The browser window width set by the caller</param>
        /// <param name="windowHeight">The browser window height set by the caller</param>
        public virtual void Open(
            HybridCommonModel parameters,
            string endpointName = "",
            Dictionary<string, object>
                    additionalParameters =
                        null,
            object browserCallbackobj = null,
            int windowWidth = 0,
            int windowHeight = 0,
            int browserWidth = 0)
        {
            // The caller's sizes are stored first because AssignWindowSizeParameters reads these
            // fields to choose between them and the per-window defaults.
            this._windowHeight = windowHeight;
            this.__windowWidth = windowWidth;
            this._browserWindowWidth = browserWidth;
            this.AssignWindowSizeParameters();

            // Both branches only show a warning: Unable_To_Open_Browser when the WebView2
            // environment reports itself available, and WebView_Not_Initialized_Message otherwise.
            if (SmartWebView2BrowserControl
                .IsBrowserEnvironmentAvailable)
            {
                UIHelper.Instance.ShowMessageBox(
                    Resource
                        .Unable_To_Open_Browser,
                    MessageBoxImage.Exclamation);
            }
            else
            {
                UIHelper.Instance.ShowMessageBox(
                    Resource
                        .WebView_Not_Initialized_Message,
                    MessageBoxImage.Exclamation);
            }
        }
        /// <summary>
        /// since navigating to page using UpdateConnection will fire /hybrid/v1/retrieve and not display 
        /// the retrieved pnr in viewer. Added new method to avoid retrieve
        /// This method to be used EdHc1 and Payment flow to update values (when searching another PNR)
        /// </summary>
        /// <param name="routeOption"></param>
        public virtual void UpdateConnection(string routeOption)
        {
            // Goes through the overridable GetUIHelperWrapper, whereas the model-based overload
            // reads the field directly.
            IWpfWebBrowserAdapter wpfWebBrowser =
                this.GetUIHelperWrapper()
                    .GetSmartChromiumWebBrowser();
            if (wpfWebBrowser != null)
            {
                // Combines the current browser address with the live PNR, PCC, work area and agent
                // context, tagged with the given route option.
                HybridCommonModel hybridCommonModel =
                    this.CreateHybridCommonModel(
                        routeOption,
                        wpfWebBrowser);

                string json = this.GetJson(hybridCommonModel);
                // If the browser is not initialized yet, the update is dropped without any retry.
                if (wpfWebBrowser.IsBrowserInitialized)
                {
                    // Asks the page to run its window.updateConnection function with the
                    // camel-case JSON as the argument. Navigating is avoided, so the page does not
                    // reload.
                    wpfWebBrowser.ExecuteScriptAsync(
                        "window.updateConnection",
                        json);
                }
            }
        }

        /// <summary>
        /// Keeps only RouteOption and CompanionPath from the passed model; every other value is
        /// rebuilt from the current address and session. A null model or a missing browser does
        /// nothing.
        /// </summary>
        public virtual void UpdateConnection(HybridCommonModel hybridCommonModel)
        {
            IWpfWebBrowserAdapter wpfWebBrowser = _uiHelperWrapper.GetSmartChromiumWebBrowser();
            if (wpfWebBrowser != null && hybridCommonModel != null)
            {
                var updatedModel = this.CreateHybridCommonModel(
                       hybridCommonModel.RouteOption,
                       wpfWebBrowser, hybridCommonModel.CompanionPath);

                string json = this.GetJson(updatedModel);
                if (wpfWebBrowser.IsBrowserInitialized)
                {
                    wpfWebBrowser.ExecuteScriptAsync(
                        "window.updateConnection",
                        json);
                }
            }
        }

        /// <summary>
        /// Called for each address the browser reports. Flags parsed from the address decide
        /// whether to retrieve a booking file, refresh the viewer, resize the window or hide it.
        /// </summary>
        public void ManageAddressChanges(string address)

        {
            // The logoff check runs before the re-entrancy guard, so a logoff address forces the
            // next close even while a transaction is running. A null address skips the check
            // through the null-conditional call.
            if (address?.ToLower()
                    .Contains(LogoffEnpoint) ==
                true)
            {
                this.SetForceCloseBrowserWindow();
            }
            // Drops the whole notification while a retrieve or refresh from an earlier address is
            // still running.
            if (transactionInProgress)
            {
                this.logger.LogInfo($"Transaction in progress. Ignoring the request.");
                return;
            }

            // The model parses the address itself to fill Pnr, RefreshPnr, FullScreen, CloseWindow
            // and the other flags used below.
            HybridCommonModel newBrowserParameters =
                new HybridCommonModel(address);

            // A non-empty Pnr triggers a booking-file retrieve; TryRetrieve clears the guard
            // before returning, so the refresh step below can still run for the same address.
            if (!string.IsNullOrEmpty(
                    newBrowserParameters.Pnr))
            {
                this.TryRetrieve(newBrowserParameters);
            }

            // RefreshPnr is handled on its own, so Pnr may be empty here and an empty locator is
            // then passed to the subscriber.
            if (newBrowserParameters.RefreshPnr)
            {
                this.TryRefreshPnrViewer(newBrowserParameters.Pnr);
            }
            // Resizing applies only to a separate browser window, not when the browser is embedded
            // in a panel.
            if (!Settings.Default.EmbedBrowser)
            {
                var browserWindow = _uiHelperWrapper.GetSmartBrowserWindow();
                this.AdjustBrowserWindow(
                    newBrowserParameters,
                    browserWindow);

            }

            // This must follow AdjustBrowserWindow, which compares the new value against the
            // previous one; updating it first would make them always equal and no resize would
            // happen.
            if (newBrowserParameters.IsFullScreenParamPresent)
            {
                this.PreviousFullScreen =
                    newBrowserParameters.FullScreen;
            }

            // When the page asks to close, the window is hidden and the PNR viewer is refreshed.
            // The booking file for the locator returned by that refresh is then retrieved, and the
            // viewer is refreshed once more.
            if (newBrowserParameters.CloseWindow)
            {
                this._uiHelperWrapper
                    .HideBrowserWindow();

                var PNR = _pnrHelperWrapper
                    .RefreshPnrViewer();

                _uiHelperWrapper
                    .RetrieveBookingFile(
                        PNR);
                _pnrHelperWrapper
                    .RefreshPnrViewer();
            }
        }

        /// <summary>
        /// Resizes only when the address carries an explicit full-screen value that differs from
        /// PreviousFullScreen. Otherwise the window keeps its size.
        /// </summary>
        protected virtual void
            AdjustBrowserWindow(
                HybridCommonModel newParameters,
                ISmartpointWindow browserWindow)
        {
            if (browserWindow != null &&
                newParameters
                    .IsFullScreenParamPresent &&
                this.PreviousFullScreen !=
                        newParameters
                            .FullScreen)
            {
                if (newParameters.FullScreen)
                {
                    // Example: with an expanded width of 1200 and an adjustment of 16, Width and
                    // MinWidth both become 1216. int.Parse throws if the resource text is not an
                    // integer.
                    browserWindow.Width = this._browserWidthExpanded +
                              int.Parse(UnlocalizableResources.BrowserControlWidthAdjustment);

                    // Setting MinWidth equal to Width stops the user from shrinking the window
                    // below the chosen mode's width.
                    browserWindow.MinWidth = browserWindow.Width;
                }
                else
                {
                    browserWindow.Width = this._browserWidth +
                              int.Parse(UnlocalizableResources.BrowserControlWidthAdjustment);

                    browserWindow.MinWidth = browserWindow.Width;
                }
                // Lets WPF recompute the width from the content after the explicit width is set,
                // while the height stays as it is.
                browserWindow.SizeToContent =
                    System.Windows.SizeToContent
                        .Width;
            }
        }

        /// <summary>
        /// Retrieves the booking file for the PNR from the address and records a telemetry event
        /// tagged with the window id.
        /// </summary>
        private void TryRetrieve(
            HybridCommonModel
                newParameters)
        {
            try
            {
                if (transactionInProgress)
                {
                    logger.LogInfo("Retrieve Booking File is in progress. Ignoring the request.");
                    return;
                }
                // Set before the retrieve so that address changes raised during the retrieve are
                // ignored by ManageAddressChanges.
                transactionInProgress = true;
                this._uiHelperWrapper
               .RetrieveBookingFile(
                           newParameters.Pnr);
                ApplicationsInsightsTraceListenerWrapper.TraceEvent(
                    NonLocalizableTelemetryResources.BGRefreshTelemetry,
                    TraceCustomEvent.EventType.normal,
                    NonLocalizableTelemetryResources.HybridCommonModuleTelemetryCategory,
                    this.WindowId);
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so ManageAddressChanges goes on to its
                // later steps.
                this.logger.LogError(ex, "Error while retrieving booking file.");
            }
            finally
            {
                // The finally block clears the guard after success or failure.
                transactionInProgress = false;
            }

        }

        /// <summary>
        /// Logs and swallows exceptions, because RefreshPnrViewer only clears its flag and lets
        /// errors propagate.
        /// </summary>
        private void TryRefreshPnrViewer(string recordLocator)
        {
            try
            {
                RefreshPnrViewer(recordLocator);
            }
            catch (Exception ex)
            {
                this.logger.LogError(ex, "Error while refreshing record locator.");
            }
        }

        private void RefreshPnrViewer(string recordLocator)
        {
            try
            {
                logger
                .LogInfo("RefreshPnrViewer: Before Refreshing PNR Viewer " + recordLocator);
                // The subscriber is called before the guard is set and before the refresh, with
                // the locator exactly as parsed, which can be empty.
                _bookingFileRefreshed?.Invoke(recordLocator);
                transactionInProgress = true;

                this._pnrHelperWrapper
                    .RefreshPnrViewer();
                ApplicationsInsightsTraceListenerWrapper.TraceEvent(
                    NonLocalizableTelemetryResources.BGRefreshTelemetry,
                    TraceCustomEvent.EventType.normal,
                    NonLocalizableTelemetryResources.HybridCommonModuleTelemetryCategory,
                    this.WindowId);
            }
            finally
            {
                // Cleared even when the refresh throws; the exception then reaches
                // TryRefreshPnrViewer.
                transactionInProgress = false;
            }
        }

        /// <summary>
        /// Replaces any earlier subscriber; passing null stops the notification.
        /// </summary>
        public void SubscribeOnBeforeBookingFileRefreshed(Action<string> bookingFileRefreshed)
        {
            this._bookingFileRefreshed = bookingFileRefreshed;
        }

        /// <summary>
        /// Produces the base URL from the settings, then the endpoint name, then the literal
        /// backward followed by the companion path or booking-file route and a question mark. After
        /// that come name=value pairs for each non-empty property.
        /// </summary>
        public string GetUrl(
            HybridCommonModel param,
            string endpointName)
        {
            // Get a Stringbuilder instance
            StringBuilder urlString = new StringBuilder(
                Settings.Default.Url);

            SmartpointContainer.Instance
                .Resolve<IEnvHelperWrapper>()
                .GetUrlEndpoints(
                    Settings.Default.Environment);

            if (!string.IsNullOrWhiteSpace(
                    endpointName))
            {
                urlString.Append(endpointName);
            }

            // Append all the parameters to the url string
            if (param != null)
            {
                // CompanionPath takes precedence over BookingFileRoute when both are set. Example:
                // companion path X gives the segment backwardX followed by a question mark.
                urlString.Append(
                    string.Format(
                        "backward{0}?",
                        !string.IsNullOrEmpty(
                            param.CompanionPath)
                            ? param.CompanionPath
                            : param.BookingFileRoute));
                // Fetch all the properties of the model
                PropertyInfo[] hybridModelProperties =
                    typeof(HybridCommonModel)
                        .GetProperties();

                foreach (PropertyInfo hybridModelProperty in hybridModelProperties)
                {
                    // BookingFileRoute is skipped because it is already part of the path;
                    // CompanionPath is not skipped and also appears as a parameter.
                    if (hybridModelProperty.Name
                            .Equals(
                                "BookingFileRoute"))
                    {
                        continue;
                    }

                    // Convert.ToString turns null into an empty string, so null properties are
                    // left out. Boolean and numeric properties always produce text and are always
                    // emitted.
                    string paramValue = Convert.ToString(
                        hybridModelProperty.GetValue(
                            param));
                    if (!string.IsNullOrEmpty(
                            paramValue))
                    {
                        // Lower-cases the first letter invariantly, so RouteOption becomes
                        // routeOption, matching the camel-case names used by GetJson.
                        urlString.AppendFormat(
                            "{0}={1}&",
                            char.ToLowerInvariant(
                                    hybridModelProperty
                                        .Name[
                                            0])
                                .ToString() +
                            hybridModelProperty.Name.Substring(
                                1),
                            hybridModelProperty.GetValue(
                                param));
                    }
                }
            }

            // Remove the last character if it is & 
            urlString.Length--;

            return urlString.ToString();
        }

        /// <summary>
        /// Uses camel-case names to match the query-string names, ignores reference loops instead
        /// of throwing, and escapes HTML-significant characters as unicode escapes so the JSON can
        /// be passed safely into page script.
        /// </summary>
        public string GetJson(
            HybridCommonModel param)
        {
            var options = new Newtonsoft.Json.JsonSerializerSettings();
            options.ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver();
            options.ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore;
            options.StringEscapeHandling = Newtonsoft.Json.StringEscapeHandling.EscapeHtml;
            return Newtonsoft.Json.JsonConvert.SerializeObject(param, options);
        }

        /// <summary>
        /// Shows, with open true, or closes, with open false, the custom environment dialog. The
        /// environment selector stays disabled while the dialog is up.
        /// </summary>
        public void OpenCustomEnvInputWindow(
            bool open)
        {
            // A fresh view, view model and dialog are built on every call, including calls that
            // only close.
            CustomEnvInputView customEnvInput =
                new CustomEnvInputView();
            CustomEnvInputViewModel
                customEnvInputViewModel =
                    new CustomEnvInputViewModel();
            customEnvInput.Visibility =
                Visibility.Hidden;
            customEnvInput.DataContext =
                customEnvInputViewModel;

            ISmartDialogWindow customDialogWindow =
                this._uiHelperWrapper
                    .GetNewSmartDialogWindow();
            customDialogWindow.FooterVisibility =
                Visibility.Visible;
            customDialogWindow.SizeToContent =
                SizeToContent
                    .WidthAndHeight;
            customDialogWindow.ResizeMode =
                System.Windows.ResizeMode
                    .NoResize;
            customDialogWindow.Content =
                customEnvInput;
            customDialogWindow.WindowStartupLocation =
                System.Windows.WindowStartupLocation
                    .CenterOwner;
            customDialogWindow.Title =
                "Custom Environment";
            // The Closing handler restores the selector when the user closes the dialog.
            customDialogWindow.Closing +=
                this.CustomDialogWindow_Closing;

            IEnvHelperWrapper envHelperWrapper =
                SmartpointContainer.Instance
                    .Resolve<IEnvHelperWrapper>();
            if (open)
            {
                // The selector is disabled before ShowDialog because ShowDialog blocks until the
                // dialog closes.
                envHelperWrapper
                    .DisableOrEnableEnvSelector(
                        false);

                customEnvInput.Visibility =
                    Visibility.Visible;
                // Stored only for the duration of ShowDialog, so that a call with open false made
                // meanwhile can find and close this dialog.
                this._customDialogWindow = customDialogWindow;
                customDialogWindow.ShowDialog();
                this._customDialogWindow = null;
            }
            else
            {
                customDialogWindow.Closing -=
                    this.CustomDialogWindow_Closing;
                // Uses the dialog that is showing if one exists; otherwise the freshly built,
                // never-shown one is closed.
                ISmartDialogWindow openedDialogWindow =
                    this._customDialogWindow ?? customDialogWindow;
                // The handler is removed before Close so that closing from code does not run the
                // user-close path; the selector is re-enabled directly instead.
                openedDialogWindow.Closing -=
                    this.CustomDialogWindow_Closing;
                openedDialogWindow.Close();
                this._customDialogWindow = null;
                envHelperWrapper
                    .DisableOrEnableEnvSelector(
                        true);
            }
        }

        /// <summary>
        /// Delegates to the connection checker built in the constructor.
        /// </summary>
        public void NotifyHybridConnectionChange(string hybridEnvChanged)
        {
            this._connectionChangeNotifier
                .NotifyHybridConnectionChange(
                    hybridEnvChanged);


        }

        public bool NotifyHybridWindowOpen()
        {
            return this._connectionChangeNotifier
                .NotifyHybridWindowOpen();
        }

        public bool NotConnectionsInSync()
        {
            return this._connectionChangeNotifier
                .NotifyHybridWindowOpen();
        }

        /// <summary>
        /// Runs whenever the custom environment dialog closes, by the user or from code.
        /// </summary>
        private void CustomDialogWindow_Closing(
            object sender,
            CancelEventArgs e)
        {
            IEnvHelperWrapper envHelperWrapper =
                SmartpointContainer.Instance
                    .Resolve<IEnvHelperWrapper>();

            // Set Combobox to its current selected Item, i.e. if 
            // Hybrid was closed either by user action of through 
            // progrmmatically to stop any retries to be on the old
            // environment we need to set the combobox action.
            envHelperWrapper.SetComboBoxSelectedItem();
            // Re-enabled here because OpenCustomEnvInputWindow disabled the selector before
            // showing the dialog.
            envHelperWrapper
                .DisableOrEnableEnvSelector(
                    true);
        }

        /// <summary>
        /// Keeps the browser window attached to its owner after the owner moves: the left edges are
        /// aligned and the window is centred vertically on the owner.
        /// </summary>
        protected void OwnerLocationChanged(
            object sender,
            EventArgs e)
        {
            ISmartpointWindow browserWindow =
                this._uiHelperWrapper
                    .GetSmartBrowserWindow();
            if (browserWindow != null)
            {
                // Left is microsoft recommended for owner
                browserWindow.Left =
                    this.PositionLeftOnOwner(
                        browserWindow);
                // Top incase they don't move narrow the middle of screen
                browserWindow.Top =
                    this.PositionCentreOnOwner(
                        browserWindow);
            }
        }

        private void BrowserWindowKeyDown(
            object sender,
            KeyEventArgs e)
        {
            // Keys pressed with Alt arrive as Key.System, with the real key in SystemKey, so both
            // forms are handled alike.
            Key key = e.Key == Key.System
                ? e.SystemKey
                : e.Key;

            // F12 opens the browser developer tools.
            if (key == Key.F12)
            {
                this._uiHelperWrapper
                    .GetSmartChromiumWebBrowser()
                    .ShowDevTools();
            }

            // F2 works only when one of the environment or UAT status settings is on.
            if (key == Key.F2 &&
            (Settings
                .Default
                .EnvStatus ||
            Settings
                .Default
                .EnvInternalStatus ||
            Settings
                .Default
                .UatStatus))
            {
                // Hands the stored URL to Process.Start, which opens it with its associated
                // program outside this window.
                Process.Start(
                    this._urlValue
                        .ToString());
            }
        }

        /// <summary>
        /// Handles the browser window's Closing event. It either hides the window and cancels the
        /// close so the window stays alive in the background, or lets the close proceed.
        /// </summary>
        protected void BrowserWindowClosing(
            object sender,
            CancelEventArgs arguments)
        {
            // The subscriber can veto the close; when it does, none of the hide, selector or
            // telemetry steps below run.
            if (this._beforeBrowserWindowClose != null)
            {
                var shouldCacnel = this._beforeBrowserWindowClose.Invoke();
                if (shouldCacnel)
                {
                    arguments.Cancel = shouldCacnel;
                    return;
                }
            }
            ISmartpointWindow browserWindow =

        this._uiHelperWrapper
                        .GetSmartBrowserWindow();

            // The window is hidden first so it disappears at once, whether or not the close is
            // cancelled afterwards.
            browserWindow?.Hide();

            SmartpointContainer.Instance
                .Resolve<IEnvHelperWrapper>()
                .DisableOrEnableEnvSelector(
                    true);
            ApplicationsInsightsTraceListenerWrapper.TraceEvent(
                NonLocalizableTelemetryResources.CloseRefreshTelemetry,
                TraceCustomEvent.EventType.normal,
                NonLocalizableTelemetryResources.HybridCommonModuleTelemetryCategory,
                this.WindowId);


            // The PNR viewer is refreshed only for a non-modal window that is not flagged
            // HideWindow.
            if (browserWindow != null && !browserWindow.IsModal && !this.HideWindow)
                this._pnrHelperWrapper.RefreshPnrViewer();

            if (browserWindow != null && !browserWindow.IsModal && !this.HideWindow)
                this._pnrHelperWrapper.RefreshPnrViewer();
            // Example: with the hide feature on, no force-close and HideWindow false, Cancel is
            // true and the window stays hidden for reuse. After CloseAndExit or a logoff address
            // sets the force flag, Cancel is false and the window closes.
            arguments.Cancel = HideInBackground();
            // Clearing the flag here limits a force-close to the one close that used it.
            ResetForceCloseBrowserWindow();
        }

        /// <summary>
        /// True only when hiding is enabled, no force-close is pending and HideWindow is false.
        /// </summary>
        private bool HideInBackground() => _isHideBrowserWindowFeature && !_forceCloseBrowserWindow && !HideWindow;


        /// <summary>
        /// Takes the URL from the current browser address; the browser adapter must be non-null.
        /// </summary>
        protected void SetWindowSize(ISmartpointWindow browserWindow)
        {
            IWpfWebBrowserAdapter wpfWebBrowser = _uiHelperWrapper.GetSmartChromiumWebBrowser();
            SetWindowSize(browserWindow, wpfWebBrowser.Address);
        }

        /// <summary>
        /// Sets the size of the window.
        /// </summary>
        /// <param name="browserWindow">The browser window.</param>
        protected void SetWindowSize(ISmartpointWindow browserWindow, string url, bool isModal = false)
        {
            // Saved window settings take priority over computed sizes. Without them, the width
            // comes from the full-screen flag in the URL and the window is placed relative to its
            // owner.
            IWindowsSetting windowSettings = _uiHelperWrapper.GetWindowSettings();

            if (windowSettings == null)
            {
                // Only FullScreen is read from the parsed URL, to choose between the expanded and
                // the narrow width.
                HybridCommonModel parameters = new HybridCommonModel(url);

                browserWindow.Width = parameters.FullScreen
                  ? _browserWidthExpanded
                  : _browserWidth;
                browserWindow.Height = _browserHeight;
                browserWindow.Left = PositionLeftOnOwner(browserWindow);
                browserWindow.Top = PositionCentreOnOwner(browserWindow);
            }
            else
            {
                browserWindow.Height = windowSettings.Height;
                browserWindow.Width = windowSettings.Width;
                // The saved left position is never placed left of the owner. Example: owner Left
                // 100 and saved Left 40 give 100, while a saved Left of 300 stays 300.
                browserWindow.Left = browserWindow.Owner.Left > windowSettings.Left ? browserWindow.Owner.Left : windowSettings.Left;
                browserWindow.Top = windowSettings.Top;
            }

            // EmbedBrowser parameters Limits the browser window minimum size when in modal windows 
            // Limits the browser window minimum size
            if (!HybridWindowSetting.CanRunInEmbedMode(WindowId)
                | isModal)
            {
                // Reached when this window id cannot run in embed mode or the window is modal. The
                // single | evaluates both operands, so CanRunInEmbedMode is always called.
                browserWindow.MinWidth = _browserWidthExpanded;
                browserWindow.MinHeight = _browserHeight;
            }



        }

        /// <summary>
        /// Replaces any earlier close guard; BrowserWindowClosing calls it before any other step.
        /// </summary>
        public virtual void SubscribeOnBeforeBrowserWindowClosed(Func<bool> shouldCancel)
        {
            this._beforeBrowserWindowClose = shouldCancel;
        }

        /// <summary>
        /// Positions the left on owner.
        /// </summary>
        /// <param name="smartBrowserWindow">The smart browser window.</param>
        /// <returns>leftPosition</returns>
        private double PositionLeftOnOwner(
                    ISmartpointWindow smartBrowserWindow)
        {
            // Aligns the browser's left edge with the owner's left edge; Owner must be set.
            return smartBrowserWindow.Owner.Left;
        }

        /// <summary>
        /// Positions the top right on owner.
        /// </summary>
        /// <param name="smartBrowserWindow">The surename browser window.</param>
        /// <returns>topPosition</returns>
        private double PositionCentreOnOwner(
            ISmartpointWindow smartBrowserWindow)
        {
            // For each window the larger of ActualHeight and Height is used, so a window not yet
            // laid out, with ActualHeight 0, still uses its set Height.
            double ownerHeight =
                smartBrowserWindow.Owner
                    .ActualHeight >
                smartBrowserWindow.Owner
                    .Height
                    ? smartBrowserWindow.Owner
                        .ActualHeight
                    : smartBrowserWindow.Owner
                        .Height;
            double browserHeight =
                smartBrowserWindow
                    .ActualHeight >
                smartBrowserWindow
                    .Height
                    ? smartBrowserWindow
                        .ActualHeight
                    : smartBrowserWindow
                        .Height;

            // Centres the window vertically on the owner. Example: owner Top 100 and height 800
            // with a browser height of 600 gives 100 + 400 - 300 = 200.
            return
                smartBrowserWindow.Owner.Top +
                ownerHeight / (float)2 -
                browserHeight / (float)2;
        }

        /// <summary>
        /// Appends an &amp;name=value pair to the stored URL for each entry; the URL is expected to
        /// already contain its query part.
        /// </summary>
        protected void UpdateUrlWithAdditionalParameters(
            Dictionary<string, object>
                additionalParameters)
        {
            if (additionalParameters != null &&
                additionalParameters.Count > 0)
            {
                StringBuilder appendUrl =
                    new StringBuilder(
                        this._urlValue);

                foreach (KeyValuePair<string, object> additionalParameter in
                    additionalParameters)
                {
                    // A Func<string> value is evaluated only now, when the URL is extended.
                    object additionalValue =
                        additionalParameter.Value is
                            Func<string> func
                            ? func.Invoke()
                            : additionalParameter.Value;

                    // Only empty strings are skipped; a null value is not a string, so it is
                    // appended with an empty value.
                    if (additionalValue is string aString &&
                        string.IsNullOrEmpty(aString))
                    {
                        continue;
                    }
                    // The key's first letter is lower-cased, so Source with value x adds
                    // &source=x. An empty key throws on Key[0].
                    appendUrl.AppendFormat(
                        "&{0}={1}",

                        char
                            .ToLowerInvariant(
                                additionalParameter
                                    .Key[
                                        0])
                            .ToString() +
                        additionalParameter.Key
                            .Substring(
                                1),
                        additionalValue);
                }
                this._urlValue =
                    appendUrl
                        .ToString();
            }
        }

        /// <summary>
        /// Chooses, per dimension, the caller's value from Open when it is above zero and the
        /// per-window default otherwise. Example: Open with windowWidth 1400 sets the expanded
        /// width to 1400 and takes the height and narrow width from the defaults. It must run
        /// before SetWindowSize or AdjustBrowserWindow read these fields.
        /// </summary>
        protected void AssignWindowSizeParameters()
        {
            HybridWindowSetting hybridWindowSetting = HybridWindowSetting.DefaultSettings(WindowId);
            // Here Booking file window size 
            this._browserHeight = _windowHeight > 0 ? _windowHeight : hybridWindowSetting.BrowserHeight;
            this._browserWidthExpanded = __windowWidth > 0 ? __windowWidth : hybridWindowSetting.BrowserWidthExpanded;
            this._browserWidth = _browserWindowWidth > 0 ? _browserWindowWidth : hybridWindowSetting.BrowserWidth;
        }

        /// <summary>
        /// Makes the next BrowserWindowClosing let the window close instead of hiding it.
        /// </summary>
        public void SetForceCloseBrowserWindow()
        {
            this._forceCloseBrowserWindow = true;
        }

        /// <summary>
        /// After this call, closes are turned into hides unless a force-close is pending or
        /// HideWindow is set.
        /// </summary>
        public virtual void EnableHideBrowserWindowFeature()
        {
            _isHideBrowserWindowFeature = true;
        }

        public virtual void AddInsights(Dictionary<string, string> insights)
        {
            ApplicationsInsightsTraceListenerWrapper.SetInsights(insights);
        }

        public void ResetForceCloseBrowserWindow()
        {
            this._forceCloseBrowserWindow = false;
        }

        /// <summary>
        /// Virtual so a derived wrapper can supply another helper. ChangeEnvironment,
        /// UpdateConnection with a route option and CloseAndExit go through it, while other members
        /// use the field directly.
        /// </summary>
        public virtual IUIHelperWrapper GetUIHelperWrapper()
        {
            return _uiHelperWrapper;
        }

        /// <summary>
        /// Starts from the values parsed from the browser's current address and overwrites them
        /// with the live session context. A missing record locator becomes an empty string. The app
        /// value marks the model for the companion flow, and the route option and companion path
        /// come from the caller.
        /// </summary>
        private HybridCommonModel
            CreateHybridCommonModel(
                string routeOption,
                IWpfWebBrowserAdapter browser,
                string companionPath = "")
        {
            return new HybridCommonModel(browser.Address)
            {
                Pnr =
                    this._pnrHelperWrapper
                        .GetCurrentRecordLocator() ??
                    string.Empty,
                RouteOption =
                    routeOption,
                // Override any values from current pnr if the PCC is changed.
                Pcc =
                    this._uiHelperWrapper
                        .GetCurrentPcc(),
                CurrentWorkArea =
                    this._uiHelperWrapper
                        .GetCurrentWorkArea(),
                Gds =
                    this._uiHelperWrapper
                        .GetCurrentGds(),
                SpVersion =
                    this._infoHelperWrapper
                        .GetSmartpointDesktopVersion(),
                WorkflowId =
                    this._uiHelperWrapper
                        .GetWorkflowId(),
                Gtid =
                    this._uiHelperWrapper
                        .GetGtid(),
                DesktopSessionId =
                    ApplicationsInsightsTraceListenerWrapper
                        .GetDesktopSessionId(),
                AgencyCountry =
                    this._uiHelperWrapper
                        .GetAgencyCountry(),
                AgencyCity =
                    this._uiHelperWrapper
                        .GetAgencyCity(),
                AgencyState =
                    this._uiHelperWrapper
                        .GetAgencyState(),
                AgentSignOn =
                    this._uiHelperWrapper
                        .GetAgentSignOnInformation(),
                CompanionPath = companionPath,
                app = "companion"
            };
        }

        /// <summary>
        /// Looks up a public instance method named ReadySignal through reflection and calls it with
        /// no arguments. A null object or a type without such a method leads to no call.
        /// </summary>
        internal static void InvokeReadySignal(object browserCallbackobj)
        {
            // Check if it is not of type empty / null. If it's a valid object, invoke the method 
            var method = browserCallbackobj?.GetType().GetMethod("ReadySignal");
            method?.Invoke(browserCallbackobj, null);
        }

        /// <summary>
        /// In embedded mode, hides the left panel and clears its content, with no window close
        /// events. Otherwise it forces a real close of the browser window.
        /// </summary>
        public virtual void CloseAndExit()
        {
            if (Settings.Default.EmbedBrowser)
            {
                UIHelper.Instance
                   .HidePanel(
                       UIHelper.Instance.CurrentTEControl.SmartpointUserControl,
                       Panels.Left);
                UIHelper.Instance.CurrentSmartpointUserControl.LeftPanel.Content = null;
                return;
            }

            IUIHelperWrapper uiHelperWrapper = this.GetUIHelperWrapper();
            ISmartpointWindow
                smartBrowserWindow =
                    uiHelperWrapper.GetSmartBrowserWindow();
            // Set before Close so the closing handler does not turn this close into a hide. With
            // no window, the flag stays set until the next close.
            this.SetForceCloseBrowserWindow();
            smartBrowserWindow?.Close();
        }

        /// <summary>
        /// Does nothing in this class; it is virtual so derived wrappers can override it.
        /// </summary>
        public virtual void ClearCache()
        {
        }
    }
}
