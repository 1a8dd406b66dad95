/*
 * Keeps one outbound TCP connection to a host for a TerminalConnection. It connects asynchronously
 * under a 10-second timer, then runs a receive loop that feeds each chunk to an InboundMessage,
 * and sends one OutboundMessage at a time from two queues. When both queues hold work,
 * connection-level messages go before data messages, and data messages wait until authentication
 * has finished and encryption is not pending. Three Mutex objects guard the shared state; each
 * wait lasts mutexTimeout milliseconds, and on a timeout the code logs whoHasLock and drops that
 * step. Close returns the object to Stopped so IssueConnect can be called again, while Dispose
 * tears everything down.
 */
namespace PriveNo
{
	using System;
	using System.Net;
	using System.Net.Sockets;
	using System.Threading;
    using System.Collections;
    using System.Diagnostics;

    internal class HostSocket : IDisposable
	{
		/// <summary>
		/// Raised only through NotifyWiredUp, which passes the LEID value straight to the handlers.
		/// </summary>
		public delegate void WiredUpEventHandler(object sender, int LEID);
		public event WiredUpEventHandler WiredUpEvent;
		public delegate void DisconnectedEventHandler(object sender);
		public event DisconnectedEventHandler DisconnectedEvent;
        /// <summary>
        /// Checked at the top of nearly every method, so once Dispose has run, late async callbacks
        /// and queue calls return (or throw) instead of touching fields that have been nulled.
        /// </summary>
        bool isDisposed = false;
        /// <summary>
        /// True from the moment CheckSendQueuesForWork dequeues a message until SendCallback
        /// finishes it or Close/Dispose resets it; this keeps a single BeginSend chain in flight.
        /// </summary>
        bool isSendingMessage = false;
        internal bool isLastMessageInvalidHdr = false;

        Socket socket = null;
		internal InboundMessage msgIn;
        OutboundMessage msgOut;
        /// <summary>
        /// Both queues are synchronized wrappers, but they are still read under their mutexes
        /// because checking Count, dequeuing and setting isSendingMessage must happen as one step.
        /// </summary>
        Queue dataSpecificMsgOutQueue;
        Queue socketSpecificMsgOutQueue;
        /// <summary>
        /// Passed to terminalConnection.isSocketSendComplete so it knows which queue the message in
        /// flight came from.
        /// </summary>
        SendMsgType sendMsgType;

		internal AuthenticationState	authenticationState = AuthenticationState.WaitingOnConnection;
		internal SocketState			state = SocketState.Stopped;

		internal string				sockId;
		internal byte[]				containerName;
		internal byte[]				encryptionKey;
		internal TerminalConnection	terminalConnection;
		internal IPEndPoint			localEP;
		internal IPEndPoint			remoteEP;

		AsyncCallback			recvAsyncCallback = null;
		AsyncCallback			sendAsyncCallback = null;
		Mutex					syncMutex = null;
        Mutex                   dataMsgMutex = null;
        Mutex                   socketMsgMutex = null;
        /// <summary>
        /// Diagnostic only: names the last holder of any of the three mutexes, so a timeout message
        /// may name the holder of a different lock.
        /// </summary>
        string                  whoHasLock = String.Empty;
		
        /// <summary>
        /// Milliseconds waited on each mutex before the operation is logged and dropped.
        /// </summary>
        int mutexTimeout = 400;

        public void NotifyWiredUp(int LEID) { if(WiredUpEvent != null) WiredUpEvent(this, LEID); }
        public void NotifyDisconnected() { if(DisconnectedEvent != null) DisconnectedEvent(this); }

