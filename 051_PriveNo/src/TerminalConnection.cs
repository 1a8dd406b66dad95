using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using CppEncryption;

namespace PriveNo
{
    /// <summary>
    ///     Class that models the actual Terminal connection to the EGH. 
    /// </summary>
    public class TerminalConnection : IDisposable
    {
        /// <summary>
        ///     Abstraction of the TV ID, which allows for runtime binding of 
        ///     the TerminalValue
        /// </summary>
        internal string connectionID;

        internal string poolID;

        private bool isDisposed = false;

        /// <summary>
        ///     This member is used to communicate with the Client
        /// </summary>
        internal ClientInterface clientInterface;

        /// <summary>
        ///     Encryptor used for the key exchange with the EGH.
        /// </summary>
        internal CppEncryption.WelnezaEncryption myEncryptor;

        /// <summary>
        /// Set only by Open when no gateway name is given.
        /// </summary>
        internal bool TerminalJustCantConnect = false;
        /// <summary>
        /// The Port that will be connected to. 
        /// </summary>
        private int m_remotePort = 4000;

        /// <summary>
        ///     The Port that will be connected to. 
        /// </summary>
        public int RemotePort
        {
            get { return m_remotePort; }
            set { m_remotePort = value; }
        }


        /// <summary>
        ///     The accessor for the TV ID, the Identification of the Terminal on the 
        ///     remote (Server) side.
        /// </summary>
        public string TerminalValue
        {
            get { return connectionID; }
        }
        
        /// <summary>
        ///     Reconnect to the EGH after being disconnected.
        /// </summary>
        public void Open()
        {
            IPAddress ServerAddress;
            try
            {
                // An empty or null gateway leaves hostSocket null, so the check below disposes the
                // terminal.
                if (myGateway != String.Empty && myGateway != null)
                {
                    // Resolve IP address of the Server
                    ServerAddress = GetConnectionInfo(myGateway);
                    // Open Host socket, and connect to the specified server 
                    hostSocket = new HostSocket(ServerAddress, m_remotePort, myGateway, this);
                }
                else TerminalJustCantConnect = true;
            }
            catch (Exception ex)
            {
                // Any failure while allocating disposes the terminal, which raises
                // TerminalDisposedEvent.
                ClientInterface.ClientLogException("Error allocating connection for " + connectionID, ex);
                Dispose();
                return;
            }

            if (hostSocket == null)
            {
                Dispose();
                return;
            }

            // The handlers are attached only after the HostSocket constructor returns.
            hostSocket.WiredUpEvent += new HostSocket.WiredUpEventHandler(hostSocket_WiredUpEvent);
            hostSocket.DisconnectedEvent += new HostSocket.DisconnectedEventHandler(hostSocket_DisconnectedEvent);
        }

        private void hostSocket_DisconnectedEvent(object sender)
        {
            // Losing the socket always ends this terminal.
            Dispose();
        }

        /// <summary>
        ///     Called when the host socket is wired up; passes the event on to subscribers.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="LEID"></param>
        public void hostSocket_WiredUpEvent(object sender, int LEID)
        {
            NotifyWiredUp(LEID);
        }

        /// <summary>
        ///     The local reference to the host server's <see cref="HostSocket"/>
        /// </summary>
        private HostSocket hostSocket = null;

        /// <summary>
        ///     os_close reason code received from server
        /// </summary>
        private TerminalMessageType rejectReason = TerminalMessageType.Undefined;
        /// <summary>
        ///     os_close reason code received from server
        /// </summary>
        public TerminalMessageType RejectReason
        {
            get { return rejectReason; }
            set { rejectReason = value; }
        }

        private TerminalStatus status = TerminalStatus.NotRegistered;
        /// <summary>
        ///     Status of the connection (like Encryption)
        /// </summary>
        public TerminalStatus Status
        {
            get { return status; }
            set { status = value; }
        }

        private EncryptionStatus encryptStatus = EncryptionStatus.NotEncrypted;
        /// <summary>
        ///     The ecnryption Status of this Terminal.
        /// </summary>
        public EncryptionStatus EncryptStatus
        {
            get { return encryptStatus; }
            set { encryptStatus = value; }
        }

