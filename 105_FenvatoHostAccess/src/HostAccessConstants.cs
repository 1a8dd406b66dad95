/*
 * Holds the text constants of host access: connection file names and XML layout, and the field
 * names read for each connection. It also holds the pieces joined into terminal response and
 * structured data XML, the host's request and reply tags, and format strings for traces and
 * errors. PublicHostAccess carries values shared with other parts; some are copied from
 * HostAccess, so a change there changes them too.
 */
using System.IO;

namespace Fenvato.HostAccess
{
    /// <summary>
    /// File names, connection-file fields, response tags and messages of the Smartpoint host
    /// access.
    /// </summary>
    internal static class SmartPointHostAccess
    {
        // Files.
        internal const string IniFileName = "HostAccess.ini";
        /// <summary>
        /// Version and encoding values of the XML declaration.
        /// </summary>
        internal const string XMLFileName = "HostAccess.xml";
        internal const string XmlVersion = "1.0";
        internal const string XmlEncoding = "utf-8";

        // Connection file layout (see XMLFileData).
        internal const string XMLRootNodeName = "Root_Section";
        /// <summary>
        /// XPath from the root to the connection list; its first step must match XMLRootNodeName.
        /// </summary>
        internal const string ConnectionsTag = "Root_Section/Connections_List";
        /// <summary>
        /// Name prefix of each connection node, and the name of its identifier node.
        /// </summary>
        internal const string ConnectionNode = "Connection_";
        internal const string IdNode = "Id";
        internal const string FallbackNodeName = "DataLog";
        /// <summary>
        /// INI field names for the two DFL paths.
        /// </summary>
        internal const string MarketIniFileFieldName = "DFL_Path";
        internal const string JnpIniFileFieldName = "DFL_DAA_Path";

        // Connection fields.
        internal const string PrimaryIpcPropertyName = "DataLink_PrimaryIPC";
        /// <summary>
        /// Keys of one connection's settings; each starts with DataLink_, like the GDS redirect key
        /// in Constants.
        /// </summary>
        internal const string SecondaryIpcPropertyName = "DataLink_SecondaryIPC";
        internal const string IpcChannelPort = "DataLink_IPCPort";
        internal const string HostSpecificIpcCount = "DataLink_NumberIPC";
        /// <summary>
        /// The access provider list, read as the GTID list, and its entry count.
        /// </summary>
        internal const string GtidPropertyName = "DataLink_AccessProviderList";
        internal const string ConfiguredGtidCount = "DataLink_NumberAccessProviderList";
        internal const string BootpGetConfiguration = "DataLink_BootpGetConfiguration";
        internal const string MapSpecialChars = "DataLink_MapSpecialChars";
        internal const string SSLServerFieldName = "DataLink_SSLServer";
        internal const string PrimaryIpcServerFieldName = "DataLink_PrimaryIPCServer";
        internal const string SecondaryIpcServerFieldName = "DataLink_SecondaryIPCServer";
        internal const string PrimaryIpcServerDnsNameFieldName = "DataLink_PrimaryIPCServerDNSName";
        internal const string IATAIdFieldName = "DataLink_IATA";
        internal const string BooleanFallbackFieldName = "DataLink_Fallback";
        internal const string BolFallBackFieldName = "DataLink_BOLFallback";
        internal const string UseDNSFieldName = "DataLink_UseDns";
        internal const string UseSSLFieldName = "DataLink_UseSsl";
        internal const string PostDelayFieldName = "DataLink_PostDelay";
        /// <summary>
        /// Keys naming the character map files for terminal and structured data in each direction.
        /// </summary>
        internal const string TerminalInputCharacterMapFileName = "DataLink_TerminalInputCharacterMap";
        internal const string TerminalOutputCharacterMapFileName = "DataLink_TerminalOutputCharacterMap";
        internal const string StructuredInputCharacterMapFileName = "DataLink_StructuredInputCharacterMap";
        internal const string StructuredOutputCharacterMapFileName = "DataLink_StructuredOutputCharacterMap";

        /// <summary>INI booleans are "1" and "0".</summary>
        internal const string TrueValueText = "1";