        /// <summary>
        /// Mutexes and queues are created before the endpoint is built, so the Dispose call in the
        /// catch can clear the queues without a null reference.
        /// </summary>
        internal HostSocket(IPAddress hostAddress, int remotePort, string id, 
							TerminalConnection terminal)
		{
			syncMutex = new Mutex();
            dataMsgMutex = new Mutex();
            socketMsgMutex = new Mutex();

			recvAsyncCallback   = new AsyncCallback(ReceiveCallback);
			sendAsyncCallback   = new AsyncCallback(SendCallback);
			
			terminalConnection  = terminal;
            socketSpecificMsgOutQueue = Queue.Synchronized(new Queue());
            dataSpecificMsgOutQueue = Queue.Synchronized(new Queue());

			try
			{
                // IPEndPoint throws on a port outside 0 to 65535; the object then disposes itself
                // and its terminal connection and never connects.
                remoteEP = new IPEndPoint(hostAddress, remotePort); 
            }
			catch(Exception e)
			{
					Dispose();
					ClientInterface.ClientLogItem("Error trying to create remote endpoint - " + sockId + " ex = " + e.Message,
						EventLogEntryType.Error);
					return;
            }
			msgIn = new InboundMessage(this);

			// For example, id "host1" with TerminalValue 7 gives "host1/7"; this text appears in
			// the log messages.
			sockId = id + "/" + terminalConnection.TerminalValue;

			// The connection attempt starts as soon as the object is built; its result arrives in
			// ConnectCallback or socketConnectTimer.
			IssueConnect();
        }

        System.Threading.Timer connectTimer = null;
        /// <summary>
        /// Decides whether the connect callback or the timeout wins: 0 means undecided, 1 means the
        /// callback took it, 2 means the timer took it.
        /// </summary>
        int timeoutConnectFlag = 0;
        /// <summary>
        /// Fires once, 10 seconds after BeginConnect. If ConnectCallback has not yet claimed the
        /// flag, it takes the flag, drops the timer, resets the socket through Close and raises
        /// DisconnectedEvent.
        /// </summary>
        private void socketConnectTimer(object obj)
        {
            if (isDisposed)
                return;
            try
            {
                if (Interlocked.CompareExchange(ref timeoutConnectFlag, 2, 0) != 0) // return if it is 1 or 2
                    return;
                if (this.connectTimer != null)
                {
                    this.connectTimer.Dispose();
                    this.connectTimer = null;
                    Close();
                    NotifyDisconnected();
                }
            }
            catch
            {
            }
        }
        //---------------------------------------------
        // Connect functions
        //---------------------------------------------
		internal void IssueConnect()
		{
            // Unlike the send and receive paths, a disposed object throws here rather than
            // returning quietly.
            if (isDisposed)
				throw new ObjectDisposedException(ToString());

			// Stays Authorizing until ConnectCallback sets Connected; JustDoSend sends nothing
			// while in this state.
			state = SocketState.Authorizing;

			try
			{
                // An InterNetwork socket can only connect to an IPv4 remote endpoint.
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.IP);
			}
            catch (SocketException e)
            {
                ClientInterface.ClientLogException("Socket exception received during the connect. The socket is being shutdown.", e);
                Close();
                return;
            }
			catch(Exception e)
			{
                ClientInterface.ClientLogException("An exception received during the connect. The socket is being shutdown.", e);
                Close();
                return;
			}

			try
			{
				IAsyncResult result = socket.BeginConnect(remoteEP, new AsyncCallback(ConnectCallback), this);
				// When the connect completes synchronously, no timer is started, because the
				// callback has already settled the result.
				if (!result.IsCompleted)
					connectTimer = new System.Threading.Timer(new TimerCallback(socketConnectTimer), 
						null, 10000, Timeout.Infinite);
			}
            catch (SocketException e)
            {
                ClientInterface.ClientLogException("Socket exception received during the connect. The socket is being shutdown.", e);
                Close();
            }
            catch (Exception e)
			{
                ClientInterface.ClientLogException("An exception received during the connect. The socket is being shutdown.", e);
                Close();
            }
		}

		/// <summary>
		/// Stores the reason on the terminal connection before disposing it, so the reason is set
		/// by the time the terminal tears down; then disposes this socket.
		/// </summary>
		internal void HostDisconnected(TerminalMessageType why)
		{
            if (isDisposed)				
				return;
			terminalConnection.RejectReason = why;
			terminalConnection.Dispose();
			Dispose();
		}

