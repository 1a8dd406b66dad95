using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Timers;
using Fenvato.HostAccess.Dictionary;
using Fenvato.HostAccess.Helpers;
using Fenvato.HostAccess.HostSupport.Interface;
using Fenvato.HostAccess.IpcHandler;

namespace Fenvato.HostAccess.ElsavanApolloHostPlugin
{
    [HostSupportPlugin]
    internal class ElsavanApolloHostPlugin : IHostSupportPlugin, IDisposable
    {

        #region Member Variables

        private IpcHandler.IpcHandler ipcHandler = null;

        private string GTIDToUse = string.Empty;
        private bool connected = false;

        private int connectTimeout = 5000;

        private string cachedUsername = string.Empty;
        private string cachedPassword = string.Empty;

        private string hostAlias = string.Empty;
        private Enumerations.GdsEnvironment gdsEnvironment;

        private string outstandingRequestPendingConnect = string.Empty;
        private string outstandingRequestPendingConnectDestinationWindow = string.Empty;

        private bool IsOutstandingRequestStructuredData = false;


        private byte byLdvToUse = 0;

        private bool useSSL;

        /// <summary>
        /// Timer to track the timeout for a response from the host
        /// </summary>
        System.Timers.Timer timerConnectionResponseTimer = null;

        private const int SSL_CONNECTION_TIMEOUT = 5000;
        private const int SSL_CONNECTION_MAX_TIMEOUT = 30000;

        #endregion // Member Variables

        #region Constructor
        internal ElsavanApolloHostPlugin()
        {
        }
        #endregion // Constructor

        #region IHostSupportPlugin Members

        /// <summary>
        /// Deals with a connection request to the host.  This may or may not actually connect
        /// immediately to the host depending on how the plugin works
        /// </summary>
        /// <param name="gTID">GTID of the terminal to connect</param>
        /// <param name="username">Optional username to use to log into the host (simulator cares about this, GDS does not)</param>
        /// <param name="password">Optional password to use to log into the host (simulator cares about this, GDS does not)</param>
        /// <param name="server">String of hostname of the plugin machine running the simulator app</param>
        /// <param name="endpoint">String IP of the plugin machine running the  simulator app</param>
        /// <param name="connectionId">Unique connection ID to use when making IPC client connection</param>
        public void ConnectToHostAsync(string gTID, string username, string password, string server, string endpoint, string port, string connectionId)
        {
            cachedUsername = username;
            cachedPassword = password;

            hostAlias = string.Empty;
            gdsEnvironment = Enumerations.GdsEnvironment.UNKNOWN;

            this.GTIDToUse = gTID;
            // The LDV is derived from the GTID here and may later be replaced by host replies in
            // ipcHandler_DataReceived.
            byLdvToUse = HostAccessHelper.CalculateLDV(GTIDToUse);

            // The handler is reused across reconnects and its event handlers are attached only
            // when it is created, so after a disconnect sets it to null the next connect wires
            // them again.
            if (ipcHandler == null)
            {
                ipcHandler = new IpcHandler.IpcHandler(connectionId, server);
                ipcHandler.Connected += ipcHandler_ConnectedV2;
                ipcHandler.Disconnected += ipcHandler_Disconnected;
                ipcHandler.DataReceived += ipcHandler_DataReceived;
            }

            ipcHandler.GTID = gTID;

            // The setting is in seconds; values outside 5 to 30 seconds, or values that do not
            // parse, fall back to 5 seconds, so a setting of 12 gives a 12000 ms timeout.
            if (int.TryParse(ConfigurationManager.AppSettings[ElsavanPluginConstants.CONNECT_TIMEOUT_SETTING], out connectTimeout))
            {
                connectTimeout *= 1000;
                if (connectTimeout < SSL_CONNECTION_TIMEOUT || connectTimeout > SSL_CONNECTION_MAX_TIMEOUT)
                {
                    connectTimeout = SSL_CONNECTION_TIMEOUT;
                }
            }
            else
            {
                connectTimeout = SSL_CONNECTION_TIMEOUT;
            }

            // A new timer is created on every connect attempt, and ConnectedV2 or Dispose only
            // stop the most recent one.
            timerConnectionResponseTimer = new System.Timers.Timer(connectTimeout);
            // If no Connected event arrives in time, the timer disposes itself, tears down the IPC
            // link and reports a TIMEOUT connect error.
            timerConnectionResponseTimer.Elapsed += delegate (object s, ElapsedEventArgs args)
            {
                ((System.Timers.Timer)s).Stop();
                ((System.Timers.Timer)s).Dispose();

                DisconnectFromHostAsync();

                ConnectErrorEventArgs connectErrorArgs = new ConnectErrorEventArgs(ConnectErrorResult.TIMEOUT);
                OnConnectError(connectErrorArgs);
            };
            timerConnectionResponseTimer.Start();

            // Connect runs on a pool thread so this method returns at once; success or failure
            // comes back through the events and the timer.
            ThreadPool.QueueUserWorkItem(delegate (object obj)
            {
                ipcHandler.Connect(endpoint, port, username, password, server);
            });
        }