        // Entries.
        internal const string entryStringName = "entry";
        /// <summary>
        /// XPath that selects an entry element at the document root; entryStringName is the name of
        /// that same element.
        /// </summary>
        internal const string smartpointEntryXPath = "/entry";
        /// <summary>
        /// Entry text that asks the host for more of the last response.
        /// </summary>
        internal const string GetMoreEntry = "MD";
        internal const string USMText = "USM";
        /// <summary>
        /// Literal tab, less-than and greater-than characters; below them come the two host mark
        /// characters with their XML escapes.
        /// </summary>
        internal const string TabChar = "\t";
        internal const string LessThanChar = "<";
        internal const string GreatherThanChar = ">";
        /// <summary>The host's start and end of message marks, shown as &lt; and &gt;.</summary>
        internal const string ProtocolEscapeChar = "\x0E";
        internal const string GreatherThanProtocol = "\x0F";
        internal const string LessThanText = "&lt;";
        internal const string GreatherThanText = "&gt;";

        // Terminal response XML: ResponseOpenTag and ResponseCloseTag are 11 characters each, as
        // GetMore strips them by length.
        internal const string ResponseOpenTag = "<RESPONSE>\n";
        internal const string ResponseCloseTag = "</RESPONSE>";
        /// <summary>
        /// Pieces of one line element: LineTagOpenText + "3" + LineTagCloseText + text +
        /// entryTagCloseXML gives &lt;LINE INDEX="3"&gt;text&lt;/LINE&gt;.
        /// </summary>
        internal const string LineTagOpenText = "<LINE INDEX=\"";
        internal const string LineTagCloseText = "\">";
        internal const string entryTagCloseXML = "</LINE>";
        internal const string ResponseFromLineText = "<RESPONSEINFO LINE=\"";
        internal const string AppendFlagText = "\" APPEND=\"";
        internal const string ProtectedStateText = "\" PROTECTED=\"";
        internal const string ProtectedStateTextTrue = "TRUE";
        internal const string ProtectedStateTextFalse = "FALSE";
        internal const string ResponseProcTagCloseText = "\"/>";

        // Structured data requests and replies.
        internal const string RootOpenTag = "<";
        internal const string RootCloseTag = "></";
        internal const string RootEndTag = ">";
        internal const string RootText = "ConnectionDefinition";
        /// <summary>
        /// Lower-case names of the agent sine, mode, secondary address and cluster mode values.
        /// </summary>
        internal const string AgentSine = "sine";
        internal const string Scmode = "scmode";
        internal const string secAddress = "secaddress";
        internal const string Clustermode = "clustermode";
        /// <summary>Five characters, then the eight-digit token at offset 5, then sine, mode, address and cluster.</summary>
        internal const string HostSendPrefix = "*SDRQ{0}{1}{2}{3}{4}";
        /// <summary>
        /// Two-letter reply tags that tell structured data apart from an error message.
        /// </summary>
        internal const string structuredDataResponseTag = "SD";
        internal const string errorMessageResponseTag = "ER";
        internal const string noBrandResponseInfoIndicator = "Y";
        /// <summary>
        /// Four-digit text holding a fixed iteration and packet number.
        /// </summary>
        internal const string numOfIterationsAndPacNump = "0001";
        /// <summary>
        /// Response type tag, followed by the download control format and type tags.
        /// </summary>
        internal const string BEGIN_FRAGMENT_RESPONSE_TYPE = "BPFR";
        internal const string DownloadControlFormatBytes = "DC";
        internal const string DownloadControlType = "D";
        /// <summary>
        /// Open and close halves that wrap the offending text in an ERROR element, for example
        /// ErrorTagOpenText + identity + ErrorTagText.
        /// </summary>
        internal const string ErrorTagTextXMLMessage = "<ERROR>Entry is not valid XML: ";
        internal const string ErrorTagTextXMLEndMessage = "</ERROR>";
        internal const string ErrorTagOpenText = "<ERROR>Identity is not valid XML: ";
        internal const string ErrorTagText = "</ERROR>";