        /// <summary>
        /// Open treats both empty and null as having no gateway.
        /// </summary>
        internal string myGateway="";
        /// <summary>
        ///     Error Event occured.
        /// </summary>
        private TerminalErrorEventHandler terminalErrorEvent;
        /// <summary>
        ///     Triggered When Error occurs
        /// </summary>
        public event TerminalErrorEventHandler TerminalErrorEvent
        {
            add { terminalErrorEvent += value; }
            remove { terminalErrorEvent -= value; }
        }

        /// <summary>
        ///     Connection wired Event occured.
        /// </summary>
        private TerminalWiredUpEventHandler terminalWiredUpEvent;
        /// <summary>
        ///     Triggered When Wired Up
        /// </summary>
        public event TerminalWiredUpEventHandler TerminalWiredUpEvent
        {
            add { terminalWiredUpEvent += value; }
            remove { terminalWiredUpEvent -= value; }
        }

        /// <summary>
        ///     Message Status Event occured.
        /// </summary>
        private StatusReceivedEventHandler statusReceivedEvent;
        /// <summary>
        ///     Triggered when status message received from server.
        /// </summary>
        public event StatusReceivedEventHandler StatusReceivedEvent
        {
            add { statusReceivedEvent += value; }
            remove { statusReceivedEvent -= value; }
        }

        private MessageReceivedEventHandler messageReceivedEvent;
        /// <summary>
        ///     Triggered when any message is received from EgH .  
        /// </summary>
        public event MessageReceivedEventHandler MessageReceivedEvent
        {
            add { messageReceivedEvent += value; }
            remove { messageReceivedEvent -= value; }
        }

        private MessageSentEventHandler messageSentEvent;
        /// <summary>
        ///     Triggered When a Message is sent 
        /// </summary>
        public event MessageSentEventHandler MessageSentEvent
        {
            add { messageSentEvent += value; }
            remove { messageSentEvent -= value; }
        }

        private MessageSendingEventHandler messageSendingEvent;
        /// <summary>
        ///     Triggered When a Message is sending 
        /// </summary>
        public event MessageSendingEventHandler MessageSendingEvent
        {
            add { messageSendingEvent += value; }
            remove { messageSendingEvent -= value; }
        }

        private TerminalDisconnectedEventHandler terminalDisconnectedEvent;

        /// <summary>
        ///     Triggered When disconnected from server
        /// </summary>
        public event TerminalDisconnectedEventHandler TerminalDisconnectedEvent
        {
            add { terminalDisconnectedEvent += value; }
            remove { terminalDisconnectedEvent -= value; }
        }

        /// <summary>
        ///     Terminal disposed Event occured.
        /// </summary>
        private TerminalDisposedEventHandler terminalDisposedEvent;
        /// <summary>
        ///     Triggered When This Terminal is disposed
        /// </summary>
        public event TerminalDisposedEventHandler TerminalDisposedEvent
        {
            add { terminalDisposedEvent += value; }
            remove { terminalDisposedEvent -= value; }
        }

        /// <summary>
        ///     Sometime when we shut down the terminal we want to flush outstanding data.  
        ///     This method will add a "close session" to the queue and the close constructor in terminal will
        ///     be called.  This is the routine that calls Constructmessage with the close commmand.
        /// </summary>
        public void SendClose()
        {
            if (isDisposed) return;
            if (isDisposed)
            {
                return;
            }
            if (hostSocket == null || hostSocket.state != SocketState.Connected)
            {
                ClientInterface.ClientLogItem("Terminal not connected yet!", EventLogEntryType.FailureAudit);
            }
            else
            {
                try
                {

                    OutboundMessage evt = new OutboundMessage(hostSocket);
                    bool encrypt;

                    if (encryptStatus == EncryptionStatus.Encrypted)
                    {
                        encrypt = true;
                    }
                    else
                    {
                        encrypt = false;
                    }
                    try
                    {
                        // The close carries no payload, since length is 0. The one-byte array is
                        // still passed.
                        Byte[] pData = new Byte[1];
                        pData[0] = 0;
                        evt.MsgConstruct(TerminalMessageType.OSI_CLOSE, pData, 0, 0, encrypt);
                    }
                    catch (Exception SendException)
                    {
                        ClientInterface.ClientLogException("Error encrypting data", SendException);
                    }
                    // The close goes on the data queue, not the socket queue.
                    hostSocket.QueueDataSpecificMessage(evt);

                }
                catch (Exception ex)
                {
                    ClientInterface.ClientLogException("Error sending data", ex);
                }
            }
        }

