/*
 * Reads and writes connection settings in an XML document held in memory. Initialize, run from the
 * base constructor, loads the file so that LoadConnectionList can query it. Each connection is an
 * element under Root_Section/Connections_List whose name starts with Connection_, identified by
 * the text of its DataLink_ConnectionName child. Each setting is a child element's text.
 * SetConnectionProperty edits that element, saves the whole document to FilePath and then
 * refreshes the cached entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Net.NetworkInformation;
using System.Security.Cryptography;

namespace Fenvato.HostAccess
{
    /// <summary>
    /// Implements access to the settings xml file
    /// </summary>
    public class XMLFileData : FileData
    {
        /// <summary>
        /// Edits made through the live document reach neither the file nor ConnectionList on their
        /// own.
        /// </summary>
        public XmlDocument XmlDocument
        {
            get { return this.xmlDocument; }
        }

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

        private XmlDocument xmlDocument;
        /// <summary>
        /// XML spellings of the three file-specific keys.
        /// </summary>
        private string clientIdentifierFieldName = "DataLink_HAVClientId";
        private string useDNSFieldName = "DataLink_HAVUseDns";
        private string useSSLFieldName = "DataLink_HAVUseSsl";


        internal XMLFileData(string filePath):base(filePath)
        {

        }

        /// <summary>
        /// Creates a new node in the XML file
        /// </summary>
        /// <param name="name">node name</param>
        /// <returns>the XML node</returns>
        internal XmlNode CreateElement(string name)
        {
            // The element belongs to this document but is not attached to any parent.
            return this.xmlDocument.CreateElement(name);
        }

        /// <summary>
        /// returns the node from the XML file that matches the xPath
        /// </summary>
        /// <param name="xPath">xPath of the element</param>
        /// <returns>the XML node</returns>
        internal XmlNode GetElement(string xPath)
        {

            return this.xmlDocument.SelectSingleNode(xPath);
        }

        internal XmlNode AppendChild(XmlNode newChild)
        {
            return this.xmlDocument.AppendChild(newChild);
        }

        internal void Save(string filename)
        {
            this.xmlDocument.Save(filename);
        }

        /// <summary>
        /// Using the parent's owner document lets the element be appended to that parent. A null
        /// nodeValue leaves the element empty, and nothing is saved here.
        /// </summary>
        internal XmlNode CreateNode(XmlNode parentNode, string nodeName, string nodeValue)
        {
            XmlNode tmp = parentNode.OwnerDocument.CreateElement(nodeName);

            if (nodeValue != null)
                tmp.InnerText = nodeValue;

            XmlNode newNode = parentNode.AppendChild(tmp);
            return tmp;
        }

        /// <summary>
        /// subnodeName is an XPath relative to node. An empty element and a missing one both give
        /// null.
        /// </summary>
        internal string GetSubNodeValue(XmlNode node, string subnodeName)
        {
            if (node == null)
                return null;

            XmlNode subnode = node.SelectSingleNode(subnodeName);
            if (subnode == null)
                return null;
            else if (String.IsNullOrEmpty(subnode.InnerText))
                return null;
            else
                return subnode.InnerText;
        }

        internal void Load(string filename)
        {
            xmlDocument.Load(filename);
        }

        /// <summary>
        /// When the file is missing, the document stays empty and every query on it finds nothing.
        /// </summary>
        internal override void Initialize()
        {
            xmlDocument = new XmlDocument();

            if (this.ExistsFile)
                this.Load(this.FilePath);
        }

        /// <summary>
        /// Creates the node in the XML file with the 
        /// default connection id.
        /// </summary>
        /// <param name="rootNode"></param>
        /// <param name="defaultConnectionId"></param>
        public void CreateDefaultConnectionNode(XmlNode rootNode, string defaultConnectionId)
        {
            // When rootNode is Root_Section, GetDefaultConnectionId reads this value back. The
            // file changes only after Save.
            XmlNode nodeDefClientID = CreateNode(rootNode, "MainSection", defaultConnectionId);
        }

        internal override string GetDefaultConnectionId()
        {
            // Matches only when the document element is named Root_Section; otherwise the result
            // is null.
            XmlNode rootNode = xmlDocument.SelectSingleNode("Root_Section");
            return GetSubNodeValue(rootNode, "MainSection");
        }

        internal override string GetConnectionProperty(string connectionName, string property, string defaultValue)
        {
            string propertyValue = null;

            XmlNode connectionNode = GetConnectionNode(connectionName);
            if (connectionNode != null)
                propertyValue = GetSubNodeValue(connectionNode, property);

            if (String.IsNullOrEmpty(propertyValue))
                return defaultValue;
            else
                return propertyValue;
        }

        internal override string GetCommonProperty(string groupName, string property, string defaultValue)
        {
            string propertyValue = null;

            // A document without Root_Section, as for a missing file, gives the default.
            XmlNode connectionNode = xmlDocument.SelectSingleNode("Root_Section")?.SelectSingleNode(groupName);
            if (connectionNode != null)
                propertyValue = GetSubNodeValue(connectionNode, property);

           
            // GetSubNodeValue never returns an empty string, so empty text also falls back to
            // defaultValue.
            return (propertyValue ?? defaultValue);
        }

        private XmlNode GetConnectionNode(string connectionName)
        {
            XmlNode connectionNode = null;
            // Returns the first element in document order whose name text matches exactly, or
            // null. Loading runs this scan 20 times per connection.
            foreach (XmlNode node in xmlDocument.SelectNodes("Root_Section/Connections_List/*[starts-with(name(), 'Connection_')]"))
            {
                if (GetSubNodeValue(node, "DataLink_ConnectionName") == connectionName)
                {
                    connectionNode = node;
                    break;
                }
            }
            return connectionNode;
        }

        internal override void SetConnectionProperty(string connectionName, string property, string newValue)
        {
            XmlNode connectionNode = GetConnectionNode(connectionName);
            if (connectionNode != null)
            {
                XmlNode subnode = connectionNode.SelectSingleNode(property);
                if (subnode != null)
                {
                    subnode.InnerText = newValue;
                }
                else
                {
                    XmlNode newnode = CreateNode(connectionNode, property, newValue);
                }

                // Saves the whole document on each set. An unknown connection saves nothing and
                // has no cache entry to update.
                this.Save(this.FilePath);
                
            }

            if (ConnectionList.ContainsKey(connectionName))
                UpdateConnectionSetting(connectionName, property, newValue);

        }

        internal override void SetConnectionProperty(string connectionName, string property, bool newValue)
        {
            // Booleans are stored as True and False, unlike the 1 and 0 of IniFileData.
            this.SetConnectionProperty(connectionName, property, (newValue) ? "True" : "False");
        }

        internal override List<string> GetConnectionIds()
        {
            List<string> connectionIds = new List<string>();

            // Keeps every match in document order without checking for duplicates. An element
            // without DataLink_ConnectionName text adds null, which LoadConnectionList's
            // Dictionary.Add rejects.
            foreach (XmlNode node in xmlDocument.SelectNodes("Root_Section/Connections_List/*[starts-with(name(), 'Connection_')]"))
            {
                connectionIds.Add(GetSubNodeValue(node, "DataLink_ConnectionName"));
            }
            return connectionIds;
        }
    }
}
