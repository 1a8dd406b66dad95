/*
 * Holds the connection settings of one settings file and reads them through abstract accessors
 * that each file format implements. The constructor stores the path and runs the Initialize hook.
 * Only when the file exists does it call LoadConnectionList. That method gets the ids from
 * GetConnectionIds, builds one settings dictionary per id through GetConectionSettings and
 * GetConnectionProperty, drops derived connections, and reads the two DataLog paths. Later reads
 * use GetConnectionSetting against that cache, and derived classes call UpdateConnectionSetting
 * after a write so the cache matches the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net.NetworkInformation;
using System.Security.Cryptography;

namespace Fenvato.HostAccess
{
    public abstract class FileData
    {
        /// <summary>
        /// Keyed by connection id; each value maps a fixed DataLink_ setting name to its text.
        /// Stays null when the file did not exist at construction.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> connectionList;

        internal FileData(string filePath)
        {
            // Initialize runs before the load because XMLFileData loads its document there. C#
            // runs derived field initializers before this constructor, so the overridden
            // field-name properties already return their values during the load.
            FilePath = filePath;
            this.Initialize();

            if (this.ExistsFile)
                this.LoadConnectionList();
        }

        internal string FilePath { get; set; }
        /// <summary>
        /// Checks the disk on every access rather than caching the answer.
        /// </summary>
        internal bool ExistsFile
        {
            get
            {
                return File.Exists(FilePath);
            }
        }

        /// <summary>
        /// Both are filled from the DataLog group by LoadConnectionList, with an empty string when
        /// the key is absent.
        /// </summary>
        internal string DFLPath;
        internal string DFLDAAPath;

        internal Dictionary<string, Dictionary<string, string>> ConnectionList
        {
            get { return connectionList; }
            set { this.connectionList = value; }
        }

        /// <summary>
        /// Ids in the order GetConnectionIds returned them, minus those removed by
        /// DiscardDerivedConnections.
        /// </summary>
        internal List<string> ConnectionIds { get; set; }

        internal virtual void Initialize() { }


        /// <summary>
        /// GetConectionSettings stores the value of this file-specific key under DataLink_ClientId,
        /// and likewise stores the SSL and DNS keys below under DataLink_UseSSL and
        /// DataLink_UseDNS. For example, the XML key DataLink_HAVUseSsl and the INI key
        /// DataLink_UseSsl both end up as DataLink_UseSSL.
        /// </summary>
        public abstract string ClientIdentifierFieldName { get; }

        public abstract string UseSSLFieldName { get; }

        public abstract string UseDNSFieldName { get; }

        internal abstract string GetConnectionProperty(string connectionName, string property, string defaultValue);

        internal abstract string GetCommonProperty(string groupName, string property, string defaultValue);

        internal abstract void SetConnectionProperty(string connectionName, string property, string newValue);

        internal abstract void SetConnectionProperty(string connectionName, string property, bool newValue);

        internal abstract List<string> GetConnectionIds();

        internal abstract string GetDefaultConnectionId();

        /// <summary>
        /// Reads the same 20 settings for every id with an empty default, so an absent setting is
        /// stored as an empty string rather than left out.
        /// </summary>
        internal virtual Dictionary<string, string> GetConectionSettings(string connectionId)
        {

            return new Dictionary<string, string> { 

                                        {"DataLink_ConnectionName",     this.GetConnectionProperty( connectionId, "DataLink_ConnectionName", string.Empty) },
					                    {"DataLink_Description",        this.GetConnectionProperty( connectionId , "DataLink_Description", string.Empty) },
                     	                {"DataLink_ClientId",           this.GetConnectionProperty(connectionId, this.ClientIdentifierFieldName, string.Empty)},
					                    {"DataLink_Environment",        this.GetConnectionProperty(connectionId, "DataLink_Environment", string.Empty)},
					                    {"DataLink_GDS",                this.GetConnectionProperty(connectionId, "DataLink_GDS", string.Empty) },
					                    {"DataLink_UseSSL",             this.GetConnectionProperty(connectionId, this.UseSSLFieldName, string.Empty) },
					                    {"DataLink_IPAddress",          this.GetConnectionProperty(connectionId, "DataLink_IPAddress", string.Empty) },
					                    {"DataLink_Port",               this.GetConnectionProperty(connectionId, "DataLink_Port", string.Empty) },
					                    {"DataLink_DataEncryptionList", this.GetConnectionProperty(connectionId, "DataLink_DataEncryptionList", string.Empty) },
                     	                {"DataLink_UseDNS",             this.GetConnectionProperty(connectionId, this.UseDNSFieldName, string.Empty) },
			                            {"DataLink_DNSServerList",      this.GetConnectionProperty(connectionId, "DataLink_DNSServerList", string.Empty) },
                     	                {"DataLink_DNSName",            this.GetConnectionProperty(connectionId, "DataLink_DNSName", string.Empty) },
                     	                {"DataLink_DNSPort",            this.GetConnectionProperty(connectionId, "DataLink_DNSPort", string.Empty) },
					                    {"DataLink_TimeoutConnection",  this.GetConnectionProperty(connectionId, "DataLink_TimeoutConnection", string.Empty) },
					                    {"DataLink_TimeoutAcquireTerm", this.GetConnectionProperty(connectionId, "DataLink_TimeoutAcquireTerm", string.Empty) },
					                    {"DataLink_TimeoutReleaseTerm", this.GetConnectionProperty(connectionId, "DataLink_TimeoutReleaseTerm", string.Empty) },
					                    {"DataLink_NumberRetries",      this.GetConnectionProperty(connectionId, "DataLink_NumberRetries", string.Empty) },
					                    {"DataLink_MaxConnections",     this.GetConnectionProperty(connectionId, "DataLink_MaxConnections", string.Empty)},
					                    {"DataLink_MaxChildConnections",this.GetConnectionProperty(connectionId, "DataLink_MaxChildConnections", string.Empty) },
                     	                {"DataLink_SendKeepAlive",      this.GetConnectionProperty(connectionId, "DataLink_SendKeepAlive", string.Empty) }
                     	            };
        }

        /// <summary>
        /// Reads the count, then DataLink_AccessProviderList1 up to that number, skipping empty and
        /// repeated values while keeping first-seen order. A non-numeric, zero or negative count
        /// gives an empty list. For example, count 3 with the values X, empty, X gives [X].
        /// </summary>
        internal virtual List<string> GetGTIds(string connectionId)
        {
            List<string> locationList = new List<string>();
            string numAccessProviderList = this.GetConnectionProperty(connectionId, "DataLink_NumberAccessProviderList", string.Empty);

            int numOfaccessProviderList = 0;
            if (Int32.TryParse(numAccessProviderList, out numOfaccessProviderList))
            {
                for (int i = 1; i <= numOfaccessProviderList; i++)
                {
                    string location = this.GetConnectionProperty(connectionId, string.Format("DataLink_AccessProviderList{0}", Convert.ToString(i)), string.Empty);
                    if (!string.IsNullOrEmpty(location))
                    {
                        if (!locationList.Contains(location))
                            locationList.Add(location);
                    }
                }
            }

            return locationList;
        }

        /// <summary>
        /// Starts from a new dictionary on each call. Dictionary.Add throws on a repeated or null
        /// id, so GetConnectionIds must return distinct ids.
        /// </summary>
        internal void LoadConnectionList()
        {
            ConnectionList = new Dictionary<string, Dictionary<string, string>>();
            ConnectionIds = GetConnectionIds();

            foreach (string connectionId in ConnectionIds)
                ConnectionList.Add(connectionId, GetConectionSettings(connectionId));

            // Must follow the full fill, because a connection is discarded only when its parent id
            // is already a key.
            DiscardDerivedConnections();

            this.DFLPath = GetCommonProperty("DataLog", "DFL_Path", string.Empty);
            this.DFLDAAPath = GetCommonProperty("DataLog", "DFL_DAA_Path", string.Empty);
        }

        /// <summary>
        /// Returns defaultValue when the id is not cached, the key is missing or the cached text is
        /// empty. For example, an empty cached DataLink_Port with default 5 gives 5.
        /// </summary>
        internal string GetConnectionSetting(string connectionId, string key, string defaultValue)
        {
            string value = defaultValue;

            if (ConnectionList.ContainsKey(connectionId))
            {
                string newValue = ConnectionList[connectionId].ContainsKey(key) ? ConnectionList[connectionId][key] : string.Empty;
                if (!string.IsNullOrEmpty(newValue))
                    value = newValue;
            }

            return value;
        }

        /// <summary>
        /// Drops each connection whose DataLink_ConnectionName names a different id that is also in
        /// the list. For example, id B named A is dropped when A exists, while A named A stays.
        /// With XMLFileData the ids are those names, so nothing is removed.
        /// </summary>
        internal virtual void DiscardDerivedConnections()
        {
            List<string> DCListToRemove = new List<string>();

            foreach (KeyValuePair<string, Dictionary<string, string>> connections in from q in ConnectionList where q.Value.ContainsKey("DataLink_ConnectionName") && !string.IsNullOrEmpty(q.Value["DataLink_ConnectionName"]) select q)
            {
                string parentConnectionId = GetConnectionSetting(connections.Key, "DataLink_ConnectionName", string.Empty);

                if (parentConnectionId != connections.Key && ConnectionList.ContainsKey(parentConnectionId))
                {
                    if (!DCListToRemove.Contains(connections.Key))
                        DCListToRemove.Add(connections.Key);
                }
            }

            // Removal waits until the query is done, since changing a Dictionary while it is being
            // enumerated throws.
            DCListToRemove.ForEach(delegate(string ConnectionToRemove)
            {
                if (ConnectionList.ContainsKey(ConnectionToRemove))
                {
                    bool TempReference = ConnectionIds.Remove(ConnectionToRemove);
                    TempReference = ConnectionList.Remove(ConnectionToRemove);
                }
            });

        }

        /// <summary>
        /// Changes only a key the cached entry already has. A property outside the 20 cached
        /// settings, or an unknown id, leaves the cache unchanged. Both derived classes write the
        /// file before calling this.
        /// </summary>
        protected void UpdateConnectionSetting(string connectionId, string key, string value)
        {
            foreach (var pair in ConnectionList)
            {
                if (pair.Key == connectionId)
                {
                    var dictionary = pair.Value;
                    if (dictionary == null) break;
                    if (!dictionary.ContainsKey(key)) break;
                    dictionary[key] = value;
                    return;
                }
            }
        }
    }
}
