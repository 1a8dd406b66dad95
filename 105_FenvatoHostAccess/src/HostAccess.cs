using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.IO;
using Fenvato.HostAccess.Helpers;
using Fenvato.HostAccess.HostSupport.Interface;
using Fenvato.HostAccess.TerminalModule;
using Fenvato.TravelData.HostAccess;
using Fenvato.Smartpoint.InstallationData;
using Fenvato.HostAccess.ConfigServer;
using System.Collections.ObjectModel;
using System.Net;
using Enumerations = Fenvato.HostAccess.Enumerations;

[assembly: CLSCompliant(true)]


namespace Fenvato.HostAccess
{
    /// <summary>
    /// This class is the main interface class for host access.  The class serves as the 
    /// wrapper for terminal access at the lower level host plugin.
    /// </summary>
    public class HostAccess
    {
        private const string defaultPrimaryIPCS = "203.0.113.13";
        private const string defaultSecondaryIPCS = "203.0.113.113";
        public const string defaultSslServerAdress = "sslgateway.example";   //External

        public const string TerminalCharacterMapOutStandardWindowsFileName = "TerminalSpecialCharacterMapOutHCM.txt";
        public const string TerminalCharacterMapInStandardWindowsFileName = "TerminalSpecialCharacterMapInHCM.txt";
        public const string StructuredCharacterMapOutStandardWindowsFileName = "StructuredSpecialCharacterMapOutHCM.txt";
        public const string StructuredCharacterMapInStandardWindowsFileName = "StructuredSpecialCharacterMapInHCM.txt";
        public const string TerminalCharacterMapOutApolloElsavanMappedFileName = "TerminalCharacterMapOutHCM.txt";
        public const string TerminalCharacterMapInApolloElsavanMappedFileName = "TerminalCharacterMapInHCM.txt";
        public const string StructuredCharacterMapOutApolloElsavanMappedFileName = "StructuredCharacterMapOutHCM.txt";
        public const string StructuredCharacterMapInApolloElsavanMappedFileName = "StructuredCharacterMapInHCM.txt";


        #region Variables

        internal FileData iniFile = null;
        internal FileData xmlFile = null;
        private List<TEConnectivityManager> connectionManagerList = new List<TEConnectivityManager>();

        private Enumerations.GdsHost GDSHost;
        private bool isDAAFormatRequested;
        private bool returnLineAddress = false;
        private ConfigServerHandler configServer = null;
        private bool entryPending = false;
        private int nLine;
        private bool structuredResponseContinue = false;
        private bool structuredDataRequest = false;

        private bool terminalAppend = false;
        private bool terminalGetMore = false;

        private bool terminalIgnoreFirst = false;

        private List<string> structResponses = new List<string>();
        private int token = 0;

        private string configFileName = null;
        private string currentStructuredRequestPrefix = string.Empty;
        private string requestTag = string.Empty;
        private string responseXML = String.Empty;
        private string currentConnection = string.Empty;

        private static HostAccess instance = null;

        #endregion

        #region Interfaces
        [DllImport("XmlTrans.DLL")]
        private static extern IntPtr ConvertSDResponseToXML(string[] sSD, string sRootElement, int count, int errorcode);

        [DllImport("XmlTransDAA.DLL")]
        private static extern IntPtr ConvertSDResponseToXMLDAA(string[] sSD, string sRootElement, int count, int errorcode);

        [DllImport("XmlTrans.DLL")]
        private static extern IntPtr ConvertXMLRequestToSD(string sXML);

        [DllImport("XmlTransDAA.DLL")]
        private static extern IntPtr ConvertXMLRequestToSDDAA(string sXML);

       
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HostAccess" /> class. This class
        /// is the main interface class for host access. The class serves as the wrapper
        /// for terminal access at the lower level host plugin.
        /// </summary>
        /// <param name="iniFilePath">Absolute path to INI file</param>
        /// <param name="xmlFilePath">Absolute path to XML file</param>
        public HostAccess(string iniFilePath, string xmlFilePath)
        {
            if (File.Exists(iniFilePath))
            {
                iniFile = new IniFileData(iniFilePath);

                UpdateSmartPointConnectionFileIfIniFileModified((IniFileData)iniFile, xmlFilePath);

                if (!File.Exists(xmlFilePath))
                {
                    try {                        
                        xmlFile = CreateXMLConnectionsFile((IniFileData)iniFile, xmlFilePath);
                    }
                    catch (Exception)
                    {
                        xmlFile = CreateXMLConnectionsFile(xmlFilePath);
                        // Even after an empty file is written as a fallback, construction still
                        // fails so callers know no connection is usable.
                        throw new HostAccessNoConnectionsException(SmartPointHostAccess.EmptyConnectionFileMsg);
                    }
                }
                else
                {
                    // Load the connection information into memory from the
                    // connections file.
                    xmlFile = LoadXMLConnectionsFile(xmlFilePath);
                    if (xmlFile.ConnectionList.Count == 0)
                    {
                        throw new HostAccessNoConnectionsException(SmartPointHostAccess.EmptyConnectionFileMsg);
                    }
                }
            }
            else if (File.Exists(xmlFilePath)) //user valid xml file
            {
                // Load the connection information into memory from the
                // connections file.
                xmlFile = LoadXMLConnectionsFile(xmlFilePath);
                if (xmlFile.ConnectionList.Count == 0)
                {
                    throw new HostAccessNoConnectionsException(SmartPointHostAccess.EmptyConnectionFileMsg);
                }
            }
            else
            {
                xmlFile = CreateXMLConnectionsFile(xmlFilePath);
                throw new HostAccessNoConnectionsException(SmartPointHostAccess.EmptyConnectionFileMsg);
            }
        }
     
        /// <summary>
        /// Initializes a new instance of the <see cref="HostAccess" /> class. This class
        /// is the main interface class for host access. The class serves as the wrapper
        /// for terminal access at the lower level host plugin.
        /// </summary>
        public HostAccess()
            : this(
                System.IO.Path.Combine(GetIniFilePath(), SmartPointHostAccess.IniFileName),
                System.IO.Path.Combine(InstalledData.LocalAppDataFolder.FullName, PublicHostAccess.ConfigFolderName, SmartPointHostAccess.XMLFileName))
        {
        }

        public static HostAccess Instance
        {
            get
            {
                if (instance == null)
                {
                    // This lazy singleton has no locking, so concurrent first calls may each build
                    // an instance.
                    instance = new HostAccess();
                }

                return instance;
            }
        }

        private static string GetIniFilePath()
        {
            dynamic vpobj = VPObject();

            string path = vpobj != null ? VPObject().WsPathString : string.Empty;
            return path;
        }

        /// <summary>
        /// Gets a value indicating whether a INI file exists.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance exist ini file path; otherwise, <c>false</c>.
        /// </value>
        public static bool ExistIniFilePath 
        {
            get
            {
                if ((instance != null) && (instance.iniFile!=null))
                {
                    return (instance.iniFile.ExistsFile);
                }

                return false;
            }
        }