        /// <summary>
        ///     This method does the real work of constructing a message and then calling send.
        ///     + Checks to see if the connection is wired up
        ///     + Construct a Message (creates new Public Event, calls MsgConstruct for formatting)
        ///     + Queue message for sending (socket messages and data messages go to separate queues)
        /// </summary>
        /// <param name="data"></param>
        /// <param name="offset"></param>
        /// <param name="length"></param>
        /// <param name="format"></param>
        public void Send(byte[] data, long offset, long length, FormattingTypes format)
        {
            if (isDisposed) return;
            if (isDisposed)
            {
                return;
            }
            // Nothing is queued while the socket is missing or not connected. Data sent before
            // that point is only logged and is lost.
            if (hostSocket == null || hostSocket.state != SocketState.Connected)
            {
                ClientInterface.ClientLogItem("Terminal not connected yet!", EventLogEntryType.FailureAudit);
            }
            else
            {
                try
                {
                    OutboundMessage evt = new OutboundMessage(hostSocket);
                    bool encrypt;
                    // Only the Encrypted state encrypts. While WaitingToEncrypt, messages go out
                    // unencrypted.
                    if (encryptStatus == EncryptionStatus.Encrypted)
                    {
                        encrypt = true;
                    }
                    else
                    {
                        encrypt = false;
                    }
                    try
                    {
                        evt.MsgConstruct(TerminalMessageType.OSI_DATA2, data, offset, length, encrypt);
                    }

                    catch (Exception SendException)
                    {
                        ClientInterface.ClientLogException("Error encrypting data", SendException);
                    }
                    // SocketMessage uses the socket-specific queue. Every other format, None
                    // included, uses the data queue.
                    if (format == FormattingTypes.SocketMessage)
                        hostSocket.QueueSocketSpecificMessage(evt);
                    else
                        hostSocket.QueueDataSpecificMessage(evt);
                }
                catch (Exception ex)
                {
                    ClientInterface.ClientLogException("Error sending data", ex);
                }
            }
        }

        /// <summary>
        ///     Notifies all subscribers that connection is down and then
        ///     disposes this terminal.
        /// </summary>
        /// <param name="disconnectSocket">
        ///     Not used; the terminal is always disposed.
        /// </param>
        public void Disconnect(bool disconnectSocket)
        {
            // Subscribers get TerminalDisconnectedEvent first, then TerminalDisposedEvent from
            // Dispose().
            if (terminalDisconnectedEvent != null)
            {
                TerminalDisconnectEventArgs evt =
                    new TerminalDisconnectEventArgs(myGateway, rejectReason);
                terminalDisconnectedEvent(this, evt);
            }
            Dispose();
        }
        /// <summary>
        /// Same sequence as Disconnect: the disconnect notification first, then disposal.
        /// </summary>
        public void SocketDisconnected()
        {
            if (terminalDisconnectedEvent != null)
            {
                TerminalDisconnectEventArgs evt =
                    new TerminalDisconnectEventArgs(myGateway, rejectReason);
                terminalDisconnectedEvent(this, evt);
            }
            Dispose();
        }

        /// <summary>
        ///     TerminalConnection constructor
        /// </summary>
        /// <param name="GatewayName"></param>
        /// <param name="ConnectionID"></param>
        /// <param name="POOL"></param>
        /// <param name="ENCSTATUS"></param>
        /// <param name="EventLogName"></param>
        /// <param name="EventSource"></param>
        public TerminalConnection(string GatewayName, string ConnectionID, string POOL, EncryptionStatus ENCSTATUS,
            string EventLogName, string EventSource)
        {
            connectionID = ConnectionID;
            poolID = POOL;
            // Every new terminal starts unregistered, whatever the field initializer says.
            status = TerminalStatus.NotRegistered;
            encryptStatus = ENCSTATUS;
            myGateway = GatewayName;
            // Each terminal owns its own ClientInterface, and Dispose() disposes it.
            clientInterface = new ClientInterface(EventLogName, EventSource);
            // Library errors are forwarded to TerminalErrorEvent through NotifyErrorEvent.
            clientInterface.ErrorEvent += new ErrorEventHandler(clientInterface_ErrorEvent);
        }

