using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.ObjectModel;

namespace Fenvato.DesktopHelper
{
    /// <summary>
    /// Helps programmatically get dat32com.ini configuration information
    /// </summary>
    public static class Dat32Com
    {
        /// <summary>
        /// returns the default Connection Name
        /// </summary>
        public static ConnectionName DefaultConnection { get; internal set; }
        /// <summary>
        /// The default connection name string
        /// </summary>
        static string defaultConnectionName;

        /// <summary>
        /// Initializes the Dat32Com class
        /// </summary>
        static Dat32Com()
        {
            // Order matters: GetConnection compares against defaultConnectionName to set
            // IsDefault, so the name must be read first.
            defaultConnectionName = GetDefaultConnectionName();
            // Runs once per AppDomain. When the INI file or the key is missing, the name is empty
            // and DefaultConnection has a Name but no other values.
            DefaultConnection = GetConnection(defaultConnectionName);
        }

        /// <summary>
        /// returns the path to the Dat32Com.ini file (from the machine directory)
        /// </summary>
        public static string IniFilePath
        {
            // The name is appended with no separator, so MachineDir must end with a path
            // separator. GetSectionKeyValue builds its path differently and adds a leading
            // backslash.
            get { return LocationManager.MachineDir + @"dat32com.ini"; }
        }

        /// <summary>
        /// Returns a read only collection of Connections
        /// </summary>
        /// <returns></returns>
        public static ReadOnlyCollection<ConnectionName> GetConnections()
        {
            List<ConnectionName> list = new List<ConnectionName>();
            ReadOnlyCollection<string> names = GetConnectionNames();
            foreach (string name in names)
            {
                // The [Connections] list can include the default entry itself; it is left out
                // because it only refers to another connection through DerivedFrom.
                if (!name.Equals("defaultconnection", StringComparison.OrdinalIgnoreCase))
                {
                    ConnectionName n = GetConnection(name);
                    list.Add(n);
                }
            }
            return list.AsReadOnly();
        }

        /// <summary>
        /// Returns a read only collection of string connection names
        /// </summary>
        /// <returns>A collection of connections</returns>
        public static ReadOnlyCollection<string> GetConnectionNames()
        {
            List<string> connections = new List<string>();
            StringBuilder countString = new StringBuilder(100);
            Win32API.GetPrivateProfileString("Connections", "count", "",
                    countString, 100, Dat32Com.IniFilePath);
            int count = 0;
            // A count that is missing, not a number, or zero or less gives an empty list. Names
            // are read from Name1 through NameN, and empty ones are skipped.
            if (int.TryParse(countString.ToString(), out count) && count > 0)
            {
                for (int i = 1; i <= count; i++)
                {
                    // Buffers hold 100 characters; longer INI values come back cut short.
                    StringBuilder returnString = new StringBuilder(100);
                    Win32API.GetPrivateProfileString("Connections", "Name" + i.ToString().Trim(), "",
                    returnString, 100, Dat32Com.IniFilePath);
                    if (!string.IsNullOrEmpty(returnString.ToString()))
                    {
                        connections.Add(returnString.ToString());
                    }
                }
            }
            return connections.AsReadOnly();
        }

        /// <summary>
        /// Returns the connection object for the connection name
        /// </summary>
        /// <param name="connectionName">The connection name to search for</param>
        /// <returns>A connection object</returns>
        public static ConnectionName GetConnection(string connectionName)
        {
            ConnectionName connection = new ConnectionName();
            connection.Name = connectionName;
            connection.ClientID = GetSectionKeyValue(connectionName, "Client Identifier");
            connection.DerivedFrom = GetSectionKeyValue(connectionName, "DerivedFrom");
            // Only the exact value "1" counts as true; a missing key gives false.
            connection.SupportsSpecialCharacters = GetSectionKeyValue(connectionName, "SupportsSpecialCharacters") == "1" ? true : false;
            connection.Type = GetSectionKeyValue(connectionName, "type");
            // True only for an explicit "0". A missing key gives false, even though that also
            // means special characters are not in use.
            connection.ApolloElsavanMode = GetSectionKeyValue(connectionName, "UsesSpecialCharacters") == "0" ? true : false;
            connection.PrimaryIpcs = GetSectionKeyValue(connectionName, "PrimaryIPCS");
            connection.SecondaryIpcs = GetSectionKeyValue(connectionName, "SecondaryIPCS");

            // IsDefault stays false while the static constructor builds DefaultConnection, because
            // defaultConnectionName is not assigned until it returns.
            if (!string.IsNullOrEmpty(defaultConnectionName))
            {
                connection.IsDefault = connectionName == defaultConnectionName;
            }

            // System and GDS are set only when a client identifier exists; otherwise they keep
            // their default values.
            if (!string.IsNullOrEmpty(connection.ClientID))
            {
                // If ClientID is set but PrimaryIPCS is missing, it comes back as an empty string,
                // not null, so these Equals calls do not throw.
                if (connection.ClientID.StartsWith("0", StringComparison.OrdinalIgnoreCase) &&
                    connection.PrimaryIpcs.Equals("127.0.0.1", StringComparison.OrdinalIgnoreCase))
                {
                    //if the client (after stripping leading zeros) has no gds prefix, we consider the copy system
                    connection.System = HostSystem.Copy;
                }
                //the primary and secondary ipcs of the copy system
                else if (connection.PrimaryIpcs.Equals("203.0.113.10", StringComparison.OrdinalIgnoreCase) || 
                         connection.SecondaryIpcs.Equals("203.0.113.11", StringComparison.OrdinalIgnoreCase))
                {
                    connection.System = HostSystem.Copy;
                }
                else
                {
                    connection.System = HostSystem.Production;
                }

                // Any client ID that does not start with G or 0G is treated as 1V.
                if (connection.ClientID.StartsWith("G", StringComparison.OrdinalIgnoreCase) ||
                    connection.ClientID.StartsWith("0G", StringComparison.OrdinalIgnoreCase))
                {
                    connection.GDS = "1G";
                }
                else
                {
                    connection.GDS = "1V";
                }
            }
            return connection;
        }

        /// <summary>
        /// Gets the default connection name from the Dat32Com.ini
        /// </summary>
        /// <returns>The default DerivedFrom connection name</returns>
        private static string GetDefaultConnectionName()
        {
            StringBuilder returnString = new StringBuilder(100);
            Win32API.GetPrivateProfileString("DefaultConnection", "DerivedFrom", "",
                returnString, 100, Dat32Com.IniFilePath);
            return returnString.ToString();
        }

        /// <summary>
        /// Gets the default client Id
        /// </summary>
        /// <returns>The default client id</returns>
        private static string GetDefaultClientId()
        {
            StringBuilder returnString = new StringBuilder(100);
            Win32API.GetPrivateProfileString("DefaultConnection", "Client Identifier ", "",
                returnString, 100, Dat32Com.IniFilePath);
            return returnString.ToString();
        }

        /// <summary>
        /// Gets a value from the inifile
        /// </summary>
        /// <param name="section">the section to look in</param>
        /// <param name="key">the key to read</param>
        /// <returns></returns>
        private static string GetSectionKeyValue(string section, string key)
        {
            StringBuilder returnString = new StringBuilder(100);
            string fileLocation = LocationManager.MachineDir + @"\dat32com.ini";
            Win32API.GetPrivateProfileString(section, key, "",
                returnString, 100, fileLocation);
            return returnString.ToString();
        }
    }
}