		/// <summary>
		/// Static callback; the HostSocket comes from AsyncState, which IssueConnect sets to this.
		/// </summary>
		static void ConnectCallback(IAsyncResult ar)
        {
            HostSocket socket = (HostSocket)ar.AsyncState;

            if (socket.socket == null || socket.isDisposed)
                return;

            try
            {
                // Fails when the timer has already set the flag to 2, in which case the timeout
                // path owns the cleanup and this callback leaves.
                if (Interlocked.CompareExchange(ref socket.timeoutConnectFlag, 1, 0) != 0) // did my own CAS since the lock isn't mine yet :(
                    return;

                if (socket.connectTimer != null) // got the connect result before the timeout, cancel the socketConnectTimer
                {
                    socket.connectTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    socket.connectTimer.Dispose();
                    socket.connectTimer = null;
                }
                // Resetting to 0 lets a later IssueConnect run the same race again.
                socket.timeoutConnectFlag = 0;
                // EndConnect throws a SocketException on a failed connect; that is caught below
                // and resets the socket through Close.
                socket.socket.EndConnect(ar);
            }
            catch (ObjectDisposedException e)
            {
                ClientInterface.ClientLogException("ObjectDisposedException received during the connectcallback. The socket is being shutdown.", e);
				return;
            }
            catch (NullReferenceException e)
            {
                ClientInterface.ClientLogException("NullReferenceException received during the connectcallback. The socket is being shutdown.", e);
                socket.Close();
             				return;
            }
            catch (SocketException e)
            {
				// A refused connection is not logged; channels that are down
				// would otherwise flood the logs with useless error messages.
				if( e.SocketErrorCode != SocketError.ConnectionRefused )
					ClientInterface.ClientLogException( String.Format("SocketException received during the connectcallback. The socket is being shutdown. Socket Error Code: {0} Error Code Value: {1}",
						e.SocketErrorCode, e.ErrorCode), e );
                socket.Close();
				return;
			}
            catch (Exception e)
            {
                ClientInterface.ClientLogException("An exception received during the connectcallback. The socket is being shutdown.", e);
                socket.Close();
				return;
            }

			// If the lock times out, the method returns before posting any receive, and the state
			// stays Authorizing.
			if (!socket.syncMutex.WaitOne(socket.mutexTimeout, false))
			{
				ClientInterface.ClientLogItem("Lock timeout ConnectCallback(, lock owner = " + socket.whoHasLock, 
					EventLogEntryType.Error);
				return;
			}
			socket.whoHasLock = "ConnectCallback(";
			try
			{
				socket.state = SocketState.Connected;
				// Data messages stay queued until authenticationState becomes Authenticated.
				socket.authenticationState = AuthenticationState.WaitingOnRequest;
				socket.localEP = (IPEndPoint)socket.socket.LocalEndPoint;
			}
			catch(Exception e)
			{
				ClientInterface.ClientLogException("Exception in ConnectCallback during lock", e);
			}
			finally
			{
				socket.whoHasLock = String.Empty;
				socket.syncMutex.ReleaseMutex();	
			}

			ClientConfigSingleton.Instance.Log(String.Format("connect {0}", socket.localEP.ToString()));

			// The inbound buffer is reset before the first receive so the read starts at offset
			// zero of a fresh message.
			socket.msgIn.RecvMsgInit();
			socket.IssueReceive();
        }

        /// <summary>
        /// Reads into ReadBuffer at offset BytesRead for BytesLeftToRead bytes. Together with
        /// ReceiveCallback and RecvMsgUpdate this forms a loop that keeps one receive posted at a
        /// time.
        /// </summary>
        private void IssueReceive()
        {
            if (isDisposed)
                return;

			// When the current message has no bytes left to read, the buffer is reset so the next
			// read starts a new message.
			if (msgIn.BytesLeftToRead <= 0)
				msgIn.RecvMsgInit();

            try
            {
                IAsyncResult result = socket.BeginReceive(msgIn.ReadBuffer, msgIn.BytesRead, msgIn.BytesLeftToRead, 
					SocketFlags.None, recvAsyncCallback, this);
            }
            catch (ObjectDisposedException e)
            {
                ClientInterface.ClientLogException("Socket exception received while trying to receive data. The socket is being shutdown.", e);
            }
            catch (SocketException e)
            {
                ClientInterface.ClientLogException("Socket exception received while trying to receive data. The socket is being shutdown.", e);
                Close();
            }
             catch (Exception e)
             {
                 ClientInterface.ClientLogException("Socket exception received while trying to receive data. The socket is being shutdown.", e);
                 Close();
            }
        }

