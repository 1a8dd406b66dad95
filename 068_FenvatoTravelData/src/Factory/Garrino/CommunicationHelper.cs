/*
 * Runs one terminal session to a host through a PriveNo TerminalConnection, and every caller
 * shares it through Instance. OpenConnection picks the gateway address, either the one given or
 * one looked up by pool, then opens the connection and waits for the wired-up callback. It then
 * signs on if the host asks and sends a DIR ping when DeviceType is Dir. SendCommand and
 * SendDirPingCommand block: each resets MessageRecievedEvent, sends, and waits until a connection
 * handler sets the event or the DIRTimeOut period runs out. The handlers write GatewayResponse,
 * Status and TransactionInProgress, and the blocked sender then reads them. RefereshPoolList sets
 * DeviceType from the first named pool, so it decides whether OpenConnection pings.
 */
namespace Fenvato.TravelData.Factory.Garrino
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.Linq;
    using System.Text;
    using System.Threading;

    using PriveNo;

    using Fenvato.TravelData.Helpers;
    using Fenvato.TravelData.Properties;

    /// <summary>CommunicationHelper</summary>
    public class CommunicationHelper
    {
        #region Fields

        /// <summary>
        /// Sent by SendDirPingCommand. It is also compared with request so that ping replies are
        /// recognised in IsCompleteResponse and are not raised as extra responses.
        /// </summary>
        private const string DirPingCommand = "#DIRMQ#PING";
        /// <summary>
        /// SendCommand returns this as the response when a DIR request gets no reply within
        /// GetDIRTimeout, instead of an empty string.
        /// </summary>
        private const string DirTimeOutResponse = "DIR1DAV0000001350001J1J0011J1JAU00000001010101000000000000000012116200$00000000000113AST244.114/ERR2322RC2250000001*REQ TIMED OUT    00>";
        /// <summary>
        /// SendCommand returns this when a non-DIR command gets no reply in time.
        /// </summary>
        private const string TerminalTimeOutResponse = ">";
        /// <summary>
        /// If a DIR reply contains this text, IsCompleteResponse accepts the reply and replaces it
        /// with this exact text.
        /// </summary>
        private const string PreviousTransactionInProgress = "PREVIOUS ENTRY IN PROGRESS";
        /// <summary>
        /// A DIR reply containing this text is rewritten into DirErrorFormat by
        /// SetDirErrorResponse.
        /// </summary>
        private const string NoParticipatingAirlineResponse = " NO PARTICIPATING AIRLINE DISPLAY";
        private const string InValidCurrencyResponse = "INVALID CURRENCY";
        /// <summary>
        /// Started by ConnectHostSystem and by every status callback when idle. Its DoWork returns
        /// at once, so the worker mostly serves to raise its completion callback.
        /// </summary>
        private readonly BackgroundWorker bw = new BackgroundWorker();
        /// <summary>
        /// SetDirErrorResponse fills the {0} slot with error text cut or padded to exactly 50
        /// characters, so the text around it stays at fixed positions.
        /// </summary>
        private const string DirErrorFormat = "DIR1DFA0000001690001J1J0011J1JAU00000001010101000000000000000020318020$00000000000114FARE269.114/ERR2572RC2580000001*{0}00>";

        /// <summary>
        /// Created on first access to Instance and then reused.
        /// </summary>
        private static CommunicationHelper instance;
        /// <summary>The host response event</summary>
        public AutoResetEvent HostResponseEvent = new AutoResetEvent(false);
        /// <summary>The message recieved event</summary>
        public AutoResetEvent MessageRecievedEvent = new AutoResetEvent(false);
        /// <summary>The session opened event</summary>
        public AutoResetEvent SessionOpenedEvent = new AutoResetEvent(false);
        /// <summary>The locker</summary>
        public object Locker = new object();

        /// <summary>
        /// Set when a DIR reply says the host connection is not validated. The next DIR SendCommand
        /// then sends a ping first. A ping that is answered in time clears it.
        /// </summary>
        private bool dirPingRequired;

        /// <summary>
        /// Null means the setting has not been read yet. After the first read it holds the
        /// decrypted value, or the raw setting if decryption failed.
        /// </summary>
        private string garrinoClientId;
        private string bsiaSignOn;
        /// <summary>
        /// The last command sent. IsCompleteResponse and the message handler read it to tell ping
        /// replies from command replies. Writers take Locker.
        /// </summary>
        private string request;
        /// <summary>
        /// Kept so that SendCommand writes asterisks to the trace instead of the sign-on text.
        /// </summary>
        private string signOnCommand;
        /// <summary>
        /// This and the next two fields keep the last OpenConnection options, so that
        /// TerminalDisconnectedEvent can reopen the session with the same settings.
        /// </summary>
        private bool lastIsSSL;
        private bool lastIsPublic;
        private bool lastIsEncryptionRequired;
        #endregion  

        #region Constructors and Destructors

        /// <summary>
        /// Private, so Instance is the only way to get an object. The worker handlers are attached
        /// here once for the object's lifetime.
        /// </summary>
        private CommunicationHelper()
        {
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += new DoWorkEventHandler(DoWork);
            bw.ProgressChanged += new ProgressChangedEventHandler(ProgressChanged);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkCompleted);
            IsDirPingComplete = false;
        }
        #endregion 

        #region Public Events       
        /// <summary>
        /// The on display egateway response message.
        /// </summary>
        public event EventHandler<ResponseEventArgs> OnDisplayEgatewayResponseMessage;
        #endregion

        #region Public Properties

        /// <summary>The communication helper</summary>
        public static CommunicationHelper Instance
        {
            // The first caller creates the object; later callers get the same one.
            get { return (instance) ?? (instance = new CommunicationHelper()); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the DIR ping is complete.
        /// </summary>
        public bool IsDirPingComplete { get; internal set; }

        /// <summary>The welneZa Request Timeout</summary>
        public int WelnezaRequestTimeout { get; internal set; }


        /// <summary>Gets the connection</summary>
        public TerminalConnection Connection { get; private set; }

        /// <summary>
        /// Gets or sets the device type.
        /// </summary>
        public EGatewayDeviceType DeviceType { get; internal set; }

        /// <summary>
        /// Gets if a transaction is in progress
        /// </summary>
        public bool TransactionInProgress { get; private set; }

        /// <summary>
        /// Gets or sets the pool name.
        /// </summary>
        public string PoolName { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether is direct connect.
        /// </summary>
        public bool IsDirectConnect { get; internal set; }

        /// <summary>
        /// Gets or sets the ip.
        /// </summary>
        public string Ip { get; internal set; }

        /// <summary>
        /// Gets or sets the connection id.
        /// </summary>
        public string ConnectionId { get; internal set; }

        /// <summary>The status</summary>
        public string Status { get; set; }

        /// <summary>The gateway response</summary>
        public string GatewayResponse { get; set; }

        /// <summary>The local status</summary>
        public string LocalStatus { get; set; }

        /// <summary>The gateway</summary>
        public string Gateway { get; set; }
        
        /// <summary>
        /// Gets factory name.
        /// </summary>
        public string FactoryName { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether is dir.
        /// </summary>
        public bool IsDIR { get; set; }

        /// <summary>
        /// Reads the setting on first use, decrypts it with EncryptionHelper.Key and caches it. If
        /// decryption throws, the error is logged and the encrypted text is cached and returned.
        /// </summary>
        internal string GarrinoClientId
        {
            get
            {
                if (garrinoClientId == null)
                {
                    garrinoClientId = Settings.Default.GarrinoClientId;

                    try
                    {
                        garrinoClientId = EncryptionHelper.DecryptStringAES(garrinoClientId, EncryptionHelper.Key);
                    }
                    catch (Exception ex)
                    {
                        TraveldataTracing.WriteFactoryError("GarrinoClientId", ex.Message, "Garrino");
                    }
                }

                return garrinoClientId;
            }
        }

        private string GarrinoBsiaSignOn
        {
            get
            {
                // Cached the same way as GarrinoClientId; on a decryption failure the undecrypted
                // setting is kept and later used as the sign-on command.
                if (bsiaSignOn == null)
                {
                    bsiaSignOn = Settings.Default.GarrinoBsiaSignOn;

                    try
                    {
                        bsiaSignOn = EncryptionHelper.DecryptStringAES(bsiaSignOn, EncryptionHelper.Key);
                    }
                    catch (Exception ex)
                    {
                        TraveldataTracing.WriteFactoryError("GarrinoBsiaSignOn", ex.Message, "Garrino");
                    }
                }

                return bsiaSignOn;
            }
        }
        #endregion 

        #region Public Methods and Operators

        /// <summary>
        /// Gets the response.
        /// </summary>
        /// <param name="ip">
        /// The ip.
        /// </param>
        /// <param name="connectionId">
        /// The connection id.
        /// </param>
        /// <param name="poolName">
        /// The pool name.
        /// </param>
        /// <param name="isSSL">
        /// The is ssl.
        /// </param>
        /// <param name="isPubilc">
        /// The is pubilc.
        /// </param>
        /// <returns>
        /// Key Value Pair of string.
        /// </returns>
        public KeyValuePair<string, string> GetGateway(string ip, string connectionId, string poolName, bool isSSL = false, bool isPubilc = false)
        {
            string responseMessage = string.Empty;
            // CdsInterface fills responseMessage through the ref parameter. The pair returns the
            // gateway as Key and that message as Value.
            string gateway = CdsInterface.GetPoolInformation(ip, connectionId, poolName, isSSL, isPubilc, ref responseMessage);
            return new KeyValuePair<string, string>(gateway, responseMessage);
        }

        /// <summary>
        /// Opens the connection.
        /// </summary>
        /// <param name="poolName">
        /// The pool name.
        /// </param>
        /// <param name="isDirectConnect">
        /// The is direct connect.
        /// </param>
        /// <param name="gateway">
        /// The gateway.
        /// </param>
        /// <param name="ip">
        /// The ip.
        /// </param>
        /// <param name="connectionId">
        /// The connection id.
        /// </param>
        /// <param name="factoryName">
        /// The factory Name.
        /// </param>
        /// <param name="isSSL">
        /// The is SSL.
        /// </param>
        /// <param name="isPubilc">
        /// The is pubilc.
        /// </param>
        /// <param name="isEncryptionRequired">
        /// The is encryption required.
        /// </param>
        public void OpenConnection(string poolName, bool isDirectConnect, string gateway, string ip, string connectionId, string factoryName, bool isSSL = false, bool isPubilc = false, bool isEncryptionRequired = false)
        {
            // Every argument is stored before the connection is attempted, so a later reconnect
            // from TerminalDisconnectedEvent can replay this call.
            IsDirectConnect = isDirectConnect;
            Ip = ip;
            PoolName = poolName;
            ConnectionId = connectionId;
            FactoryName = factoryName;
            lastIsSSL = isSSL;
            lastIsPublic = isPubilc;
            lastIsEncryptionRequired = isEncryptionRequired;

            // With direct connect the gateway argument is used as given. Otherwise the pool lookup
            // supplies it, and the lookup's message (Value) is dropped.
            if (isDirectConnect)
            {
                Gateway = gateway;
            }
            else
            {
                KeyValuePair<string, string> response = GetGateway(ip, connectionId, poolName, isSSL, isPubilc);
                Gateway = response.Key;
            }

            EncryptionStatus encType = isEncryptionRequired ? EncryptionStatus.NeedsEncrypting : EncryptionStatus.NotEncrypted;

            Connection = new TerminalConnection(Gateway, connectionId, poolName, encType, string.Empty, string.Empty);
            // Handlers are attached before Open, so a wired-up callback raised during or right
            // after opening reaches TerminalWiredUpEvent.
            Connection.MessageReceivedEvent += TerminalMessageReceivedEvent;
            Connection.StatusReceivedEvent += TerminalStatusReceivedEvent;
            Connection.TerminalDisconnectedEvent += TerminalDisconnectedEvent;
            Connection.TerminalDisposedEvent += TerminalDisposedEvent;
            Connection.TerminalWiredUpEvent += TerminalWiredUpEvent;

            // Reset before Open, so a signal left over from an earlier session cannot end the wait
            // below early.
            SessionOpenedEvent.Reset();
            Connection.Open();

            // Waits up to 10000 ms for TerminalWiredUpEvent to set the event. On timeout it logs
            // and returns without sign-on or ping, and Connection stays assigned.
            if (SessionOpenedEvent.WaitOne(10000, false) == false)
            {
                TraveldataTracing.WriteFactoryError("priveNo.OpenConnection", "eGateway FAILED TO OPEN CONNECTION.", FactoryName);
                return;
            }

            // Sends KGB and signs on only if the host's reply asks for it.
            CheckHostSignOnStatus();
            // DeviceType is whatever was last set, for example by RefereshPoolList. While it is
            // Unknown or Crt, no ping is sent here.
            if (DeviceType == EGatewayDeviceType.Dir)
            {
                SendDirPingCommand();
            }
        }

        /// <summary>
        /// Sends the command.
        /// </summary>
        /// <param name="command">
        /// The command.
        /// </param>
        /// <param name="isDIRRQ">
        /// The is DIR RQ.
        /// </param>
        /// <returns>
        /// The Sendcommand Response.
        /// </returns>
        public string SendCommand(string command, bool isDIRRQ = false)
        {
            // IsDIR decides how TerminalMessageReceivedEvent decodes the reply and whether
            // IsCompleteResponse must accept it before the wait ends.
            IsDIR = isDIRRQ;
            // While this is true, replies are not raised through OnDisplayEgatewayResponseMessage.
            // The message handler clears it once a reply completes the command.
            TransactionInProgress = true;
            // Sends the ping first only for DIR requests, only after the host has asked for one,
            // and only on a DIR device.
            if (isDIRRQ && dirPingRequired && DeviceType == EGatewayDeviceType.Dir)
            {
                SendDirPingCommand();
            }

            lock (Locker)
            {
                request = command;
            }

            TraveldataTracing.WriteFactoryWarning("priveNo.SendCommand", command == signOnCommand ? "********" : command, FactoryName);
            // The request is encoded with the system default code page, while replies are decoded
            // as ASCII in the message handler.
            byte[] requestMessage = Encoding.Default.GetBytes(command);
            // Cleared so that the reply to a previous command is not returned if this one fails.
            GatewayResponse = string.Empty;
            // Reset comes before Send, so a reply that arrives quickly is not cleared before the
            // wait.
            MessageRecievedEvent.Reset();
            Connection.Send(requestMessage);

            // The same timeout applies to DIR and non-DIR commands. For example, the default 40000
            // ms is logged as 40 seconds.
            if (MessageRecievedEvent.WaitOne(this.GetDIRTimeout(), false) == false)
            {
                TraveldataTracing.WriteFactoryError("priveNo.SendCommand", "eGateway FAILED to receive response after " + (GetDIRTimeout() / 1000) + " seconds.", FactoryName);
                GatewayResponse = isDIRRQ ? DirTimeOutResponse : TerminalTimeOutResponse;
                TransactionInProgress = false;
            }

            // For DIR replies IsCompleteResponse blanks this text, so this exact match mainly
            // catches a non-DIR reply equal to it. Only IsDirPingComplete is cleared;
            // dirPingRequired is left unchanged.
            if (GatewayResponse == "Host connection not validated, Ping host.")
            {
                IsDirPingComplete = false;
            }

            return GatewayResponse;
        }

        /// <summary>
        /// Sends the DIR ping command.
        /// </summary>
        /// <returns>
        /// The Response.
        /// </returns>
        public string SendDirPingCommand()
        {
            // Unlike SendCommand, this does not set TransactionInProgress. Because request equals
            // DirPingCommand, its replies are still not raised as extra responses.
            string command = DirPingCommand;
            IsDIR = true;
            lock (Locker)
            {
                request = DirPingCommand;
            }

            byte[] requestMessage = Encoding.Default.GetBytes(command);
            GatewayResponse = string.Empty;
            MessageRecievedEvent.Reset();
            Connection.Send(requestMessage);

            // Any Set within the timeout counts as success: an accepted ping reply, a Disconnected
            // or Rejected status in ProgressChanged, or the disconnect and dispose handlers.
            if (MessageRecievedEvent.WaitOne(this.GetDIRTimeout(), false) == false)
            {
                TraveldataTracing.WriteFactoryError("priveNo.SendDirPingCommand", "eGateway FAILED to receive DirPing REQUEST COMPLETE after " + (GetDIRTimeout() / 1000) + " seconds.", FactoryName);
                IsDirPingComplete = false;
            }
            else
            {
                IsDirPingComplete = true;
                dirPingRequired = false;
            }

            return GatewayResponse;
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        public void CloseConnection()
        {
            // Resetting first stops a stale signal from satisfying a later wait. Setting
            // HostResponseEvent releases anything waiting on it.
            MessageRecievedEvent.Reset();
            HostResponseEvent.Set();
            Connection.SendClose();

            // Pauses 250 ms between sending the close and detaching handlers.
            Thread.Sleep(250);

            // Handlers are detached before Disconnect, so the disconnect callback cannot run
            // TerminalDisconnectedEvent, which would reopen the session.
            Connection.MessageReceivedEvent -= TerminalMessageReceivedEvent;
            Connection.StatusReceivedEvent -= TerminalStatusReceivedEvent;
            Connection.TerminalDisconnectedEvent -= TerminalDisconnectedEvent;
            Connection.TerminalDisposedEvent -= TerminalDisposedEvent;
            Connection.TerminalWiredUpEvent -= TerminalWiredUpEvent;

            Connection.Disconnect(true);
            Connection.Dispose();
            // After this, SendCommand or CloseConnection throws until OpenConnection assigns a new
            // connection.
            Connection = null;
            IsDirPingComplete = false;

            lock(Locker)
            {
                this.GatewayResponse = string.Empty;
                this.request = string.Empty;
            }
        }

        /// <summary>
        /// Refereshes Pool List.
        /// </summary>
        /// <param name="ipAddress">
        /// The ip address.
        /// </param>
        /// <param name="connectionId">
        /// The connection id.
        /// </param>
        /// <param name="isSSL">
        /// The is SSL.
        /// </param>
        /// <param name="isPublic">isPublic.</param>
        /// <returns>
        /// The list of <see cref="Pool"/>.
        /// </returns>
        public List<Pool> RefereshPoolList(string ipAddress, string connectionId, bool isSSL = false, bool isPublic = false)
        {
            string responseMessage = string.Empty;

            List<Pool> pools = CdsInterface.GetAllWorkstationDevicesEx(ipAddress, connectionId, isSSL, isPublic, ref responseMessage);

            // The first pool with a non-empty name sets DeviceType for the whole helper. If no
            // pool has a name, DeviceType keeps its previous value.
            Pool firstPoolWithName = pools.FirstOrDefault(pool => !string.IsNullOrEmpty(pool.PoolName));

            if (firstPoolWithName != null)
            {
                this.SetDeviceType(firstPoolWithName);
            }

            return pools;
        }

        /// <summary>
        /// Connect Host System.
        /// </summary>
        /// <returns>
        /// The response.
        /// </returns>
        public string ConnectHostSystem()
        {
            // Starts the worker only when it is idle, then sends ZUCOV SYSN as a non-DIR command
            // and returns its reply.
            if (!bw.IsBusy)
            {
                bw.RunWorkerAsync();
            }

            return SendCommand("ZUCOV SYSN");
        }
        #endregion 

        #region Public Delegates

        /// <summary>
        /// To handle Response new request
        /// </summary>
        public event ResponseHandler ResponseReceived;

        /// <summary>
        /// The on response reached.
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        protected virtual void OnResponseReached(ResponseEventArgs e)
        {
            // Copies the delegate to a local first, so a handler removed after the null check does
            // not cause a null call.
            ResponseHandler handler = ResponseReceived;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns at most length characters. For example, a 60-character source with length 50
        /// keeps its first 50 characters.
        /// </summary>
        private static string Truncate(string source, int length)
        {
            if (source.Length > length)
            {
                return source.Substring(0, length);
            }

            return source;
        }

        /// <summary>
        /// Takes the text after the last dot of FactoryName. For example,
        /// "X.Y.EGateWayWorldspanFactory" gives "EGateWayWorldspanFactory". If there is no dot, the
        /// name stays empty and the Garrino sign-on is used.
        /// </summary>
        private void CheckHostSignOnStatus()
        {
            string factoryName = string.Empty;
            int lastIndex = FactoryName.LastIndexOf('.');
            if (lastIndex != -1)
            {
                factoryName = FactoryName.Substring(lastIndex + 1);
            }

            // Signs on only when the reply to KGB contains "SINE IN" or "SIGN IN". Any other reply
            // leaves the session as it is.
            string response = SendCommand("KGB");
            if ((response.Contains("SINE IN")) || (response.Contains("SIGN IN")))
            {
                string bsiaSignOn = GarrinoBsiaSignOn ?? string.Empty;
                if (factoryName.Equals("EGateWayWorldspanFactory"))
                {
                    // For that factory the sign-on text comes from the WorldspanBsiaSignOn app
                    // setting instead, and a missing setting becomes empty.
                    bsiaSignOn = ConfigurationManager.AppSettings["WorldspanBsiaSignOn"] ?? string.Empty;
                }

                // An empty sign-on text is logged as an error and no sign-on command is sent.
                if (bsiaSignOn != string.Empty)
                {
                    // Stored before sending, so SendCommand masks this command in the trace.
                    signOnCommand = bsiaSignOn;
                    SendCommand(bsiaSignOn);
                }
                else
                {
                    TraveldataTracing.WriteFactoryError("priveNo.CheckHostSignOnStatus", "BSI Login retrieval failed.", FactoryName);
                }
            }
        }

        /// <summary>
        /// Returns right away. It only marks the run cancelled when cancellation is pending.
        /// </summary>
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            if (worker != null && worker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // Status is null until a connection handler sets it. StartsWith then throws, and
                // the general catch logs it.
                if (Status.StartsWith("Open"))
                {
                }
                else if (Status == "Disconnected")
                {
                    // Wakes any sender blocked in SendCommand or SendDirPingCommand, which then
                    // returns whatever GatewayResponse holds.
                    MessageRecievedEvent.Set();
                }
                else if (Status == "Rejected")
                {
                    MessageRecievedEvent.Set();
                }
            }
            catch (System.InvalidOperationException exc)
            {
                TraveldataTracing.WriteFactoryError("ProgressChanged", exc.Message, "Garrino");
            }
            catch (Exception exc)
            {
                TraveldataTracing.WriteFactoryError("ProgressChanged", exc.Message, "Garrino");
            }
        }

        private void WorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (e.Cancelled)
                {
                }
                else if (Status.StartsWith("Open"))
                {
                }
                else if (Status == "Disconnected")
                {
                }
                else if (Status == "Rejected")
                {
                }
                else
                {
                }
            }
            catch (System.InvalidOperationException exc)
            {
                TraveldataTracing.WriteFactoryError("WorkCompleted", exc.Message, "Garrino");
            }
            catch (Exception exc)
            {
                TraveldataTracing.WriteFactoryError("WorkCompleted", exc.Message, "Garrino");
            }
        }

        /// <summary>
        /// Reads DIRTimeOut on every call. A missing or empty setting gives 40000 ms, and "30000"
        /// gives 30000 ms. A setting that is not an integer makes TryParse leave value at 0.
        /// </summary>
        private int GetDIRTimeout()
        {
            string timeOut = ConfigurationManager.AppSettings["DIRTimeOut"];
            int value = 40000;
            if (!string.IsNullOrEmpty(timeOut))
            {
                int.TryParse(timeOut, out value);
            }

            return value;
        }

        private void SetDeviceType(Pool pool)
        {
            // Compares the text form of the pool's device type: "DIR" maps to Dir, "CRT" maps to
            // Crt, and any other text maps to Unknown.
            switch (pool.DeviceType.ToString())
            {
                case "DIR":
                    DeviceType = EGatewayDeviceType.Dir;
                    break;
                case "CRT":
                    DeviceType = EGatewayDeviceType.Crt;
                    break;

                default:
                    DeviceType = EGatewayDeviceType.Unknown;
                    break;
            }
        }

        private string SetDirErrorResponse(string errorText)
        {
            // For example, " NO PARTICIPATING AIRLINE DISPLAY" is 33 characters and gets 17
            // trailing spaces to reach 50.
            errorText = Truncate(errorText, 50).PadRight(50);
            return string.Format(DirErrorFormat, errorText);
        }

        private void RaiseOnEGatewayExtraResponse(string terminalResponse)
        {
            // Nothing is raised when the current response starts with DIR0, DIR1, R1DPS or REQUEST
            // COMPLETE. Only other text reaches the display event.
            if ((GatewayResponse.StartsWith("DIR0")) || (GatewayResponse.StartsWith("DIR1")) || (GatewayResponse.StartsWith("R1DPS")))
            {
                return;
            }
            else if (GatewayResponse.StartsWith("REQUEST COMPLETE"))
            {
                return;
            }

            if (OnDisplayEgatewayResponseMessage != null)
            {
                // Before display, ']' becomes '>' and each '|' becomes a line break.
                terminalResponse = terminalResponse.Replace("]", ">");
                terminalResponse = terminalResponse.Replace("|", Environment.NewLine);

                var ev = new ResponseEventArgs();
                ev.ResponseText = terminalResponse;

                this.OnDisplayEgatewayResponseMessage.Invoke(this, ev);
            }
        }

        private void TerminalMessageReceivedEvent(Object sender,
                                          MessageReceivedEventArgs e)
        {
            try
            {
                byte[] buffer = e.GetData();

                // A DIR reply is decoded from the whole buffer. Other replies skip two bytes from
                // e.Offset. For example, offset 0 and length 10 decode bytes 2 to 9 as 8
                // characters.
                GatewayResponse = IsDIR ? Encoding.ASCII.GetString(buffer, 0, buffer.Length) : Encoding.ASCII.GetString(buffer, (int)e.Offset + 2, (int)e.Length - 2);

                // Trailing NUL characters are removed before the response is logged and matched.
                GatewayResponse = GatewayResponse.TrimEnd((char)0);
                TraveldataTracing.WriteFactoryWarning("priveNo.thisTerm_MessageReceivedEvent", GatewayResponse, FactoryName);
                // Raised as an extra response only when no command is waiting and the last request
                // was not the ping.
                if ((!TransactionInProgress) && (this.request != DirPingCommand))
                {
                    this.RaiseOnEGatewayExtraResponse(GatewayResponse);
                }

                // For DIR, a partial reply that IsCompleteResponse rejects only overwrites
                // GatewayResponse, and the sender keeps waiting for the next message. A non-DIR
                // reply ends the wait on its first message.
                if (IsDIR)
                {
                    if (this.IsCompleteResponse())
                    {
                        MessageRecievedEvent.Set();
                        TransactionInProgress = false;
                    }
                }
                else
                {
                    MessageRecievedEvent.Set();
                    TransactionInProgress = false;
                }
            }
            catch (Exception ex)
            {
                // On a decoding error the exception message becomes the response, and the sender
                // is woken so it does not wait for the timeout.
                GatewayResponse = ex.Message;
                MessageRecievedEvent.Set();
                TransactionInProgress = false;
                TraveldataTracing.WriteFactoryError("TerminalMessageReceivedEvent", ex.Message, "Garrino");
            }
        }

        /// <summary>
        /// Marks the session Disconnected and wakes any waiting sender. On OSI_REJECT the response
        /// becomes a fixed reject message. It does not reconnect.
        /// </summary>
        private void TerminalDisposedEvent(Object sender,
                                   TerminalDisconnectEventArgs e)
        {
            try
            {
                Status = "Disconnected";
                if (e.RejectReason == TerminalMessageType.OSI_REJECT)
                {
                    GatewayResponse = "OSI_REJECT received from the gateway";
                }

                MessageRecievedEvent.Set();
                TransactionInProgress = false;
            }
            catch (Exception ex)
            {
                TraveldataTracing.WriteFactoryError("TerminalDisposedEvent", ex.Message, "Garrino");
            }
        }

        private void TerminalDisconnectedEvent(Object sender,
                                   TerminalDisconnectEventArgs e)
        {
            try
            {
                TraveldataTracing.WriteFactoryWarning("priveNo.TerminalDisconnectedEvent", "Gateway Session being Disconnected, closing connection.", FactoryName);
                // Wakes the waiting sender first, so it returns before the reconnect below, which
                // can block for up to 10 seconds.
                Status = "Disconnected";
                if (e.RejectReason == TerminalMessageType.OSI_REJECT)
                {
                    GatewayResponse = "OSI_REJECT received from the gateway";
                }

                MessageRecievedEvent.Set();
                TransactionInProgress = false;
                // The session is closed and opened again here with the SSL, public and encryption
                // settings of the previous session.
                CloseConnection();
                TraveldataTracing.WriteFactoryWarning("priveNo.TerminalDisconnectedEvent", "New Gateway Connection being attempted....", FactoryName);

                // Replays the stored options. Without direct connect, OpenConnection looks the
                // gateway up again and ignores the stored Gateway.
                this.OpenConnection(this.PoolName, this.IsDirectConnect, this.Gateway, this.Ip, this.ConnectionId, this.FactoryName, this.lastIsSSL, this.lastIsPublic, this.lastIsEncryptionRequired);
                TraveldataTracing.WriteFactoryWarning("priveNo.TerminalDisconnectedEvent", "New Gateway Connection opened....", FactoryName);
            }
            catch (Exception ex)
            {
                TraveldataTracing.WriteFactoryError("TerminalDisconnectedEvent", ex.Message, "Garrino");
            }
        }

        private void TerminalWiredUpEvent(object sender, int leid)
        {
            try
            {
                // Formats the id in hex. For example, leid 255 gives "Open: FF, " followed by the
                // gateway, which the "Open" checks match.
                Status = string.Format("Open: {0:X}, {1}", leid, Gateway);
                SessionOpenedEvent.Set();
            }
            catch (Exception ex)
            {
                TraveldataTracing.WriteFactoryError("TerminalWiredUpEvent", ex.Message, "Garrino");
            }
        }

        /// <summary>
        /// Checks are tried in order and the first match wins. Several rewrite GatewayResponse to a
        /// fixed text; for example, any reply containing "AP*INVALID FUNCTION" becomes exactly
        /// that. Returning false keeps the DIR sender waiting. This method locks on the object, not
        /// on Locker.
        /// </summary>
        private bool IsCompleteResponse()
        {
            lock (this)
            {
                if (GatewayResponse.Contains("AP*INVALID FUNCTION"))
                {
                    GatewayResponse = "AP*INVALID FUNCTION";
                    if (request == DirPingCommand)
                    {
                        IsDirPingComplete = true;
                    }

                    return true;
                }
                else if (GatewayResponse.Contains(PreviousTransactionInProgress))
                {
                    GatewayResponse = PreviousTransactionInProgress;
                    if (request == DirPingCommand)
                    {
                        IsDirPingComplete = true;
                    }

                    return true;
                }
                else if ((request == DirPingCommand) && (GatewayResponse.StartsWith("REQUEST COMPLETE")))
                {
                    IsDirPingComplete = true;
                    return true;
                }
                else if (GatewayResponse.Contains("Host connection not validated, Ping host"))
                {
                    // Schedules a ping for the next DIR command and returns an empty response for
                    // this one.
                    dirPingRequired = true;
                    GatewayResponse = string.Empty;
                    return true;
                }
                else if ((request.StartsWith("DIR")) && ((GatewayResponse.StartsWith("DIR0")) || (GatewayResponse.StartsWith("DIR1"))))
                {
                    return true;
                }
                else if (GatewayResponse.Contains(NoParticipatingAirlineResponse))
                {
                    // The text is rewritten into the fixed DIR error layout, so callers can read
                    // it like other DIR replies.
                    GatewayResponse = SetDirErrorResponse(NoParticipatingAirlineResponse);
                    return true;
                }
                else if (GatewayResponse.Contains(InValidCurrencyResponse))
                {
                    GatewayResponse = SetDirErrorResponse(InValidCurrencyResponse);
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Records the status text and starts the idle worker. On WS_SESSION_CLOSED it disconnects
        /// and disposes the connection, and Connection stays assigned.
        /// </summary>
        private void TerminalStatusReceivedEvent(Object sender, MessageReceivedEventArgs e)
        {
            LocalStatus = string.Format("Status Received: {0}\r\n", e.Status);
            if (!bw.IsBusy)
            {
                bw.RunWorkerAsync();
            }

            switch (e.Status)
            {
                case StatusType.WS_SESSION_CLOSED:
                    GatewayResponse = LocalStatus + " welneZa session has been closed.";
                    Connection.Disconnect(true);
                    Connection.Dispose();
                    break;

                default:
                    break;
            }
        }
        #endregion
    }
}