        // Trace and error messages.
        internal const string MarketAndJnpDateTimeFormat = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// Format strings whose placeholders must all be supplied; SentBytesLogMessage takes a
        /// leading label and then the connection.
        /// </summary>
        internal const string SentBytesLogMessage = "{0}: more requested on connection {1}.";
        internal const string HostSendMessage = "Connection {0} sends {1}";
        internal const string HostReceivedMessage = "Connection {0} received {1}";
        internal const string HostSendEntryBytesMessage = "Entry bytes to {0}: {1}";
        internal const string HostSendStructuredBytesMessage = "Structured request bytes to {0}: {1}";
        internal const string HostSendDownloadControlMessage = "Download control bytes to {0}: {1}";
        internal const string ReceivedFromHostMessage = "Reply bytes from {0}: {1}";
        internal const string ConnectedToHost = "Connected to the host on connection {0}.";
        internal const string ConnectErrorMessage = "Connection {0} could not connect: {1}.";
        internal const string ConnectToHostException = "Could not connect to the host on connection {0}.";
        /// <summary>
        /// Fixed messages for a connection file with no default connection or with no connection at
        /// all.
        /// </summary>
        internal const string ConnectionIDErrorMessage = "The connection file names no default connection.";
        internal const string EmptyConnectionFileMsg = "The connection file holds no connection.";
        /// <summary>
        /// Halves that wrap a file path: NoIniFileExceptionMsg1 + path + NoIniFileExceptionMsg2.
        /// </summary>
        internal const string NoIniFileExceptionMsg1 = "The connection file ";
        internal const string NoIniFileExceptionMsg2 = " does not exist.";
        internal const string InvalidConnectionParameterException = "Connection {0} in {1} has no client identifier.";
        /// <summary>
        /// {0} is the server name, {1} the connection and {2} the resolution error.
        /// </summary>
        internal const string InvalidPrimaryIpcAddressErrorMsg = "The IPC server {0} of connection {1} could not be resolved: {2}";
        internal const string PrimaryIpcAddressNotResolvedErrorMsg = "The IPC server {0} of connection {1} has no IPv4 address.";
        internal const string InvalidXMLEntryExceptionMsg = "The entry is not valid XML.";
        internal const string InvalidXMLEntryTagExceptionMsg = "The entry XML must be an <entry> element.";
        /// <summary>
        /// BootpQueryFailureMessage takes the queried server, the connection and the error, in that
        /// order.
        /// </summary>
        internal const string BootpIpcListErrorMsg = "No IPC list was received for connection {0} ({1}).";
        internal const string BootpQueryFailureMessage = "The configuration query to {0} for connection {1} failed: {2}.";
    }

    /// <summary>
    /// Values of the host access settings that other parts share.
    /// </summary>
    internal static class PublicHostAccess
    {
        /// <summary>
        /// Path.Combine joins data and WsConfig with the platform's separator, so the relative path
        /// is right on each system.
        /// </summary>
        internal static readonly string ConfigFolderName = Path.Combine("data", "WsConfig");
        internal const string DefaultConnectionName = "Default";
        /// <summary>
        /// Boolean and yes/no texts in the forms settings are compared with; the yes and no forms
        /// are lower case.
        /// </summary>
        internal const string TrueValueText = "True";
        internal const string FalseValueText = "False";
        internal const string YesDowncasedText = "yes";
        internal const string NO_DownCasedText = "no";
        internal const string DefaultValueTrue = "True";
        internal const string DefaultValueFalse = "False";
        /// <summary>
        /// Holds a setting name rather than a True or False value.
        /// </summary>
        internal const string DefaultValueDisableProperties = "DataLink_DisableProperties";
        /// <summary>
        /// Aliases of HostAccess character map file names: the standard ones first, then the mapped
        /// ones.
        /// </summary>
        internal const string TerminalCharacterMapOutStandardFileName = HostAccess.TerminalCharacterMapOutStandardWindowsFileName;
        internal const string TerminalCharacterMapInStandardFileName = HostAccess.TerminalCharacterMapInStandardWindowsFileName;
        internal const string StructuredCharacterMapOutStandardFileName = HostAccess.StructuredCharacterMapOutStandardWindowsFileName;
        internal const string StructuredCharacterMapInStandardFileName = HostAccess.StructuredCharacterMapInStandardWindowsFileName;
        internal const string TerminalCharacterMapOutApolloElsavanMappedFileName = HostAccess.TerminalCharacterMapOutApolloElsavanMappedFileName;
        internal const string TerminalCharacterMapInApolloElsavanMappedFileName = HostAccess.TerminalCharacterMapInApolloElsavanMappedFileName;
        internal const string StructuredCharacterMapOutApolloElsavanMappedFileName = HostAccess.StructuredCharacterMapOutApolloElsavanMappedFileName;
        internal const string StructuredCharacterMapInApolloElsavanMappedFileName = HostAccess.StructuredCharacterMapInApolloElsavanMappedFileName;
    }
}
