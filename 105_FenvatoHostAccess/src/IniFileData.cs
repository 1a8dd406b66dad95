/*
 * Reads and writes connection settings in an INI file through the Win32 profile-string functions.
 * Each connection id is a section name, and the id list lives in the ConnectionIDList section. A
 * read that comes back empty writes its default into the file, and a write also updates the cached
 * entry through UpdateConnectionSetting. UpdateIniFileString instead rebuilds the whole file from
 * the cache. The file ends with two data classes that have no behavior of their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;
using System.Net.NetworkInformation;
using System.Security.Cryptography;

namespace Fenvato.HostAccess
{
    internal class IniFileData : FileData
    {
        public override string ClientIdentifierFieldName
        {
            get { return this.clientIdentifierFieldName; }
        }

        public override string UseSSLFieldName
        {
            get { return this.useSSLFieldName; }
        }

        public override string UseDNSFieldName
        {
            get { return this.useDNSFieldName; }
        }

    
        /// <summary>
        /// INI spellings of the three file-specific keys. The SSL and DNS names differ only in case
        /// from the cache names DataLink_UseSSL and DataLink_UseDNS.
        /// </summary>
        private string clientIdentifierFieldName = "DataLink_ClientId";
        private string useDNSFieldName = "DataLink_UseDns";
        private string useSSLFieldName = "DataLink_UseSsl";

        internal IniFileData(string iniFilePath)
            : base(iniFilePath)
        {
        }
        #region Api Declare Functions
        /// <summary>
        /// GetIniFileString reads the value back from the string it passes as lpReturnString, cut
        /// at the first NUL.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringW", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        static extern int GetPrivateProfileString(
            string lpAppName,
            string lpKeyName,
            string lpDefault,
            string lpReturnString,
            int nSize,
            string lpFilename
            );

        [DllImport("KERNEL32.DLL", EntryPoint = "WritePrivateProfileStringW", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        static extern int WritePrivateProfileString(
            string lpAppName,
            string lpKeyName,
            string lpString,
            string lpFilename
            );
        #endregion

        /// <summary>
        /// Throws FileNotFoundException when the file is missing. The 1024-character buffer holds
        /// at most 1023 characters, so longer values are cut short. An empty result writes def and
        /// returns it. For example, the line Port= with def 5 returns 5 and becomes Port=5, while
        /// an absent key with an empty def adds the line Port=.
        /// </summary>
        internal string GetIniFileString(string category, string key, string def)
        {
            
            string tmpString = new String(' ', 1024);

            if (this.ExistsFile)
            {
                string tmp = tmpString;
                GetPrivateProfileString(category, key, def, tmp, 1024, FilePath);
                tmpString = tmp.Split(new char[] { '\0' })[0];
            }
            else
            {
                throw new FileNotFoundException("Ini file does not exist", FilePath);
            }

            if (String.IsNullOrEmpty(tmpString))
                this.WriteIniFileString(category, key, def);

            if (String.IsNullOrEmpty(tmpString))
                return def;
            else
                return tmpString;
        }

        /// <summary>
        /// Same as the overload above, but the read and the write-back of def go to path.
        /// </summary>
        internal string GetIniFileString(string category, string key, string def, string path)
        {

            string tmpString = new String(' ', 1024);

            if (File.Exists(this.FilePath))
            {
                string tmp = tmpString;
                GetPrivateProfileString(category, key, def, tmp, 1024, path);
                tmpString = tmp.Split(new char[] { '\0' })[0];
            }
            else
            {
                throw new FileNotFoundException("Ini file does not exist", path);
            }

            if (String.IsNullOrEmpty(tmpString))
                this.WriteIniFileString(category, key, def, path);

            if (String.IsNullOrEmpty(tmpString))
                return def;
            else
                return tmpString;
        }

        /// <summary>
        /// Updates the cache only when category is a cached id, which needs ConnectionList to
        /// exist. During LoadConnectionList it already does, because the dictionary is created
        /// before any id is read.
        /// </summary>
        internal void WriteIniFileString(string category, string key, string value)
        {
            int Reference = WritePrivateProfileString(category, key, value, FilePath);

            if ( ConnectionList.ContainsKey(category))
                UpdateConnectionSetting(category,key,value);

        }

        internal void WriteIniFileString(string category, string key, string value, string path)
        {
            int Reference = WritePrivateProfileString(category, key, value, path);

            if (ConnectionList.ContainsKey(category))
                UpdateConnectionSetting(category, key, value);
        }

        /// <summary>
        /// The connection id is the section name, so a key missing on read is created in that
        /// section.
        /// </summary>
        internal override string GetConnectionProperty(string connectionName, string property, string defaultValue)
        {
            return GetIniFileString(connectionName, property, defaultValue);
        }

        internal override string GetCommonProperty(string groupName, string property, string defaultValue)
        {
            return GetIniFileString(groupName, property, defaultValue);
        }

        internal override void SetConnectionProperty(string connectionName, string property, string newValue)
        {
            this.WriteIniFileString(connectionName, property, newValue);
        }

        /// <summary>
        /// Booleans are stored as 1 and 0.
        /// </summary>
        internal override void SetConnectionProperty(string connectionName, string property, bool newValue)
        {
            this.SetConnectionProperty(connectionName, property, (newValue) ? "1" : "0");
        }

        /// <summary>
        /// The connection Id for the default connection has been deprecated because
        /// we now support multiple locations. The UI allows the user to pick a 
        /// location whenever a connection is made. 
        /// This method will first look for the default connection in the connection
        /// id list and return that value in the case there is a default connection Id;
        /// otherwise it will return the connection name of the main section.
        /// </summary>
        /// <returns>The default connection id or the main section's connection name</returns>
        internal override string GetDefaultConnectionId()
        {
            // An empty lookup writes an empty key. For example, with no Name in ConnectionIDList,
            // the line Name= is added there before MainSection is read.
            string defaultConnectionId = GetIniFileString("ConnectionIDList", "Name", string.Empty);

            if (string.IsNullOrEmpty(defaultConnectionId))
                defaultConnectionId = GetIniFileString("MainSection", "DataLink_ConnectionName", string.Empty);

            return defaultConnectionId;
        }

        /// <summary>
        /// Looks throught the ini file for a section "ConnectionIDList" that has 
        /// the number of connection id as the key "Count" and the list of connection 
        /// id in the format "Connection" + 1..n
        /// </summary>
        /// <returns>List with the connection ids</returns>

        internal override List<string> GetConnectionIds()
        {
            List<string> ConnectionIds = new List<string>();

            // For example, Count=3 with Connection1=A, Connection2 empty and Connection3=A gives
            // [A]. A non-numeric Count gives an empty list.
            string numConnectionIds = this.GetIniFileString("ConnectionIDList", "Count", string.Empty);

            int maxConnections = 0;
            
            if (Int32.TryParse(numConnectionIds, out maxConnections))
            {
                for (int i = 1; i <= maxConnections; i++)
                {
                    string connectionId = this.GetConnectionProperty("ConnectionIDList", string.Format("Connection{0}", Convert.ToString(i)), string.Empty);
                    if (!string.IsNullOrEmpty(connectionId))
                    {
                        if (!ConnectionIds.Contains(connectionId))
                            ConnectionIds.Add(connectionId);
                    }
                }
            }

            return ConnectionIds;
        }

        /// <summary>
        /// Rewrites the complete INI file with the connection id list
        /// and the settings of every connection
        /// </summary>
        internal void UpdateIniFileString()
        {
            // Rebuilds the file from ConnectionIds and ConnectionList alone. Sections outside the
            // cache, such as DataLog or MainSection, the Name key, and connections dropped by
            // DiscardDerivedConnections are not written back.
            if (File.Exists(FilePath))
            {
                File.Delete(FilePath);
            }
            StreamWriter sw = new StreamWriter(FilePath);
            sw.Write("[ConnectionIDList]");
            sw.Write("\r\n");
            sw.Write("Count=" + ConnectionIds.Count.ToString());
            sw.Write("\r\n");

            // Numbers entries from 1 in list order, matching the Count and ConnectionN keys that
            // GetConnectionIds reads.
            int index = 1;
            foreach (string connectionId in ConnectionIds)
            {
                sw.Write("Connection" + index.ToString() + "=" + ConnectionIds[index-1]);
                sw.Write("\r\n");
                index++;
            }

            foreach (KeyValuePair<string, Dictionary<string, string>> connections in ConnectionList)
            {
                sw.WriteLine("[" + connections.Key + "]");

                // Keys are the cache names, such as DataLink_UseSSL. Win32 profile lookups ignore
                // case, so reads under DataLink_UseSsl still find them.
                foreach (KeyValuePair<string, string> connectionSetting in connections.Value)
                {
                    sw.WriteLine(connectionSetting.Key + "=" + connectionSetting.Value);
                }
            }

            sw.Close();
            sw = null;

        }
    }

    #region BOOTP structures
    /// <summary>
    /// Serializable holder with public members only; neither it nor Gtid has behavior here.
    /// </summary>
    [Serializable]
    class BOOTPConfigurationInfo
    {
        public string ClientId { get; set; }
        public string[] IpcList { get; set; }

        public string IpcPort { get; set; }

        public Gtid[] GtidList { get; set; }
    };

    class Gtid
    {
        public byte Ordinal;
        public Enumerations.GtidType Type;
        public string Value;
        public byte Ldv;
        public bool LdvCanBeChanged;
        public Int32 refCount;
        public bool isRegistered;
    }
    #endregion

}