        /// <summary>
        /// Static; it completes one receive, hands the byte count to msgIn, and posts the next
        /// receive.
        /// </summary>
        private static void ReceiveCallback(IAsyncResult ar)
        {
            int rc = 0;
            HostSocket socket = (HostSocket)ar.AsyncState;

            if(socket.isDisposed)
				return;

            if(socket.socket == null)
                return;

            try
            {
                // EndReceive returns the bytes received; exceptions are logged, and all but
                // ObjectDisposedException also reset the socket.
                rc = socket.socket.EndReceive(ar);
            }
            catch (ObjectDisposedException e)
            {
                ClientInterface.ClientLogException("Exception received in receivecallback. The socket is being shutdown.", e);
				return;
            }
            catch (NullReferenceException e)
            {
                ClientInterface.ClientLogException("Exception received in receivecallback. The socket is being shutdown.", e);
                socket.Close();
				return;
            }
            catch (SocketException e)
            {
                ClientInterface.ClientLogException("Socket exception received in receivecallback. The socket is being shutdown.", e);
                socket.Close();
				return;
            }
            catch (Exception e)
            {
                ClientInterface.ClientLogException("Exception received in receivecallback. The socket is being shutdown.", e);
                socket.Close();
				return;
            }

            // A count of zero means the peer closed the connection, so the socket is reset instead
            // of posting another read.
            if (rc <= 0)
            {
                socket.Close();
				ClientInterface.ClientLogItem("Closing socket after reading 0 bytes",
					EventLogEntryType.Warning);
            }
            else
            {
                if(socket.isDisposed == true || socket.msgIn == null)
					return;

				// RecvMsgUpdate gets the byte count and this socket. isDisposed is checked again
				// afterwards so no receive is posted on a torn-down object.
				socket.msgIn.RecvMsgUpdate(rc, socket);

				if(!socket.isDisposed)
					socket.IssueReceive();
            }
        }
        //---------------------------------------------
        // Send functions
        //---------------------------------------------
		private void IssueSend()
		{
			if (isDisposed)
				return;

			// Outside Connected and Disconnecting, the counters are rewound so the message would
			// restart from byte zero. For example, 40 sent and 60 left become 0 sent and 100 left.
			if (state != SocketState.Connected && state != SocketState.Disconnecting)
			{
				msgOut.BytesLeftToSend += msgOut.BytesSent;
				msgOut.BytesSent = 0;
				return;
			}

			// Without a buffer, no BeginSend is issued, so SendCallback never runs for this
			// message.
			if( msgOut.Buffer == null )
			{
				ClientInterface.ClientLogItem("null buffer for Connection: " + terminalConnection.connectionID,
					System.Diagnostics.EventLogEntryType.Error);
				ClientConfigSingleton.Instance.Log("null buffer");
				return;
			}

            try
            {
                IAsyncResult result = socket.BeginSend(msgOut.Buffer, (int)msgOut.BytesSent, (int)msgOut.BytesLeftToSend,
					SocketFlags.None, sendAsyncCallback, this);
            }
            catch (ObjectDisposedException e)
            {
                ClientInterface.ClientLogException("Socket exception received in issuesend.", e);
            }
            catch (SocketException e)
			{
                ClientInterface.ClientLogException("Socket exception received while trying to send data. The socket is being shutdown.", e);
                Close();
            }
             catch (Exception e)
             {
                 ClientInterface.ClientLogException("Socket exception received while trying to send data. The socket is being shutdown.", e);
                 Close();
            }
		}