        /// <summary>
        ///     Called when a client library error occurs.  This method
        ///     will pass the event straight through to the client side.
        /// </summary>
        /// <param name="sender">the client library object raising the event</param>
        /// <param name="e">contains detailed event information</param>
        private void clientInterface_ErrorEvent(object sender, ErrorEventArgs e)
        {
            NotifyErrorEvent(e);
        }

        /// <summary>
        ///     Function that notifies subscribers of any errors raised
        /// </summary>
        /// <param name="e">Error detals to send upward to subscribers.</param>
        public void NotifyErrorEvent(ErrorEventArgs e)
        {
            if (terminalErrorEvent != null)
                terminalErrorEvent(this, e);
        }

        /// <summary>
        ///     Function that notifies subscribers of any wired events raised
        /// </summary>
        /// <param name="LEID"></param>
        public void NotifyWiredUp(int LEID)
        {
            if (terminalWiredUpEvent != null)
            {
                terminalWiredUpEvent(this, LEID);
            }
        }

        /// <summary>
        ///     Sends the whole buffer as a data message.
        /// </summary>
        /// <param name="data"></param>
        public void Send(Byte[] data)
        {
            try
            {
                // A null data array throws here, and the error is only logged.
                Send(data, 0, data.Length, FormattingTypes.None);
            }

            catch (Exception SendException)
            {
                ClientInterface.ClientLogException("Error in Send", SendException);
            }
        }

        /// <summary>
        ///     Called by the socket after bytes of a message were sent.
        ///     Raises the sent notification once the message is complete.
        /// </summary>
        /// <returns>
        ///     True if the message has been sent completely;
        ///     False otherwise
        /// </returns>
        internal bool isSocketSendComplete(HostSocket hostSock, OutboundMessage msgOut, int bytesSent, SendMsgType sendMsgType)
        {
            if (isDisposed) return false;
            bool retval = msgOut.isMsgSendComplete(bytesSent);
            if (retval)
                MessageSent(retval, msgOut.msgType, msgOut.Buffer, msgOut.BytesSent, bytesSent);
            return retval;
        }

        /// <summary>
        ///     Handle the receipt of a new message from the server.
        ///     This method primarily passes the message up to any subscribers.
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="length"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        internal bool HostMessageReceived(byte[] buffer, long offset, long length, StatusType status)
        {
            // Returns true when disposed or when nobody listens for host responses. Otherwise it
            // returns false, including when the message is passed on to subscribers.
            if (isDisposed) return true;
            if (status == StatusType.WS_HOST_RESPONSE)
            {
                if (messageReceivedEvent != null)
                {
                    // A zero-length host response with a buffer shorter than 40 bytes returns
                    // false without notifying anyone. A null buffer is still passed on.
                    if (length == 0)
                    {
                        if (buffer != null && buffer.Length < 40)
                            return false;
                    }
                    MessageReceivedEventArgs evt =
                        new MessageReceivedEventArgs(this.clientInterface, this, buffer, offset, length, status);
                    messageReceivedEvent(this, evt);
                    // The args are disposed as soon as the handlers return, so handlers should not
                    // hold on to them past the call.
                    evt.Dispose();
                }
                else
                {
                    return true;
                }
            }
            else if (statusReceivedEvent != null)
            {
                MessageReceivedEventArgs evt =
                    new MessageReceivedEventArgs(this.clientInterface, this, buffer, offset, length, status);
                statusReceivedEvent(this, evt);
                evt.Dispose();
            }
            return false;
        }

