/*
 * Connects the PNR Assist menus, alerts and terminal-entry handling to the host terminal. It
 * reacts to tenant-token, booking-file, work-area and ready events from the injected services by
 * finding the current flow, showing that flow's information as an agent alert and rebuilding the
 * menu. A booking-file change starts a background worker that calls Init, and Init queues the
 * flow-changed, record-locator-changed and menu-reset work back onto the UI dispatcher at idle
 * priority. The IsAuthorizedPNRAssit flag, set when the tenant token changes, gates menus, alerts
 * and entry interception throughout. On the ready event the service also writes tenant-driven
 * values into settings assemblies loaded by reflection, and writes client configuration files to
 * disk.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Text.RegularExpressions;
using Fenvato.Smartpoint.CommonLibrary.Interfaces;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.ViewModels;
using Fenvato.Smartpoint.Enterprise.Views;
using Fenvato.Smartpoint.Enterprise.Models;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Helpers;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Business.Properties;
using Fenvato.GallaDor.Business.ViewModels;
using Fenvato.GallaDor.Business.Views;
using Fenvato.GallaDor.Data;
using Fenvato.GallaDor.Data.Interfaces;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.GallaDor.Utils;
using Fenvato.GallaDor.Utils.Events;
using Fenvato.GallaDor.Utils.Logging;
using Fenvato.TravelData;
using MenuItem = Fenvato.Smartpoint.Enterprise.Model.MenuItem;

namespace Fenvato.GallaDor.Business.Services
{
    /// <summary>
    /// The core logic of the business layer. Smartpoint native methods are consumed here.
    /// </summary>
    public class PnrAssistCoreService : IPnrAssistCoreService
    {
        /// <summary>
        /// Used as the Category of the agent alert message that OnFlowChanged pushes.
        /// </summary>
        private const string PnrAssistSourceName = "PNR ASSIST";
        /// <summary>
        /// The entry must start with one of the listed prefixes, followed by at least one letter,
        /// digit, underscore, whitespace, hyphen, slash, plus or asterisk, and nothing else. For
        /// example "BPB1234" matches, while "BPB" alone, "bpb1" (matching is case-sensitive) and
        /// "XBPB1" do not.
        /// </summary>
        private const string ApolloPersonalFileCommandPattern = @"^(BPB|BPP|BQB|BQP|MVT|MV|MVB)[\w\s\-\/\+\*]+$";
        /// <summary>
        /// Has the same shape as the Apollo pattern with a different prefix set;
        /// IsPersonalFileRelated checks it for every GDS other than Apollo.
        /// </summary>
        private const string ElsavanPersonalFileCommandPattern = @"^(CFB|CFP|BQB|BQP|CMT|CMM|CMB)[\w\s\-\/\+\*]+$";
        private IAuthorizationService authorizationService;
        private IMenuItemRepository menuItemRepository;
        private IMenuFlowRepository menuFlowRepository;
        private ISmartpointCoreService smartpointCoreService;
        private ITenantRepository tenantRepository;
        private IFlowRepository flowRepository;
        private IFlowService flowService;
        private ITraveldataService traveldataService;
        private IGeneralVariableResolverService generalVariableResolverService;
        private IExpressionEvaluatorService expressionEvaluatorService;
        private IBookingFileService bookingFileService;
        /// <summary>
        /// Holds the last flow Init saw and is compared with the newly looked-up flow by reference.
        /// It is typed as object, starts null and is reset to null when Init is called without a
        /// booking file.
        /// </summary>
        private object previousFlow = null;
        /// <summary>
        /// Holds the last record locator Init reported; it starts null, so the first booking file
        /// that has a locator raises OnRecordLocatorChangedEvent.
        /// </summary>
        private string previousRecordLocator;
        private ILoggingHandler loggingHandler;
        private IToolbarButtonService toolbarButtonService;

        /// <summary>
        /// Initializes a new instance of the PnrAssistCoreService class.
        /// </summary>
        /// <param name="authorizationService">Authorization service instance.</param>
        /// <param name="tenantRepository">Tenant repository instance.</param>
        /// <param name="smartpointCoreService">Smartpoint core service instance.</param>
        /// <param name="menuItemRepository">Menu item repository instance.</param>
        /// <param name="menuFlowRepository">Menu flow repository instance.</param>
        /// <param name="flowRepository">Flow repository instance.</param>
        /// <param name="flowService">Flow service instance.</param>
        /// <param name="traveldataService">Travel data service instance.</param>
        /// <param name="generalVariableResolverService">Variable resolver service instance.</param>
        /// <param name="expressionEvaluatorService">Expression evaluator service instance.</param>
        /// <param name="bookingFileService">Booking file service instance.</param>
        /// <param name="loggingHandler">Logging handler instance.</param>
        /// <param name="toolbarButtonService">Toolbar button service instance.</param>
        public PnrAssistCoreService(IAuthorizationService authorizationService, ITenantRepository tenantRepository, ISmartpointCoreService smartpointCoreService, IMenuItemRepository menuItemRepository, IMenuFlowRepository menuFlowRepository, IFlowRepository flowRepository, IFlowService flowService, ITraveldataService traveldataService, IGeneralVariableResolverService generalVariableResolverService, IExpressionEvaluatorService expressionEvaluatorService, IBookingFileService bookingFileService, ILoggingHandler loggingHandler, IToolbarButtonService toolbarButtonService)
        {
            this.authorizationService = authorizationService;
            this.tenantRepository = tenantRepository;
            this.menuItemRepository = menuItemRepository;
            this.menuFlowRepository = menuFlowRepository;
            this.smartpointCoreService = smartpointCoreService;
            this.flowRepository = flowRepository;
            this.flowService = flowService;
            this.traveldataService = traveldataService;
            this.generalVariableResolverService = generalVariableResolverService;
            this.expressionEvaluatorService = expressionEvaluatorService;
            this.bookingFileService = bookingFileService;
            this.loggingHandler = loggingHandler;
            this.toolbarButtonService = toolbarButtonService;

            // Subscriptions come after every field is assigned because the handlers read those
            // fields; no handler is detached anywhere in this class.
            this.authorizationService.OnTenantTokenChanged += OnTenantTokenChanged;
            // Every terminal entry passes through SmartpointCoreSeriveOnTerminalPreSend before it
            // is sent, which lets the service swallow, blank or replace the entry.
            smartpointCoreService.OnTerminalPreSend += SmartpointCoreSeriveOnTerminalPreSend;
            smartpointCoreService.OnWorkareaChanged += SmartpointCoreService_OnWorkareaChanged;
            bookingFileService.OnBookingFileChangedEvent += BookingFileService_OnBookingFileChangedEvent;
            smartpointCoreService.OnSmartpointReady += SmartpointCoreService_OnSmartpointReady;
            // A second ready notification, from the static CoreHelper, builds the menu through
            // SetPnrAssistMenu, while the service's own ready event applies settings and config
            // files.
            CoreHelper.Instance.OnSmartpointReady += SmartpointCoreHelper_OnSmartpointReady;
        }

        #region Events

        /// <summary>
        /// The OnTenantChanged event
        /// </summary>
        public event EventHandler<TenantChangedEventArgs> OnTenantChanged;

        /// <summary>
        /// The OnFlow changed event
        /// </summary>
        public event EventHandler<FlowChangedEventArgs> OnFlowChangedEvent;

        /// <summary>
        /// The record locator changed event
        /// </summary>
        public event EventHandler<RecordLocatorEventArgs> OnRecordLocatorChangedEvent;

        /// <summary>
        /// Raised when the global settings have been applied
        /// </summary>
        public event EventHandler<CoreHelperEventArgs> OnGlobalSettingsApplied;
        #endregion // Events

        /// <summary>
        /// Gets and sets the LastAlertMessage
        /// </summary>
        public IMessage LastAlertMessage { get; set; }

        /// <summary>
        /// Indicates if the product is authorized for the logged agent.
        /// </summary>
        public bool IsAuthorizedPNRAssit { get; set; } = false;

        /// <summary>
        /// IsPnrAssistProductAuthorized
        /// </summary>
        /// <returns>Returns true if the user is authorized to use the PNR Assist plugin.</returns>
        public bool IsPnrAssistProductAuthorized()
        {
            // Passing null asks TenantHelper to decide without a PCC; a
            // DesktopUserNotSignedOnException is logged and reported as not authorized instead of
            // propagating.
            try
            {
                return TenantHelper.Instance.IsPnrBuilderAuthorized(null);
            }
            catch (DesktopUserNotSignedOnException ex)
            {
                Tracing.LogError(ex, Resource.AUTHORIZATIONERROR);
                return false;
            }
        }


        /// <summary>
        /// IsPnrAssistProductAuthorized
        /// </summary>
        /// <param name="pcc">The connected host user pcc</param>
        /// <returns>Returns true if the user is authorized to use the PNR Assist plugin.</returns>
        public bool IsPnrAssistProductAuthorized(string pcc)
        {
            // Works like the parameterless overload but checks the given PCC; SetPnrAssistMenu
            // chooses this overload when the window yields a non-empty PCC.
            try
            {
                return TenantHelper.Instance.IsPnrBuilderAuthorized(pcc);
            }
            catch (DesktopUserNotSignedOnException ex)
            {
                Tracing.LogError(ex, Resource.AUTHORIZATIONERROR);
                return false;
            }
        }

        /// <summary>
        /// Gets the client setting.
        /// </summary>
        /// <param name="setting">The setting name.</param>
        /// <returns>The setting value identified by 'setting' already resolved with the passed agent.</returns>
        public string GetClientAppSetting(string setting)
        {
            // Returns null when the setting name is null or empty or when there is no current
            // tenant; otherwise it returns whatever the repository gives for that tenant.
            string value = null;

            if (!string.IsNullOrEmpty(setting))
            {
                Tenant tenant = tenantRepository.GetCurrentTenant();

                if (tenant != null)
                {
                    value = tenantRepository.GetClientAppSetting(tenant, setting);
                }
            }
            return value;
        }

        /// <summary>
        /// Gets the client app setting value
        /// </summary>
        /// <param name="masterSetting">masterSetting</param>
        /// <returns>Returns the resolved setting value</returns>
        public string GetClientAppSettingValue(MasterClientAppSettings masterSetting)
        {
            // Returns null for a null master setting or when there is no current tenant, which
            // makes Environment.ExpandEnvironmentVariables throw in UpdateClientSettings.
            string settingValue = null;

            if (masterSetting != null)
            {
                Tenant tenant = tenantRepository.GetCurrentTenant();

                if (tenant != null)
                {
                    settingValue = tenantRepository.GetClientAppSettingValue(tenant, masterSetting);
                }
            }
            return settingValue;
        }

        /// <summary>
        /// Gets the app client setting.
        /// </summary>
        /// <returns>List with all client app setting</returns>
        public List<ClientAppSettings> GetAllClientAppSettings()
        {
            // Stays null when there is no current tenant, so callers must handle null rather than
            // an empty list.
            List<ClientAppSettings> clientAppSettings = null;
            Tenant tenant = tenantRepository.GetCurrentTenant();

            if (tenant != null)
            {
                clientAppSettings = tenantRepository.GetAllClientAppSettings(tenant);
            }
            return clientAppSettings;
        }

        /// <summary>
        /// GetAllMasterClientAppSettings
        /// </summary>
        /// <returns>Returns the client app settings</returns>
        public List<MasterClientAppSettings> GetAllMasterClientAppSettings()
        {
            List<MasterClientAppSettings> clientCentralAppSettings = null;
            Tenant tenant = tenantRepository.GetCurrentTenant();
            
            // The current tenant only gates this call: the master list is read without passing it,
            // and null is returned when no tenant is available.
            if (tenant != null)
            {
                clientCentralAppSettings = tenantRepository.GetAllMasterClientAppSettings();
            }
            
            return clientCentralAppSettings;
        }

        /// <summary>
        /// Verify if is set to divert host command
        /// </summary>
        /// <returns>Returns true if is set to divert host command</returns>
        public bool IsDivertHostCommand()
        {
            // Defaults to false without a tenant, so personal-file entries are then never
            // diverted.
            bool isDivert = false;
            Tenant tenant = tenantRepository.GetCurrentTenant();

            if (tenant != null)
            {
                isDivert = tenant.DivertHostCommand;
            }
            return isDivert;
        }

        /// <summary>
        /// Update config files
        /// </summary>
        private void UpdateClientConfig()
        {
            // Runs from the ready handler whatever the license. Each config's Value becomes the
            // whole text of the file at its DeploymentPath, replacing any existing content.
            IEnumerable<AppClientConfig> appClientConfigs = GetAppAllClientConfigs();
            if (appClientConfigs != null)
            {
                foreach (var appClientConfig in appClientConfigs)
                {
                    try
                    {
                        string path = appClientConfig.DeploymentPath;
                        // The ToUpper check and the IgnoreCase replacement both ignore case, so
                        // "%AppData%\Cfg\app.config" becomes the roaming application data folder
                        // followed by "\Cfg\app.config".
                        if (path.ToUpper().Contains("%APPDATA%"))
                        {
                            path = Regex.Replace(path, "%appdata%", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                        }
                        // A bad path, a missing folder, denied access or a null path throws; the
                        // exception is caught and logged for that entry only, and the remaining
                        // entries are still written.
                        File.WriteAllText(path, appClientConfig.Value);
                    }
                    catch (Exception ex)
                    {
                        loggingHandler.Log(ex, $"Error writing the config file {appClientConfig.Value}");
                    }
                }
            }
        }

        /// <summary>
        /// GetAllClientAppSettings
        /// </summary>
        private IEnumerable<AppClientConfig> GetAppAllClientConfigs()
        {
            // Returns null without a current tenant; UpdateClientConfig then writes nothing.
            IEnumerable<AppClientConfig> appClientConfigs = null;
            Tenant tenant = tenantRepository.GetCurrentTenant();

            if (tenant != null)
            {
                appClientConfigs = tenantRepository.GetAllAppClientConfig(tenant);
            }
            return appClientConfigs;
        }

        /// <summary>
        /// BookingFileService_OnBookingFileChangedEvent
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void BookingFileService_OnBookingFileChangedEvent(object sender, BookingChangedEventArgs e)
        {
            // Without a booking file, or without authorization, no flow is looked up and the menu
            // is rebuilt at once on the calling thread. When unauthorized, the rebuilt menu has no
            // PNR Assist entries.
            if (e.NewBookingFile == null || !IsAuthorizedPNRAssit)
            {
                ResetMenuItems();

                return;
            }

            // The flow lookup in Init runs on a thread-pool worker so repository calls stay off
            // the caller's thread; Init later marshals its UI work back through the dispatcher.
            BackgroundWorker getFlowInfoBwWorker = new BackgroundWorker();
            getFlowInfoBwWorker.DoWork += GetFlowInfoBwWorker_DoWork;
            getFlowInfoBwWorker.RunWorkerAsync(e.NewBookingFile);
        }

        /// <summary>
        /// GetFlowInfoBwWorker_DoWork
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void GetFlowInfoBwWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The argument is the booking file passed to RunWorkerAsync; it is never null on this
            // path, because the event handler returns early when the file is null.
            Init((BookingFile)e.Argument);
        }

        /// <summary>
        /// Init
        /// </summary>
        /// <param name="bookingFile">bookingFile</param>
        private void Init(BookingFile bookingFile)
        {
            // A null booking file resets previousFlow so the next comparison always counts as a
            // change, then falls back to the service's current booking file. If that is also null,
            // the record locator is taken as null.
            if (bookingFile == null)
            {
                previousFlow = null;
                bookingFile = bookingFileService.CurrentBookingFile;
            }

            // The comparison is by reference, so a different object for the same account counts as
            // a change and queues OnFlowChanged again.
            CorporateAccount newFlow = flowService.GetFlowByBookingFile(bookingFile);
            if (previousFlow != newFlow)
            {
                previousFlow = newFlow;

                // Init may run on the background worker, so the UI work is queued on the
                // application dispatcher at ApplicationIdle; the lambda captures the local
                // newFlow.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => OnFlowChanged(newFlow)));
            }

            if (previousRecordLocator != bookingFile?.RecordLocator)
            {
                previousRecordLocator = bookingFile?.RecordLocator;

                // This lambda reads the field previousRecordLocator when it runs, not when it is
                // queued. If a later Init changes the field first, the event carries the newer
                // locator.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => OnRecordLocatorChanged(previousRecordLocator)));
            }

            // The menu is rebuilt after every Init, changed or not. It is queued after the two
            // notifications at the same priority, so it runs after them.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => ResetMenuItems()));
        }


        /// <summary>
        /// SmartpointCoreSeriveOnTerminalPreSend
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="terminalEventArgs">terminalEventArgs</param>
        private void SmartpointCoreSeriveOnTerminalPreSend(object sender, TerminalEventArgs terminalEventArgs)
        {
            if (IsAuthorizedPNRAssit)
            {
                // #APMOVE is consumed: marking it handled and blanking the entry keeps it from
                // reaching the host, and then the current flow's actions run in list order.
                if (terminalEventArgs.TerminalEntry.Equals("#APMOVE"))
                {
                    terminalEventArgs.Handled = true;
                    terminalEventArgs.TerminalEntry = string.Empty;
                    smartpointCoreService.ClearCurrentTEControl();

                    List<AccountActivityAction> actions = flowService.GetFlowActions();

                    ExecuteFlowActions(actions);
                }
                else if (terminalEventArgs.TerminalEntry.Equals("#PNRASSISTINFO"))
                {
                    // #PNRASSISTINFO is also swallowed and answered locally. The tenant name and
                    // the flow's account name are formatted into the terminal, with "NO TENANT" or
                    // "NO FLOW" when either is missing.
                    terminalEventArgs.Handled = true;
                    terminalEventArgs.TerminalEntry = string.Empty;

                    smartpointCoreService.ClearCurrentTEControl();

                    Tenant currentTenant = tenantRepository.GetCurrentTenant();
                    CorporateAccount currentFlow = flowService.CurrentFlow;

                    string infoMessage = string.Format(Resource.PnrAssistInfoText, currentTenant is null ? "NO TENANT" : currentTenant.Name, currentFlow is null ? "NO FLOW" : currentFlow.AccountName);
                    smartpointCoreService.SetMessageInCurrentTerminal(infoMessage);
                }
                else if (tenantRepository.GetCurrentTenant() is not null && IsDivertHostCommand())
                {
                    // Only when a tenant exists and its DivertHostCommand is set is a matching
                    // personal-file entry blanked and replaced by sending #CPM. Handled is not set
                    // on this path, unlike the two commands above.
                    if (IsPersonalFileRelated(terminalEventArgs.TerminalEntry))
                    {
                        terminalEventArgs.TerminalEntry = string.Empty;

                        smartpointCoreService.SendCommandInCurrentTE("#CPM", true, true);
                    }
                }
            }
        }

        /// <summary>
        /// Execute flow actions
        /// </summary>
        /// <param name="actions">actions</param>
        private void ExecuteFlowActions(List<AccountActivityAction> actions)
        {
            // Each action's Condition has its variables resolved before it is evaluated, and only
            // actions whose condition is true run. Action "O" opens the target activity, "A" sends
            // commands, and any other code is ignored. Actions do not stop later ones, so several
            // can fire for one #APMOVE.
            foreach (AccountActivityAction action in actions)
            {
                string condition = action.Condition;
                condition = generalVariableResolverService.ResolveText(condition, null);
                if (expressionEvaluatorService.EvaluateBooleanExpression(condition))
                {
                    switch (action.Action)
                    {
                        case "O":
                            OpenActivity(action);
                            break;
                        case "A":
                            SendCommands(action);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// SendCommands
        /// </summary>
        /// <param name="action">action</param>
        private void SendCommands(AccountActivityAction action)
        {
            // Commands are tagged with a numeric Gds: 0 is used for Apollo and 1 for every other
            // GDS, so a command tagged with any other number is never sent.
            var gds = traveldataService.CurrentGds == Gds.Apollo ? 0 : 1;
            foreach (var command in action.AccountActivityActionCommand.Where(a => a.Gds == gds))
            {
                var cmd = command.Command;
                // Each command has its variables resolved just before it is sent, so it reflects
                // the booking state at that moment rather than when the action was evaluated.
                cmd = generalVariableResolverService.ResolveText(cmd, null);
                smartpointCoreService.SendCommandInCurrentTE(cmd, true, false);
            }
        }

        /// <summary>
        /// Opens the target activity of the action
        /// </summary>
        /// <param name="action">action</param>
        private void OpenActivity(AccountActivityAction action)
        {
            // Nothing is sent when the action has no target activity.
            if (action.TargetAccountActivity == null)
            {
                return;
            }

            // The trigger whose ActivityType is exactly "ADD TO BOOKING" (case-sensitive) is
            // preferred, the first trigger is the fallback, and nothing is sent when the activity
            // has no triggers.
            ActivityTrigger activityTrigger = action.TargetAccountActivity.Activity.ActivityTrigger.FirstOrDefault(t => t.ActivityType.Equals("ADD TO BOOKING"));
            if (activityTrigger == null)
            {
                activityTrigger = action.TargetAccountActivity.Activity.ActivityTrigger.FirstOrDefault();
            }

            if (activityTrigger != null)
            {
                smartpointCoreService.SendCommandInCurrentTE(activityTrigger.Command, true, true);
            }
        }

        /// <summary>
        /// OnRecordLocatorChanged
        /// </summary>
        /// <param name="recordLocator">Record locator</param>
        private void OnRecordLocatorChanged(string recordLocator)
        {
            // Raised on the UI dispatcher, because Init queues this call there.
            OnRecordLocatorChangedEvent?.Invoke(this, new RecordLocatorEventArgs { RecordLocator = recordLocator });
        }

        /// <summary>
        /// Shows the information of the new flow and notifies the flow change.
        /// </summary>
        private void OnFlowChanged(CorporateAccount corporateAccount)
        {
            // The previous flow's alert is removed first; LastAlertMessage is not cleared here and
            // still refers to the removed message until a new alert replaces it.
            if (LastAlertMessage != null)
            {
                smartpointCoreService.RemoveAgentAlertMessage(LastAlertMessage);
            }
            if (corporateAccount == null)
            {
                // Needed on unsigned. PNR assist button disappears but in Flex mode the large message stays on until refresh.
                smartpointCoreService.InvokePluginCommand("SMARTPANELPLUS_REFRESH");
                // Returning here skips OnFlowChangedEvent, so subscribers are not told when the
                // flow becomes null.
                return;
            }

            // infos is used directly, so the repository must return a list, which is empty when
            // the flow has no information; with an empty list no alert is built.
            List<CorporateAccountInformation> infos = flowRepository.GetFlowInformationByFlowId(corporateAccount.Id);
            if (infos.Any())
            {
                // ordering by ListItem.AccountInformation for Groups in Flow
                infos = infos.OrderByDescending(i => i.ListItem.AccountInformation).ToList();
                var displayMessages = new List<string>();
                // Sorting descending and then walking from the end gives ascending order by
                // AccountInformation: keys 3, 1, 2 sort to 3, 2, 1 and are read back as 1, 2, 3.
                // Entries with empty details are skipped, and each kept entry gets a "<p>" prefix.
                for (int i = infos.Count - 1; i >= 0; i--)
                {
                    CorporateAccountInformation information = infos[i];
                    if (!String.IsNullOrEmpty(information.AccountInformationDetails))
                    {
                        displayMessages.Add("<p>" + information.AccountInformationDetails);
                    }
                }

                // The collected strings go to the paginated browser's view model, and the view is
                // carried as WPF control content of an ignorable message for the user.
                var pagination = new SmartPaginatedBrowserView();
                var browserViewModel = new SmartPaginatedBrowserViewModel(displayMessages);
                pagination.DataContext = browserViewModel;

                IMessage agentAlertMessage = new IgnorableMessage();
                agentAlertMessage.MessageType = MessageTypeEnum.MessageForUser;
                agentAlertMessage.ContentType = MessageContentTypeEnum.WPFControl;
                agentAlertMessage.Content = pagination;
                agentAlertMessage.Category = PnrAssistSourceName;

                // The alert is built even when unauthorized but is pushed and remembered only when
                // authorized. When every detail is empty, an alert with an empty list is still
                // pushed.
                if (IsAuthorizedPNRAssit)
                {
                    smartpointCoreService.PushAgentAlertMessage(agentAlertMessage, true, true);
                    LastAlertMessage = agentAlertMessage;
                }
            }
            // The refresh runs whether or not any information existed, and then the business-level
            // OnFlowChangedEvent is raised with the new flow.
            smartpointCoreService.InvokePluginCommand("SMARTPANELPLUS_REFRESH");
            // OnFlowChanged is an scpro event, the one we use inside the business is OnFlowChangedEvent
            OnFlowChangedEvent?.Invoke(this, new FlowChangedEventArgs { NewFlow = corporateAccount });
        }

        /// <summary>
        /// OnTenantTokenChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">args</param>
        private void OnTenantTokenChanged(object sender, TenantTokenChangedEventArgs args)
        {
            // A default license key disables the plugin outright. Any other key reinitializes data
            // access for the new token before the current tenant is read below.
            string licenseKey = AuthorizationHelper.Instance.GetLicenseKey();
            if (!VerifyDefaultLicenseKey(licenseKey))
            {
                // The enterprise data of the token's tenant is loaded before anything below reads it.
                DALFactory.Initialize(args.NewToken);

                // A null or empty token means signed out: authorization becomes false, and Init
                // still runs so the flow and menu are refreshed for the signed-out state.
                IsAuthorizedPNRAssit = !string.IsNullOrEmpty(args.NewToken);

                CommonHelper.Instance.ShowBusy();
                // Init runs synchronously here while the busy indicator shows. Passing null resets
                // previousFlow, so OnFlowChanged is queued unless the new flow is also null.
                Init(null);

                Tenant tenant = null;
                if (IsAuthorizedPNRAssit)
                {
                    tenant = tenantRepository.GetCurrentTenant();
                    // Subscribers hear about the tenant only when authorized. The booking-file
                    // handler is then called directly, which looks up the current booking file's
                    // flow again on a background worker.
                    OnTenantChanged?.Invoke(this, new TenantChangedEventArgs { NewTenant = tenant });
                    BookingFileService_OnBookingFileChangedEvent(null, new BookingChangedEventArgs { NewBookingFile = bookingFileService.CurrentBookingFile });
                }
                CommonHelper.Instance.HideBusy();
            }
            else
            {
                // Disables the plugin if the logged tenant is the Core Smartpoint default License key
                IsAuthorizedPNRAssit = false;
            }
        }

        /// <summary>
        /// GetMenuItemsForCurrentFlow
        /// </summary>
        /// <returns>List of MenuItem</returns>
        private List<MenuItem> GetMenuItemsForCurrentFlow()
        {
            // Starts as an empty list, so callers get an empty list, never null, when
            // unauthorized. When authorized, the repository's items for the current flow's menu
            // flow are returned as they are.
            List<MenuItem> menuItems = new List<MenuItem>();

            if (IsAuthorizedPNRAssit)
            {
                MenuFlow menuFlow = menuFlowRepository.GetMenuFlowByFlow(flowService.CurrentFlow);

                menuItems = menuItemRepository.GetMenuItemsByMenuFlow(menuFlow);
            }
            return menuItems;
        }

        /// <summary>
        /// ResetMenuItems
        /// </summary>
        private void ResetMenuItems()
        {
            List<MenuItem> items = GetMenuItemsForCurrentFlow();

            // In the classic layout, the menu is removed from the current window by its label and
            // rebuilt only when authorized, even with no items. In the multi-window layout, the
            // toolbar button is found by its exact type and removed, then re-added only when
            // authorized and items exist.
            if (!smartpointCoreService.IsMultiWindowLayout)
            {
                smartpointCoreService.RemoveMenuItem(Resource.PnrAssistMenuLabel, UIHelper.Instance.CurrentSmartTerminalWindow);

                if (IsAuthorizedPNRAssit)
                {
                    MenuBuilderClassic(UIHelper.Instance.CurrentSmartTerminalWindow, items);
                }
            }
            else
            {
                // Uses the current window when it is a terminal window, otherwise the first
                // terminal window; with neither, the window is null and the button removal is
                // skipped.
                var smartTerminalWindow = smartpointCoreService.CurrentSmartpointWindow as ISmartTerminalWindow ?? smartpointCoreService.SmartTerminalWindows.FirstOrDefault();
                ObservableCollection<SmartToolbarButtonBase> currentLeftButtonCollection = smartTerminalWindow?.LeftToolbar;

                if (currentLeftButtonCollection != null)
                {
                    var pluginToolbarButton = currentLeftButtonCollection.FirstOrDefault(x => x.GetType() == typeof(PnrAssistMenuToolbarButtonView));
                    if (pluginToolbarButton != null)
                    {
                        toolbarButtonService.RemoveToolBarButton(pluginToolbarButton);
                    }
                }

                if (IsAuthorizedPNRAssit && items.Any())
                {
                    MenuBuilderMultiLayout(smartTerminalWindow, items);
                }
            }
        }

        /// <summary>
        /// FillFlexMenu
        /// </summary>
        /// <param name="stackPanel">stackPanel</param>
        /// <param name="window">window</param>
        private void FillFlexMenu(StackPanel stackPanel, ISmartTerminalWindow window)
        {
            // Needed to have a grid at root level
            var grid = new Grid();
            grid.Children.Add(stackPanel);

            // The view model receives the layout flag and false, and the button's view is the grid
            // that holds the menu panel.
            var pnrAssistMenuToolbarButtonViewModel = new PnrAssistMenuToolbarButtonViewModel(smartpointCoreService.IsMultiWindowLayout, false);
            var toolBarButton = new PnrAssistMenuToolbarButtonView
            {
                DataContext = pnrAssistMenuToolbarButtonViewModel,
                View = grid
            };

            toolbarButtonService.AddToolbarButton(toolBarButton, window);
            // After adding, the button is moved to index 8 of the left toolbar when it is present
            // there; ObservableCollection.Move requires index 8 to exist, so the toolbar must hold
            // at least nine buttons.
            if (window.LeftToolbar.IndexOf(toolBarButton) != -1)
            {
                window.LeftToolbar.Move(window.LeftToolbar.IndexOf(toolBarButton), 8);
            }
        }

        /// <summary>
        /// UpdateClientSettings
        /// </summary>
        private void UpdateClientSettings()
        {
            // Becomes true when one of three restart-sensitive settings receives a value different
            // from the stored one; a warning and a restart follow once that entry is saved.
            bool restartSmartpoint = false;
            List<MasterClientAppSettings> clientCentralAppSettings = GetAllMasterClientAppSettings();
            if (clientCentralAppSettings != null)
            {
                foreach (MasterClientAppSettings masterClientCentralAppSettings in clientCentralAppSettings)
                {
                    try
                    {
                        if (masterClientCentralAppSettings != null)
                        {
                            // A name such as "Client.Settings" becomes "Client.Settings.dll",
                            // while names already ending in ".dll" or ".DLL" are kept as they are.
                            if (!masterClientCentralAppSettings.AssemblyName.EndsWith(".dll") && !masterClientCentralAppSettings.AssemblyName.EndsWith(".DLL"))
                            {
                                masterClientCentralAppSettings.AssemblyName += ".dll";
                            }

                            // Assembly.LoadFrom resolves a relative name against the current
                            // directory. Only the first type deriving from ApplicationSettingsBase
                            // is used, and its static Default property supplies the settings
                            // instance that is changed and saved.
                            List<Type> settingTypes = Assembly.LoadFrom(masterClientCentralAppSettings.AssemblyName).GetTypes().Where(t => t.IsSubclassOf(typeof(ApplicationSettingsBase))).ToList();
                            if (settingTypes.Any())
                            {
                                ApplicationSettingsBase settings = (ApplicationSettingsBase)settingTypes.First().GetProperty("Default").GetValue(null, null);
                                // The tenant's value for this master setting has its environment
                                // variables expanded and is trimmed; a null value throws here, and
                                // the catch below logs it.
                                string value = Environment.ExpandEnvironmentVariables(GetClientAppSettingValue(masterClientCentralAppSettings)).Trim();
                                // SettingKey must name a public property of the settings type; for
                                // an unknown key the assignment is skipped, but the settings are
                                // still saved.
                                PropertyInfo prop = settingTypes.First().GetProperty(masterClientCentralAppSettings.SettingKey);
                                if (prop != null)
                                {

                                    var objValue = prop.GetValue(settings, null);
                                    if (prop.Name.Equals("IsPluginDisablerActive", StringComparison.InvariantCultureIgnoreCase) || prop.Name.Equals("LaunchSmartpanelPlusOnStartFlexMode", StringComparison.InvariantCultureIgnoreCase) || prop.Name.Equals("DisableAutomaticUpdates", StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        // Convert.ChangeType turns the text into the property's
                                        // type, so "True" becomes true for a bool, and the result
                                        // is compared with the stored value through Equals. A
                                        // value that cannot be converted throws, is logged, and
                                        // leaves that setting unchanged.
                                        if (!Convert.ChangeType(value, prop.PropertyType).Equals(objValue))
                                        {
                                            restartSmartpoint = true;
                                        }
                                    }

                                    // Process Sell menu visibility setting if exists
                                    if (prop.Name.Equals("ShowSellMenu"))
                                    {
                                        // ShowSellMenu also changes the Sell menu's visibility at
                                        // once, besides being stored.
                                        DisplayHideSellMenu(value, prop.PropertyType);
                                    }

                                    prop.SetValue(settings, Convert.ChangeType(value, prop.PropertyType), null);
                                }
                                // Save runs once per entry, so each successful entry is persisted
                                // before the next one is tried.
                                settings.Save();

                                if (restartSmartpoint)
                                {
                                    // The message box blocks until it is dismissed, and only then
                                    // is the restart requested.
                                    UIHelper.Instance.ShowMessageBox("Your administrator has changed a Smartpoint application setting which requires Smartpoint to restart.", "GallaDor", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                                    CoreHelper.Instance.RestartSmartpoint();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are handled per entry: a failing assembly load, key, conversion
                        // or menu lookup is logged, and the loop goes on with the next master
                        // setting.
                        loggingHandler.Log(ex, $"Error setting the property {masterClientCentralAppSettings.SettingKey}  (Assembly {masterClientCentralAppSettings.AssemblyName})");
                    }
                }
            }
        }

        /// <summary>
        /// Move Sell Menu visibility if necessary
        /// </summary>
        /// <param name="value">The new visibility state value. It may be 'true' or 'false', in any case</param>
        /// <param name="propertyType">The property type, maybe 'bool'</param>
        private void DisplayHideSellMenu(string value, Type propertyType)
        {
            // A value that cannot be converted is logged and leaves the flag false, so the Sell
            // menu is then collapsed rather than left as it was.
            bool newVisibilityValue = false;
            try
            {
                newVisibilityValue = (bool)Convert.ChangeType(value, propertyType);
            }
            catch (Exception ex)
            {
                loggingHandler.Log(ex, "Error converting ShowSellMenu property value to bool.");
            }

            Menu smartTerminalMenu = UIHelper.Instance.CurrentSmartpointUserControl.SmartTerminalMenu;
            if (smartTerminalMenu != null)
            {
                // The Sell menu is found by comparing its header text with the resource label,
                // ignoring case. SingleOrDefault throws if two top-level items share that header,
                // and the caller's catch logs it; nothing changes when no item has it.
                System.Windows.Controls.MenuItem sellMenu = smartTerminalMenu.Items.OfType<System.Windows.Controls.MenuItem>().SingleOrDefault((System.Windows.Controls.MenuItem m) => m.Header.ToString().Equals(Fenvato.Smartpoint.Properties.Resources.SELL_MENU, StringComparison.InvariantCultureIgnoreCase));
                if (sellMenu != null)
                {
                    sellMenu.Visibility = newVisibilityValue ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// FillMenuItems
        /// </summary>
        /// <param name="parentMenuItem">parentMenuItem</param>
        /// <param name="parent">parent</param>
        /// <param name="menuItems">menuItems</param>
        private void FillMenuItems(System.Windows.Controls.MenuItem parentMenuItem, long? parent, List<MenuItem> menuItems)
        {
            // Builds the tree recursively. Each call takes the items whose ParentIdFky equals the
            // given parent id (null for the top level), orders them by RowOrder and recurses with
            // each item's Id. Items whose parent id matches no item in the list never appear.
            foreach (MenuItem item in menuItems.Where(m => m.ParentIdFky == parent).OrderBy(p => p.RowOrder))
            {
                System.Windows.Controls.MenuItem menuItem = new System.Windows.Controls.MenuItem() { Header = item.Title };

                string command = item.Command;
                // The command is captured per item. Clicking an item without a command does
                // nothing and leaves the click unhandled, so parent items simply open their
                // submenu.
                menuItem.Click += (sender, args) =>
                {
                    if (!string.IsNullOrEmpty(command))
                    {
                        smartpointCoreService.SendCommandInCurrentTE(command, true, true);
                        args.Handled = true;
                    }
                };

                parentMenuItem.Items.Add(menuItem);

                FillMenuItems(menuItem, item.Id, menuItems);
            }
        }

        /// <summary>
        /// FillMenuItems
        /// </summary>
        /// <param name="stackPanel">stackPanel</param>
        /// <param name="parent">parent</param>
        /// <param name="menuItems">menuItems</param>
        private void FillMenuItems(StackPanel stackPanel, long? parent, List<MenuItem> menuItems)
        {
            // Top-level items go into the flex panel and are styled with the TopItemSecundaryPopup
            // resource found from the current terminal window. Their children are filled by the
            // MenuItem overload, so only the first level gets the style and closes the toggle
            // button before sending.
            foreach (MenuItem item in menuItems.Where(m => m.ParentIdFky == parent).OrderBy(p => p.RowOrder))
            {
                System.Windows.Controls.MenuItem menuItem = new System.Windows.Controls.MenuItem() { Header = item.Title };
                menuItem.Style = (Style)UIHelper.Instance.CurrentSmartTerminalWindow.FindResource("TopItemSecundaryPopup");
                string command = item.Command;
                menuItem.Click += (sender, args) =>
                {
                    if (!string.IsNullOrEmpty(command))
                    {
                        UIHelper.Instance.CloseToggleButton();
                        smartpointCoreService.SendCommandInCurrentTE(command, true, true);
                        args.Handled = true;
                    }
                };

                stackPanel.Children.Add(menuItem);

                FillMenuItems(menuItem, item.Id, menuItems);
            }
        }

        /// <summary>
        /// IsPersonalFileRelated
        /// </summary>
        /// <param name="command">The command typed into SCT</param>
        /// <returns>Returns true if the command typed is related to personal files.</returns>
        private bool IsPersonalFileRelated(string command)
        {
            // Apollo entries are checked against one prefix set and every other GDS against the
            // other. Matching is case-sensitive and must cover the whole entry.
            if (traveldataService.CurrentGds == Gds.Apollo)
            {
                return Regex.IsMatch(command, ApolloPersonalFileCommandPattern);
            }
            return Regex.IsMatch(command, ElsavanPersonalFileCommandPattern);
        }

        /// <summary>
        /// SmartpointCoreService_OnWorkareaChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void SmartpointCoreService_OnWorkareaChanged(object sender, CoreHelperEventArgs e)
        {
            // A work-area switch only rebuilds the menu; the flow is not looked up again here.
            ResetMenuItems();
        }

        /// <summary>
        /// SmartpointCoreService_OnSmartpointReady
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="coreHelperEventArgs">coreHelperEventArgs</param>
        private void SmartpointCoreService_OnSmartpointReady(object sender, CoreHelperEventArgs coreHelperEventArgs)
        {
            // Tenant-driven application settings are skipped under the default license key, but
            // client config files are written either way, and OnGlobalSettingsApplied is raised
            // last with the original arguments.
            string licenseKey = AuthorizationHelper.Instance.GetLicenseKey();
            if (!VerifyDefaultLicenseKey(licenseKey))
            {
                UpdateClientSettings();
            }
            UpdateClientConfig();
            // OnGlobalSettingsApplied
            OnGlobalSettingsApplied?.Invoke(this, coreHelperEventArgs);
        }

        /// <summary>
        /// VerifyDefaultLicenseKey
        /// </summary>
        /// <param name="licenseKey">The License key</param>
        /// <returns>True if the license key is the default one</returns>
        private bool VerifyDefaultLicenseKey(string licenseKey)
        {
            // Asks the core through the VERIFYDEFAULTLICENSEKEY plugin command. A null result, or
            // one without ISDEFAULTKEY, counts as not default; a value that is not a Boolean
            // throws on the cast.
            bool isDefaultLicenseKey = false;
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { "licenseKey", licenseKey }
            };
            Dictionary<string, object> resultFromCommand = CoreHelper.Instance.InvokePluginCommand("VERIFYDEFAULTLICENSEKEY", parameters);
            if (resultFromCommand != null && resultFromCommand.ContainsKey("ISDEFAULTKEY"))
            {
                isDefaultLicenseKey = (Boolean)resultFromCommand["ISDEFAULTKEY"];
            }
            return isDefaultLicenseKey;
        }

        /// <summary>
        /// SmartpointCoreHelper_OnSmartpointReady
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void SmartpointCoreHelper_OnSmartpointReady(object sender, EventArgs e)
        {
            SetPnrAssistMenu();
        }

        /// <summary>
        /// Get the Window's pcc
        /// </summary>
        /// <param name="window">The window</param>
        /// <returns>The window pcc, or a empty string</returns>
        private string GetWindowPcc(ISmartTerminalWindow window)
        {
            // Takes the first terminal control's current PCC, left-padded with zeros to four
            // characters, so "7B2" becomes "07B2" and longer values stay as they are; a window
            // without controls gives an empty string.
            string pcc = string.Empty;
            if (window.GetTEControls() != null && window.GetTEControls().Count() > 0)
            {
                pcc = window.GetTEControls().First().Connection.HostUserSettings.CurrentPcc.PadLeft(4, '0');
            }
            return pcc;
        }

        /// <summary>
        /// SetPnrAssistMenu
        /// </summary>
        private void SetPnrAssistMenu()
        {
            // Each terminal window is authorized on its own PCC, falling back to the PCC-less
            // check when the window has none; every window gets items from the same current flow.
            foreach (var window in UIHelper.Instance.SmartTerminalWindows)
            {
                string pcc = GetWindowPcc(window);
                if (string.IsNullOrEmpty(pcc) ? IsPnrAssistProductAuthorized() : IsPnrAssistProductAuthorized(pcc))
                {
                    List<MenuItem> items = GetMenuItemsForCurrentFlow();
                    if (!smartpointCoreService.IsMultiWindowLayout)
                    {
                        MenuBuilderClassic(window, items);
                    }
                    else
                    {
                        // This instance is created only to get its type for the duplicate check,
                        // so each window gets the multi-layout button once even if the ready event
                        // repeats.
                        var pnrAssistButton = new PnrAssistMenuToolbarButtonView();

                        if (!window.LeftToolbar.Any(x => x.GetType() == pnrAssistButton.GetType()))
                        {
                            MenuBuilderMultiLayout(window, items);
                        }
                    }
                }
            }
        }

        #region UserInterfaceBuilder

        /// <summary>
        /// Build the menu in a classic layout way.
        /// </summary>
        /// <param name="window">The window to create the menu at</param>
        /// <param name="items">The available items</param>
        private void MenuBuilderClassic(ISmartTerminalWindow window, List<MenuItem> items)
        {
            // Creates a new top-level menu headed by the PNR Assist label; ResetMenuItems removes
            // the menu by this same label, so the header text must match.
            var pnrAssistMenu = new System.Windows.Controls.MenuItem()
            {
                Header = Resource.PnrAssistMenuLabel
            };

            // Populate menu
            FillMenuItems(pnrAssistMenu, null, items);

            // The menu's position comes from the business layer's own settings.
            smartpointCoreService.SetMenu(pnrAssistMenu, Properties.Settings.Default.PnrAssistMenuPosition, window);
        }

        /// <summary>
        /// Build the menu in a multi window layout way.
        /// </summary>
        /// <param name="window">The window to create the menu at</param>
        /// <param name="items">The available items</param>
        private void MenuBuilderMultiLayout(ISmartTerminalWindow window, List<MenuItem> items)
        {
            // In the multi-window layout, the items go into a stack panel that becomes the popup
            // content of a toolbar button.
            var stackPanel = new StackPanel();

            // Populate menu
            FillMenuItems(stackPanel, null, items);

            FillFlexMenu(stackPanel, window);
        }
        #endregion
    }
}