        /// <summary>
        /// Send a request to the host.  The plugin must call OnDataReceivedFromHost in response to
        /// this request (possibly delayed, if that is how the plugin works).
        /// </summary>
        /// <param name="hostRequest">A ':' prefixed string that we will send to the destination based on what 
        /// we know about this connection</param>
        /// <param name="destinationWindow">The destionation window that any response should go to</param>
        /// <returns></returns>
        public void SendRequestToHostAsync(string hostRequest, string destinationWindow, bool isMapped)
        {
            bool intercepted = false;

            bool changeit = false;

            // Local commands are answered here with a display prompt and never reach the host; the
            // record commands are rewritten into structured requests.
            switch (hostRequest.ToUpper())
            {
                case ElsavanPluginConstants.HOST_VERSION:
                    string hostVersion = ConfigurationManager.AppSettings[ElsavanPluginConstants.HOST_VERSION] ?? ElsavanPluginConstants.NO_HOST_VERSION;
                    string response = ElsavanPluginConstants.HOST_VERSION + hostVersion + Environment.NewLine + ElsavanPluginConstants.HOST_DISPLAY_PROMPT;
                    this.OnDataReceivedFromHost(new DataEventArgs(response, false, false, 0, LineWriteMode.NEXT_LINE, false, destinationWindow, false, null, false));
                    intercepted = true;
                    break;
                case ElsavanPluginConstants.MY_GTID:
                    string myGtid = GTIDToUse;
                    // Two leading zeros are stripped for display, which assumes
                    // MY_GTID_LEADING_ZEROS is two characters long.
                    if (myGtid.StartsWith(ElsavanPluginConstants.MY_GTID_LEADING_ZEROS))
                    {
                        myGtid = myGtid.Substring(2);
                    }

                    string gtidResponse = ElsavanPluginConstants.MY_GTID_RESPONSE + myGtid + Environment.NewLine + ElsavanPluginConstants.HOST_DISPLAY_PROMPT;
                    this.OnDataReceivedFromHost(new DataEventArgs(gtidResponse, false, false, 0, LineWriteMode.NEXT_LINE, false, destinationWindow, false, null, false));
                    intercepted = true;
                    break;
                case ElsavanPluginConstants.CURRENT_TIME:
                    string time = DateTime.Now.ToLocalTime().ToLongTimeString();
                    string timeResponse = ElsavanPluginConstants.CURRENT_TIME_RESPONSE + time + Environment.NewLine + ElsavanPluginConstants.HOST_DISPLAY_PROMPT;
                    this.OnDataReceivedFromHost(new DataEventArgs(timeResponse, false, false, 0, LineWriteMode.NEXT_LINE, false, destinationWindow, false, null, false));
                    intercepted = true;
                    break;
                case ElsavanPluginConstants.PLUGIN_VERSION:
                    string pluginVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();
                    string pluginResponse = ElsavanPluginConstants.PLUGIN_VERSION_RESPONSE + pluginVersion + Environment.NewLine + ElsavanPluginConstants.HOST_DISPLAY_PROMPT;
                    this.OnDataReceivedFromHost(new DataEventArgs(pluginResponse, false, false, 0, LineWriteMode.NEXT_LINE, false, destinationWindow, false, null, false));
                    intercepted = true;
                    break;
                case ElsavanPluginConstants.GATEWAY:
                    string gateway = ElsavanPluginConstants.GATEWAY_RESPONSE + TranslateHostAlias(hostAlias) + Environment.NewLine + ElsavanPluginConstants.HOST_DISPLAY_PROMPT;
                    this.OnDataReceivedFromHost(new DataEventArgs(gateway, false, false, 0, LineWriteMode.NEXT_LINE, false, destinationWindow, false, null, false));
                    intercepted = true;
                    break;
                case ElsavanPluginConstants.LOG_OFF_GATEWAY:
                    string gatewayLogOff = ElsavanPluginConstants.HOST_DISPLAY_PROMPT;
                    this.OnDataReceivedFromHost(new DataEventArgs(gatewayLogOff, false, false, 0, LineWriteMode.NEXT_LINE, false, destinationWindow, false, null, false));
                    intercepted = true;
                    break;
                case ElsavanPluginConstants.GETRECORD:
                    hostRequest = "*GR1E\r";
                    changeit = true;
                    break;
                case ElsavanPluginConstants.GETCHANGEDRECORD:
                    hostRequest = "*GR1F\r";
                    changeit = true;
                    break;
                case ElsavanPluginConstants.NETSTAGERECORD:
                    hostRequest = "*GR1G\r";
                    changeit = true;
                    break;
            }

            if (!intercepted && ipcHandler != null)
            {
                // Rewritten record requests go out as structured data with isMapped forced to
                // false.
                if (changeit)
                {
                    ipcHandler.SendStructuredDataRequestAsync(hostRequest, GTIDToUse, byLdvToUse, false, destinationWindow);
                    return;
                }

                // Like the other send methods, nothing is sent when no connect has created
                // ipcHandler.
                ipcHandler.SendTerminalRequestAsync(hostRequest, GTIDToUse, byLdvToUse, isMapped, destinationWindow);
            }
        }