		/// <summary>
		/// Static; it completes one BeginSend and either continues the same message or finishes it
		/// and looks for the next one.
		/// </summary>
		private static void SendCallback(IAsyncResult ar)
		{
			int rc = 0;
			HostSocket socket = (HostSocket)ar.AsyncState;

			if (socket.socket == null || socket.isDisposed)
				return;

			try
			{
				rc = socket.socket.EndSend(ar);
			}
			catch (ObjectDisposedException e)
			{
				ClientInterface.ClientLogException("Exception received in sendcallback. The socket is being shutdown.", e);
				return;
			}
			catch (NullReferenceException e)
			{
				ClientInterface.ClientLogException("Exception received in sendcallback. The socket is being shutdown.", e);
				socket.Close();
				return;
			}
			catch (SocketException e)
			{
				ClientInterface.ClientLogException("Exception received in sendcallback. The socket is being shutdown.", e);
				socket.Close();
				return;
			}
			catch (Exception e)
			{
				ClientInterface.ClientLogException("Exception received in sendcallback. The socket is being shutdown.", e);
				socket.Close();
				return;
			}

			// isSocketSendComplete receives the bytes just written and decides whether the message
			// is done; when it is not, the remainder is sent from the same msgOut.
			if (socket.terminalConnection.isSocketSendComplete(socket, socket.msgOut, rc, socket.sendMsgType) == false)
				socket.IssueSend();
			else
			{
				//The current message is sent. Dump the msgOut buffer under the socket lock
				//and look for more work.
				if (!socket.syncMutex.WaitOne(socket.mutexTimeout, false))
				{
					ClientInterface.ClientLogItem("Lock timeout IssueSend, lock owner = " + socket.whoHasLock,
						System.Diagnostics.EventLogEntryType.Error);
					return;
				}
				socket.whoHasLock = "IssueSend";
				try
				{
					socket.msgOut.Dispose();
					socket.isSendingMessage = false;
				}
				catch(Exception e)
				{
					ClientInterface.ClientLogException("Exception in IssueSend during lock", e);
				}
				finally
				{
					socket.whoHasLock = String.Empty;
					socket.syncMutex.ReleaseMutex();	
				}
				// Called after the lock is released, because CheckSendQueuesForWork takes the
				// queue mutexes itself.
				socket.CheckSendQueuesForWork();
			}
		}

		/// <summary>
		/// Queues a connection-level message, which goes ahead of any data message. When disposed
		/// it returns silently, unlike QueueDataSpecificMessage.
		/// </summary>
		internal void QueueSocketSpecificMessage(OutboundMessage msgOut)
		{
            bool queuedOK = false;

            if (isDisposed)
				return;

			// A message without a buffer is dropped before it reaches the queue.
			if(msgOut.Buffer == null)
				return;

            if (!socketMsgMutex.WaitOne(mutexTimeout, false))
			{
				ClientInterface.ClientLogItem("Lock timeout QueueSocketSpecificMessage, lock owner = " + whoHasLock,
					System.Diagnostics.EventLogEntryType.Error);
				return;
			}
			whoHasLock = "QueueSocketSpecificMessage";
			try
			{
				socketSpecificMsgOutQueue.Enqueue(msgOut);
				queuedOK = true;
			}
			catch(Exception e)
			{
				ClientInterface.ClientLogException("Exception in QueueSocketSpecificMessage during lock", e);
			}
			finally
			{
				whoHasLock = String.Empty;
				socketMsgMutex.ReleaseMutex();	
			}

            // The send is started only after the queue mutex is released, because JustDoSend and
            // CheckSendQueuesForWork take other mutexes.
            if (queuedOK == true)
				JustDoSend();
		}