        internal void MessageSent(bool isComplete, TerminalMessageType msgType, byte[] data, long offset, long length)
        {
            //
            // MessageSentEvent    
            //
            // Notifies the subscriber that a client message has been written out
            // to the network.
            //
            DateTime datetime = System.DateTime.Now;
            // This guard must stay ahead of the hostSocket dereference below, because Dispose sets
            // hostSocket to null.
            if (isDisposed) return;
            if ((msgType == TerminalMessageType.OSI_DATA2
                        || msgType == TerminalMessageType.OSI_DATA)
                && (messageSentEvent != null))
            {
                // The header and trailer lengths come from the socket's msgIn. Only OSI_DATA and
                // OSI_DATA2 messages are reported, so close messages never raise MessageSentEvent.
                MessageSentEventArgs evt =
                    new MessageSentEventArgs(this.clientInterface, this, data, hostSocket.msgIn.myHeaderLength, hostSocket.msgIn.myTrailerLength, datetime);
                messageSentEvent(this, evt);
            }
        }

        internal void MessageSending(TerminalMessageType msgType, byte[] data, long offset, long length)
        {
            //
            // MessageSendingEvent    
            //
            // Notifies the subscriber that a client message has been sent to 
            // Queue to writing out to the network soon.
            //
            if (isDisposed) return;
            if ((msgType == TerminalMessageType.OSI_DATA2
                        || msgType == TerminalMessageType.OSI_DATA)
                && (messageSendingEvent != null))
            {
                MessageSendingEventArgs evt =
                    new MessageSendingEventArgs(this.clientInterface, this, data, hostSocket.msgIn.myHeaderLength, hostSocket.msgIn.myTrailerLength);
                messageSendingEvent(this, evt);
            }
        }

        /// <summary>
        ///     Function that sends the encryption data request to the EGH.
        ///     The payload is composed of the following sections:
        ///     + Verb: 14 characters (\"#SWGW#ENCRYPT#\) defines what the payload is for.
        ///     + DWORD: first size returned by the key export
        ///     + DWORD: second size returned by the key export
        ///     + Key data: the exported bytes, as long as both sizes together.
        ///     The Payload is then put in a message buffer and sent to the EGH.
        /// </summary>
        internal unsafe void SendEncryptionMessage()
        {
            if (isDisposed) return;
            string SecurityProvider = "Microsoft Enhanced Cryptographic Provider v1.0";
            // A null connectionID throws here. An empty one skips the key exchange and leaves
            // encryptStatus unchanged.
            if (connectionID.Length < 1) return;
            myEncryptor = new CppEncryption.WelnezaEncryption();
            // The key string combines the connection ID with the singleton's counter.
            string RSAKeyString = connectionID + ClientConfigSingleton.Instance.UniqueCounter();
            int RSAKeyStringLen = RSAKeyString.Length + 1;
            byte[] privateKey = new byte[128];
            ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
            // The ASCII form of the key string must fit in 128 bytes, or CopyTo throws. The bytes
            // after it stay zero.
            ascii.GetBytes(RSAKeyString).CopyTo(privateKey, 0);
            byte[] publicKey = new byte[256];
            uint plen = 0, iRetVal = 0;
            int res;
            uint plen2 = 0;
            uint clen = 0;
            byte[] buffer = new byte[1000];
            // The arrays are pinned so that the native encryptor gets addresses that stay valid
            // until the block ends.
            fixed (byte* plArr = publicKey)
            fixed (byte* pkArr = privateKey)
            fixed (byte* cArr = buffer)
            fixed (byte* pArr = System.Text.Encoding.ASCII.GetBytes(SecurityProvider))
            {
                myEncryptor.SetSecurityProvider(pArr, cArr, 1000);
                res = myEncryptor.ExportKeyAndNameEx(pkArr, plArr, &plen, &plen2, &iRetVal, cArr, 1000);
            }
            // The whole 1000-byte buffer is decoded, trailing zeros included. The text is used
            // only in the failure log below.
            string RegPKey = ascii.GetString(buffer);
            if (res == 0)
            {
                // The header is the 14-byte verb plus two 4-byte sizes, 22 bytes in all. Sizes of
                // 100 and 87 give clen = 187 + 22 = 209.
                clen = plen2 + iRetVal + 22;
                byte[] Outp = new byte[clen];
                System.Text.Encoding.ASCII.GetBytes("#SWGW#ENCRYPT#", 0, 14, Outp, 0);
                // BitConverter writes host byte order and NetworkToHostOrder swaps the bytes on a
                // little-endian host, so FlipString's reversal cancels that swap. On a
                // little-endian host a size of 100 is written as 64 00 00 00.
                System.Array.Copy(FlipString(BitConverter.GetBytes(IPAddress.NetworkToHostOrder((int)plen2)), 0, 4), 0, Outp, 14, 4);
                System.Array.Copy(FlipString(BitConverter.GetBytes(IPAddress.NetworkToHostOrder((int)iRetVal)), 0, 4), 0, Outp, 18, 4);
                // The two sizes together must not exceed the 256 bytes of publicKey, or Array.Copy
                // throws.
                System.Array.Copy(publicKey, 0, Outp, 22, plen2 + iRetVal);
                // Set before Send, so the key-exchange message itself is never encrypted, because
                // Send encrypts only in the Encrypted state.
                encryptStatus = EncryptionStatus.WaitingToEncrypt; //awaiting confirmation
                Send(Outp, 0, Outp.Length, FormattingTypes.SocketMessage);
                // A length other than 209 is only logged; the message has already been queued.
                if (clen != 209)
                {
                    ClientConfigSingleton.Instance.Log("encryption returned bad buffer");
                }

            }
            else
            {
                // Nothing is sent on failure, and encryptStatus keeps its earlier value.
                ClientConfigSingleton.Instance.Log("encryption failed:" + RegPKey);
            }

        }
        /// <summary>
        /// Returns thisSize bytes, reading from offset onward, in reverse order. flipper must hold
        /// at least offset + thisSize bytes.
        /// </summary>
        internal byte[] FlipString(byte[] flipper, int offset, int thisSize)
        {
            byte[] flipped = new byte[thisSize];
            for (int i = thisSize - 1; i >= 0; i--, offset++)
            {
                flipped[i] = flipper[offset];
            }

            return flipped;
        }