        private static dynamic VPObject()
        {
            Type type = Type.GetTypeFromProgID("VPEnv.vpenv");
            return type == null ? null : Activator.CreateInstance(type);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets or sets the response XML for the last entry made through the "MakeEntry"
        /// or "MakeEntryFmt" functions.    
        /// </summary>
        public string ResponseXML
        {
            get { return this.responseXML; }
            set { this.responseXML = value; }
        }

        /// <summary>
        /// Gets the fully qualified name of the connection configuration file, including
        /// both the folder name and the file name.  This is the file name specified
        /// in the constructor to the class. If a name was not specified, the default
        /// location and name will be used.
        /// </summary>
        #region ConfigFileName

        public string ConfigFileName
        {
            get 
            {                
                if (string.IsNullOrEmpty(configFileName)) {
                    configFileName = GetConfigFileName();
                }

                return configFileName;
            }
        }

        private string GetConfigFileName()
        {
            string fileNameToReturn = string.Empty;

            if (this.FileData.ExistsFile)
            {
                fileNameToReturn = this.FileData.FilePath;                
            }
            else
            {
                throw new HostAccessException(SmartPointHostAccess.NoIniFileExceptionMsg1 + fileNameToReturn + SmartPointHostAccess.NoIniFileExceptionMsg2);            
            }

            return fileNameToReturn;
        }
        #endregion

        /// <summary>
        /// It gets the current connection's id being used
        /// </summary>
        private string CurrentConnection
        {
            get 
            {
                return currentConnection;
            }

            set 
            {
                currentConnection = value;
            }
        }

        /// <summary>
        /// Gets the current file data type being used; this could be XML or INI
        /// </summary>
        internal FileData FileData
        {
            get { return this.xmlFile == null ? (FileData)this.iniFile : (FileData)this.xmlFile; }
        }        

        /// <summary>
        /// finalize for the class
        /// </summary>
        #region Destructor
        ~HostAccess()
        {
            iniFile = null;
            xmlFile = null;
            if (connectionManagerList != null)
            {
                connectionManagerList.Clear();
            }
        }

        #endregion

        /// <summary>
        /// Event handler for USM light indicator
        /// </summary>
        internal event DataEventHandler USMReceivedFromHost;

        /// <summary>
        /// This function makes an entry into Smartpoint specifying the terminal connection 
        /// name to use and returns structured response XML.
        /// </summary>
        /// <param name="entry">Command to be entered</param>
        /// <param name="identity">XML string specifying the target terminal connection</param>
        /// <returns>XML string containing response.  The XML string will be in the proper DIS
        /// standard format, and this Apollo/Elsavan code will instruct the XML generation function
        /// to strip the remaining proprietary Apollo/Elsavan header information from the
        /// response being sent back to the client.  If any error is encountered,
        /// 'Apollo/Elsavan error:  -(error number)" is returned</returns>
        /// <example>
        /// This sample shows how to call the <see cref="ExecuteXMLQuery" /> method.
        /// <code>
        /// private void button12_Click(object sender, EventArgs e)
        /// {
        ///     //fill in information  
        ///     string entry = this.tbElsavanEntry.Text;
        ///     string xmlString =
        ///             &quot;<ConnectionDefinition><type>SMARTPOINT</type><id>&quot; +
        ///             tbxElsavanID.Text +
        ///             &quot;</id></ConnectionDefinition>&quot;;
        /// 
        ///     //call execute command
        ///     this.tbElsavanResults.Text = hostAccess.ExecuteXMLQuery(entry, xmlString);
        /// }
        /// </code>
        /// </example>
        public string ExecuteXMLQuery(string entry, string identity)
        {
            string returnValue = string.Empty;
            structResponses.Clear();
            structuredDataRequest = false;
            string connectionName = GetDefaultConnectionId(this.FileData);
            if (!string.IsNullOrEmpty(connectionName))
            {

                try
                {
                    returnValue = ExecuteXMLQueryOn(connectionName, entry, identity);
                }
                catch (Exception exc)
                {
                    HostAccessTracing.WriteExceptionError(exc, exc.Message);
                }
            }
            else
            {
                 isDAAFormatRequested = false;
            }
            
            return returnValue;
        }

        public string ExecuteXMLQueryOn(string connectionId, string entry, string identity)
        {
            return DoExecuteXMLQuery(connectionId, entry, identity);
        }

        public string ExecuteXMLQueryDAA(string entry, string identity)
        {
            isDAAFormatRequested = true;
            try
            {
                return this.ExecuteXMLQuery(entry, identity);
            }
            finally
            {
                isDAAFormatRequested = false;
            }
        }

        public string ExecuteXMLQueryOnDAA(string connectionId, string entry, string identity)
        {
            isDAAFormatRequested = true;
            try
            {
                return this.ExecuteXMLQueryOn(connectionId, entry, identity);
            }
            finally
            {
                isDAAFormatRequested = false;
            }
        }

        /// <summary>
        /// This function will cause the instance of interface lost its stream session and stare
        /// execution from the point at where the stream sesion was last idle state.
        /// It will use the currently used connection in previous Execute/MakeEntry command
        /// </summary>
        /// <param name="append">Appending new response to previous makeentry command?</param>
        /// <param name="ignorefirstline">Ignore the first line of the incoming host response?</param>
        public void GetMore(bool append, bool ignorefirstline)
        {
            this.terminalGetMore = true;
            this.terminalAppend = append;
            this.terminalIgnoreFirst = ignorefirstline;
            if (!string.IsNullOrEmpty(CurrentConnection))
            {
                string connectionName = GetDefaultConnectionId(this.FileData);
                if (!string.IsNullOrEmpty(connectionName))
                {
                    TEConnectivityManager connection = this.GetConnection(CurrentConnection);

                    if (connection != null)
                    {
                        HostAccessTracing.WriteInformation(string.Format(SmartPointHostAccess.SentBytesLogMessage, DateTime.Now.ToString(SmartPointHostAccess.MarketAndJnpDateTimeFormat), CurrentConnection));
                        connection.SendRequestToHostAsync(SmartPointHostAccess.GetMoreEntry, string.Empty);
                        //SemiSynchronized funcionality
                        this.entryPending = true;
                        Func<bool> stopWaiting = () => this.entryPending;
                        if (HostAccessHelper.WaitFor(30000, stopWaiting, false))
                        {
                            if (!string.IsNullOrEmpty(this.ResponseXML))
                            {
                                HostAccessTracing.WriteVerbose(string.Format(SmartPointHostAccess.HostReceivedMessage, CurrentConnection, this.ResponseXML));
                            }
                        }
                    }
                }
            }

            return;
        }

        /// <summary>
        /// Make entry on the default connection
        /// </summary>
        /// <param name="entry">The content of the <entry> tag to be entered</param>
        /// <returns>No return value.  Response XML saved in ResponseXML property</returns>
        /// <example>
        /// This sample shows how to call the <see cref="MakeEntry" /> method.
        /// <code>
        /// public void ScenarioOne()
        /// {
        ///     //Note that this code assumes that a connection entry <ID>TestConnectionName</ID> exists in the {LocalAppData}\Fenvato\SmartPoint\data\WsConfig\HostAccess.xml
        ///     //make entry command using makeentry method
        ///     HostAccess hostaccess = new HostAccess(string.Empty, HostAccess.DefaultSmartPointXMLConnectionFileName);
        ///     hostaccess.MakeEntry(&quot;&lt;entry&gt;HI&lt;/entry&gt;&quot;);
        ///     string response1 = hostaccess.ResponseXML;
        /// 
        ///     if (!response1.Contains(SmartPointHostAccess.WelcomeTagText) &amp;&amp; !response1.Contains(SmartPointHostAccess.ProcTagText))
        ///     {
        ///         ////Failure in Welcome Message
        ///         throw new Exception(string.Format(&quot;Verify that the the Default connection is one that has a Elsavan connection type; R1 {0}&quot;, response1));
        ///     }
        /// 
        ///     //expect more
        ///     hostaccess.GetMore(true, false);
        /// 
        ///     string response2 = hostaccess.ResponseXML;
        ///     if (!response2.Contains(SmartPointHostAccess.ProcTagText))
        ///     {
        ///         //Failure in PROC response
        ///         throw new Exception(string.Format(&quot;Verify that the the Default connection is one that has a Elsavan connection type; R2 {0}&quot;, response2));
        ///     }
        ///     return;
        /// }
        /// </code>
        /// </example>
        public void MakeEntry(string entry) { MakeEntry(entry, 30); }

        /// <summary>
        /// Procedural entry to host.  Issues command to host.
        /// </summary>
        /// <param name="entry">Smartpoint XML string to be entered</param>
        /// <param name="timeout">timeout in seconds</param>
        public void MakeEntry(string entry, int timeout)
        {
            this.structuredDataRequest = false;
            string connectionName = GetDefaultConnectionId(this.FileData);
            if (!string.IsNullOrEmpty(connectionName))
            {
                this.MakeEntryOn(connectionName, entry, timeout);
            }
        }

        /// <summary>
        /// Make entry with line and PW address returned at the beginning of response string (using default connection)
        /// </summary>
        /// <param name="entry">Smartpoint XML string to be entered into the default connection</param>
        /// <param name="timeout">timeout in seconds</param>
        /// <example>
        /// This sample shows how to call the <see cref="MakeEntryFmt(string, int)" /> method.
        /// <code>
        /// ////Note that this code assumes that a connection entry <ID>TestConnectionName</ID> exists in the {LocalAppData}\Fenvato\SmartPoint\data\WsConfig\HostAccess.xml
        ///   //make entry command using makeentry method
        ///   HostAccess hostaccess = new HostAccess(String.Empty, HostAccess.DefaultSmartPointXMLConnectionFileName);
        ///   hostaccess.MakeEntryFmt(&quot;&lt;entry&gt;HI&lt;/entry&gt;&quot;, 60);
        /// 
        ///   string response1 = hostaccess.ResponseXML;
        ///   if (!response1.Contains(SmartPointHostAccess.LineTagText) || !response1.Contains(SmartPointHostAccess.AppendTagText) &amp;&amp;  
        ///                               !response1.Contains(SmartPointHostAccess.WelcomeTagText))
        ///   {
        ///       ////Failure in Welcome Message
        ///       throw new Exception(string.Format(&quot;Verify that the the Default connection is one that has a Elsavan connection type; R1 {0}&quot;, response1));
        ///   }
        /// 
        ///   //expect more
        ///   hostaccess.GetMore(true, false);
        ///   string response2 = hostaccess.ResponseXML;
        ///   if (!response2.Contains(SmartPointHostAccess.LineTagText) || !response2.Contains(SmartPointHostAccess.AppendTagText) || !response2.Contains(SmartPointHostAccess.EntryTagText))
        ///   {
        ///       ////PROC response failure
        ///       throw new Exception(string.Format(&quot;Verify that the the Default connection is one that has a Elsavan connection type; R2 {0}&quot;, response2));
        ///   }
        /// </code>
        /// </example>
        public void MakeEntryFmt(string entry, int timeout)
        {
            this.returnLineAddress = true;
            this.MakeEntry(entry, timeout);
            return;
        }

        public void MakeEntryFmt(string entry)
        {
            this.returnLineAddress = true;
            this.MakeEntry(entry);
            return;
        }

        public void MakeEntryFmtOn(string sConnection, string entry, int timeout)
        {
            returnLineAddress = true;
            this.MakeEntryOn(sConnection, entry, timeout);
            return;
        }
        public void MakeEntryFmtOn(string sConnection, string entry)
        {
            returnLineAddress = true;
            this.MakeEntryOn(sConnection, entry);
            return;
        }

        
        public void MakeEntryOn(string connectionId, string entry)
        {
            this.MakeEntryOn(connectionId, entry, 30);
        }

        /// <summary>
        /// Make entry into the specified named connection
        /// </summary>
        /// <param name="connectionId">Name of the smartpoint connection which should be used to make the entry</param>
        /// <param name="entry">Smartpoint XML string to be entered</param>        
        /// <param name="timeout">timeout in seconds</param>
        /// <example>This sample shows how to call the <see cref="MakeEntryOn(string, string)"/> method.
        /// <code>
        /// //Note that this code assumes that a connection entry <ID>TestConnectionName</ID> exists in the {LocalAppData}\Fenvato\SmartPoint\data\WsConfig\HostAccess.xml
        ///   //make entry command using makeentry method
        ///   HostAccess hostaccess = new HostAccess(String.Empty, HostAccess.DefaultSmartPointXMLConnectionFileName);        
        ///   hostaccess.MakeEntryOn(&quot;TestConnectionName&quot;, &quot;&lt;entry&gt;HI&lt;/entry&gt;&quot;);
        /// 
        ///   string response2 = hostaccess.ResponseXML;
        ///   if (!response2.Contains(SmartPointHostAccess.WelcomeTagText) &amp;&amp; !response2.Contains(SmartPointHostAccess.ProcTagText))
        ///   {
        ///       ///Failure in Welcome Message
        ///       throw new Exception(string.Format(&quot;Verify that the the Default connection is one that has a Elsavan connection type; R1 {0}&quot;, response2));
        ///   }
        /// 
        ///   //expect more
        ///   hostaccess.GetMore(true, false);
        ///   string response3 = hostaccess.ResponseXML;
        ///   if (!response3.Contains(SmartPointHostAccess.ProcTagText))
        ///   {
        ///       //PROC response failure
        ///       throw new Exception(string.Format(&quot;Verify that the the Default connection is one that has a Elsavan connection type; R2 {0}&quot;, response3));
        ///   }
        /// 
        ///   hostaccess.GetMore(true, false);
        /// 
        ///   string response4 = hostaccess.ResponseXML;
        ///   if (!response4.Contains(SmartPointHostAccess.EntryTagText))
        ///   {
        ///       //PROC response failure
        ///       throw new Exception(string.Format(&quot;Verify that the the Default connection is one that has a Elsavan connection type; R3 {0}&quot;, response4));
        ///   }
        /// </code>
        /// </example>
        public void MakeEntryOn(string connectionId, string entry, int timeout)
        {
            if (!string.IsNullOrEmpty(connectionId))
            {
                this.DoMakeEntry(connectionId, entry, timeout);
            }
        }
        
        /// <summary>
        /// Retrieve the default connection specified in the connection file.
        /// </summary>
        /// <returns>Name of the defalt connections</returns>
        public string GetDefaultConnection()
        {
           return this.FileData.GetDefaultConnectionId();
        }

        /// <summary>
        /// It gets the configuration file property "property" for a given connection      
        /// </summary>
        /// <param name="connectionName">Name of the smartpoint connection</param>
        /// <param name="property">different from connection properties</param>
        /// <returns>Configuration file's property</returns>
        public string GetXMLFileProperty(string connectionName, string property)
        {
            return this.xmlFile.GetConnectionProperty(connectionName, property, string.Empty);
        }

        /// <summary>
        /// It returns an array of string containing the names of configured connections in the connectionsxml configuration file
        /// </summary>
        /// <returns>An array of connections' names</returns>
        public ReadOnlyCollection<string> GetConnectionNames()
        {
            return new ReadOnlyCollection<string>(this.xmlFile.GetConnectionIds());
        }

        /// <summary>
        /// Refreshes the XML connections file.
        /// </summary>
        public void RefreshXMLConnectionsFile()
        {
            this.xmlFile = this.LoadXMLConnectionsFile(this.xmlFile.FilePath);
        }

        public void ResetConnections(List<string> connectionsToUpdate)
        {
            RefreshXMLConnectionsFile();           

            foreach (var connection in connectionManagerList.Where(c=>connectionsToUpdate.Contains(c.ConnectionName)))
            {
                connection.Connected = false;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the <see cref="TEConnectivityManager"/> of specified connectionId
        /// </summary>
        /// <param name="connectionId">Name of the smartpoint connection</param>
        /// <returns>An instance of the specified connection object</returns>
        private TEConnectivityManager GetConnection(string connectionId)
        {
            TEConnectivityManager connectionManager = null;
            FileData sourceFileData = this.FileData;
            if (sourceFileData.ExistsFile)
            {
                // Connection managers are cached by name; a disconnect event removes one, so the
                // next call builds and wires a new manager.
                connectionManager = connectionManagerList.SingleOrDefault(c => c.ConnectionName == connectionId);
                if (connectionManager == null)
                {
                    InitializeConnection(connectionId, ref connectionManager);
                    connectionManagerList.Add(connectionManager);
                }

                if (!connectionManager.Connected)
                {
                    string primaryIPC = sourceFileData.GetConnectionProperty(connectionId, SmartPointHostAccess.PrimaryIpcPropertyName, string.Empty);
                    string secondaryIPC = sourceFileData.GetConnectionProperty(connectionId, SmartPointHostAccess.SecondaryIpcPropertyName, string.Empty);
                    string ipcPort = sourceFileData.GetConnectionProperty(connectionId, SmartPointHostAccess.IpcChannelPort, string.Empty);
                    bool forceBootpQuery = (sourceFileData.GetConnectionProperty(connectionId, SmartPointHostAccess.BootpGetConfiguration, PublicHostAccess.TrueValueText) == PublicHostAccess.TrueValueText);
                    string gTID = sourceFileData.GetGTIds(connectionId).FirstOrDefault(g => !string.IsNullOrEmpty(g));
                    connectionManager.bMappedCharacters = sourceFileData.GetConnectionProperty(connectionId, SmartPointHostAccess.MapSpecialChars, PublicHostAccess.TrueValueText) == PublicHostAccess.FalseValueText;
                    
                    string SSLServer = string.Empty;
                    if (sourceFileData.GetConnectionProperty(connectionId, sourceFileData.UseSSLFieldName, string.Empty) == PublicHostAccess.TrueValueText) {
                        SSLServer = sourceFileData.GetConnectionProperty(connectionId, SmartPointHostAccess.SSLServerFieldName, defaultSslServerAdress);
                    }

                    // BOOTP is queried when forced by the config flag or when the primary IPC,
                    // port or terminal GTID is missing; the results are written back to the
                    // connection file and the flag is set to no.
                    if (forceBootpQuery || (primaryIPC.Length == 0 || ipcPort.Length == 0 || string.IsNullOrEmpty(gTID)))
                    {
                        // If there is not at least one of these fields for some reason,
                        // then there could have been an SP 4.0 installation, or the user 
                        // is asking that an update be performed.  In either case, the
                        // BOOTP configuration query will be performed.
                        bool useDNSTranslation = sourceFileData.GetConnectionProperty(connectionId, sourceFileData.UseDNSFieldName, PublicHostAccess.FalseValueText) == PublicHostAccess.TrueValueText;
                        var primaryIPCS = string.Empty;
                        var secondaryIPCS = string.Empty;
                        if (useDNSTranslation) {
                            primaryIPCS = sourceFileData.GetConnectionProperty(connectionId, SmartPointHostAccess.PrimaryIpcServerDnsNameFieldName, defaultSslServerAdress);
                        } else {
                            primaryIPCS = sourceFileData.GetConnectionProperty(connectionId, SmartPointHostAccess.PrimaryIpcServerFieldName, defaultPrimaryIPCS);
                            secondaryIPCS = sourceFileData.GetConnectionProperty(connectionId, SmartPointHostAccess.SecondaryIpcServerFieldName, defaultSecondaryIPCS);
                        }

                        IPAddress primaryIP = null;
                        if (useDNSTranslation) {
                            try 
                            {
                                primaryIP = Dns.GetHostEntry(primaryIPCS).AddressList.FirstOrDefault(address => address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
                            }
                            catch(System.Net.Sockets.SocketException sEx) 
                            {
                                HostAccessTracing.WriteExceptionError(sEx, sEx.Message);
                                throw new HostAccessException(string.Format(SmartPointHostAccess.InvalidPrimaryIpcAddressErrorMsg, primaryIPCS, connectionId, sEx.Message));
                            }
                        } else {
                            primaryIP = IPAddress.Parse(primaryIPCS);
                        }

                        if (primaryIP == null) {
                            throw new HostAccessException(string.Format(SmartPointHostAccess.PrimaryIpcAddressNotResolvedErrorMsg, primaryIPCS, connectionId));
                        }

                        // The config server handler is created once per HostAccess and keeps the
                        // first connection's id and SSL server for later connections too.
                        if (this.configServer == null)
                        {
                            this.configServer = new ConfigServerHandler(connectionId, SSLServer);
                            configServer.ConfigErrorReceived += new ConfigErrorEventHandler((s, e) => HostAccessTracing.WriteWarning(string.Format(SmartPointHostAccess.BootpQueryFailureMessage, primaryIPCS, connectionId, e.ConfigError)));
                        }

                        this.RetrieveBootpInfo(connectionManager, primaryIP, secondaryIPCS);
                        if (this.configServer.BootpInfo != null)
                        {
                            ipcPort = this.configServer.BootpInfo.IpcPort;
                            // At most two IPCs are stored, which matches WriteIPCList taking only
                            // the primary and secondary.
                            sourceFileData.SetConnectionProperty(connectionId, SmartPointHostAccess.HostSpecificIpcCount, Math.Min(2, this.configServer.BootpInfo.IpcList.Length).ToString());
                            sourceFileData.SetConnectionProperty(connectionId, SmartPointHostAccess.IpcChannelPort, ipcPort);
                            sourceFileData.SetConnectionProperty(connectionId, SmartPointHostAccess.BootpGetConfiguration, PublicHostAccess.NO_DownCasedText);
                        }
                        // After the query is performed, the connection manager information
                        // and the connection file will be updated with the new information from the ConfigServer                       

                        // Write the IPC list to the connections file
                        this.WriteIPCList(connectionId, out primaryIPC, out secondaryIPC);

                        // Write the GTID's for terminal sets, but save gTID for subsequent connectToHostAsync
                        this.WriteGtids(connectionId, out gTID);
                    }

                    if (connectionManager != null)
                    {
                        this.StablishConnection(connectionManager, gTID, SSLServer, ipcPort, primaryIPC, secondaryIPC);
                    }   
                }
            }

            return connectionManager;
        }

        /// <summary>
        /// Loads the soruceFileData information into the in-memory HostAcessProperties
        /// </summary>
        /// <param name="connectionId">Configuration name of a connection</param>
        /// <param name="connectionManager">TEConnectivityManager object</param>
        private void InitializeConnection(string connectionId, ref TEConnectivityManager connectionManager)
        {
            // This is the first time we are attemmpting to establish connections to
            // the host
            connectionManager = new TEConnectivityManager(GDSHost, Enumerations.GdsEnvironment.UNKNOWN);
            connectionManager.ConnectionName = connectionId;

            // Get the client identifier and fill in the host access properties.

            connectionManager.ClientID = this.FileData.GetConnectionProperty(connectionId, this.FileData.ClientIdentifierFieldName, string.Empty);
            if (connectionManager.ClientID.Length == 0)
            {
                throw new HostAccessException(string.Format(SmartPointHostAccess.InvalidConnectionParameterException, connectionId, this.FileData.FilePath));
            }

            // Set up the connection events
            connectionManager.ConnectedToHost += new EventHandler(HostPluginInterface_ConnectedToHost);
            connectionManager.ConnectError += new ConnectErrorEventHandler(HostPluginInterface_ConnectError);
            connectionManager.DataReceivedFromHost += new DataEventHandler(HostPluginInterface_DataReceivedFromHost);
            connectionManager.DisconnectedFromHost += new EventHandler(HostPluginInterface_DisconnectedFromHost);
        }

        /// <summary>
        /// It retrieves the BOOTP configuration info for the given connection        
        /// </summary>
        /// <param name="connectionManager">TE connectivity object on which the method connects the Primary first. If the connection failed then it tries the secondary</param>
        /// <param name="primaryIPCS">Primary server</param>
        /// <param name="secondaryIPCS">Secondary server</param>
        private void RetrieveBootpInfo(TEConnectivityManager connectionManager, IPAddress primaryIPCS, string secondaryIPCS)
        {
            this.configServer.BootpInfo = null;
            // Port 5067 is used for both primary and secondary config servers; each attempt waits
            // up to 10 seconds for BootpInfo to be set.
            IPEndPoint remoteEP = new IPEndPoint(primaryIPCS, 5067);
            this.configServer.GetConfigurationAsync(connectionManager.ClientID, string.Empty, remoteEP, 10000);
            Func<bool> stopWaiting = () => this.configServer.BootpInfo == null;
            if (!HostAccessHelper.WaitFor(10000, stopWaiting, false))
            {
                if (!string.IsNullOrEmpty(secondaryIPCS))
                {
                    this.configServer.BootpInfo = null;
                    remoteEP = new IPEndPoint(IPAddress.Parse(secondaryIPCS), 5067);
                    this.configServer.GetConfigurationAsync(connectionManager.ClientID, string.Empty, remoteEP, 10000);
                    if (HostAccessHelper.WaitFor(10000, stopWaiting, false))
                    {
                        // do nothing.
                    }
                }
            }

            if (this.configServer.BootpInfo == null)
            {
                // No error.xml.  If it's a problem for the host (to assure that a configured
                // name actually works to access a host), then the client will know to call
                // back 'SmartPointHostAccess.ConnectToHost()' with a new IPC address.
                HostAccessException exc = new HostAccessException(string.Format(SmartPointHostAccess.BootpIpcListErrorMsg, connectionManager.ConnectionName, this.GetConfigFileName()));
                HostAccessTracing.WriteExceptionError(exc, exc.Message);
            }
        }

        /// <summary>
        /// This method stablish a connection between the client and the host using sid
        /// and ipclist info
        /// </summary>
        /// <param name="connectionManager"><see cref="TEConnectivityManager"/>The connection manager to used to request the connection</param>
        /// <param name="gTID">GTID</param>
        /// <param name="SSLServer">SSL Server address</param>        
        /// <param name="IPCPort">IPC port</param>
        /// <param name="primaryIPC">Primary IPC channel</param>
        /// <param name="secondaryIPC">Secondary IPC channel</param>
        private void StablishConnection(TEConnectivityManager connectionManager, string gTID, string SSLServer, string IPCPort, string primaryIPC, string secondaryIPC)
        {
            connectionManager.ConnectToHostAsync(gTID, connectionManager.ClientID, string.Empty, SSLServer, primaryIPC, IPCPort);
            Func<bool> stopWaiting = () => !connectionManager.Connected;

            // Connection attempts wait 10 seconds each; on failure the BOOTP flag is set so the
            // next GetConnection re-queries configuration before reconnecting.
            if (!HostAccessHelper.WaitFor(10000, stopWaiting, false))
            {
                // If there is a secondary connection, this will retry with the secondary, and if that is not 
                // successful, an exception will be thrown (and due to the configuration a log will be write
                // it in the trace file if tracing is enabled).
                if (!string.IsNullOrEmpty(secondaryIPC))
                {
                    connectionManager.ConnectToHostAsync(gTID, connectionManager.ClientID, string.Empty, SSLServer, secondaryIPC, IPCPort);
                    if (HostAccessHelper.WaitFor(10000, stopWaiting, false))
                    {
                        // Connection succeeded.  Note that a persistent switch to the secondary
                        // connection won't happen, because it is assumed that the secondary
                        // connection is active because the primary was down for maintenance.
                        // After the host comes back up, this will use the primary connection
                        // again.  The key is simply not to throw an exception.
                    }
                    else
                    {
                        // There is no timeout on the entire connection process, so the customer
                        // may just retry the connection, which would result in connecting
                        // on the primary 8-100 seconds later.
                        this.FileData.SetConnectionProperty(connectionManager.ConnectionName, SmartPointHostAccess.BootpGetConfiguration, true);
                        throw new HostAccessException(string.Format(SmartPointHostAccess.ConnectToHostException, connectionManager.ConnectionName));
                    }
                }
                else
                {
                    // There is no timeout on the entire connection process, so the customer
                    // may just retry the connection, which would result in connecting
                    // on the primary 8-100 seconds later.
                    this.FileData.SetConnectionProperty(connectionManager.ConnectionName, SmartPointHostAccess.BootpGetConfiguration, true);
                }
            }
        }

        /// <summary>
        /// It gets the default connection from the file data. If the is there is'n one then it throws an exception
        /// otherwise it returns '<see cref="String" />.Empty' value
        /// </summary>
        /// <param name="sourceFileData">FileData object</param>
        /// <returns>Name of the default connection</returns>
        private string GetDefaultConnectionId(FileData sourceFileData)
        {
            string connectionName = string.Empty;
            if (sourceFileData.ExistsFile)
            {
                connectionName = sourceFileData.GetDefaultConnectionId();
                if (string.IsNullOrEmpty(connectionName))
                {
                    throw new HostAccessException(SmartPointHostAccess.ConnectionIDErrorMessage);
                }
            }

            return connectionName;
        }

        /// <summary>
        /// Make entry into the specified sid
        /// </summary>
        /// <param name="connectionId">name of the connection</param>
        /// <param name="entry">Entry to be made</param>        
        /// <param name="timeout">timeout in seconds</param>
        private void DoMakeEntry(string connectionId, string entry, int timeout)
        {
            // current connection for this entry
            this.CurrentConnection = connectionId;

            //Normal entry - reset the getmore stuff
            nLine = 1;
            this.terminalGetMore = false;
            this.structuredDataRequest = false;
            this.requestTag = string.Empty;
            this.responseXML = string.Empty;

            XmlDocument doc = new XmlDocument();
            HostAccessTracing.WriteVerbose(string.Format(SmartPointHostAccess.HostSendMessage, CurrentConnection, entry));
            try
            {
                doc.LoadXml(entry);
            }
            catch (Exception)
            {
                throw new HostAccessException(SmartPointHostAccess.InvalidXMLEntryExceptionMsg);
            }

            // First, get the tag name of what was sent, since this will direct regarding the output.
            requestTag = doc.DocumentElement.Name;
            if (requestTag.ToLower() != SmartPointHostAccess.entryStringName)
            {
                throw new HostAccessException(SmartPointHostAccess.InvalidXMLEntryTagExceptionMsg);
            }

            XmlNode node = doc.SelectSingleNode(SmartPointHostAccess.smartpointEntryXPath);
            if (node != null)
            {
                string sendTo = node.InnerText;
                // Get the connection                
                TEConnectivityManager connectionManager = this.GetConnection(connectionId);
                if (connectionManager != null)
                {
                    sendTo = this.MapSpecialCharacters(connectionManager.bMappedCharacters, sendTo);

                    HostAccessHelper.TraceSendingReceivingBytes(SmartPointHostAccess.HostSendEntryBytesMessage, sendTo, connectionId);

                    // Query host.
                    this.entryPending = true;

                    connectionManager.SendRequestToHostAsync(sendTo, string.Empty);

                    //SemiSynchronized funcionality
                    Func<bool> stopWaiting = () => this.entryPending;
                    if (HostAccessHelper.WaitFor(timeout * 1000, stopWaiting, true))
                    {
                        if (!string.IsNullOrEmpty(this.ResponseXML))
                        {
                            HostAccessTracing.WriteVerbose(string.Format(SmartPointHostAccess.HostReceivedMessage, CurrentConnection, this.ResponseXML));
                        }
                    }
                }
            }

            return;
        }

        /// <summary>
        /// Executes the XML query
        /// </summary>
        /// <param name="connectionId">The connection unique identifier.</param>
        /// <param name="entry">The entry.</param>
        /// <param name="identity">The identity.</param>
        /// <returns>A XML with the response</returns>
        private string DoExecuteXMLQuery(string connectionId, string entry, string identity)
        {
            // current connection for this entry
            this.CurrentConnection = connectionId;

            // Get a new unique token.
            this.token++;

            XmlDocument doc = new XmlDocument();
            HostAccessTracing.WriteVerbose(string.Format(SmartPointHostAccess.HostSendMessage, CurrentConnection, entry));
            TEConnectivityManager connectionManager;
            try
            {
                doc.LoadXml(entry);
            }
            catch (XmlException e)
            {
                return (SmartPointHostAccess.ErrorTagTextXMLMessage + e.Message + SmartPointHostAccess.ErrorTagTextXMLEndMessage);
            }

            // First, get the tag name of what was sent, since this will direct regarding the output.
            requestTag = doc.DocumentElement.Name;
            requestTag = SmartPointHostAccess.RootOpenTag + requestTag + SmartPointHostAccess.RootCloseTag + requestTag + SmartPointHostAccess.RootEndTag;

            try
            {
                doc.LoadXml(identity);
            }
            catch (XmlException e)
            {
                return (SmartPointHostAccess.ErrorTagOpenText + e.Message + SmartPointHostAccess.ErrorTagText);
            }

            // Get the connection            
            this.structuredDataRequest = true;
            this.structResponses.Clear();
            this.responseXML = string.Empty;
            this.structuredResponseContinue = false;

            connectionManager = this.GetConnection(connectionId);
            if (connectionManager != null)
            {
                // Make sure they are connected.
                if (connectionManager.Connected)
                {
                    // The native converters return an ANSI string in unmanaged memory that is
                    // freed here with FreeHGlobal once copied.
                    IntPtr sdPtr = (this.isDAAFormatRequested ? ConvertXMLRequestToSDDAA(entry) : ConvertXMLRequestToSD(entry));
                    string sendTo = Marshal.PtrToStringAnsi(sdPtr);
                    // Freeing up unmanaged dll memory to avoid memory leak
                    Marshal.FreeHGlobal(sdPtr);

                    // An empty conversion means the request could not be turned into structured
                    // data; the identity XML is returned as it is and DAA mode is reset.
                    if (sendTo.Length == 0)
                    {
                        isDAAFormatRequested = false;
                        return identity;
                    }

                    // Set up current stored string being built.  Later, when the command
                    // is processed, we'll only grab the last part of the header information.
                    this.currentStructuredRequestPrefix = this.CreateHeader(doc);
                    sendTo = this.currentStructuredRequestPrefix + sendTo;
                    HostAccessHelper.TraceSendingReceivingBytes(SmartPointHostAccess.HostSendStructuredBytesMessage, sendTo, this.CurrentConnection);
                    //SemiSynchronized funcionality
                    connectionManager.SendProgrammaticRequestToHostAsync(sendTo, string.Empty);
                    this.entryPending = true;
                    Func<bool> stopWaiting = () => this.entryPending;
                    // Structured requests wait up to 60 seconds, and multi-fragment replies must
                    // finish in that window, since the data handler keeps entryPending set until
                    // the end.
                    bool retValue = HostAccessHelper.WaitFor(60000, stopWaiting, true);
                    isDAAFormatRequested = false;
                }
            }

            if (!string.IsNullOrEmpty(this.ResponseXML))
            {
                HostAccessTracing.WriteVerbose(string.Format(SmartPointHostAccess.HostReceivedMessage, this.CurrentConnection, this.ResponseXML));
            }

            return this.ResponseXML;
        }

        /// <summary>
        /// Maps the special characters.
        /// </summary>
        /// <param name="map">if set to <c>true</c> Give the option the map the special characters.</param>
        /// <param name="entry">The entry.</param>
        /// <returns> A string with the special charactersa mpped  </returns>
        private string MapSpecialCharacters(bool map, string entry)
        {
            string sendTo = entry;
            if (!string.IsNullOrEmpty(sendTo))
            {
                // Tabs become '·' first so that, when mapping is on, they end up as ';' after
                // uppercasing; with mapping off they stay '·'.
                sendTo = sendTo.Replace('\t', '·');
                if (map)
                {
                    sendTo = sendTo.ToUpper().Replace('¤', '"').Replace('·', ';');
                }
            }
            return sendTo;
        }

        /// <summary>
        /// Updates the response with the structure data response fromn the "dll".
        /// </summary>
        /// <param name="sSD">The structure data respose.</param>
        /// <param name="count">The number of items inthe structure data.</param>
        /// <param name="errorCode">The error code.</param>
        private void UpdateResponse(string[] sSD, int count, int errorCode)
        {
            IntPtr hRdata = IntPtr.Zero;
            try
            {
                if (!isDAAFormatRequested)
                {
                    hRdata = ConvertSDResponseToXML(sSD, this.requestTag, count, errorCode);
                }
                else
                {
                    hRdata = ConvertSDResponseToXMLDAA(sSD, this.requestTag, count, errorCode);
                }
                this.responseXML = Marshal.PtrToStringAnsi(hRdata);
            }
            catch
            {
            }
            finally
            {
                Marshal.FreeHGlobal(hRdata);
            }
        }

        private string CreateHeader(XmlDocument doc)
        {
            XmlNode node = doc.SelectSingleNode(SmartPointHostAccess.RootText); XmlNode xmlnode; string agentsine = string.Empty; string scmode = string.Empty; string secaddress = string.Empty; string clustermode = string.Empty;
            if ((xmlnode = node.SelectSingleNode(SmartPointHostAccess.AgentSine)) != null)
            {
                // Header fields are padded and cut to fixed widths: sine 4, mode 1, address 6,
                // cluster 1; a missing node leaves its field empty instead of padded.
                agentsine = xmlnode.InnerText.PadRight(4).Substring(0, 4);
            }
            if ((xmlnode = node.SelectSingleNode(SmartPointHostAccess.Scmode)) != null)
            {
                scmode = xmlnode.InnerText.PadRight(1).Substring(0, 1);
            }
            if ((xmlnode = node.SelectSingleNode(SmartPointHostAccess.secAddress)) != null)
            {
                secaddress = xmlnode.InnerText.PadRight(6).Substring(0, 6);
            }
            if ((xmlnode = node.SelectSingleNode(SmartPointHostAccess.Clustermode)) != null)
            {
                clustermode = xmlnode.InnerText.PadRight(1).Substring(0, 1);
            }

            // The token is zero-padded to eight digits, e.g. 42 becomes 00000042; the data handler
            // depends on it sitting at offset 5 of the header.
            string tokenStr = token.ToString().PadLeft(8, '0');
            return string.Format(SmartPointHostAccess.HostSendPrefix, tokenStr, agentsine, scmode, secaddress, clustermode);
        }

        /// <summary>
        /// It stores the IPC list from BOOTP to the connection file
        /// </summary>
        /// <param name="connectionId">Connection configuration name</param>
        /// <param name="primaryIPC">Output primary IPC channel</param>
        /// <param name="secondaryIPC">Output secondary IPC channel</param>
        private void WriteIPCList(string connectionId, out string primaryIPC, out string secondaryIPC)
        {
            primaryIPC = string.Empty;
            secondaryIPC = string.Empty;

            // A returned value of 'true' indicates that the BOOTP query returned IPC list
            // information, which is updated in the file here.
            BOOTPConfigurationInfo bootpInfo = this.configServer.BootpInfo;

            if (bootpInfo != null)
            {
                // However, there should not (for table-driven configurations) ever be more
                // than two values configured.  In that case, only the first two values
                // will be stored.
                for (int index = 0; (index < bootpInfo.IpcList.Length) && (index < 2); index++)
                {
                    if (index == 0)
                    {
                        this.FileData.SetConnectionProperty(connectionId, SmartPointHostAccess.PrimaryIpcPropertyName, bootpInfo.IpcList[index]);
                        primaryIPC = bootpInfo.IpcList[index];
                    }
                    else
                    {
                        this.FileData.SetConnectionProperty(connectionId, SmartPointHostAccess.SecondaryIpcPropertyName, bootpInfo.IpcList[index]);
                        secondaryIPC = bootpInfo.IpcList[index];
                    }
                }
            }
        }

        /// <summary>
        /// It writes the terminal GTIDs to connection file
        /// </summary>
        /// <param name="connectionId">Connection configuration name</param>
        /// <param name="gTID">Output GTID</param>
        private void WriteGtids(string connectionId, out string gTID)
        {
            gTID = string.Empty;
     
            // This counts the number of terminal GTIDs
            int terminalIndex = 0;

            // A returned value of 'true' indicates that the BOOTP query returned IPC list
            // information, which is updated in the file here.
            BOOTPConfigurationInfo bootpInfo = this.configServer.BootpInfo;

            if (bootpInfo != null)
            {
                for (int index = 0; index < bootpInfo.GtidList.Length; index++)
                {
                    if (bootpInfo.GtidList[index].Type == Enumerations.GtidType.Terminal)
                    {
                        terminalIndex++;
                        // Only terminal-type GTIDs are numbered and stored, starting at 1; the
                        // first one is returned for the connect call and the count is written even
                        // when zero.
                        this.FileData.SetConnectionProperty(connectionId, SmartPointHostAccess.GtidPropertyName + terminalIndex, bootpInfo.GtidList[index].Value);
                        if (terminalIndex == 1)
                        {
                            gTID = bootpInfo.GtidList[index].Value;
                        }
                    }
                }
            }

            this.FileData.SetConnectionProperty(connectionId, SmartPointHostAccess.ConfiguredGtidCount, terminalIndex.ToString());
        }

        private XMLFileData CreateXMLConnectionsFile(IniFileData sourceIniFileData, string fileName)
        {            
            XMLFileData xmlFileData = new XMLFileData(fileName);
            Dictionary<string, Dictionary<string, string>> iniConnections = sourceIniFileData.ConnectionList;
            var text = xmlFileData.XmlDocument.CreateXmlDeclaration(SmartPointHostAccess.XmlVersion, SmartPointHostAccess.XmlEncoding, null);
            XmlNode xmlnode = xmlFileData.XmlDocument.AppendChild(text);
            XmlNode rootNode = xmlFileData.CreateElement(SmartPointHostAccess.XMLRootNodeName);
            xmlFileData.AppendChild(rootNode);
            CreateConnections(iniConnections, xmlFileData, rootNode);
            xmlFileData.CreateDefaultConnectionNode(rootNode, GetDefaultConnectionId(sourceIniFileData));
            XmlNode xmlNode = xmlFileData.CreateNode(rootNode, SmartPointHostAccess.FallbackNodeName, null);
            xmlFileData.CreateNode(xmlNode, SmartPointHostAccess.MarketIniFileFieldName, sourceIniFileData.DFLPath);
            xmlFileData.CreateNode(xmlNode, SmartPointHostAccess.JnpIniFileFieldName, sourceIniFileData.DFLDAAPath);

            if (fileName != null)
            {
                if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(fileName)))
                {
                    DirectoryInfo di = System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(fileName));
                }
            }

            xmlFileData.Save(fileName);            
            if (xmlFileData.ConnectionList == null)
            {
                xmlFileData.LoadConnectionList();
            }

            return xmlFileData;
        }

        private XMLFileData CreateXMLConnectionsFile(string fileName)
        {
            XMLFileData xmlFileData = new XMLFileData(fileName);
            var text = xmlFileData.XmlDocument.CreateXmlDeclaration(SmartPointHostAccess.XmlVersion, SmartPointHostAccess.XmlEncoding, null);
            XmlNode xmlnode = xmlFileData.XmlDocument.AppendChild(text);
            XmlNode rootNode = xmlFileData.CreateElement(SmartPointHostAccess.XMLRootNodeName);
            xmlFileData.AppendChild(rootNode);
            xmlFileData.CreateDefaultConnectionNode(rootNode, null);
            XmlNode xmlNode = xmlFileData.CreateNode(rootNode, SmartPointHostAccess.FallbackNodeName, null);
            xmlFileData.CreateNode(xmlNode, SmartPointHostAccess.MarketIniFileFieldName, null);
            xmlFileData.CreateNode(xmlNode, SmartPointHostAccess.JnpIniFileFieldName, null);
            xmlFileData.Save(fileName);
            return xmlFileData;
        }

        private XMLFileData LoadXMLConnectionsFile(string filename) {
            return new XMLFileData(filename);
        }

        /// <summary>Handles the ConnectError event of the HostPluginInterface control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Fenvato.HostAccess.HostSupport.Interface.ConnectErrorEventArgs" /> instance containing the event data.</param>
        /// <remarks>We will take a connection off the in-memory list when it has an error, so it will attempt
        /// to connect again at the next entry.</remarks>
        private void HostPluginInterface_ConnectError(object sender, ConnectErrorEventArgs e)
        {
            TEConnectivityManager connectionManager = sender as TEConnectivityManager;
            if (connectionManager != null)
            {
                connectionManager.Connected = false;
                HostAccessTracing.WriteWarning(string.Format(SmartPointHostAccess.ConnectErrorMessage, connectionManager.ConnectionName, e.Error.ToString()));
            }
        }

        private void HostPluginInterface_ConnectedToHost(object sender, EventArgs e)
        {
            TEConnectivityManager connectionManager = sender as TEConnectivityManager;
            if (connectionManager != null)
            {
                HostAccessTracing.WriteInformation(string.Format(SmartPointHostAccess.ConnectedToHost, connectionManager.ConnectionName));
            }
        }

        /// <summary>Handles the DataReceivedFromHost event of the HostPluginInterface control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Fenvato.HostAccess.HostSupport.Interface.DataEventArgs" /> instance containing the event data.</param>
        private void HostPluginInterface_DataReceivedFromHost(object sender, DataEventArgs e)
        {
            HostAccessHelper.TraceSendingReceivingBytes(SmartPointHostAccess.ReceivedFromHostMessage, e.HostResponse, this.currentConnection);

            // handle structured data request
            if (this.structuredDataRequest)
            {
                // Structured replies carry a two-character type code at offsets 1-2; anything
                // matching neither the structured-data nor the error code falls through and only
                // clears entryPending, leaving ResponseXML empty.
                if (e.HostResponse.Substring(1, 2) == SmartPointHostAccess.structuredDataResponseTag)
                {
                    if (this.structuredResponseContinue)
                    {
                        // Format Version 1, so we need to grab and re-assemble the host header information
                        this.structResponses[this.structResponses.Count - 1] = this.structResponses[this.structResponses.Count - 1] + e.HostResponse.Substring(62);
                        // A continuation fragment drops its first 62 characters, and its length
                        // field (offset 46, five digits) is added to the stored record's
                        // five-digit length at offset 13, e.g. 00120 + 00040 gives 00160 written
                        // back in place.
                        int totalrecordLength = int.Parse(this.structResponses[this.structResponses.Count - 1].Substring(13, 5)) + int.Parse(e.HostResponse.Substring(46, 5));
                        this.structResponses[this.structResponses.Count - 1] = this.structResponses[this.structResponses.Count - 1].Substring(0, 13) + totalrecordLength.ToString().PadLeft(5, '0') + this.structResponses[this.structResponses.Count - 1].Substring(18);
                    }
                    else
                    {
                        // Format Version 1, we will grab on the last status response if the first response in the host string
                        this.structResponses.Add(e.HostResponse.Substring(33));
                    }

                    //// for format V2, if there is more data for this Transaction Mode then Brand Response Info Flag is set to 'Y' so we reset it here
                    this.structuredResponseContinue = false;

                    // When the flag at offset 30 equals the no-brand indicator, more fragments are
                    // expected, so the handler returns without clearing entryPending and the
                    // caller keeps waiting.
                    if (e.HostResponse.Substring(30, 1) == SmartPointHostAccess.noBrandResponseInfoIndicator)
                    {
                        // handle the Entry more case
                        return;
                    }

                    // now we have a complete formatted message spilited with header and data (call above)  and seems that ready for incoming format further down
                    if (this.structResponses[this.structResponses.Count - 1].Substring(5, 4) == SmartPointHostAccess.numOfIterationsAndPacNump)
                    {
                        // The four digits at offset 29 give the transmission length; the same span
                        // starting at 29 is echoed back to the host as the download-control
                        // payload.
                        int nTransmissionLength = int.Parse(this.structResponses[this.structResponses.Count - 1].Substring(29, 4));
                        string sendMore = this.structResponses[this.structResponses.Count - 1].Substring(29, nTransmissionLength);

                        // The following checks for no response of host and if host send back more bytes( Terminal get more response), for such reply we trim the list and keep collecting 
                        // in later section all the host responses in the list and send all for final conversion.
                        // Check if need more process under Begin Process Fragment Brand Response Info Flag = "Y"
                        this.structuredResponseContinue = (this.structResponses[this.structResponses.Count - 1].Length > (51 + nTransmissionLength) && this.structResponses[this.structResponses.Count - 1].Substring(33 + nTransmissionLength, 4) == SmartPointHostAccess.BEGIN_FRAGMENT_RESPONSE_TYPE && this.structResponses[this.structResponses.Count - 1].Substring(51 + nTransmissionLength, 1) == SmartPointHostAccess.noBrandResponseInfoIndicator) ? true : false;
                        /// claen the last string in the list
                        this.structResponses.RemoveAt(this.structResponses.Count - 1);

                        TEConnectivityManager connectionManager = this.GetConnection(this.CurrentConnection);

                        //// create update token for format V2
                        this.token++;
                        string tokenStr = token.ToString().PadLeft(8, '0');
                        string refreshToken = this.currentStructuredRequestPrefix.Substring(0, 5) + tokenStr + this.currentStructuredRequestPrefix.Substring(13);

                        ////await to get the last PBF response record
                        var hostSend = refreshToken + SmartPointHostAccess.DownloadControlFormatBytes + nTransmissionLength.ToString().PadLeft(4, '0') + SmartPointHostAccess.DownloadControlType + sendMore;

                        HostAccessHelper.TraceSendingReceivingBytes(SmartPointHostAccess.HostSendDownloadControlMessage, hostSend, this.CurrentConnection);
                        connectionManager.SendProgrammaticRequestToHostAsync(hostSend, string.Empty);
                        // Returns without clearing entryPending, so the caller stays blocked until
                        // the host's final reply triggers the conversion branch.
                        return;
                    }
                    else
                    {
                        // For Format Version 2 with GetMore option is available and ready for
                        // conversion now, so we copy the accumulated content into a standard
                        // string list and call the conversion /

                        string[] responses = new string[this.structResponses.Count];
                        for (int i = 0; i < this.structResponses.Count; i++)
                        {
                            responses[i] = this.structResponses[i];
                        }

                        this.UpdateResponse(responses, this.structResponses.Count, 0);
                    }
                }
                else if (e.HostResponse.Substring(1, 2) == SmartPointHostAccess.errorMessageResponseTag)
                {
                    // An error reply carries a four-digit error code at offset 19; the converter
                    // is called with no records so it builds an error document.
                    this.UpdateResponse(null, 0, int.Parse(e.HostResponse.Substring(19, 4)));
                }
            }
            else
            {
                // If it's not a structured data thing, it's just a terminal response
                // and we need to add CR/LF marks to it as such.
                if (!e.HostResponse.ToUpper().StartsWith(SmartPointHostAccess.USMText))
                {
                    // Fragmentation counter
                    int stringSize = 0;
                    string getMore = string.Empty;

                    if (this.terminalGetMore)
                    {
                        if (!this.terminalAppend)
                        {
                            //clear the existing responses and start all over
                            this.nLine = 1;
                        }
                        else
                        {
                            //append more to the existing responses, we will need to disgard the requestTag
                            getMore = this.ResponseXML.Substring(11, ResponseXML.Length - 22);
                        }
                    }

                    string tmpResult = e.HostResponse;
                    bool first = true;

                    if (this.returnLineAddress)
                    {
                        getMore += SmartPointHostAccess.ResponseFromLineText + e.StartLine + SmartPointHostAccess.AppendFlagText + e.LineAppendMode + SmartPointHostAccess.ProtectedStateText + ((e.PasswordMode) ? SmartPointHostAccess.ProtectedStateTextTrue : SmartPointHostAccess.ProtectedStateTextFalse) + SmartPointHostAccess.ResponseProcTagCloseText;
                        this.returnLineAddress = false;
                    }

                    for (int i = 0; i < tmpResult.Length; i++)
                    {
                        // A new line element opens at the start of the reply, after every carriage
                        // return and after every 64 characters, e.g. a 130-character line without
                        // CR becomes lines of 64, 64 and 2.
                        if (stringSize == 0)
                        {
                            ////Because we can only send 64 char at a time to the controller.
                            getMore += SmartPointHostAccess.LineTagOpenText + this.nLine + SmartPointHostAccess.LineTagCloseText;
                            this.nLine++;
                        }

                        if (tmpResult[i] == '\r')
                        {
                            getMore += SmartPointHostAccess.entryTagCloseXML;
                            // With ignore-first on a GetMore, the first complete line is cut back
                            // to its opening line tag and the counter rewound, so line numbers
                            // stay continuous.
                            if (this.terminalGetMore && this.terminalIgnoreFirst && first)
                            {
                                getMore = getMore.Substring(0, getMore.LastIndexOf(SmartPointHostAccess.LineTagOpenText));
                                //The '1' represents the number of chars to subtract 
                                nLine--;
                            }

                            first = false;
                            stringSize = 0;
                        }
                        else
                        {
                            if (tmpResult.Substring(i, 1) == SmartPointHostAccess.LessThanChar || tmpResult.Substring(i, 1) == SmartPointHostAccess.ProtocolEscapeChar)
                            {
                                getMore += SmartPointHostAccess.LessThanText;
                            }
                            else if (tmpResult.Substring(i, 1) == SmartPointHostAccess.GreatherThanChar || tmpResult.Substring(i, 1) == SmartPointHostAccess.GreatherThanProtocol)
                            {
                                getMore += SmartPointHostAccess.GreatherThanText;
                            }
                            else
                            {
                                getMore += tmpResult.Substring(i, 1);
                            }

                            stringSize++;
                            if (stringSize == 64)
                            {
                                getMore += SmartPointHostAccess.entryTagCloseXML;
                                if (this.terminalGetMore && this.terminalIgnoreFirst && first)
                                {
                                    getMore = getMore.Substring(0, getMore.LastIndexOf(SmartPointHostAccess.LineTagOpenText));
                                    //The '1' represents the number of chars to subtract 
                                    nLine--;
                                }

                                first = false;
                                stringSize = 0;
                            }
                        }
                    }

                    //// This was added in here because the actual host sends trailer of "D " (tab blank or \x09\x20 ), which results
                    // in an extraneous response each time.
                    if (tmpResult.Length > 0)
                    {
                        getMore += SmartPointHostAccess.entryTagCloseXML;
                        if (this.terminalGetMore && this.terminalIgnoreFirst && first)
                        {
                            getMore = getMore.Substring(0, getMore.LastIndexOf(SmartPointHostAccess.LineTagOpenText));
                            //The '1' represents the number of chars to subtract 
                            nLine--;
                        }
                    }

                    //// get rid of the tabs since we use tab to replace protocol dectected character
                    getMore = getMore.Replace(SmartPointHostAccess.TabChar, string.Empty);
                    this.ResponseXML = SmartPointHostAccess.ResponseOpenTag + getMore + SmartPointHostAccess.ResponseCloseTag;
                }
            }

            // Clearing this releases the WaitFor loops in MakeEntry, GetMore and ExecuteXMLQuery;
            // it runs for terminal, USM and finished structured replies alike.
            this.entryPending = false;

            // Trigger USM light event if is needed
            if (e.ShowUSMLight)
            {
                if (USMReceivedFromHost != null)
                {
                    USMReceivedFromHost(this, e);
                }
            }

            // JNP response conversion is complete setting it back to False
            isDAAFormatRequested = false;
        }

        private void HostPluginInterface_DisconnectedFromHost(object sender, EventArgs e)
        {
            TEConnectivityManager connectionManager = sender as TEConnectivityManager;
            if (connectionManager != null)
            {
                connectionManager.ConnectedToHost -= new EventHandler(HostPluginInterface_ConnectedToHost);
                connectionManager.ConnectError -= new ConnectErrorEventHandler(HostPluginInterface_ConnectError);
                connectionManager.DataReceivedFromHost -= new DataEventHandler(HostPluginInterface_DataReceivedFromHost);
                connectionManager.DisconnectedFromHost -= new EventHandler(HostPluginInterface_DisconnectedFromHost);
                if (connectionManagerList.Contains(connectionManager))
                {
                    bool removeResult = connectionManagerList.Remove(connectionManager);
                }
            }
        }

        private void CreateConnections(IEnumerable<KeyValuePair<string, Dictionary<string, string>>> connections, XMLFileData connectionsDocument, XmlNode rootNode)
        {
            foreach (var conn in connections)
            {
                XmlNode connectionNode = connectionsDocument.CreateNode(rootNode, SmartPointHostAccess.ConnectionNode, null);
                XmlNode connectionId = connectionsDocument.CreateNode(connectionNode, SmartPointHostAccess.IdNode, conn.Key);
                var toListBoolean = new string[] { connectionsDocument.UseSSLFieldName, connectionsDocument.UseDNSFieldName, SmartPointHostAccess.BooleanFallbackFieldName, SmartPointHostAccess.MapSpecialChars, PublicHostAccess.DefaultValueDisableProperties };
                foreach (var iniConn in conn.Value)
                {
                    string tag = iniConn.Key.Replace(' ', '_');
                    if (toListBoolean.Contains(tag))
                    {
                        XmlNode XMLFileData = connectionsDocument.CreateNode(connectionNode, tag, iniConn.Value == SmartPointHostAccess.TrueValueText ? PublicHostAccess.TrueValueText: PublicHostAccess.FalseValueText);
                    }
                    else
                    {
                        XmlNode XMLFileData = connectionsDocument.CreateNode(connectionNode, tag, iniConn.Value);
                    }
                }

                if (!connectionsDocument.XmlDocument.InnerXml.Contains(connectionsDocument.UseSSLFieldName))
                {
                    XmlNode sslNode = connectionsDocument.CreateNode(connectionNode, connectionsDocument.UseSSLFieldName, null);
                    XmlNode sslServerNode = connectionsDocument.CreateNode(connectionNode, SmartPointHostAccess.SSLServerFieldName, null);
                }

                XmlNode postDelay = connectionsDocument.CreateNode(connectionNode, SmartPointHostAccess.PostDelayFieldName, null);
            }
        }

        /// <summary>
        /// It deletes, modifies and creates new connections using the given ini and connection xml file
        /// </summary>
        /// <param name="sourceIniFileData">Ini configuration file</param>
        /// <param name="fileName">(Target) connection xml configuration file</param>
        private void UpdateSmartPointConnectionFileIfIniFileModified(IniFileData sourceIniFileData, string fileName)
        {
            var fieldsToComapreForUpdate = new[]{SmartPointHostAccess.MapSpecialChars, SmartPointHostAccess.PrimaryIpcServerFieldName, SmartPointHostAccess.SecondaryIpcServerFieldName};
            if (!File.Exists(fileName))
            {
                return;
            }

            var smartPointConnectionFile = this.LoadXMLConnectionsFile(fileName);
            var smartPointConnection = smartPointConnectionFile.ConnectionList;
            var connectionsDocument = new XMLFileData(fileName);
            XmlNode rootNode = connectionsDocument.GetElement(SmartPointHostAccess.ConnectionsTag);

            //Delete
            var existingConnectionKeyToDelete = sourceIniFileData.ConnectionList.Where(iniconn => smartPointConnection.ContainsKey(iniconn.Key) && iniconn.Key != PublicHostAccess.DefaultConnectionName && iniconn.Value.Any(iniconnkeyvalue => fieldsToComapreForUpdate.Contains(iniconnkeyvalue.Key) && ((iniconnkeyvalue.Key == SmartPointHostAccess.MapSpecialChars && Convert.ToBoolean(Convert.ToInt16(iniconnkeyvalue.Value)) != bool.Parse(smartPointConnection[iniconn.Key][iniconnkeyvalue.Key])) || (iniconnkeyvalue.Key != SmartPointHostAccess.MapSpecialChars && iniconnkeyvalue.Value != smartPointConnection[iniconn.Key][iniconnkeyvalue.Key])))).Select(x => x.Key).ToList();
            if (existingConnectionKeyToDelete.Any())
            {
                existingConnectionKeyToDelete.ForEach(c =>
                {
                    var removeChild = rootNode.RemoveChild(connectionsDocument.GetElement("Id[text()='" + c + "']").ParentNode);
                });
                connectionsDocument.Save(fileName);
            }

            //Add
            var newConnectionKeyAdded = sourceIniFileData.ConnectionIds.Except(smartPointConnectionFile.ConnectionIds).ToList().Union(existingConnectionKeyToDelete);
            if (!newConnectionKeyAdded.Any())
            {
                return;
            }

            this.CreateConnections(sourceIniFileData.ConnectionList.Where(k => newConnectionKeyAdded.Contains(k.Key)), connectionsDocument, rootNode);
            connectionsDocument.Save(fileName);
            return;
        }

        public void UpdateElsavanConnection(XmlNode node)
        {
            IniFileData iniFileData = (IniFileData)this.iniFile;

            if (!string.IsNullOrEmpty(iniFileData.ConnectionList.FirstOrDefault(c => c.Key == node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText).Key))
            {
                if (node.SelectNodes(SmartPointHostAccess.IdNode) != null)
                {
                    iniFileData.SetConnectionProperty(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText, SmartPointHostAccess.IATAIdFieldName, node.SelectNodes(SmartPointHostAccess.IATAIdFieldName).Item(0).InnerText);
                    iniFileData.SetConnectionProperty(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText, SmartPointHostAccess.PrimaryIpcServerFieldName, node.SelectNodes(SmartPointHostAccess.PrimaryIpcServerFieldName).Item(0).InnerText);
                    iniFileData.SetConnectionProperty(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText, SmartPointHostAccess.SecondaryIpcServerFieldName, node.SelectNodes(SmartPointHostAccess.SecondaryIpcServerFieldName).Item(0).InnerText);
                    iniFileData.SetConnectionProperty(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText, SmartPointHostAccess.BooleanFallbackFieldName, node.SelectNodes(SmartPointHostAccess.BooleanFallbackFieldName).Item(0).InnerText == PublicHostAccess.TrueValueText ? PublicHostAccess.YesDowncasedText : PublicHostAccess.NO_DownCasedText);
                    iniFileData.SetConnectionProperty(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText, SmartPointHostAccess.PrimaryIpcServerDnsNameFieldName, node.SelectNodes(SmartPointHostAccess.PrimaryIpcServerDnsNameFieldName).Item(0).InnerText);
                    iniFileData.SetConnectionProperty(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText, SmartPointHostAccess.SSLServerFieldName, node.SelectNodes(SmartPointHostAccess.SSLServerFieldName).Item(0).InnerText);
                    iniFileData.SetConnectionProperty(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText, SmartPointHostAccess.BolFallBackFieldName, node.SelectNodes(SmartPointHostAccess.BolFallBackFieldName).Item(0).InnerText == PublicHostAccess.TrueValueText ? PublicHostAccess.YesDowncasedText : PublicHostAccess.NO_DownCasedText);
                    iniFileData.SetConnectionProperty(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText, SmartPointHostAccess.UseDNSFieldName, node.SelectNodes(SmartPointHostAccess.UseDNSFieldName).Item(0).InnerText == PublicHostAccess.TrueValueText ? PublicHostAccess.YesDowncasedText : PublicHostAccess.NO_DownCasedText);
                    iniFileData.SetConnectionProperty(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText, SmartPointHostAccess.UseSSLFieldName, node.SelectNodes(SmartPointHostAccess.UseSSLFieldName).Item(0).InnerText == PublicHostAccess.TrueValueText ? PublicHostAccess.YesDowncasedText : PublicHostAccess.NO_DownCasedText);
                    iniFileData.SetConnectionProperty(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText, SmartPointHostAccess.MapSpecialChars, node.SelectNodes(SmartPointHostAccess.PostDelayFieldName).Item(0).InnerText == PublicHostAccess.DefaultValueFalse ? PublicHostAccess.YesDowncasedText : PublicHostAccess.NO_DownCasedText);
                    if (node.SelectNodes(SmartPointHostAccess.PostDelayFieldName).Item(0).InnerText == PublicHostAccess.DefaultValueFalse)
                    {
                        iniFileData.SetConnectionProperty(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText, SmartPointHostAccess.PostDelayFieldName, PublicHostAccess.DefaultValueFalse);
                        iniFileData.SetConnectionProperty(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText, SmartPointHostAccess.TerminalInputCharacterMapFileName, PublicHostAccess.TerminalCharacterMapInStandardFileName);
                        iniFileData.SetConnectionProperty(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText, SmartPointHostAccess.TerminalOutputCharacterMapFileName, PublicHostAccess.TerminalCharacterMapOutStandardFileName);
                        iniFileData.SetConnectionProperty(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText, SmartPointHostAccess.StructuredInputCharacterMapFileName, PublicHostAccess.StructuredCharacterMapInStandardFileName);
                        iniFileData.SetConnectionProperty(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText, SmartPointHostAccess.StructuredOutputCharacterMapFileName, PublicHostAccess.StructuredCharacterMapOutStandardFileName);
                        return;
                    }

                    iniFileData.SetConnectionProperty(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText, SmartPointHostAccess.PostDelayFieldName, PublicHostAccess.DefaultValueTrue);
                    iniFileData.SetConnectionProperty(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText, SmartPointHostAccess.TerminalInputCharacterMapFileName, PublicHostAccess.TerminalCharacterMapInApolloElsavanMappedFileName);
                    iniFileData.SetConnectionProperty(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText, SmartPointHostAccess.TerminalOutputCharacterMapFileName, PublicHostAccess.TerminalCharacterMapOutApolloElsavanMappedFileName);
                    iniFileData.SetConnectionProperty(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText, SmartPointHostAccess.StructuredInputCharacterMapFileName, PublicHostAccess.StructuredCharacterMapInApolloElsavanMappedFileName);
                    iniFileData.SetConnectionProperty(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText, SmartPointHostAccess.StructuredOutputCharacterMapFileName, PublicHostAccess.StructuredCharacterMapOutApolloElsavanMappedFileName);
                }
            }
        }

        public void AddElsavanConnection (XmlNode node)
        {
            IniFileData iniFileData = (IniFileData)this.iniFile;

            Dictionary<string, string> connectionSettings = new Dictionary<string, string>();
            connectionSettings[SmartPointHostAccess.IATAIdFieldName] = (node.SelectNodes(SmartPointHostAccess.IATAIdFieldName).Item(0).InnerText);
            connectionSettings[SmartPointHostAccess.PrimaryIpcServerFieldName] = (node.SelectNodes(SmartPointHostAccess.PrimaryIpcServerFieldName).Item(0).InnerText);
            connectionSettings[SmartPointHostAccess.SecondaryIpcServerFieldName] = (node.SelectNodes(SmartPointHostAccess.SecondaryIpcServerFieldName).Item(0).InnerText);
            connectionSettings[SmartPointHostAccess.BooleanFallbackFieldName] = node.SelectNodes(SmartPointHostAccess.BooleanFallbackFieldName).Item(0).InnerText == PublicHostAccess.TrueValueText ? PublicHostAccess.YesDowncasedText : PublicHostAccess.NO_DownCasedText;
            connectionSettings[SmartPointHostAccess.PrimaryIpcServerDnsNameFieldName] = node.SelectNodes(SmartPointHostAccess.PrimaryIpcServerDnsNameFieldName).Item(0).InnerText;
            connectionSettings[SmartPointHostAccess.SSLServerFieldName] = node.SelectNodes(SmartPointHostAccess.SSLServerFieldName).Item(0).InnerText;
            connectionSettings[SmartPointHostAccess.BolFallBackFieldName] = node.SelectNodes(SmartPointHostAccess.BolFallBackFieldName).Item(0).InnerText == PublicHostAccess.TrueValueText ? PublicHostAccess.YesDowncasedText : PublicHostAccess.NO_DownCasedText;
            connectionSettings[SmartPointHostAccess.UseDNSFieldName] = node.SelectNodes(SmartPointHostAccess.UseDNSFieldName).Item(0).InnerText == PublicHostAccess.TrueValueText ? PublicHostAccess.YesDowncasedText : PublicHostAccess.NO_DownCasedText;
            connectionSettings[SmartPointHostAccess.UseSSLFieldName] = node.SelectNodes(SmartPointHostAccess.UseSSLFieldName).Item(0).InnerText == PublicHostAccess.TrueValueText ? PublicHostAccess.YesDowncasedText : PublicHostAccess.NO_DownCasedText;
            connectionSettings[SmartPointHostAccess.MapSpecialChars] = node.SelectNodes(SmartPointHostAccess.PostDelayFieldName).Item(0).InnerText == PublicHostAccess.DefaultValueFalse ? PublicHostAccess.YesDowncasedText : PublicHostAccess.NO_DownCasedText;
            connectionSettings[PublicHostAccess.DefaultValueDisableProperties] = PublicHostAccess.YesDowncasedText;
            connectionSettings[SmartPointHostAccess.SSLServerFieldName] = connectionSettings[SmartPointHostAccess.SSLServerFieldName] ?? "";
            if (node.SelectNodes(SmartPointHostAccess.PostDelayFieldName).Item(0).InnerText == PublicHostAccess.DefaultValueFalse)
            {
                connectionSettings[SmartPointHostAccess.PostDelayFieldName] = PublicHostAccess.DefaultValueFalse;
                connectionSettings[SmartPointHostAccess.TerminalInputCharacterMapFileName] = PublicHostAccess.TerminalCharacterMapInStandardFileName;
                connectionSettings[SmartPointHostAccess.TerminalOutputCharacterMapFileName] = PublicHostAccess.TerminalCharacterMapOutStandardFileName;
                connectionSettings[SmartPointHostAccess.StructuredInputCharacterMapFileName] = PublicHostAccess.StructuredCharacterMapInStandardFileName;
                connectionSettings[SmartPointHostAccess.StructuredOutputCharacterMapFileName] = PublicHostAccess.StructuredCharacterMapOutStandardFileName;
            }
            else
            {
                connectionSettings[SmartPointHostAccess.PostDelayFieldName] = PublicHostAccess.DefaultValueTrue;
                connectionSettings[SmartPointHostAccess.TerminalInputCharacterMapFileName] = PublicHostAccess.TerminalCharacterMapInApolloElsavanMappedFileName;
                connectionSettings[SmartPointHostAccess.TerminalOutputCharacterMapFileName] = PublicHostAccess.TerminalCharacterMapOutApolloElsavanMappedFileName;
                connectionSettings[SmartPointHostAccess.StructuredInputCharacterMapFileName] = PublicHostAccess.StructuredCharacterMapInApolloElsavanMappedFileName;
                connectionSettings[SmartPointHostAccess.StructuredOutputCharacterMapFileName] = PublicHostAccess.StructuredCharacterMapOutApolloElsavanMappedFileName;
            }

            iniFileData.ConnectionList.Add(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText, connectionSettings);
            iniFileData.ConnectionIds.Add(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText);
            iniFileData.UpdateIniFileString();            
        }

        public void DeleteElsavanConnection(XmlNode node)
        {
            IniFileData iniFileData = (IniFileData)this.iniFile;

            iniFileData.ConnectionIds.Remove(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText);
            var removeResult = iniFileData.ConnectionList.Remove(node.SelectNodes(SmartPointHostAccess.IdNode).Item(0).InnerText);
            iniFileData.UpdateIniFileString();            
        }

        public int NumberConnectionList()
        {
            int numberConnections = 0;

            if (connectionManagerList != null)
            {
                numberConnections = connectionManagerList.Count;
            }

            return numberConnections;
        }

        #endregion
    }
}
