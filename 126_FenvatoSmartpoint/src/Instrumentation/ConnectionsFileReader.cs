/*
 * Reads per-connection settings from an XML document held in static fields, which callers must
 * load before use. Each child of List/Connections is identified by its ConnectionID subnode.
 * GetConnections collects every ID, then looks up ID and, when UsePcc is a positive number, PCC
 * for each one. Every XPath query builds a namespace manager that binds the "elsavan" prefix to
 * the root element's namespace.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.InstallationData;

namespace Fenvato.Smartpoint.Instrumentation
{
    public class ConnectionsFileReader
    {
        /// <summary>
        /// Set by the caller. This class never opens the file itself and only queries XmlDocument.
        /// </summary>
        internal static string FilePath;
        internal static XmlDocument XmlDocument;

        internal static List<ConnectionDataItem> GetConnections()
        {
            List<ConnectionDataItem> data = new List<ConnectionDataItem>();
            try
            {
                // Any exception, such as a UsePcc value that Convert.ToInt16 cannot parse, is
                // logged. Whatever items were added before it are still returned.
                List<string> connectionIds = GetConnectionIds();
                connectionIds.ForEach(c =>
                {
                    string gtid = string.Empty;
                    string clientId = GetConnectionProperty(c, "elsavan:ID", string.Empty);
                    // A missing or empty UsePcc counts as "0", so the GTID stays empty unless the
                    // flag is, for example, "1".
                    short usePcc = Convert.ToInt16(GetConnectionProperty(c, "elsavan:UsePcc", "0"));
                    if (usePcc > 0)
                    {
                        gtid = GetConnectionProperty(c, "elsavan:PCC", string.Empty);
                    }
                    // If a connection element has no ConnectionID, c is null and the item is
                    // stored with a null ConnectionId.
                    data.Add(new ConnectionDataItem { ConnectionId = c, ClientId = clientId, Gtid = gtid });
                });
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, "Error reading list.xml file for connections data.");
            }
            return data;
        }

        private static string GetDefaultConnectionId()
        {
            // Queries with the "elsavan:" prefix need a namespace manager on SelectSingleNode or
            // SelectNodes.
            XmlNode defaultConnectionNode = XmlDocument.SelectSingleNode("/elsavan:List/elsavan:DefaultConnection", GetNamespaceManager());
            return GetSubNodeValue(defaultConnectionNode, "elsavan:ConnectionID");
        }

        /// <summary>
        /// Returns null for a missing node, a missing subnode or empty text alike, so callers
        /// cannot tell these cases apart.
        /// </summary>
        private static string GetSubNodeValue(XmlNode node, string subnodeName)
        {
            if (node == null)
            {
                return null;
            }
            XmlNode subNode = node.SelectSingleNode(subnodeName, GetNamespaceManager());
            if (subNode == null || string.IsNullOrEmpty(subNode.InnerText))
            {
                return null;
            }
            return subNode.InnerText;
        }

        private static string GetConnectionProperty(string connectionName, string property, string defaultValue)
        {
            string value = null;
            // GetConnectionNode rescans every connection element, so GetConnections does one full
            // scan per property per connection.
            XmlNode node = GetConnectionNode(connectionName);
            if (node != null)
            {
                value = GetSubNodeValue(node, property);
            }
            // Null and empty values both fall back to defaultValue.
            return (!string.IsNullOrEmpty(value)) ? value : defaultValue;
        }
        private static XmlNode GetConnectionNode(string connectionName)
        {
            XmlNode node = null;
            foreach (XmlNode n in XmlDocument.SelectNodes("/elsavan:List/elsavan:Connections/*", GetNamespaceManager()))
            {
                // When several connections share an ID, the first one in document order is used.
                if (GetSubNodeValue(n, "elsavan:ConnectionID") == connectionName)
                {
                    node = n;
                    break;
                }
            }
            return node;
        }

        private static List<string> GetConnectionIds()
        {
            List<string> ids = new List<string>();
            foreach (XmlNode node in XmlDocument.SelectNodes("/elsavan:List/elsavan:Connections/*", GetNamespaceManager()))
            {
                ids.Add(GetSubNodeValue(node, "elsavan:ConnectionID"));
            }
            return ids;
        }

        private static XmlNamespaceManager GetNamespaceManager()
        {
            XmlNamespaceManager manager = new XmlNamespaceManager(XmlDocument.NameTable);
            // Binding the prefix to the root's actual namespace URI lets the "elsavan:" queries
            // match whatever namespace the file declares.
            manager.AddNamespace("elsavan", XmlDocument.DocumentElement.NamespaceURI);
            return manager;
        }
    }
}