		/// <summary>
		/// Queues a data message; it goes out only after the connection-level queue is empty,
		/// authentication is done and encryption is not pending.
		/// </summary>
		internal void QueueDataSpecificMessage(OutboundMessage msgOut)
		{
            bool queuedOK = false;

            // Throws instead of returning, so the caller learns that the message was not queued.
            if (isDisposed)
				throw new ObjectDisposedException(ToString());

			// A message with no buffer is dropped, as on the connection-level queue; IssueSend
			// would refuse it and leave every later message waiting behind it.
			if(msgOut.Buffer == null)
				return;

			if (!dataMsgMutex.WaitOne(mutexTimeout, false))
			{
				ClientInterface.ClientLogItem("Lock timeout QueueDataSpecificMessage, lock owner = " + whoHasLock,
					System.Diagnostics.EventLogEntryType.Error);
				return;
			}
			whoHasLock = "QueueDataSpecificMessage";

			try
			{
				dataSpecificMsgOutQueue.Enqueue(msgOut);
				queuedOK = true;
			}
			catch(Exception e)
			{
				ClientInterface.ClientLogException("Exception in QueueDataSpecificMessage during lock", e);
			}
			finally
			{
				whoHasLock = String.Empty;
				dataMsgMutex.ReleaseMutex();	
			}

            if (queuedOK == true)
				JustDoSend();
		}

        /// <summary>
        /// A quick check under syncMutex: nothing starts unless the socket is Connected and no
        /// message is in flight.
        /// </summary>
        private void JustDoSend()
		{
			if (isDisposed)
				return;

			if (!syncMutex.WaitOne(mutexTimeout, false))
			{
				ClientInterface.ClientLogItem("Lock timeout JsutDoSend, lock owner = " + whoHasLock,
					System.Diagnostics.EventLogEntryType.Error);
				return;
			}
			whoHasLock = "JustDoSend";

			try
			{
				// The early return still passes through finally, so the mutex is released.
				if (state != SocketState.Connected || isSendingMessage == true)
					return;
			}
			catch(Exception e)
			{
				ClientInterface.ClientLogException("Exception in JustDoSend during lock", e);
			}
			finally
			{
				whoHasLock = String.Empty;
				syncMutex.ReleaseMutex();	
			}

			// CheckSendQueuesForWork checks isSendingMessage again under a queue mutex, since
			// another thread may have started a send after the lock above was released.
			CheckSendQueuesForWork();
		}