        private IPAddress GetConnectionInfo(string thisServerName)
        {
            //
            // Resolve IP address from server name (if it is already the IP address, 
            // it will by pass the lookup IP call)
            //
            if (isDisposed) return null;
            IPHostEntry ipHost = null;
            IPAddress IPAdd = IPAddress.None;
            // TryParse accepts a literal address and skips DNS. When it fails it sets IPAdd to
            // null, so only the lookup result is used.
            if (!IPAddress.TryParse(thisServerName, out IPAdd))
            {
                // This is not an IP address.  Resolve hostname to IP address and return
                try
                {
                    ipHost = Dns.GetHostEntry(thisServerName);
                }
                catch (System.Net.Sockets.SocketException sex)
                {
                    System.Exception ex = new System.Exception(
                        String.Format("Unable to resolve hostname {0}", thisServerName),
                        sex);
                    ErrorEventArgs e = new ErrorEventArgs(ex);
                    NotifyErrorEvent(e);
                    // DNS failures are reported through TerminalErrorEvent rather than thrown, and
                    // the caller gets null.
                    return null;
                }
                catch (System.Security.SecurityException sex)
                {
                    System.Exception ex = new System.Exception(
                        "Not authorized for DNS lookup",
                        sex);
                    ErrorEventArgs e = new ErrorEventArgs(ex);
                    NotifyErrorEvent(e);
                    return null;
                }
                // Only the first resolved address is used.
                IPAdd = ipHost.AddressList[0];
                ipHost = null;
            }
            return IPAdd;
        }


        public void Dispose()
        {
            // Repeated calls return here, so TerminalDisposedEvent is raised at most once.
            if (isDisposed) return;
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Set before any notification, so handlers that call Send or Dispose return at
                // once. A DisconnectedEvent that fires while the socket is being disposed also
                // ends at the guard in Dispose().
                isDisposed = true;
                if (terminalDisposedEvent != null)
                {
                    TerminalDisconnectEventArgs evt =
                        new TerminalDisconnectEventArgs(myGateway, rejectReason);
                    // Raised while hostSocket is still set. Send still does nothing here, because
                    // isDisposed is already true.
                    terminalDisposedEvent(this, evt);
                }
                if (hostSocket != null)
                    hostSocket.Dispose();
                hostSocket = null;
                if (clientInterface != null)
                    clientInterface.Dispose();
                clientInterface = null;
                // The encryptor exists only after SendEncryptionMessage has run, so it may be null
                // here.
                if (myEncryptor != null) myEncryptor.Dispose();
                myEncryptor = null;
            }
        }
    }
}
