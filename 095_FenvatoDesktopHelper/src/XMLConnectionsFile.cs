using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Fenvato.DesktopHelper
{
    /// <summary>
    /// The connections of the managed communications: the connections file of the host access
    /// (HostAccess.xml), read the way <see cref="Dat32Com"/> reads the desktop's INI file. One
    /// instance is kept until <see cref="ResetXMLConnectionsFileInstance"/> drops it, so an
    /// edited file is read again.
    /// </summary>
    public sealed class XMLConnectionsFile
    {
        private const string ConnectionNameProperty = "DataLink_ConnectionName";
        private const string ClientIdProperty = "DataLink_ClientId";
        private const string PrimaryIpcsProperty = "DataLink_PrimaryIPC";
        private const string SecondaryIpcsProperty = "DataLink_SecondaryIPC";

        private static XMLConnectionsFile instance;

        private readonly HostAccess.HostAccess hostAccess;
        private readonly ReadOnlyCollection<ConnectionName> connections;

        private XMLConnectionsFile()
        {
            this.hostAccess = HostAccess.HostAccess.Instance;
            this.hostAccess.RefreshXMLConnectionsFile();
            string defaultId = this.hostAccess.GetDefaultConnection();
            this.connections = this.hostAccess.GetConnectionNames()
                .Select(id => this.ReadConnection(id, id == defaultId))
                .ToList()
                .AsReadOnly();
        }

        public static XMLConnectionsFile Instance
        {
            get { return instance ?? (instance = new XMLConnectionsFile()); }
        }

        /// <summary>The path of the connections file.</summary>
        public string FilePath
        {
            get { return this.hostAccess.ConfigFileName; }
        }

        /// <summary>The default connection of the file; null when it names none.</summary>
        public ConnectionName DefaultConnection
        {
            get { return this.connections.FirstOrDefault(c => c.IsDefault); }
        }

        /// <summary>The connections of the file.</summary>
        public ReadOnlyCollection<ConnectionName> GetConnections()
        {
            return this.connections;
        }

        /// <summary>Drops the instance, so the next use reads the file again.</summary>
        public static void ResetXMLConnectionsFileInstance()
        {
            instance = null;
        }

        private ConnectionName ReadConnection(string id, bool isDefault)
        {
            var connection = new ConnectionName();
            string name = this.hostAccess.GetXMLFileProperty(id, ConnectionNameProperty);
            connection.Name = string.IsNullOrEmpty(name) ? id : name;
            connection.ClientID = this.hostAccess.GetXMLFileProperty(id, ClientIdProperty);
            connection.PrimaryIpcs = this.hostAccess.GetXMLFileProperty(id, PrimaryIpcsProperty) ?? string.Empty;
            connection.SecondaryIpcs = this.hostAccess.GetXMLFileProperty(id, SecondaryIpcsProperty) ?? string.Empty;
            connection.IsDefault = isDefault;

            // The client identifier gives the host as in the desktop's connections: G or 0G is
            // 1G, anything else 1V.
            if (!string.IsNullOrEmpty(connection.ClientID))
            {
                connection.System = HostSystem.Production;
                connection.GDS = connection.ClientID.StartsWith("G", StringComparison.OrdinalIgnoreCase) ||
                                 connection.ClientID.StartsWith("0G", StringComparison.OrdinalIgnoreCase)
                    ? "1G"
                    : "1V";
            }

            return connection;
        }
    }
}