        internal string TranslateHostAlias(string hostAlias)
        {
            string retVal = hostAlias;

            // Unrecognised aliases are returned unchanged without a suffix.
            switch(hostAlias.ToUpper())
            {
                case ElsavanEnvOptions.SIMULATOR:
                    retVal += " (Simulator via IPC connection)";
                    break;
                case ElsavanEnvOptions.TRAINING:
                    retVal += " (Training via IPC connection)";
                    break;
                case ElsavanEnvOptions.TEST:
                    retVal += " (Test via IPC connection)";
                    break;
                case ElsavanEnvOptions.PRODUCTION:
                    retVal += " (Production via IPC connection)";
                    break;
                case ElsavanEnvOptions.FOSIMULATOR:
                    retVal += " (Focal Point Simulator via IPC connection)";
                    break;
                case ElsavanEnvOptions.UNKNOWN:
                    retVal += " (Unknown Host via IPC connection)";
                    break;

            }


            return retVal;
        }

        public void SendRequestToHostAsync(byte[] hostRequestBytes, string responseDestinationWindow)
        {
            if (ipcHandler != null)
            {
                ipcHandler.SendDataAsync(hostRequestBytes);
            }
        }

        public void SendRequestToHostAsync(byte[] hostRequestBytes, int hostRequestLength, string responseDestinationWindow)
        {
            // Only the first hostRequestLength bytes are copied; a length larger than the source
            // array makes Array.Copy throw.
            byte[] newByteArray = new Byte[hostRequestLength];
            Array.Copy(hostRequestBytes, newByteArray, hostRequestLength);
            SendRequestToHostAsync(newByteArray, responseDestinationWindow);
        }

        /// <summary>
        /// Deals with a programmatic request to the host.  This may or may not actually connect
        /// immediately to the host depending on how the plugin works
        /// </summary>
        /// <param name="hostRequest">String of Host Request</param>
        /// <param name="destinationWindow">Destination window of response from host</param>
        public void SendProgrammaticRequestToHostAsync(string hostRequest, string destinationWindow)
        {
            if (ipcHandler != null)
            {
                ipcHandler.SendStructuredDataRequestAsync(hostRequest, GTIDToUse, byLdvToUse, false, destinationWindow);
            }
        }

        /// <summary>
        /// The host access core is telling you it wants to disconnect from the host 
        /// </summary>
        public void DisconnectFromHostAsync()
        {
            if (ipcHandler != null)
            {
                // The handlers are detached before the reference is released, so this instance
                // gets no more events even when the shared handler stays alive for other users.
                ipcHandler.Connected -= ipcHandler_ConnectedV2;
                ipcHandler.Disconnected -= ipcHandler_Disconnected;
                ipcHandler.DataReceived -= ipcHandler_DataReceived;
                // The IPC link is closed and forgotten only when the last reference is released.
                if (ipcHandler.DecRef() == 0)
                {
                    ipcHandler.Disconnect();
                    ipcHandler = null;
                    connected = false;
                }
            }
        }

