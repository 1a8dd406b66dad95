/*
 * Loads the configured terminal connection types from an XML file that may be encrypted, builds
 * and registers live connections, and routes each cryptic entry through plug-in events to a
 * connection and back. The connection types are read lazily on first access to
 * AvailableConnectionTypes and cached until UpdateConnections re-reads them after the TCP/IP
 * dialog reports changed entries. SendEntry drives the request flow: pre-send handlers may rewrite
 * or stop the entry, the control's connection sends it, pre-response handlers see the reply, and
 * RaiseTerminalConnectionEvent then hands it to the response handlers. The connections list is
 * shared state, filled through RegisterConnection and read by ExistsConnection,
 * GetConnectionByType and the Connections view.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Linq;
using System.Threading;
using System.Windows.Threading;

using Fenvato.CrypticConverter.Translation;
using Fenvato.DesktopHelper;
using Fenvato.HostAccess;
using Fenvato.Logging;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Controls.TcpIpSettings.ViewModels;
using Fenvato.Smartpoint.Controls.TcpIpSettings.Views;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Helpers;



#endregion

namespace Fenvato.Smartpoint.Helpers
{
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;
    /// <summary>
    /// Helper that handles the communication between Smartpoint and terminal
    /// </summary>
    public partial class TerminalCommunicationHelper
    {
        /// <summary>
        /// Indicates whether a single session is used
        /// </summary>
        internal bool ShareTheSameConnection = Properties.Settings.Default.SingleSession;


        /// <summary>
        /// Defines the set of hostconnections. Each connection communicates with a terminal
        /// </summary>
        private List<Connection> connections = new List<Connection>();

        /// <summary>
        /// List of connectiontypes
        /// </summary>
        private ReadOnlyCollection<ConnectionType> availableConnectionTypes;

        /// <summary>
        /// Gets a list of available connection types configured in the connection file.
        /// </summary>
        public ReadOnlyCollection<ConnectionType> AvailableConnectionTypes
        {
            get
            {
                // Create connection
                if (this.availableConnectionTypes == null)
                {                    
                    // The first read parses the connection file and caches the result. If
                    // ReadConnectionFile throws, the field stays null, so the next access tries
                    // the file again.
                    this.availableConnectionTypes = this.ReadConnectionFile();    
                }

                return this.availableConnectionTypes; 
            }
        } 

        /// <summary>
        /// private helper method to read connection data from some sort of connection file
        /// </summary>
        private ReadOnlyCollection<ConnectionType> ReadConnectionFile()
        {
            // The path comes from a resource string, and FileInfo resolves a relative name against
            // the process's current directory, so the working directory decides which file is
            // read.
            FileInfo file = new FileInfo(Resources.FILE_CONNECTION_FILE_NAME);

            if (file.Exists)
            {
                XmlDocument xmlDocument = new XmlDocument();
                // A null XmlResolver stops Load from fetching any external DTD or entity that the
                // file references.
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(file.FullName);

                // The XmlNodeList indexer returns null for an empty list, so decryption runs only
                // when at least one element with the configured name is present. The document is
                // decrypted in place before it is copied into an XDocument.
                XmlElement encryptedElement = xmlDocument.GetElementsByTagName(CommonLibrary.Properties.Settings.Default.NodeElementName)[0] as XmlElement;
                if (encryptedElement != null)
                {
                    Security.DecryptXml(xmlDocument);
                }

                // Connections
                XDocument connections = XDocument.Load(new XmlNodeReader(xmlDocument));
                // Each of these four source id elements is expected exactly once. SingleOrDefault
                // throws InvalidOperationException when an element occurs twice, and a missing
                // element gives null, so reading Value throws. The ids are used only when GD
                // connections are mapped below.
                string sourceIdGarrinoDualCommand = connections.Descendants(Resources.XML_CONNECTION_ATTRIBUTE_SOURCE_ID_GARRINO_DUAL_COMMAND).SingleOrDefault().Value;
                string sourceIdGdsCommand = connections.Descendants(Resources.XML_CONNECTION_ATTRIBUTE_SOURCE_ID_GDS_COMMAND).SingleOrDefault().Value;
                string sourceIdGarrinoLegacyCommand = connections.Descendants(Resources.XML_CONNECTION_ATTRIBUTE_SOURCE_ID_GARRINO_LEGACY).SingleOrDefault().Value;
                string sourceIdGarrinoLegacyDualCommand = connections.Descendants(Resources.XML_CONNECTION_ATTRIBUTE_SOURCE_ID_GARRINO_GDS_LEGACY).SingleOrDefault().Value;

                // This query and the two below are deferred: nothing is read until they are
                // enumerated, and each enumeration builds new objects. Every gws entry needs the
                // description, type, id, GDS code, API key and default attributes and the profile,
                // user, password and URL elements, otherwise reading Value throws.
                // Convert.ToBoolean accepts only true or false in any letter case.
                IEnumerable<GwsConnection> gwsConnections = from connection in connections.Descendants(Resources.XML_CONNECTION_ROOT_ATTRIBUTE_CONNECTION)
                                                            where connection.Attribute(Resources.XML_CONNECTION_ATTRIBUTE_TYPE).Value.Equals(Resources.XML_CONNECTION_ATTRIBUTE_VALUE_GWS, StringComparison.OrdinalIgnoreCase)
                                                            select new GwsConnection()
                                                            {
                                                                Description = connection.Attribute(Resources.XML_CONNECTION_ATTRIBUTE_DESCRIPTION).Value,
                                                                TypeString = connection.Attribute(Resources.XML_CONNECTION_ATTRIBUTE_TYPE).Value,
                                                                Id = connection.Attribute(Resources.XML_CONNECTION_ATTRIBUTE_ID).Value,
                                                                Gds = CrypticTranslator.GetHost(connection.Attribute(Resources.XML_CONNECTION_ATTRIBUTE_GDSCODE).Value),
                                                                HostAccessProfile = connection.Element(Resources.XML_CONNECTION_ATTRIBUTE_HOSTACCESS_PROFILE).Value,
                                                                UniversalApiKey = connection.Attribute(Resources.XML_CONNECTION_UNIVERSALAPI_KEY).Value,
                                                                UserName = connection.Element(Resources.XML_CONNECTION_UNIVERSALAPI_USERNAME).Value,
                                                                Password = connection.Element(Resources.XML_CONNECTION_UNIVERSALAPI_PASSWORD).Value.ToSecureString(),
                                                                Url = connection.Element(Resources.XML_CONNECTION_UNIVERSALAPI_URL).Value,
                                                                IsDefault = Convert.ToBoolean(connection.Attribute(Resources.XML_CONNECTION_ATTRIBUTE_ISDEFAULT).Value)
                                                            };

                // An app setting under GARRINO_SettingsAppKey overrides each entry's CDSVIP
                // attribute, and GARRINO_Id overrides SIDID, so when those settings are present
                // every garrino entry gets the same two values.
                IEnumerable<GarrinoConnection> garrinoConnections = from connection in connections.Descendants(Resources.XML_CONNECTION_ROOT_ATTRIBUTE_CONNECTION)
                                                                where connection.Attribute(Resources.XML_CONNECTION_ATTRIBUTE_TYPE).Value.Equals(Resources.XML_CONNECTION_ATTRIBUTE_VALUE_GARRINO, StringComparison.OrdinalIgnoreCase)
                                                                select new GarrinoConnection()
                                                                {
                                                                    // Garrino entries always get the legacy type string,
                                                                    // whatever type the file names.
                                                                    Description = connection.Attribute(Resources.XML_CONNECTION_ATTRIBUTE_DESCRIPTION).Value,
                                                                    TypeString = Resources.CONNECTION_GARRINO_LEGACY,
                                                                    Id = connection.Attribute(Resources.XML_CONNECTION_ATTRIBUTE_ID).Value,
                                                                    Gds = CrypticTranslator.GetHost(connection.Attribute(Resources.XML_CONNECTION_ATTRIBUTE_GDSCODE).Value),
                                                                    CDSVIP = ConfigurationManager.AppSettings[Resources.GARRINO_SettingsAppKey] != null ? ConfigurationManager.AppSettings[Resources.GARRINO_SettingsAppKey] : connection.Attribute(Resources.GARRINO_XML_CONNECTION_ATTRIBUTES_CDSVIP).Value,
                                                                    SIDID = ConfigurationManager.AppSettings[Resources.GARRINO_Id] != null ? ConfigurationManager.AppSettings[Resources.GARRINO_Id] : connection.Attribute(Resources.GARRINO_XML_CONNECTION_ATTRIBUTES_SIDID).Value,
                                                                    FactoryName = connection.Attribute(Resources.GARRINO_FACTORY_NAME).Value,
                                                                    IsDefault = Convert.ToBoolean(connection.Attribute(Resources.XML_CONNECTION_ATTRIBUTE_ISDEFAULT).Value)
                                                                };

                // Same shape as the garrino query, with two differences: SIDID is overridden by
                // the SPRF_GARRINO_ID app setting instead of GARRINO_Id, and TypeString keeps the
                // type value from the file.
                IEnumerable<WorldspanConnection> worldspanConnections = from connection in connections.Descendants(Resources.XML_CONNECTION_ROOT_ATTRIBUTE_CONNECTION)
                                                                        where connection.Attribute(Resources.XML_CONNECTION_ATTRIBUTE_TYPE).Value.Equals(Resources.XML_CONNECTION_ATTRIBUTE_VALUE_WORLDSPAN, StringComparison.OrdinalIgnoreCase)
                                                                        select new WorldspanConnection()
                                                                        {
                                                                            Description = connection.Attribute(Resources.XML_CONNECTION_ATTRIBUTE_DESCRIPTION).Value,
                                                                            TypeString = connection.Attribute(Resources.XML_CONNECTION_ATTRIBUTE_TYPE).Value,
                                                                            Id = connection.Attribute(Resources.XML_CONNECTION_ATTRIBUTE_ID).Value,
                                                                            Gds = CrypticTranslator.GetHost(connection.Attribute(Resources.XML_CONNECTION_ATTRIBUTE_GDSCODE).Value),
                                                                            CDSVIP = ConfigurationManager.AppSettings[Resources.GARRINO_SettingsAppKey] != null ? ConfigurationManager.AppSettings[Resources.GARRINO_SettingsAppKey] : connection.Attribute(Resources.GARRINO_XML_CONNECTION_ATTRIBUTES_CDSVIP).Value,
                                                                            SIDID = ConfigurationManager.AppSettings[Resources.SPRF_GARRINO_ID] != null ? ConfigurationManager.AppSettings[Resources.SPRF_GARRINO_ID] : connection.Attribute(Resources.GARRINO_XML_CONNECTION_ATTRIBUTES_SIDID).Value,
                                                                            FactoryName = connection.Attribute(Resources.GARRINO_FACTORY_NAME).Value,
                                                                            IsDefault = Convert.ToBoolean(connection.Attribute(Resources.XML_CONNECTION_ATTRIBUTE_ISDEFAULT).Value)
                                                                        };

                // The list is built in this order: GD entries, then gws, then garrino, then
                // worldspan. Lookups by id or description use FirstOrDefault, so they return the
                // earliest match in that order.
                List<ConnectionType> tempConnectionList = new List<ConnectionType>();

                // The value only decides whether the missing-default warning below is shown.
                ConnectionName defaultGarrinoConnection = null;

                // In Garrino-only mode no default host connection is looked up. Otherwise a missing
                // default is only warned about, and loading continues.
                if (!Settings.Default.GarrinoOnlyMode)
                {
                    // Read the connection info out of the XML List
                    if (Settings.Default.UseManagedCommunications)
                    {
                        // UseManagedCommunications picks the source, either the XML connections
                        // singleton or the Dat32Com layer. The same switch chooses where the GD
                        // connection list comes from below.
                        defaultGarrinoConnection = XMLConnectionsFile.Instance.DefaultConnection;
                    }
                    else
                    {
                        defaultGarrinoConnection = Dat32Com.DefaultConnection;
                    }

                    if (defaultGarrinoConnection == null)
                    {
                        // There are grounds to believe that Dat32Com.DefaultConnection would return NULL, even if there were connections loaded in the core...
                        Tracing.LogWarning(Resources.DAT32COM_ERROR_LOGMESSAGE);
                        UIHelper.Instance.ShowMessageBox(Resources.GD_DAT32COM_ERROR_MESSAGE, MessageBoxImage.Warning);
                    }
                }

                // Add GdsConnections and garrino and existing worldspan
                if (CoreHelper.Instance.GetCurrentDesktopEnvironment == CoreHelper.DesktopType.GD)
                {
                    // Read the connection info out of the XML List
                    IEnumerable<ConnectionName> connectionNames;

                    if (Settings.Default.UseManagedCommunications)
                    {
                        connectionNames = XMLConnectionsFile.Instance.GetConnections();
                    }
                    else
                    {
                        connectionNames = Dat32Com.GetConnections();
                    }

                    int index = 1;

                    foreach (ConnectionName connectionName in connectionNames)
                    {
                        GdConnection connection = new GdConnection();
                        connection.ConnectionName = connectionName;
                        // Description and Gds are copied from the connection name, so
                        // GetAvailableConnectionByConnectionDescription finds GD entries by their
                        // connection name.
                        connection.Description = connection.ConnectionName.Name;
                        connection.Gds = connection.ConnectionName.Gds;

                        // index counts only kept entries, because each continue skips the
                        // increment. Example: with three names where the second has an unmatched
                        // system, the ids are the template prefix plus 1 and plus 2.
                        connection.Id = Resources.CONNECTION_TEMPLATE_ID_GD + index.ToString().Trim();                            
                        connection.IsDefault = connection.ConnectionName.IsDefault;

                        // Sabre on GWS maps to the Garrino dual command source, and Sabre on a GWS
                        // satellite to Garrino legacy. Garrino on GWS maps to the GDS command source,
                        // and Garrino on a satellite to Garrino GDS legacy. Any other system or GDS is
                        // logged and dropped.
                        if (connection.Gds == Gds.Sabre)
                        {
                            if (connection.ConnectionName.System == HostSystem.GWS)
                        {
                            connection.SourceId = sourceIdGarrinoDualCommand;
                            }
                        else if (connection.ConnectionName.System == HostSystem.GWS_SATELLITE)
                        {
                            connection.SourceId = sourceIdGarrinoLegacyCommand;
                            }
                            else
                            {
                                Tracing.LogWarning(Resources.XML_CONNECTION_UNMATCHED_SYSTEM + connection.ConnectionName.ClientID);
                                continue;
                            }

                            connection.TypeString = Resources.CONNECTION_GD_GDS_COMMAND;
                        }
                        else if (connection.Gds == Gds.Garrino)
                        {
                            if (connection.ConnectionName.System == HostSystem.GWS)
                            {
                                connection.SourceId = sourceIdGdsCommand;
                            }
                            else if (connection.ConnectionName.System == HostSystem.GWS_SATELLITE)
                            {
                                connection.SourceId = sourceIdGarrinoLegacyDualCommand;
                            }
                            else
                            {
                                Tracing.LogWarning(Resources.XML_CONNECTION_UNMATCHED_SYSTEM + connection.ConnectionName.ClientID);
                                continue;
                            }

                            connection.TypeString = Resources.CONNECTION_GD_GARRINO_COMMAND;
                        }
                        else
                        {
                            // An entry whose GDS matches neither branch is logged with its client
                            // id and never receives an id number.
                            Tracing.LogWarning(String.Format(Resources.XML_CONNECTION_UNMATCHED_CONNECTION_ID, connection.ConnectionName.ClientID));
                            continue;
                        }

                        // The connection name also serves as the Universal API key, so a
                        // credentials element whose key equals this name supplies its username,
                        // password, endpoint and branch below.
                        connection.UniversalApiKey = connection.ConnectionName.Name;

                        tempConnectionList.Add(connection);

                        // The source path is logged once for each added connection, followed by
                        // the template line, the name with client id, and the completion line.
                        if (Settings.Default.UseManagedCommunications)
                        {
                            Tracing.LogInformation(Resources.GD_LOADING_CONNECTION_MANAGED + XMLConnectionsFile.Instance.FilePath);
                        }
                        else
                        {   
                            Tracing.LogInformation(Resources.GD_LOADING_CONNECTION_LEGACY + Dat32Com.IniFilePath);
                        }

                        Tracing.LogInformation(Resources.GD_LOADING_CONNECTION_TEMPLATE);
                        Tracing.LogInformation(connection.ConnectionName.Name + " (" + connection.ConnectionName.ClientID);
                        Tracing.LogInformation(Resources.GD_LOADING_CONNECTION_COMPLETE);

                        index++;
                    }
                }

                if (gwsConnections != null)
                {
                    // Adding the gws entries enumerates that deferred query here, and this creates
                    // the objects that go into the list.
                    tempConnectionList.AddRange(gwsConnections);
                }

                //Ensure only one may be marked as default namely Garrino
                if (garrinoConnections.Any())
                {
                    // Before garrino entries are added, every earlier default flag is cleared, so
                    // the GD and gws flags give way to the garrino entries' own flags.
                    var defaults = tempConnectionList.Where(con => con.IsDefault);
                    if (defaults != null && defaults.Any())
                    {
                        foreach (ConnectionType con in defaults)
                        {
                            con.IsDefault = false;
                        }
                    }
                    // Any has already enumerated garrinoConnections once. This second enumeration
                    // builds fresh objects, and those are the ones stored.
                    tempConnectionList.AddRange(garrinoConnections);
                }

                //Ensure only one may be marked as default namely Worldspan
                if (worldspanConnections.Any())
                {
                    // The same reset runs for worldspan entries and now also clears garrino
                    // defaults. Example: a default GD entry, one default garrino entry and one
                    // non-default worldspan entry end with no default at all, so
                    // GetDefaultAvalilableConnectionType returns null.
                    var defaults = tempConnectionList.Where(con => con.IsDefault);
                    if (defaults != null && defaults.Any())
                    {
                        foreach (ConnectionType con in defaults)
                        {
                            con.IsDefault = false;
                        }
                    }
                    tempConnectionList.AddRange(worldspanConnections);
                }

                // sets values for universalapicredentials
                IEnumerable<UniversalApiCredentials> universalApiCredentials =
                    from credential in connections.Descendants(Resources.XML_CONNECTION_UNIVERSALAPI_CREDENTIALS)
                    select new UniversalApiCredentials
                    {
                        uAPIKey = credential.Attribute(Resources.XML_CONNECTION_UNIVERSALAPI_APIKEY).Value,
                        username = credential.Element(Resources.XML_CONNECTION_UNIVERSALAPI_USERNAME).Value,
                        password = credential.Element(Resources.XML_CONNECTION_UNIVERSALAPI_PASSWORD).Value,
                        endpoint = credential.Element(Resources.XML_CONNECTION_UNIVERSALAPI_ENDPOINT).Value,
                        branchId = credential.Element(Resources.XML_CONNECTION_BRANCH_ID).Value
                    };

                // universalApiCredentials is deferred, so Any and each FirstOrDefault below
                // re-read the credential elements and build new objects. Every credential needs
                // the key attribute and the username, password, endpoint and branch id elements.
                if (universalApiCredentials.Any())
                {
                    foreach (ConnectionType connectionType in tempConnectionList)
                    {
                        // The key must equal the connection's UniversalApiKey exactly, including
                        // letter case. The first matching credential wins, and a connection with
                        // no match keeps its credential properties as they were.
                        UniversalApiCredentials universalApi = universalApiCredentials.FirstOrDefault(i => i.uAPIKey.Equals(connectionType.UniversalApiKey, System.StringComparison.InvariantCulture));
                        if (universalApi != null)
                        {
                            connectionType.UniversalApiUsername = universalApi.username;
                            connectionType.UniversalApiPassword = universalApi.password;
                            connectionType.UniversalApiEndpoint = universalApi.endpoint;
                            connectionType.BranchId = universalApi.branchId;
                        }
                    }
                }

                // The read-only wrapper holds the same ConnectionType objects, so their properties
                // stay changeable through it.
                return tempConnectionList.AsReadOnly();
            }
            else
            {
                // A missing file throws instead of giving an empty list, so every reader of
                // AvailableConnectionTypes, including the lookups and the default getter, throws
                // until the file exists.
                throw new FileNotFoundException(Resources.Connection_XmlFile_Dont_Exists);
            }
        }

        /// <summary>
        /// Gets connections which are in use
        /// </summary>
        public ReadOnlyCollection<Connection> Connections
        {
            get
            {
                // Returns a live read-only view over the list, so connections registered later
                // also show up through it.
                return this.connections.AsReadOnly();
            }
        }

        /// <summary>
        /// Fetches the only connection type where the default property is set
        /// </summary>
        public ConnectionType GetDefaultAvalilableConnectionType
        {
            get
            {
                Tracing.LogVerbose(Resources.VERBOSE_LOG_GET_DEFAULT_CONNECTION);
                // SingleOrDefault returns null when no type is marked default. It throws
                // InvalidOperationException when more than one is, which can happen among GD or
                // GWS entries when no Garrino or Worldspan entries reset them.
                ConnectionType defaultConnection = this.AvailableConnectionTypes
                        .SingleOrDefault(connection => connection.IsDefault);
                Tracing.LogVerbose(Resources.VERBOSE_LOG_GET_DEFAULT_CONNECTION_END);
                return defaultConnection;
            }
        }

        /// <summary>
        /// Raises smartpoint specific events for communication with the terminal
        /// </summary>
        /// <param name="status">status of the communications state machine</param>
        /// <param name="e">arguments of the terminal event</param>
        public void RaiseTerminalConnectionEvent(TerminalConnectionStatus status, TerminalEventArgs e)
        {
            // DateTime.Now is appended so that the start and end log lines bracket the time spent
            // dispatching.
            Tracing.LogVerbose(Resources.VERBOSE_LOG_RAISE_TERMINAL_CONNECTION_EVENT + DateTime.Now.ToLongTimeString());

            // e is checked before any handler runs. The resource string becomes the exception's
            // parameter name.
            if (e == null)
                throw new ArgumentNullException(Resources.RAISE_TERMINAL_CONNECTION_EVENT_NONSET_ERROR);

            switch (status)
            {
                case TerminalConnectionStatus.Connected:
                    // Connected calls every subscriber through normal event invocation, without
                    // the enabled or Handled checks used for DataReceived.
                    if (this.OnTerminalConnectionSuccessful != null)
                    {
                        this.OnTerminalConnectionSuccessful(this, e);
                    }

                    break;
                case TerminalConnectionStatus.Error:
                    this.OnTerminalConnectionError(this, e);
                    break;
                case TerminalConnectionStatus.DataReceived:
                    // Handlers are walked one at a time so each can be filtered. Disabled
                    // HostPlugin handlers are skipped, the loop stops once a handler has set
                    // Handled, and DynamicInvoke wraps any exception a handler throws in
                    // TargetInvocationException.
                    Delegate[] delegates = this.OnTerminalResponse.GetInvocationList();

                    foreach (Delegate methodToInvoke in delegates)
                    {
                        HostPlugin plugin = methodToInvoke.Target as HostPlugin;
                        if (plugin != null) 
                        {
                            if (!plugin.IsEnabled) continue;
                        }
                        
                        // Handled is checked before each call, so the handler that sets it still
                        // finishes and only the later handlers are skipped.
                        if (e.Handled) break; //Not supported by MVVMpattern :(

                        // lets call every receiver. Receivers are free to handle the response later or it has to be
                        // handled in received order. Maybe we should make a difference if its preresponse (before sending response to SP) or postresponse (after showing the result in the screen)

                        // designers do not handle receivecall until first caller - and host connections say there is no host available
                        if (e.Sender == methodToInvoke.Target || !(methodToInvoke.Target is TEControl))
                        {
                            // A TEControl handler runs only when it is the control that sent the
                            // entry, so other terminal panes do not get this response. Handlers on
                            // any other target always run.
                            methodToInvoke.DynamicInvoke(this, e);
                        }
                    }

                    break;
            }
            Tracing.LogVerbose(Resources.VERBOSE_LOG_RAISE_TERMINAL_CONNECTION_EVENT_END + DateTime.Now.ToLongTimeString());
        }

        /// <summary>
        /// Used to send an entry to the terminal
        /// </summary>
        /// <param name="entry">Cryptic entry to send</param>
        /// <param name="teControl">current TEControl</param>
        internal void SendEntry(String entry, TEControl teControl)
        {
            // originalEntry lets the code after the pre-send loop tell whether a plug-in emptied
            // the entry.
            string originalEntry = entry;
            // Kept for the plug-ins as the entry came, before a pre-send plugin rewrites it (the
            // enterprise plug-in's two-step rail search reads it back).
            CoreHelper.Instance.StoreValueInGeneralStorage("OriginalCrypticCommand", originalEntry);
            Tracing.LogVerbose(Resources.VERBOSE_LOG_SEND_ENTRY + DateTime.Now.ToLongTimeString());
            // One event args object passes through pre-send, sending, pre-response and response
            // handlers, so a plug-in's change to TerminalEntry or Handled carries into the later
            // steps.
            TerminalEventArgs e = new TerminalEventArgs();
            e.Sender = teControl;
            e.TEControl = teControl;
            e.Handled = false;
            e.TerminalEntry = entry;

            if (teControl != null)
            {
                e.Connection = teControl.Connection;
            }

            // request is fired to any receivers (e.g. HostPlugin receives this Event)
            if (this.OnTerminalPreSend != null && !e.TerminalEntry.EndsWith("/C") && !e.TerminalEntry.EndsWith(Helpers.Core.CoreHelper.GetCurrentDateEntryPrefix()) && !teControl.IsNativeMode)
            {
                // Pre-send handlers are skipped for entries that end in /C or in the current date
                // prefix, and for native-mode controls. Those entries go out exactly as typed,
                // apart from the trailing character stripped below.
                Delegate[] delegates = this.OnTerminalPreSend.GetInvocationList();
                Tracing.LogVerbose(Resources.VERBOSE_LOG_SEND_ENTRY_PREREQUEST + DateTime.Now.ToLongTimeString());

                foreach (Delegate methodToInvoke in delegates)
                {
                    HostPlugin plugin = methodToInvoke.Target as HostPlugin;
                    if (plugin != null)
                    {
                        if (!plugin.IsEnabled) continue;
                    }

                    if (e.Handled) break; //Not supported by MVVMpattern :(

                    // Each handler receives this helper as the sender and may rewrite
                    // e.TerminalEntry or set Handled.
                    object result = methodToInvoke.DynamicInvoke(this, e);

                    if (e.Handled)
                    {
                        // Once a handler sets Handled, the entry is traced with the plug-in's
                        // name, or NULL when the handler is not a HostPlugin, and the loop ends on
                        // the next pass. The traced text is the entry as passed in, not the
                        // rewritten one.
                        string value = String.Format(Resources.REQUEST_ERROR_TRACE_DETAIL, plugin != null ? plugin.ToString() : "NULL");
                        HandleTraceForCrypticEntry(entry, value, e.TEControl, null);
                    }
                }

                Tracing.LogVerbose(Resources.VERBOSE_LOG_SEND_ENTRY_PREREQUEST_END + DateTime.Now.ToLongTimeString());
            }

            // Nothing is sent only when a handler emptied the entry. An entry that arrives empty
            // and stays empty is still sent, and so is a Handled entry that was not emptied.
            if (String.IsNullOrEmpty(e.TerminalEntry) && originalEntry != e.TerminalEntry)
            {
                // Entry was manipulated (Handled by us) and now we dont want to send anything
            }
            else
            {
                ReadOnlyCollection<String> response = null;

                // From here on, SendEntry needs a non-null teControl. The connection is taken from
                // the control, not from e, so a pre-send change to e.Connection does not choose
                // the target.
                Connection connection = teControl.Connection;

                if (connection == null)
                {
                    Tracing.LogVerbose(Resources.VERBOSE_LOG_SEND_ENTRY_NO_TERMINAL_END + DateTime.Now.ToLongTimeString());
                    CoreHelper.Instance.DebugWrite(Resources.TERMINAL_MESSAGE_DEBUG);
                    // With no connection, the user sees a message in the terminal and no response
                    // handlers run.
                    UIHelper.Instance.ShowMessageInTerminal(Resources.TERMINAL_MESSAGE_NO_TE_CONTROL, teControl);
                }
                else
                {
                    Tracing.LogVerbose(Resources.VERBOSE_LOG_SEND_ENTRY_TERMINAL + DateTime.Now.ToLongTimeString());
                    e.Connection = connection;

                    // Workaround, because it is not possible to change the TerminalMode within a TEControl
                    e.TEControl.TerminalMode = TerminalMode.TerminalEmulation;

                    if (e.TerminalEntry.EndsWith("/C") || e.TerminalEntry.EndsWith(Helpers.Core.CoreHelper.GetCurrentDateEntryPrefix()))
                    {
                        // One trailing character is stripped before sending, so an entry ending in
                        // /C goes out ending in a bare slash: ABC/C is sent as ABC/. Entries that
                        // end in the date prefix also lose their last character.
                        response = connection.SendEntry(e.TerminalEntry.Substring(0, e.TerminalEntry.Length - 1));
                    }
                    else
                    {
                        response = connection.SendEntry(e.TerminalEntry);
                    }

                    // HandleTraceForCrypticEntry skips the trace when the first response line
                    // carries an error or session marker.
                    HandleTraceForCrypticEntry(e.TerminalEntry, Resources.TRACING_CRYPTIC_ENTRY_DETAIL_MESSAGE_DEFAULT, e.TEControl, response);
                    
                    Tracing.LogVerbose(Resources.VERBOSE_LOG_GOT_RESPONSE_START + DateTime.Now.ToLongTimeString());
                    // LastResponse is stored on the connection before any handler sees the
                    // response.
                    connection.LastResponse = response;

                    e.TerminalResponse = response;

                    if (this.OnTerminalPreResponse != null && !e.TerminalEntry.EndsWith("/C")) 
                    {
                        // Pre-response handlers are skipped only for /C entries, checked on the
                        // unstripped text; entries ending in the date prefix still reach them. If
                        // a pre-send handler set Handled but left the entry intact, the entry is
                        // still sent, but the Handled check stops this loop and the response loop
                        // before any handler runs.
                        Delegate[] delegates = this.OnTerminalPreResponse.GetInvocationList();

                        Tracing.LogVerbose(Resources.VERBOSE_LOG_PRERESPONSE + DateTime.Now.ToLongTimeString());
                        foreach (Delegate methodToInvoke in delegates)
                        {
                            HostPlugin plugin = methodToInvoke.Target as HostPlugin;
                            if (plugin != null)
                            {
                                if (!plugin.IsEnabled) continue;
                            }

                            if (e.Handled) break; //Not supported by MVVMpattern :(
                            methodToInvoke.DynamicInvoke(this, e);
                        }
                        Tracing.LogVerbose(Resources.VERBOSE_LOG_SEND_ENTRY_PREPRESPONSE_END + DateTime.Now.ToLongTimeString());
                    }

                    // Response delivery goes through the DataReceived case, which applies the
                    // enabled, Handled and sender filters.
                    this.RaiseTerminalConnectionEvent(TerminalConnectionStatus.DataReceived, e);
                    Tracing.LogVerbose(Resources.VERBOSE_LOG_SEND_ENTRY_POSTRESPONSE_END + DateTime.Now.ToLongTimeString());
                }
            }
        }

        private void HandleTraceForCrypticEntry(string entry, String detailedMessge, TEControl teControl, ReadOnlyCollection<String> response)
        {
            // When the setting is off, the method returns at once and nothing is traced.
            if (!Settings.Default.EnableCrypticEntriesLogging)
                return;

            string traceType = Resources.TRACING_CRYPTIC_REQUEST;
            String sourceInformation = Resources.TRACING_CRYPTIC_SOURCE_INFORMATION_DEFAULT;           

            // Only the first response line is checked. If it contains any of the six markers,
            // compared ignoring case, no trace is written, so error and session replies stay out
            // of the cryptic trace.
            if ((response != null) && (response.Count > 0))
            {
                // A non-empty response switches the source information from the default to the
                // response marker, unless the control names a source UI below.
                sourceInformation = Resources.TRACING_CRYPTIC_SOURCE_INFORMATION_RESPONSE;

                if (  (response[0].Contains(Resources.OSI_SESSIONCONNECTION_CLOSED, StringComparison.InvariantCultureIgnoreCase)) 
                  || (response[0].Contains(Resources.OSI_SESSION_CLOSED, StringComparison.InvariantCultureIgnoreCase))
                  || (response[0].Contains(Resources.TRACING_ERROR, StringComparison.InvariantCultureIgnoreCase))
				  || (response[0].Contains(Resources.TRACING_INVALID_COMMAND, StringComparison.InvariantCultureIgnoreCase))
				  || (response[0].Contains(Resources.OSI_SESSION_NOT_AVAILABLE, StringComparison.InvariantCultureIgnoreCase))
				  || (response[0].Contains(Resources.TRACING_FAILED, StringComparison.InvariantCultureIgnoreCase)))
                {
                    return;
                }
            }

            // A source UI set on the control overrides both the trace type and the source
            // information. teControl must not be null when tracing is enabled.
            if (!String.IsNullOrEmpty(teControl.SourceUIForCrytpicEntry))
            {
                traceType = Resources.TRACING_CRYPTIC_SOURCE_INFORMATION_UI;
                sourceInformation = teControl.SourceUIForCrytpicEntry;

                // The P marker is cleared after use so it tags only this one trace. Other source
                // values stay on the control and tag later traces too.
                if (teControl.SourceUIForCrytpicEntry == Resources.TRACING_CRYPTIC_SOURCE_INFORMATION_UI_P)
                {
                    traceType = Resources.TRACING_CRYPTIC_SOURCE_INFORMATION_UI_P;
                    teControl.SourceUIForCrytpicEntry = string.Empty;
                }
            }

            TraceCustomEvent traceCustomEvent =
                new TraceCustomEvent(entry, detailedMessge, TraceCustomEvent.EventType.Other, traceType);

            traceCustomEvent.AddProperty(Resources.TRACING_CRYPTIC_ALIEN_PROPERTY, sourceInformation);

            traceCustomEvent.Execute();
        }

        /// <summary>
        /// Gets a ConnectionType by its id
        /// </summary>
        /// <param name="id">ID of the Connection Type</param>
        /// <returns>Connection Type</returns>
        public ConnectionType GetAvailableConnectionById(string id)
        {
            // Matches Id ignoring case and returns the first match in list order, or null when
            // none match. Reading AvailableConnectionTypes may load the file, and throws when the
            // file is missing.
            return this.AvailableConnectionTypes.FirstOrDefault(c => c.Id.Equals(id, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Gets a ConnectionType by its connection description from configured connections
        /// </summary>
        /// <param name="name">Connection name of the Connection Type</param>
        /// <returns>Connection Type</returns>
        public ConnectionType GetAvailableConnectionByConnectionDescription(string name)
        {
            // The description match ignores case. For GD entries the description is the connection
            // name.
            return this.AvailableConnectionTypes.FirstOrDefault(c => c.Description.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Register the specified connection
        /// </summary>
        /// <param name="connection">connection to register</param>
        internal void RegisterConnection(Connection connection)
        {
            // Duplicates are not checked, so registering the same object twice lists it twice.
            this.connections.Add(connection);
        }

        /// <summary>
        /// Sets the focus to the suited terminal user control in regards to the log information in terminal event args
        /// </summary>
        /// <param name="e"></param>
        internal void SetFocusInTEControl(TerminalEventArgs e)
        {
            CoreHelper.Instance.DoEvents();

            // Invoke blocks until the delegate has run on the UI thread at Background priority,
            // which comes after input and rendering work. The control chosen is the top or bottom
            // pane next to the current one, depending on the type of the control in e.
            object o = System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, (ThreadStart)delegate()
            {
                TEControl teControl = e.TEControl.TEControlType == Controls.Enumerators.TEControlTypes.Top ? UIHelper.Instance.GetTopTEControl(UIHelper.Instance.CurrentTEControl, true) : UIHelper.Instance.GetBottomTEControl(UIHelper.Instance.CurrentTEControl, true);
                UIHelper.Instance.SetFocusToTEControl(teControl);
                UIHelper.Instance.SetFocusToCurrentTEControl();
            });
        }

        /// <summary>
        /// Checks if the specified connection exists in the current list of connections 
        /// </summary>
        /// <param name="connection">Connection to search in current list</param>
        /// <returns>true if exists, otherwise false</returns>
        public bool ExistsConnection(Connection connection)
        {
            // Uses Connection's equality, which is reference equality unless Connection overrides
            // Equals.
            return this.connections.Contains(connection);
        }

        /// <summary>
        /// Searches for a Connection with a specified ConnectionType and returns this Connection
        /// </summary>
        /// <param name="connectionType">Connection type</param>
        /// <returns>Connection</returns>
        public Connection GetConnectionByType(ConnectionType connectionType)
        {
            // Matches on the type's Id ignoring case, and connectionType must not be null. With
            // several connections of one type, the one registered first is returned.
            return this.Connections.FirstOrDefault(c => c.ConnectionType.Id.Equals(connectionType.Id, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Creates a connection
        /// </summary>
        /// <param name="connectionType">the type of connection do create</param>
        /// <returns>the connection created or the connection that maps the connection type</returns>
        public Connection CreateConnection(ConnectionType connectionType)
        {
            Connection connection;

            // A null type falls back to the default available type. That lookup gives null when no
            // type is marked default and throws when more than one is.
            if (connectionType != null)
            {
                connection = new Connection(connectionType);
            }
            else
            {
                connection = new Connection(CoreHelper.Instance.TerminalCommunication.GetDefaultAvalilableConnectionType);
            }

            // Each call registers a new Connection and does not reuse an existing one of the same
            // type, so two calls with one type leave two entries.
            this.RegisterConnection(connection);

            return connection;
        }

        /// <summary>
        /// Event handler for terminal connection if succesful
        /// </summary>
        public event EventHandler<TerminalEventArgs> OnTerminalConnectionSuccessful;

        /// <summary>
        /// Event handler for terminal connection if error
        /// </summary>
        public event EventHandler<TerminalEventArgs> OnTerminalConnectionError;

        /// <summary>
        /// Event handler for terminal response
        /// </summary>
        public event EventHandler<TerminalEventArgs> OnTerminalResponse;

        /// <summary>
        /// Event handler for PreSend. Request: List of list of hostplugins, Response: if there was already a resonse set - otherwise null
        /// Setting Handled stops the flow
        /// </summary>
        public event EventHandler<TerminalEventArgs> OnTerminalPreSend;

        /// <summary>
        /// Event handler for PreResponse. Request: Entry, Response: received Response
        /// Setting Handled stops the flow
        /// </summary>
        public event EventHandler<TerminalEventArgs> OnTerminalPreResponse;

        /// <summary>
        /// Called by the UI to Open TCP/IP connection configuration window
        /// </summary>
        public bool OpenTCPIPConnectionWindow(bool updateConnections)
        {
            ISmartpointWindow dialog = UIHelper.Instance.CreateNewSmartDialogWindow(Fenvato.Smartpoint.Properties.Resources.CONNECTION_TCPIP_WINDOW_RESOURCEFILENAME);

            // Set dynamic properties
            if (UIHelper.Instance.CurrentTEControl == null)
            {
                // With no current terminal control there is no owner window, and autosave on
                // closing is turned off.
                dialog.AutosaveOnWindowClosing = false;
            }
            else
            {
                dialog.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);
            }
            dialog.Title = Fenvato.Smartpoint.Properties.Resources.CONNECTION_TCPIP_WINDOW_TITLE;
            dialog.ResizeMode = ResizeMode.NoResize;
            dialog.SizeToContent = SizeToContent.WidthAndHeight;

            // Setup Data Binding
            ConnectionConfigurationView connectionConfigurationView = new ConnectionConfigurationView();
            var connectionConfigurationViewModel = new ConnectionConfigurationViewModel();
            connectionConfigurationView.DataContext = connectionConfigurationViewModel;

            dialog.Content = connectionConfigurationView;
            dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // Display Dialog
            var dialogResult = dialog.ShowDialog();

            // Runs after the modal dialog closes, whatever its result. It passes only the names of
            // entries the view model flags as changed, and only in managed mode.
            if (updateConnections && Settings.Default.UseManagedCommunications)
            { 
                UpdateConnections(connectionConfigurationViewModel.ConnectionList.Where(x => x.HasChanged).Select(x => x.Name).ToList());
            }

            // The return value tells whether any connection is configured, not whether the user
            // confirmed the dialog.
            return (connectionConfigurationViewModel.ConnectionList.Count > 0);
        }

        /// <summary>
        /// Updates the list of connections available to the client, also preserves active connections
        /// </summary>
        /// <param name="connectionsToUpdate">List of connectionNames (Descriptions) that have been changed</param>
        private void UpdateConnections(List<string> connectionsToUpdate)
        {
            // An empty change list does nothing, so a dialog closed without changed entries leaves
            // the connections and controls as they are.
            if (connectionsToUpdate != null && connectionsToUpdate.Count > 0)       
            {
                // The order matters. The host access layer resets the changed connections first,
                // then the XML file singleton is dropped, so ReadConnectionFile reads the current
                // file contents instead of the earlier instance.
                HostAccess.HostAccess.Instance.ResetConnections(connectionsToUpdate);
                //update connections list (tempcontainer)
                XMLConnectionsFile.ResetXMLConnectionsFileInstance();
                // The field is replaced directly, so later reads of AvailableConnectionTypes get
                // the new list. ConnectionType objects already held elsewhere are not updated.
                this.availableConnectionTypes = this.ReadConnectionFile();

                // Re-subscribe configured connections to TEControl
                IEnumerable<SmartpointUserControl> smartPointUserControls = UIHelper.Instance.SmartTerminalWindows.Select(x => x.SmartpointUserControl).Where(x => x.CurrentConnectionType != null && connectionsToUpdate.Contains(x.CurrentConnectionType.Description));
                // Only windows whose current type's description is among the changed names are
                // rebound. Each gets the new list and the new type with the same Id; GD ids follow
                // position among kept entries, so the match is by that position.
                foreach (SmartpointUserControl smartPointUserControl in smartPointUserControls)
                {
                    smartPointUserControl.AvailableConnectionTypes = this.availableConnectionTypes;                    
                    smartPointUserControl.CurrentConnectionType = this.GetAvailableConnectionById(smartPointUserControl.CurrentConnectionType.Id);
                }                
            }
        }
    }
}