        /// <summary>
        /// Chooses the next message to send. It tries the connection-level queue first, then the
        /// data queue if authentication and encryption allow. It sets msgOut, sendMsgType and
        /// isSendingMessage together under the matching queue mutex before calling IssueSend.
        /// </summary>
        private void CheckSendQueuesForWork()
        {
			bool queuedOK = false;

            if (isDisposed)
				return;
			
			if (!socketMsgMutex.WaitOne(mutexTimeout, false))
			{
				ClientInterface.ClientLogItem("Lock timeout CheckSendQueuesForWork, lock owner = " + whoHasLock,
					System.Diagnostics.EventLogEntryType.Error);
				return;
			}
			whoHasLock = "CheckSendQueuesForWork";
			try
			{
				if (isSendingMessage)
				{
					return;
				}
  				if (this.socketSpecificMsgOutQueue.Count > 0)
				{
					//Socket specific messages are sent first.
					this.msgOut = (OutboundMessage)socketSpecificMsgOutQueue.Dequeue();
					this.sendMsgType = SendMsgType.SocketSpecific;
					isSendingMessage = true;
					queuedOK = true;
				}
			}
			catch(Exception e)
			{
				ClientInterface.ClientLogException("Exception in CheckSendQueuesForWork during lock", e);
			}
			finally
			{
				whoHasLock = String.Empty;
				socketMsgMutex.ReleaseMutex();	
			}

            // A connection-level message was taken, so the data queue is not looked at on this
            // pass.
            if (queuedOK == true)
            {
                this.IssueSend();
                return;
            }

			// Reached only when the connection-level queue is empty, so a disconnecting socket
			// finishes its pending connection messages before it is closed.
			if (this.state == SocketState.Disconnecting)
			{
				ClientInterface.ClientLogItem("Socket is disconnecting",
					System.Diagnostics.EventLogEntryType.Warning);
				Close(); //should have been closed before now but it doesn't hurt.
			}

			// After Close, authenticationState is WaitingOnConnection, so this check also stops
			// data sends on a closed socket.
			if(this.authenticationState != AuthenticationState.Authenticated)
			{
				//Do not allow data messages to be sent if this socket is not authenticated.
				return;
			}

			if(this.terminalConnection.EncryptStatus == EncryptionStatus.NeedsEncrypting ||
					this.terminalConnection.EncryptStatus == EncryptionStatus.WaitingToEncrypt)
			{
				//Do not allow data messages to be sent while the connection is waiting on encryption.
				return;
			}

			if (!this.dataMsgMutex.WaitOne(mutexTimeout, false))
			{
				ClientInterface.ClientLogItem("Lock timeout CheckSendQueuesForWork #2, lock owner = " + whoHasLock,
					System.Diagnostics.EventLogEntryType.Error);
				return;
			}
			whoHasLock = "CheckSendQueuesForWork #2";

			try
			{
				// Checked again under the lock, because authentication or a send may have changed
				// since the unlocked checks above.
				if (this.authenticationState != AuthenticationState.Authenticated)
					return;

				if (this.isSendingMessage)
					return;

				// One data message in flight is expected; a longer queue is logged as a warning
				// but is still drained one message per completed send.
				if ((dataSpecificMsgOutQueue.Count > 1))
                    ClientInterface.ClientLogItem("More than one msg on queue for - " + sockId + " count= " +
                        dataSpecificMsgOutQueue.Count.ToString(), 
						System.Diagnostics.EventLogEntryType.Warning);
				if (this.dataSpecificMsgOutQueue.Count > 0)
				{
					this.msgOut = (OutboundMessage)dataSpecificMsgOutQueue.Dequeue();
					this.sendMsgType = SendMsgType.CpuSpecific;
					this.isSendingMessage = true;
					queuedOK = true;
				}
			}
			catch(Exception e)
			{
				ClientInterface.ClientLogException("Exception in CheckSendQueuesForWork #2 during lock", e);
			}
			finally
			{
				whoHasLock = String.Empty;
				dataMsgMutex.ReleaseMutex();	
			}

            if (queuedOK == true)
                this.IssueSend();
		}

		/// <summary>
		/// Resets the object to Stopped and WaitingOnConnection and drops queued messages, but
		/// keeps msgIn, the mutexes and the terminal connection so IssueConnect can be called
		/// again.
		/// </summary>
		internal void Close()
		{
			if (isDisposed)
				return;
			
			// On a lock timeout, Close returns without changing state or clearing the queues.
			if (!syncMutex.WaitOne(mutexTimeout, false))
			{
				ClientInterface.ClientLogItem("Lock timeout Close, lock owner = " + whoHasLock,
					System.Diagnostics.EventLogEntryType.Error);
				return;
			}
			whoHasLock = "Close";
			try
			{
				AuthenticationState oldAuthenticationState = this.authenticationState;
				SocketState oldState = this.state;

				this.authenticationState = AuthenticationState.WaitingOnConnection;
				this.state = SocketState.Stopped;
				this.isSendingMessage = false;

				// Only a Connected socket is shut down, closed and reported to the terminal
				// connection. Setting socket to null makes pending callbacks return at their null
				// check.
				if(oldState == SocketState.Connected)
				{
					try
					{
						socket.Shutdown(SocketShutdown.Both);
					}
					catch(Exception)
					{
						// Shutdown can fail when the peer has already reset the connection; the
						// socket is still closed and reported below.
					}
					socket.Close();
					terminalConnection.SocketDisconnected();
					socket = null;
				}
			}
			catch(Exception e)
			{
				ClientInterface.ClientLogException("Exception in Close during lock", e);
			}
			finally
			{
				whoHasLock = String.Empty;
				if (syncMutex != null)
					syncMutex.ReleaseMutex();	
			}

			//Dump the outbound messages. The inbound message is kept because
			//the socket is not disposed.
			try
			{
				// Dispose may have run on another thread since the first lock, and it sets the
				// queues and mutexes to null.
				if (isDisposed)
					return;
			}
			catch(Exception)
			{
				return;
			}
			
			if (!dataMsgMutex.WaitOne(mutexTimeout, false))
			{
				ClientInterface.ClientLogItem("dataMsgMutex Lock timeout Close, lock owner = " + whoHasLock,
					System.Diagnostics.EventLogEntryType.Error);
				return;
			}
			whoHasLock = "Close";
			try
			{
				// Queued messages are removed from the queue here but are not disposed.
				dataSpecificMsgOutQueue.Clear();
			}
			catch(Exception e)
			{
				ClientInterface.ClientLogException("Exception in Close during dataMsgMutex lock", e);
			}
			finally
			{
				whoHasLock = String.Empty;
				dataMsgMutex.ReleaseMutex();	
			}

			if (!socketMsgMutex.WaitOne(mutexTimeout, false))
			{
				ClientInterface.ClientLogItem("socketMsgMutex Lock timeout Close, lock owner = " + whoHasLock,
					System.Diagnostics.EventLogEntryType.Error);
				return;
			}
			whoHasLock = "Close";
			try
			{
				socketSpecificMsgOutQueue.Clear();
			}
			catch(Exception e)
			{
				ClientInterface.ClientLogException("Exception in Close during socketMsgMutex lock", e);
			}
			finally
			{
				whoHasLock = String.Empty;
				socketMsgMutex.ReleaseMutex();	
			}
		}