        /// <summary>
        /// For instances where the identifier for the GDS terminal is different from that of 
        /// the HostAccess standard, this property will return the identifier for the host connection that will need to be synced up.  
        /// For this plugin, this is the GTID to attach to this plugin
        /// </summary>
        public string TerminalIdentifier
        {
            get
            {
                // Leading zeros are removed, for example a GTID of 00ABC1 gives ABC1; an all-zero
                // GTID gives an empty string.
                return GTIDToUse.TrimStart(new char[] { '0' });
            }
        }

        /// <summary>
        /// Event raised when the connection process has been completed successfully and the plugin is ready
        /// to serve requests from Host Access Core
        /// </summary>
        public event EventHandler ConnectedToHost;
        protected virtual void OnConnectedToHost(EventArgs e)
        {
            EventHandler eh = ConnectedToHost;
            if (eh != null)
                eh(this, e);
        }

        /// <summary>
        /// Event raised when the plugin has been disconnected from the Host
        /// </summary>
        public event EventHandler DisconnectedFromHost;
        protected virtual void OnDisconnectedFromHost(EventArgs e)
        {
            EventHandler eh = DisconnectedFromHost;
            if (eh != null)
                eh(this, e);
        }


        /// <summary>
        /// Event raised when data has been received from the Host
        /// </summary>
        public event DataEventHandler DataReceivedFromHost;
        protected virtual void OnDataReceivedFromHost(DataEventArgs e)
        {
            var handler = DataReceivedFromHost;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Event raised when an error occurred connecting to the host
        /// </summary>
        public event ConnectErrorEventHandler ConnectError;
        protected virtual void OnConnectError(ConnectErrorEventArgs e)
        {
            var handler = ConnectError;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion // IHostSupportPlugin Members

        #region IPCHandler Callbacks

        /// <summary>
        /// Data received from the host process
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">IpcDataReceivedEventArgs</param>
        private void ipcHandler_DataReceived(object sender, IpcDataReceivedEventArgs e)
        {
            // Replies are decoded as Windows-1252, so each byte maps to exactly one character and
            // the fixed offsets used below match byte positions.
            string responseText = Encoding.GetEncoding(1252).GetString(e.DataResponse.responseData);

            // Structured data keeps its field boundaries by turning the start-of-text and
            // start-of-formatted-data markers into the delimiter, while terminal text simply drops
            // them.
            if (e.DataResponse.formatInd ==
                DataFormatIndicator.ELSAVAN_ADP_STRUCTURED_DATA)
            {
                responseText = responseText.Replace(ElsavanPluginConstants.START_OF_TEXT_CHARACTER, ElsavanPluginConstants.STRUCTURED_DATA_DELIMITER);
                responseText = responseText.Replace(ElsavanPluginConstants.START_OF_FORMATTED_DATA_CHARACTER, ElsavanPluginConstants.STRUCTURED_DATA_DELIMITER);
            }
            else
            {
                responseText =
                    responseText.Replace(ElsavanPluginConstants.START_OF_TEXT_CHARACTER, "");
                responseText =
                    responseText.Replace(ElsavanPluginConstants.START_OF_FORMATTED_DATA_CHARACTER, "");
            }

            string sResponseText = responseText;

            bool replaceLastLine = false;
            bool wrappedLine = false;
            bool clearInputBufferOnError = false;

            int columnToStartWriting = 0;
            LineWriteMode lwm;

            switch (e.DataResponse.cmd)
            {
                //Line replace, response based on Device Destination
                case 16:
                case 17:
                    lwm = LineWriteMode.SEE_STARTLINE;
                    columnToStartWriting = e.DataResponse.la;
                    replaceLastLine = false;
                    wrappedLine = false;
                    break;

                //Line continuation - presentation space wrapped
                case 18:
                    lwm = LineWriteMode.AFTER_CARET;
                    replaceLastLine = false;
                    wrappedLine = true;
                    break;

                //Input error – clear Input buffer
                case 19:
                    clearInputBufferOnError = true;
                    replaceLastLine = false;
                    wrappedLine = false;
                    lwm = LineWriteMode.AFTER_CARET;
                    break;

                // Command 25 leaves the write mode to the line-advance switch below, which always
                // assigns it.
                case 25: //programmatic request response using *LLLL\r or *L\r LL = Line number, 1 = column 1 
                    break;
            }

            // The line-advance code overrides any write mode chosen by the command switch, so
            // cases 16 and 17 above only keep their effect through the column set there when the
            // code here is 12 or 16.
            switch (e.DataResponse.la) //Line Advance code
            {
                case 12:
                    lwm = LineWriteMode.NEXT_LINE;
                    break;

                case 16:
                    lwm = LineWriteMode.AFTER_CARET;
                    break;

                default:
                    lwm = LineWriteMode.SEE_STARTLINE;
                    // Any other line-advance code is treated as an ASCII digit giving the start
                    // column, for example a code of 51 ('3') writes from column 3.
                    columnToStartWriting = e.DataResponse.la - 48;
                    break;
            }

            // 0 or 1 or a new ldv
            if (e.DataResponse.newLdv == 255)
            {
                byLdvToUse = HostAccessHelper.CalculateLDV(GTIDToUse);
            }
            else if (e.DataResponse.newLdv > 0)
            {
                if (e.DataResponse.newLdv < 255)
                {
                    byLdvToUse = e.DataResponse.newLdv;
                }
            }

            bool structuredData = e.DataResponse.formatInd == DataFormatIndicator.ELSAVAN_ADP_STRUCTURED_DATA;

            bool enableAutoUniqueDelete = true;
            if (structuredData)
            {
                // The ePNR check reads fixed offsets up to 30, so shorter structured blocks skip
                // it and keep auto unique delete enabled.
                if (e.DataResponse.responseData.Length >= 32)
                {
                    // Check for ePNR
                    char cEPNR = responseText[19];

                    string sDELI = string.Concat(responseText[20], responseText[21]);

                    char cAMOC = responseText[30];                  //Character class of the block when created by RT: A=Elsavan, N=Access

                    if (cEPNR == ElsavanPluginConstants.EPNR_INDICATOR)
                    {
                        // Auto unique delete is turned off only for an ePNR block whose DELI is
                        // the unmodified id and whose AMOC marks it as created by Access.
                        if (sDELI == ElsavanPluginConstants.UnmodifiedDeliId && cAMOC == ElsavanPluginConstants.AccessAmocCode)
                        {
                            enableAutoUniqueDelete = false;
                        }
                    }
                }

            }

            DataEventArgs dea = new DataEventArgs(sResponseText, replaceLastLine, wrappedLine,
                                                  columnToStartWriting, lwm, clearInputBufferOnError,
                                                  e.DataResponse.destinationWindow, structuredData, e.DataResponse.responseData, enableAutoUniqueDelete);

            OnDataReceivedFromHost(dea);
        }


        /// <summary>
        /// Socket disconnect event takes care of telling our controller that we've disconnected
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        void ipcHandler_Disconnected(object sender, EventArgs e)
        {
            // On a host-side disconnect the handlers are detached and one reference released; the
            // link is closed when that was the last reference, and the handler is cleared here.
            connected = false;

            ipcHandler.Connected -= ipcHandler_ConnectedV2;
            ipcHandler.Disconnected -= ipcHandler_Disconnected;
            ipcHandler.DataReceived -= ipcHandler_DataReceived;
            var ret =ipcHandler.DecRef();
            if (ret == 0)
            {
                ipcHandler.Disconnect();
            }
            ipcHandler = null;
            OnDisconnectedFromHost(new EventArgs());
        }

        /// <summary>
        /// Socket OnConnected event takes care of telling our controller that we've
        /// connected to the host.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void ipcHandler_ConnectedV2(object sender, EventArgs e)
        {
            connected = true;

            // Stopping the timer prevents a late timeout from tearing down a connection that has
            // already succeeded.
            if (timerConnectionResponseTimer != null)
            {
                timerConnectionResponseTimer.Stop();
                timerConnectionResponseTimer.Dispose();
            }

            OnConnectedToHost(new EventArgs());

        }
        #endregion // IPCHandler Callbacks

        #region Dispose
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the timer is released here; the IPC handler is released through
                // DisconnectFromHostAsync.
                if (timerConnectionResponseTimer != null)
                {
                    timerConnectionResponseTimer.Dispose();
                }

                timerConnectionResponseTimer = null;

            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
