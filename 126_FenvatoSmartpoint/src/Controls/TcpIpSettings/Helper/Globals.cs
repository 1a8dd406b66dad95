using System.IO;
using System.Xml;

namespace Fenvato.Smartpoint.Controls.TcpIpSettings.Helper
{
    /// <summary>
    /// The layout of the host connections file (HostAccess.xml of the host access), the character
    /// map files of the keyboard modes and the names of the connection windows.
    /// </summary>
    public static class Globals
    {
        public const string True = "True";
        public const string False = "False";

        /// <summary>
        /// Folder of the connections file, under the local application data folder.
        /// </summary>
        public static readonly string SmartpointApplicationFolder = Path.Combine("data", "WsConfig");
        public const string ConnectionConfigurationFile = "HostAccess.xml";

        public const string HostRootNodeXmlNode = "Root_Section/Connections_List";
        public const string AllHostConnectionsXmlNode = "Root_Section/Connections_List/*[starts-with(name(), 'Connection_')]";
        public const string DefaultConnection = "Root_Section/MainSection";
        public const string HostNode = "Connection_";

        public const string HostNameXmlNode = "DataLink_ConnectionName";
        public const string ClientIdNode = "DataLink_ClientId";
        public const string PrimaryIpcsXmlNode = "DataLink_PrimaryIPC";
        public const string SecoundaryIpcsXmlNode = "DataLink_SecondaryIPC";
        public const string UseDnsXmlNode = "DataLink_UseDns";
        public const string UseSsl = "DataLink_UseSsl";
        public const string SslServerAddress = "DataLink_SSLServer";
        public const string ConfigurationServerNameXmlNode = "DataLink_DNSName";
        public const string IpConcentratorXmlNode = "DataLink_IPAddress";
        public const string ForceDownloadXmlNode = "DataLink_BootpGetConfiguration";
        public const string EmbeddedCommandsXmlNode = "DataLink_MapSpecialChars";
        public const string ConnectionEmulationType = "DataLink_TerminalEmulation";
        public const string ConnectionKeyboardMode = "DataLink_KeyboardMode";
        public const string ConnectionCharacterMapOut = "DataLink_TerminalOutputCharacterMap";
        public const string ConnectionCharacterMapIn = "DataLink_TerminalInputCharacterMap";
        public const string FreeCharacterMapOut = "DataLink_StructuredOutputCharacterMap";
        public const string FreeCharacterMapIn = "DataLink_StructuredInputCharacterMap";

        public const string ElsavanToWindowsMapFile = "TerminalCharacterMapOutHCM.txt";
        public const string WindowsToElsavanMapFile = "TerminalCharacterMapInHCM.txt";
        public const string StandardWindowsOutMapFile = "TerminalSpecialCharacterMapOutHCM.txt";
        public const string StandardWindowsInMapFile = "TerminalSpecialCharacterMapInHCM.txt";
        public const string WindowsToNoMapFile = "StructuredSpecialCharacterMapOutHCM.txt";
        public const string NoMapToWindowsFile = "StructuredSpecialCharacterMapInHCM.txt";

        /// <summary>
        /// Window name of the connection editor.
        /// </summary>
        public const string ConnectionEditViewType = "Fenvato.Smartpoint.Controls.TcpIpSettings.Views.ConnectionConfigurationEditView";

        /// <summary>
        /// The text of child node <paramref name="name"/> of <paramref name="node"/>; null when
        /// there is no such node.
        /// </summary>
        public static string ToString(this XmlNode node, string name)
        {
            XmlNode child = node.SelectSingleNode(name);
            return child == null ? null : child.InnerText;
        }

        /// <summary>
        /// Adds child node <paramref name="name"/> with <paramref name="value"/> (no text for
        /// null) to <paramref name="node"/>.
        /// </summary>
        public static XmlNode AddNode(this XmlNode node, string name, string value = null)
        {
            XmlDocument document = node as XmlDocument ?? node.OwnerDocument;
            XmlNode child = document.CreateElement(name);
            if (value != null)
            {
                child.InnerText = value;
            }

            return node.AppendChild(child);
        }
    }
}