		//---------------------------------------------
		// Misc Functions
		//---------------------------------------------
		public void Dispose()
		{
			if(isDisposed == false)
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}

		/// <summary>
		/// Serializes on Monitor(this), not on the three mutexes, so it does not wait for a thread
		/// that holds syncMutex or a queue mutex.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			bool lockTaken = false;

            if (isDisposed)
				return;
			
			try
			{
				Monitor.Enter(this, ref lockTaken);
				if(disposing)
				{
					// Set first so callbacks and queue methods running on other threads return
					// early instead of using fields that are about to be nulled.
					isDisposed = true;
					state = SocketState.Stopped;
					isSendingMessage = false;

					if(state == SocketState.Connected)
					{
						try
						{
							socket.Shutdown(SocketShutdown.Both);
						}
						catch
						{
						}
					}

                    if(socket != null)
					{
						try
						{
							socket.Close();
						}
						catch
						{
						}

                        // Dispose failures are swallowed, and the socket reference is dropped
                        // either way.
                        try
                        {
                            socket.Dispose();
                            socket = null;
                        }
                        catch
                        {
                            socket = null;
                        }
					}

                    // Cleared before being set to null; Close and the queue methods check
                    // isDisposed first so they do not touch the null queues.
                    socketSpecificMsgOutQueue.Clear();
                    dataSpecificMsgOutQueue.Clear();

					socketSpecificMsgOutQueue = null;
					dataSpecificMsgOutQueue = null;

					this.containerName = null;
					this.encryptionKey = null;

					if(msgIn != null)
					{
						msgIn.Dispose();
						msgIn = null;
					}
					if(msgOut != null)
					{
						msgOut.Dispose();
						msgOut = null;
                    }

					recvAsyncCallback = null;
					sendAsyncCallback = null;

					// Disposing this socket also disposes the terminal connection it serves.
					if(terminalConnection != null)
					{
						terminalConnection.Dispose();
						terminalConnection = null;
					}

					if(syncMutex != null)
						syncMutex.Dispose();
					syncMutex = null;

                    if (dataMsgMutex != null)
                        dataMsgMutex.Dispose();
                    dataMsgMutex = null;

                    if (socketMsgMutex != null)
                        socketMsgMutex.Dispose();
                    socketMsgMutex = null;

                    // Drops a pending connect timer; if it still fires, socketConnectTimer returns
                    // at its isDisposed check.
                    if (this.connectTimer != null)
                        this.connectTimer.Dispose();
                    this.connectTimer = null;
                }
			}
			finally
			{
				if(lockTaken)
					Monitor.Exit(this);
			}
		 }
    }
}
