/*
 * Keeps an in-memory list of per-connection records (connection ID, client ID, GTID), filled from
 * an XML file when the shared instance is created with the UseManagedCommunications setting on.
 * GetClientId and GetGtid first look for the record whose ConnectionId equals the connection's
 * Description. If the stored value is empty, they run a background task that asks the live
 * connection or terminal, and block until it returns. They then merge the result back through
 * AddOrUpdateConnectionsData, so later calls can reuse any non-empty value. The constructor must
 * set ConnectionsFileReader's static FilePath and XmlDocument before calling GetConnections,
 * because that method reads from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.InstallationData;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData.Factory;
using System.Threading.Tasks;
using System.Collections.ObjectModel;

namespace Fenvato.Smartpoint.Instrumentation
{
    internal class ConnectionsDataManager
    {
        /// <summary>
        /// Cache keyed by ConnectionId. The constructor may replace it with the list loaded from
        /// the file; afterwards it only grows or has fields updated in place.
        /// </summary>
        private List<ConnectionDataItem> connectionsData;
        private static ConnectionsDataManager instance;
        public ConnectionsDataManager()
        {
            connectionsData = new List<ConnectionDataItem>();
            // Load the connections data only when we are in standalone mode
            if (IsStandAlone)
            {
                // A default path is assigned only when none has been set yet, so a path set
                // earlier on ConnectionsFileReader takes precedence.
                if (string.IsNullOrEmpty(ConnectionsFileReader.FilePath))
                {
                    ConnectionsFileReader.FilePath = System.IO.Path.Combine(InstalledData.LocalAppDataFolder.FullName, @"workspace\grid", @"list.xml");
                }
                // When the file does not exist, the list stays empty and every value is later
                // fetched from the connection.
                if (System.IO.File.Exists(ConnectionsFileReader.FilePath))
                {
                    ConnectionsFileReader.XmlDocument = new XmlDocument();
                    // With no resolver, loading does not fetch external resources such as DTDs
                    // that the file references.
                    ConnectionsFileReader.XmlDocument.XmlResolver = null;
                    try
                    {
                        ConnectionsFileReader.XmlDocument.Load(ConnectionsFileReader.FilePath);
                        // GetConnections queries the static XmlDocument loaded on the line above,
                        // so the load must come first.
                        connectionsData = ConnectionsFileReader.GetConnections();
                    }
                    catch (XmlException)
                    {
                        // Only malformed XML is absorbed here; other failures from Load, such as
                        // I/O errors, leave the constructor through the exception.
                        connectionsData = new List<ConnectionDataItem>();
                    }
                }
            }
        }

        internal List<ConnectionDataItem> ConnectionsData
        {
            get
            {
                return connectionsData;
            }
        }

        private bool IsStandAlone
        {
            get
            {
                return Settings.Default.UseManagedCommunications;
            }
        }

        public static ConnectionsDataManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ConnectionsDataManager();
                }
                return instance;
            }
        }

        public string GetClientId(ConnectionType connection)
        {
            string clientId = string.Empty;
            // The connection's Description is the key that is matched against the ConnectionID
            // entries read from the file.
            string connectionId = connection.Description;
            ConnectionDataItem connectionData = ConnectionsData.FirstOrDefault(c => c.ConnectionId == connectionId);
            if (connectionData != null)
            {
                clientId = connectionData.ClientId;
            }
            // In case the client ID was not loaded from the XML file try to load it from the connection dynamic data
            if (string.IsNullOrEmpty(clientId))
            {
                // We use the current connection quite often here, as the execution is not being made in the UI thread.
                var getClientIDTask = Task<string>.Factory.StartNew(() =>
                {
                    // Only a GdConnection exposes a client ID; for any other connection type the
                    // result is an empty string.
                    GdConnection gdConnection = connection as GdConnection;
                    if (gdConnection != null)
                    {
                        return gdConnection.ConnectionName.ClientID;
                    }
                    else return string.Empty;
                });
                // Wait blocks the caller until the task finishes; an exception thrown inside the
                // task reappears here wrapped in an AggregateException.
                getClientIDTask.Wait();
                clientId = getClientIDTask.Result;
            }
            ConnectionDataItem item = new ConnectionDataItem
            {
                ConnectionId = connectionId,
                ClientId = clientId
            };
            // The record is stored even when clientId is empty. AddOrUpdateConnectionsData never
            // overwrites a stored non-empty value with an empty one.
            this.AddOrUpdateConnectionsData(item);
            return clientId;
        }

        public string GetGtid(ConnectionType connection)
        {
            string gtid = string.Empty;
            string connectionId = connection.Description;
            ConnectionDataItem connectionData = ConnectionsData.FirstOrDefault(c => c.ConnectionId == connectionId);
            if (connectionData != null)
            {
                gtid = connectionData.Gtid;
            }
            // In case the GTID was not loaded from the XML file try to load it from the current connection if it corresponds to the given one
            if (string.IsNullOrEmpty(gtid))
            {
                // We use the current connection quite often here, as the execution is not being made in the UI thread.
                var getGtidTask = Task<string>.Factory.StartNew(() =>
                {
                    if (connection.Gds == TravelData.Gds.Elsavan)
                    {
                        // For Elsavan the GTID comes from the current terminal control, whichever
                        // connection that control holds.
                        return CoreHelper.Instance.GetGtidInformation(UIHelper.Instance.CurrentTEControl).Gtid;
                    }
                    else
                    {
                        if (connection.Gds == TravelData.Gds.Apollo)
                        {
                            // The factory is used only if it is an ElsavanFactory; any other
                            // factory type gives null and leads to an empty result.
                            var factory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as ElsavanFactory;
                            if (factory != null)
                            {
                                ReadOnlyCollection<string> strList = factory.SendTerminalCommand("JS");
                                // The reply must have at least three lines, and the third must
                                // contain "-JS". The GTID is the first six characters of that
                                // trimmed line, e.g. "ABC123-JS" gives "ABC123".
                                if (strList.Count > 2 && strList[2].Contains("-JS"))
                                {
                                    string jsReply = strList[2].Trim();
                                    return jsReply.Substring(0, 6);
                                }
                            }
                        }
                        // Any other GDS, or an Apollo reply that does not match, yields an empty
                        // GTID.
                        return string.Empty;
                    }
                });
                getGtidTask.Wait();
                gtid = getGtidTask.Result;
            }
            ConnectionDataItem item = new ConnectionDataItem
            {
                ConnectionId = connectionId,
                Gtid = gtid
            };
            // Only Gtid is set on this item, so the merge leaves the stored ClientId untouched.
            this.AddOrUpdateConnectionsData(item);
            return gtid;
        }

        private void AddOrUpdateConnectionsData(ConnectionDataItem item)
        {
            if (item != null)
            {
                // Only the first record with a matching ConnectionId is updated; any duplicates
                // loaded from the file are left alone.
                ConnectionDataItem c = ConnectionsData.FirstOrDefault(x => x.ConnectionId == item.ConnectionId);
                if (c == null)
                {
                    connectionsData.Add(item);
                }
                else
                {
                    // Update connection information
                    c.ConnectionId = item.ConnectionId;
                    // A field changes only when the incoming value is non-empty. Example: stored
                    // ClientId "C1" and Gtid "", incoming Gtid "G1" with no ClientId, gives
                    // ClientId "C1" and Gtid "G1".
                    c.ClientId = string.IsNullOrEmpty(item.ClientId) ? c.ClientId : item.ClientId;
                    c.Gtid = string.IsNullOrEmpty(item.Gtid) ? c.Gtid : item.Gtid;
                }
            }
        }
    }
}
