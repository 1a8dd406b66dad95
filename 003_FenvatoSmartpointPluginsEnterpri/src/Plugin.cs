/*
 * Sets up the host's start-of-session behaviour and filters terminal entries before they are sent.
 * The constructor registers the GallaDor configuration and loads endpoints, and Execute hooks the
 * host and UI events and picks the data access switch. TerminalCommunicationTerminalPreSend
 * inspects each entry. It can expand an FS entry into a paired FS/ZFS run in a second tab, answer
 * the #NHR-SERVICES, #CDCURRENT and #GALLADORINFO commands locally, or rewrite a rail search entry
 * as FS. State is shared through the host's general storage under the FSLAUNCHED, EXTRAFSLAUNCHED
 * and rail-search keys, which IsFsLaunched and IsFSRailEntry read back.
 */
namespace Fenvato.Smartpoint.Plugins.EnterpriseStartUp
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Threading;
    using Autofac;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Controls;
    using Fenvato.Smartpoint.Enterprise.Helpers;
    using Fenvato.Smartpoint.Enterprise.Models;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.Smartpoint.Plugins.EnterpriseStartUp.Helpers;
    using Fenvato.Smartpoint.Plugins.EnterpriseStartUp.Models;
    using Fenvato.Smartpoint.Plugins.EnterpriseStartUp.Properties;
    using Fenvato.GallaDor.Container;
    using Fenvato.TravelData.ContentBroker.Helpers;
    using global::GallaDor.Environment;
    using PluginProperties = Fenvato.Smartpoint.Plugins.EnterpriseStartUp.Properties;
    using TDHelpers = Fenvato.TravelData.ContentBroker.Helpers;

    [SmartPointPlugin(
            Developer = "Doe, Jane",
            Company = "Fenvato",
            Description = "Generates intitial calls to retreive necessary data and intercepts SEM command to emulate and refresh tokens",
            Version = "1.0",
            Build = "1")]
    public class Plugin : HostPlugin
    {
        #region Data Members

        private string tenantToken = string.Empty;

        #endregion

        #region Constructors

        public Plugin()
        {
            // The type goes on the builder here, before OnPluginsLoaded initializes the container
            // and resolves it; registering after initialization would come too late for that
            // Resolve.
            RegisterTypes();

            // The GallaDor services (the policy provider among them) find their addresses in the
            // environment's endpoints.
            EnvironmentHelper.Instance.Endpoints = DataAccessHelper.Instance.GetEnvironmentEndpoints();
        }

        #endregion

        #region IPlugin Members

        /// <summary>
        /// Called by the host once the plugin is loaded; no handler below runs until these
        /// subscriptions are made.
        /// </summary>
        public override void Execute()
        {
            Tracing.LogInformation("*EnterpriseSetup* Initialized.");

            CoreHelper.Instance.TerminalCommunication.OnTerminalPreSend += this.TerminalCommunicationTerminalPreSend;
            CoreHelper.Instance.OnPluginsLoaded += this.OnPluginsLoaded;
            CoreHelper.Instance.OnUserEmulated += this.OnUserEmulated;
            CoreHelper.Instance.OnWorkareaChanged += this.OnWorkareaChanged;
            UIHelper.Instance.OnTerminalConnectionChanged += this.OnTerminalConnectionChanged;

            // UseCachedData true selects EnterpriseCache, false selects LocalCache; #CDCURRENT
            // later reports whichever switch is current.
            DataAccessHelper.Instance.UpdateDalSwitch(Settings.Default.UseCachedData ? DALSwitch.EnterpriseCache : DALSwitch.LocalCache);
        }

        #endregion

        #region PluginEntry Methods

        /// <summary>
        /// Reports true only while the rail-search key holds a non-empty string: the pre-send
        /// handler stores it for rail entries and removes it on the next FS entry.
        /// </summary>
        [PluginInvokedMethodAttribute(Command = "ISFSRAILENTRY")]
        public Dictionary<string, object> IsFSRailEntry(IPlugin pluginSender, Dictionary<string, object> parameter)
        {
            var result = !string.IsNullOrEmpty(CoreHelper.Instance.GetObjectFromGeneralStorage(NonLocalizableResources.RAIL_SEARCH_COMMAND_EXECUTED) as string);

            return new Dictionary<string, object>() { { "ISFSRAILENTRY", result } };
        }
        #endregion

        #region Plugin Event(s) Method(s)

        #region EnterpriseStartUp

        /// <summary>
        /// A missing key converts to an empty string and yields false; ManageZFSEntry stores the
        /// boolean true, whose text "True" parses back to true. Only the storage read is guarded,
        /// and a read failure also yields false.
        /// </summary>
        private bool IsFsLaunched()
        {
            var isFsLaunched = false;
            var isFsLaunchedStoredValue = string.Empty;

            try
            {
                isFsLaunchedStoredValue = Convert.ToString(CoreHelper.Instance.GetObjectFromGeneralStorage("FSLAUNCHED"));
            }
            catch
            {
                isFsLaunched = false;
            }

            if (!string.IsNullOrEmpty(isFsLaunchedStoredValue))
            {
                isFsLaunched = bool.Parse(isFsLaunchedStoredValue);
            }

            return isFsLaunched;
        }

        /// <summary>
        /// Clears the dialog panel and content of the control that raised the event, then prints
        /// the message; an empty message, as GetCDCurrentMessage returns for an unlisted switch,
        /// prints nothing.
        /// </summary>
        private void CleanTEControl(TerminalEventArgs e, string messageToDisplay)
        {
            UIHelper.Instance.CurrentTEControl.Focus();
            UIHelper.Instance.ClearDialogPanel(e.TEControl);
            UIHelper.Instance.ClearContent(e.TEControl);

            if (!string.IsNullOrEmpty(messageToDisplay))
            {
                UIHelper.Instance.AddMessageInTerminal(messageToDisplay, e.TEControl, false);
            }
        }

        private void RefreshSessionSharedTokenInfo()
        {
            // The cast uses 'as', so a factory of another type is passed on as null.
            ShoppingHelper.RefreshTokenInfo(UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as TravelData.Factory.ElsavanFactory, true);
        }

        private void RegisterTypes()
        {
            PnrAssistContainer.Builder.RegisterType<GallaDorConfiguration>();
        }

        /// <summary>
        /// For an entry such as "FSLONPAR" it sends "FSLONPAR" in the current tab, then "ZFSLONPAR"
        /// in a newly created tab. The caller removes both launch flags afterwards.
        /// </summary>
        private void ManageZFSEntry(string entry)
        {
            var entryToSend = entry;

            ShoppingHelper.RefreshTokenInfo(UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as TravelData.Factory.ElsavanFactory, true);

            // Marks an FS run as in progress, so an FS entry that reaches the pre-send handler
            // during this run finds IsFsLaunched true and is not expanded again.
            CoreHelper.Instance.StoreValueInGeneralStorage("FSLAUNCHED", true);

            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowSpinner();
            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowProcessing();

            var tabControl = UIHelper.Instance.CurrentCloseableTabItem.TETabControl;

            tabControl.SizingMethod(true);
            UIHelper.Instance.CurrentTEControl.CloseableTabItem.UpdateLayout();
            // Invoke blocks until the dispatcher reaches idle priority, so focus moves only after
            // the pending layout work from SizingMethod and UpdateLayout has run.
            UIHelper.Instance.CurrentTEControl.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, (Action)(() =>
            {
                UIHelper.Instance.SetFocusToTopTEControl(UIHelper.Instance.CurrentTEControl.CloseableTabItem.DoubleTEControl, expand: false);
            }));


            CoreHelper.Instance.StoreValueInGeneralStorage("EXTRAFSLAUNCHED", true);
            CoreHelper.Instance.SendHostCommand(entryToSend, UIHelper.Instance.GetTopTEControl(), true);

            entryToSend = "Z" + entry;

            var theNewTab = UIHelper.Instance.CreateTabItemWithDoubleTE(tabControl);
            theNewTab.Focus();
            // Selects the last tab, which is the new one when CreateTabItemWithDoubleTE appends it
            // at the end.
            tabControl.SelectedIndex = tabControl.Items.Count - 1;

            tabControl.SizingMethod(true);
            theNewTab.UpdateLayout();
            theNewTab.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, (Action)(() =>
            {
                UIHelper.Instance.SetFocusToTopTEControl(theNewTab.DoubleTEControl, expand: false);
            }));

            CoreHelper.Instance.SendHostCommand(entryToSend, UIHelper.Instance.GetTopTEControl(), true);
        }

        private string GetNHRServicesMessage(string entry)
        {
            // Only an entry ending in "ON" (any case) enables the service methods; "OFF", no
            // suffix or anything else disables them, and the choice is saved to user settings.
            var useServices = entry.EndsWith("ON", StringComparison.InvariantCultureIgnoreCase);
            
            Settings.Default.UseServiceMethods = useServices;
            Settings.Default.Save();

            if (!useServices)
            {
                return Resources.USING_SERVICES_OFF;
            }

            return Resources.USING_SERVICES_ON;
        }

        private string GetCDCurrentMessage(string entry)
        {
            // The entry argument is not consulted; the message depends only on the current switch,
            // and stays empty for values outside the four cases.
            var message = string.Empty;

            switch (DataAccessHelper.Instance.CurrentSwitch)
            {
                case DALSwitch.DirectDatabase:
                    message = Resources.USING_DIRECT_DATABASE;
                    break;
                case DALSwitch.EnterpriseCache:
                    message = Resources.USING_ENTERPRISE_CACHE;
                    break;
                case DALSwitch.LocalCache:
                    message = Resources.USING_LOCAL_CACHE;
                    break;
                case DALSwitch.ServiceDAL:
                    message = Resources.USING_SERVICE_DAL;
                    break;
                default:
                    break;
            }

            return message;
        }

        private void RemoveAndStoreInGeneralStorage(string key, string entry)
        {
            // Each of the three steps catches and logs its own failure, so the store is still
            // attempted after a failed read or removal. A stored value that is not a string reads
            // as null through 'as', and the removal is then skipped.
            var storedValue = string.Empty;

            try
            {
                storedValue = CoreHelper.Instance.GetObjectFromGeneralStorage(key) as string;
            }
            catch(Exception ex)
            {
                Tracing.LogError(ex, $"ERROR trying to get {key} from general storage: {ex.Message}");
            }

            if (!string.IsNullOrEmpty(storedValue))
            {
                try
                {
                    CoreHelper.Instance.RemoveGeneralStorageFor(key);
                }
                catch (Exception ex)
                {
                    Tracing.LogError(ex, $"ERROR trying to remove {key} from general storage: {ex.Message}");
                }
            }

            try
            {
                CoreHelper.Instance.StoreValueInGeneralStorage(key, entry);
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, $"ERROR trying to save {key} from general storage: {ex.Message}");
            }
        }

        #endregion

        #region CorehelperEvents

        /// <summary>
        /// Method to be executed when all plugins are loaded.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="coreHelperEventArgs">Event arguments containing the data.</param>
        private void OnPluginsLoaded(object sender, CoreHelperEventArgs coreHelperEventArgs)
        {
            // Initializes the shared container only once, whichever plugin reaches this first.
            if (!PnrAssistContainer.IsInitialized)
            {
                PnrAssistContainer.Initialize();
            }

            var gallaDorConfiguration = PnrAssistContainer.Instance.Resolve<GallaDorConfiguration>();
        }

        /// <summary>
        /// Method that gets executed when a user is emulated.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event containing the changed information.</param>
        private void OnUserEmulated(object sender, CoreHelperEventArgs e)
        {
            // Emulation, a workarea change and a connection change all refresh the shared token
            // info in the same way.
            this.RefreshSessionSharedTokenInfo();
        }

        private void OnWorkareaChanged(object sender, CoreHelperEventArgs e)
        {
            this.RefreshSessionSharedTokenInfo();
        }

        private void OnTerminalConnectionChanged(object sender, TerminalConnectionChangedArgs e)
        {
            this.RefreshSessionSharedTokenInfo();
        }

        #endregion

        #region TerminalHelper

        /// <summary>
        /// Intercepts terminal entries before they are sent to handle fare search, rail search and plugin specific commands.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments containing the data.</param>
        private void TerminalCommunicationTerminalPreSend(object sender, TerminalEventArgs e)
        {
            // The entry is upper-cased once, so the later comparisons see upper-case text whatever
            // their comparison mode. e.TerminalEntry keeps the typed text unless a branch assigns
            // it.
            var entry = e.TerminalEntry.ToUpper();

            if (entry.StartsWith("FS", StringComparison.OrdinalIgnoreCase))
            {
                var isFsLaunched = this.IsFsLaunched();

                try
                {
                    // A plain FS entry clears the rail-search marker, so IsFSRailEntry reports
                    // false for it.
                    CoreHelper.Instance.RemoveGeneralStorageFor(NonLocalizableResources.RAIL_SEARCH_COMMAND_EXECUTED);
                }
                catch(Exception ex)
                {
                    Tracing.LogError(ex, $"ERROR trying to remove {NonLocalizableResources.RAIL_SEARCH_COMMAND_EXECUTED} from General Storage: {ex.Message}");
                }

                // Expansion happens only when no FS run is already in progress and the tenant
                // enables automatic ZFS. Otherwise the FS entry goes out unchanged.
                if (!isFsLaunched && TenantHelper.Instance.IsAutomaticZfsEnabled())
                {
                    try
                    {
                        this.ManageZFSEntry(entry);
                        // ManageZFSEntry has already sent the entry itself, so the typed entry is
                        // marked handled and emptied to stop a second send.
                        e.Handled = true;
                        e.TerminalEntry = string.Empty;
                    }
                    finally
                    {
                        // The flags are cleared even if ManageZFSEntry throws. The exception still
                        // propagates, and Handled is then not set.
                        CoreHelper.Instance.RemoveGeneralStorageFor("FSLAUNCHED");
                        CoreHelper.Instance.RemoveGeneralStorageFor("EXTRAFSLAUNCHED");
                    }
                }
            }

            else
            {
                // For example, "#NHR-SERVICES ON" becomes an empty entry and prints the
                // services-on message followed by a new line with a start-of-message marker.
                if (entry.StartsWith("#NHR-SERVICES", StringComparison.InvariantCultureIgnoreCase))
                {
                    e.TerminalEntry = string.Empty;
                    this.CleanTEControl(e, this.GetNHRServicesMessage(entry));
                    UIHelper.Instance.AddMessageInTerminal(Environment.NewLine, UIHelper.Instance.CurrentTEControl, AddSOM: true);
                    return;
                }

                if (entry.Equals("#CDCURRENT", StringComparison.OrdinalIgnoreCase))
                {
                    e.TerminalEntry = string.Empty;
                    this.CleanTEControl(e, this.GetCDCurrentMessage(entry));
                    UIHelper.Instance.AddMessageInTerminal(Environment.NewLine, UIHelper.Instance.CurrentTEControl, AddSOM: true);
                    return;
                }

                // A rail entry is recorded in full under the rail-search key, so IsFSRailEntry
                // reports true until the next FS entry. Its identifier is then removed wherever it
                // occurs, not only at the start, and the remainder is forwarded as "FS" plus that
                // remainder.
                if (entry.StartsWith(NonLocalizableResources.RAIL_SEARCH_COMMAND_IDENTIFIER, StringComparison.OrdinalIgnoreCase))
                {
                    this.RemoveAndStoreInGeneralStorage(NonLocalizableResources.RAIL_SEARCH_COMMAND_EXECUTED, entry);
                    entry = entry.Replace(NonLocalizableResources.RAIL_SEARCH_COMMAND_IDENTIFIER, string.Empty);

                    // For the two-step command, the remainder is replaced by the original cryptic
                    // command from storage, with the identifier stripped. If that value is missing
                    // or not a string, the failure is logged and the two-step text itself is
                    // forwarded.
                    if (entry.Equals(NonLocalizableResources.RAIL_TWOSTEPS_SEARCH_COMMAND, StringComparison.InvariantCultureIgnoreCase))
                    {
                        try
                        {
                            entry = ((string)CoreHelper.Instance.GetObjectFromGeneralStorage(NonLocalizableResources.HOSTTOKEN_KEY_ORIGINALCRYPTICCOMMAND)).Replace(NonLocalizableResources.RAIL_SEARCH_COMMAND_IDENTIFIER, string.Empty);
                        }
                        catch (Exception ex)
                        {
                            Tracing.LogError(ex, NonLocalizableResources.ORIGINAL_COMMAND_RETRIEVE_EXCEPTION_MESSAGE);
                        }
                    }

                    e.TerminalEntry = "FS" + entry;

                    return;
                }

                // The version shown is the file version of this plugin's assembly, and the entry
                // is suppressed so nothing is sent to the host.
                if (entry.Equals("#GALLADORINFO"))
                {
                    e.Handled = true;
                    e.TerminalEntry = string.Empty;

                    var version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;

                    UIHelper.Instance.ShowMessageInTerminal($"Version: {version}", UIHelper.Instance.CurrentTEControl);
                }
            }
        }

        #endregion

        #endregion
    }
}
