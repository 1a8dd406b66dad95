/*
 * Reassembles framed messages from a host socket stream and dispatches them by type. A
 * fixed-length header is read first. Once the header is complete it is validated, and its length
 * field sizes a body buffer. When the body completes, the message is checked against the trailer
 * pattern and handed to a handler for close, reject, accept, challenge or data. These handlers run
 * the session handshake: a challenge leads to either an encryption request or a challenge
 * response, an encryption reply imports a key and then sends the challenge response, and accept
 * marks the socket authenticated. After every complete or rejected message, RecvMsgInit rearms the
 * reader for the next header.
 */
using System;
using System.Text;

namespace PriveNo
{
    /// <summary>
    /// Encapsulates a received message
    /// </summary>
    internal class InboundMessage : ClientMessage, IDisposable
    {
        /// <summary>
        /// Set by Dispose. RecvMsgInit, RecvMsgUpdate, ProcessTrailerInvalidError and Dispose check
        /// it and return early rather than touch the nulled buffers.
        /// </summary>
        private bool  isDisposed = false;
        /// <summary>
        /// True while the bytes being counted belong to the header, and false while they belong to
        /// the body sized from msgLength.
        /// </summary>
        private bool  isReadingHdr = true;
        /// <summary>
        /// Container-name and key lengths read from the first eight bytes of an encryption
        /// response; either one above 1000000 stops processing.
        /// </summary>
        private uint  newKeyLength = 0;
        private uint  newNameLength = 0;
        /// <summary>
        /// Body buffer for the current message. It stays null until a header with a positive length
        /// arrives, and is reset to null by RecvMsgInit and by the close, reject and unknown-type
        /// handlers.
        /// </summary>
        private byte[] data = null;
        private byte[] header = null;
        /// <summary>
        /// Points at either header or data, whichever is being filled. ProcessMessage and its
        /// trailer check read from whichever buffer it refers to when the message completes.
        /// </summary>
        private byte[] readBuffer = null;
        /// <summary>
        /// Bytes still missing from the current header or body. RecvMsgUpdate clamps it to zero if
        /// it ever goes negative.
        /// </summary>
        private int bytesLeftToRead = 0;
        private int bytesRead = 0;
        private HostSocket hostSocket;
        /// <summary>
        /// Header and trailer lengths are copied once at construction, so buffer sizes stay fixed
        /// for the life of this object.
        /// </summary>
        internal int myHeaderLength = 0;
        internal int myTrailerLength = 0;

        public byte[] ReadBuffer { get { return readBuffer; } }
        public int BytesRead { get { return bytesRead; } }
        public int BytesLeftToRead { get { return bytesLeftToRead; } }

        /// <summary>
        /// Constructor to setup an inbound message to receive header
        /// </summary>
        /// <param name="Socket">TCP socket assigned to session</param>
        internal InboundMessage(HostSocket Socket)
        {
            hostSocket = Socket;
            myHeaderLength = HeaderLength;
            myTrailerLength = TrailerLength;
            // The header buffer is allocated once and reused for every message on this socket;
            // RecvMsgInit only repoints readBuffer at it.
            header = new byte[myHeaderLength];
            RecvMsgInit();
        }


        /// <summary>
        /// Initialization routine to receive message header
        /// </summary>
        internal void RecvMsgInit()
        {

            if (isDisposed)
                return;

            isReadingHdr = true;                        // We're reading the header info
            readBuffer = header;                        // Buffer pointed to by read pointer
            data = null;                                // No message data yet
            bytesRead = 0;                              // Current reset bytes read
            bytesLeftToRead = myHeaderLength;           // Assign left bytes to read to entire header
        }


        /// <summary>
        /// Routine called when bytes are available in the TCP socket.  This is the 
        /// data that is received by this session that needs to be parsed and processed.
        /// </summary>
        /// <param name="bytesReceived">Number of bytes just received</param>
        /// <param name="hostSock">Socket and session this message was receed on</param>
        internal void RecvMsgUpdate(int bytesReceived, HostSocket hostSock)
        {
            // status is a local that starts as WS_HOST_RESPONSE on every call and changes only if
            // GetHeaderValues changes it.
            StatusType status = StatusType.WS_HOST_RESPONSE;
            int nextReadLength;

            if (isDisposed)
                return;
            
            // The method copies no bytes itself; it only advances the counters over ReadBuffer.
            // Each pass consumes at most bytesLeftToRead, so a receive that spans a header and its
            // body is split across passes. Example with a 12-byte header whose length field is 100
            // and 50 bytes received: the first pass takes 12 and completes the header, which sets
            // bytesLeftToRead to 100 and allocates a 100-byte data buffer. The second pass takes
            // the remaining 38, leaving 62 to wait for.
            do
            {
                // Find the length of the next read.  If the read length is larger than
                // the TCP receive buffer size, then we read part of the message now.
                nextReadLength = bytesReceived;

                if (nextReadLength > bytesLeftToRead)
                    nextReadLength = bytesLeftToRead;


                // Adjust statistics to represnt the amount of data we just read
                bytesReceived -= nextReadLength;
                bytesRead += nextReadLength;
                bytesLeftToRead -= nextReadLength;

                if (bytesLeftToRead < 0)
                {
                  Console.WriteLine("somethings fed up here");
                  // log it
                  ClientInterface.ClientLogItem("BytesLeftToRead out of bounds after reading from socket, value = " + bytesLeftToRead, System.Diagnostics.EventLogEntryType.Error);
                  bytesLeftToRead = 0;
                }

                // If there is no more left to read in this message, then finish
                // processing
                if (bytesLeftToRead == 0)
                {
                    // When the header completes, it is validated, then the message either finishes
                    // at once for an empty body or switches to reading the body.
                    if (isReadingHdr)
                    {
                        isReadingHdr = false;
                        // Cleared for every header that completes, before validation runs.
                        hostSock.isLastMessageInvalidHdr = false;

                        // Check the header values to ensure the message header is valid
                        if (GetHeaderValues(header, ref status) == false)
                        {
                            // On a bad header the session's exception handler is told and the
                            // reader rearms for a new header. The break also ends the loop, so any
                            // bytes still counted in bytesReceived for this call are not consumed.
                            HostSentInvalidMsgException e =
                                    new HostSentInvalidMsgException("Host Sent Invalid Msg Header Error.");

                            hostSock.terminalConnection.clientInterface.ClientExceptionHandler(e);

                            RecvMsgInit();
                            break;
                        }

                        // The body length comes from msgLength as left after GetHeaderValues. A
                        // negative result from the cast is clamped to zero below and treated as an
                        // empty body.
                        bytesLeftToRead = (int)msgLength;

                        if (bytesLeftToRead < 0)
                        {
                          Console.WriteLine("somethings fed up here");
                          // log it
                          ClientInterface.ClientLogItem("BytesLeftToRead out of bounds after setting length in data message header, value = " + bytesLeftToRead, System.Diagnostics.EventLogEntryType.Error);
                          bytesLeftToRead = 0;
                        }

                        // A header-only message is processed with readBuffer still pointing at the
                        // header, so the trailer is checked against the header's last bytes.
                        if (bytesLeftToRead <= 0)
                        {
                            ProcessMessage(hostSock, status);

                            RecvMsgInit();
                        }
                        else
                        {
                            // Process the message 
                            if (status != StatusType.WS_HOST_RESPONSE)
                            {
                                ProcessMessage(hostSock, status);
                            }

                            // Resize the buffer for the message read to match the
                            // message being read
                            data = new byte[bytesLeftToRead];

                            // bytesRead restarts at zero because it counts bytes within the buffer
                            // now being filled.
                            readBuffer = data;
                            bytesRead = 0;

                        }
                    }
                    else
                    {
                        // Process the message 
                        ProcessMessage(hostSock, status);

                        RecvMsgInit();
                    }
                }
                else
                {
                    // There is more to read in this message
                    // just wait for more to come.

                }


            } while (bytesReceived > 0);

        }


        /// <summary>
        /// Process a message received from ClientInterface or messages relating to
        /// status of the ClientInterface
        /// </summary>
        /// <param name="hostSock">HostSocket and session the message was received</param>
        /// <param name="status">Status of the message received</param>
        private void ProcessMessage(HostSocket hostSock, StatusType status)
        {
            // The trailer sits at the end of whichever buffer was just filled. A buffer shorter
            // than the trailer is reported as malformed and not dispatched.
            int msgOffset = readBuffer.Length - myTrailerLength;

            if (msgOffset < 0)
            {

                HostSentInvalidMsgException e =
                        new HostSentInvalidMsgException("Host Sent Invalid Message Structure.");

                hostSock.terminalConnection.clientInterface.ClientExceptionHandler(e);
                return;
            }

            // Only host responses have their trailer checked. The comparison is by ASCII strings
            // of trailer length: for a 2-byte trailer, the buffer's last two bytes are compared
            // with the first two of TrailerPattern.
            if (status == StatusType.WS_HOST_RESPONSE)
            {
                // If trailer characters are not the correct pattern, then process the error
                if (Encoding.ASCII.GetString(readBuffer, msgOffset, myTrailerLength) != Encoding.ASCII.GetString(TrailerPattern, 0, myTrailerLength))
                {
                    ProcessTrailerInvalidError(hostSock);
                    return;
                }
            }

            // Close and reject drop the body and report the disconnect with that type. An unknown
            // type is reported to the exception handler without disconnecting.
            switch (msgType)
            {
                case TerminalMessageType.OSI_CLOSE:
                    ClientConfigSingleton.Instance.Log(String.Format("osi close {0}", hostSock.localEP.ToString()));
                    ClientInterface.ClientLogItem("Session Received OSI Close from host", System.Diagnostics.EventLogEntryType.Error);
                    data = null;
                    hostSocket.HostDisconnected(msgType);
                    break;

                case TerminalMessageType.OSI_REJECT:
                    ClientConfigSingleton.Instance.Log(String.Format("osi reject {0}", hostSock.localEP.ToString()));
                    ClientInterface.ClientLogItem("Session Received OSI Reject from host", System.Diagnostics.EventLogEntryType.Error);
                    data = null;
                    hostSocket.HostDisconnected(msgType);
                    break;

                case TerminalMessageType.OSI_ACCEPT:
                    ClientConfigSingleton.Instance.Log(String.Format("osi accept {0}", hostSock.localEP.ToString()));
                    ProcessAcceptMessage(hostSock);
                    break;

                case TerminalMessageType.OSI_CHALLENGE:
                    ClientConfigSingleton.Instance.Log(String.Format("osi challenge {0}", hostSock.localEP.ToString()));
                    ProcessChallengeMessage(hostSock);
                    break;

                case TerminalMessageType.OSI_DATA:
                    ProcessDataMessage(hostSock, status);
                    break;

                default:

                    HostSentInvalidMsgException ei =
                            new HostSentInvalidMsgException("Host Sent Invalid Msg Type Error.");

                    hostSock.terminalConnection.clientInterface.ClientExceptionHandler(ei);
                    data = null;

                    break;
            }
        }

        /// <summary>
        /// Process the trailer validation error
        /// </summary>
        /// <param name="hostSock">HostSocket and session the message was received</param>
        private void ProcessTrailerInvalidError(HostSocket hostSock)
        {
            if (isDisposed)
                return;

            // Reported through the same handler as header errors; the message itself is not
            // dispatched.
            ClientInterfaceSentInvalidMsgException e =
                new ClientInterfaceSentInvalidMsgException("ClientInterface Sent Invalid Trailer Error.");

            hostSock.terminalConnection.clientInterface.ClientExceptionHandler(e);
        }

        /// <summary>
        /// Process and respond to a challenge message
        /// </summary>
        /// <param name="hostSock">HostSocket and session the message was received</param>
        private void ProcessChallengeMessage(HostSocket hostSock)
        {
            ClientConfigSingleton.Instance.Log(String.Format("process challenge message {0}", hostSock.localEP.ToString()));
            // A challenge that arrives while encryption is still needed is answered with an
            // encryption request instead. The challenge response is then sent once
            // ProcessEncryptionResponse has imported the key.
            if (hostSocket.terminalConnection.EncryptStatus == EncryptionStatus.NeedsEncrypting)
                hostSocket.terminalConnection.SendEncryptionMessage ();
            else
                SendChallengeResponse (hostSock);
        }


        /// <summary>
        /// Send the challenge response message requested by the ClientInterface
        /// </summary>
        /// <param name="hostSock">HostSocket and session the message will be sent</param>
        private void SendChallengeResponse (HostSocket hostSock)
        {
            ClientConfigSingleton.Instance.Log(String.Format("send challenge response {0}", hostSock.localEP.ToString()));
            // The response body is a small XML document carrying the pool id and the terminal
            // value, converted to bytes with the system default encoding.
            string Resp =
                    "<Root><app _type=\"LPSTR\">Non-windowsClient</app><pool _type=\"LPSTR\">";
            Resp += hostSocket.terminalConnection.poolID;                
            Resp += "</pool><workstation _type=\"LPSTR\">";

            Resp += hostSocket.terminalConnection.TerminalValue;            
            Resp += "</workstation></Root>";

            byte[] buffer = Encoding.Default.GetBytes(Resp);

            OutboundMessage message = new OutboundMessage(hostSock);

           // The outbound message is marked encrypted only once the key exchange has finished;
           // before that it goes out plain.
           bool encrypted = (hostSocket.terminalConnection.EncryptStatus == EncryptionStatus.Encrypted);
                
            message.MsgConstruct(TerminalMessageType.OSI_CHALLENGERESP, buffer, 0, buffer.Length, encrypted);
            // Queued on this socket rather than sent directly.
            hostSocket.QueueSocketSpecificMessage(message);
        }
        
        /// <summary>
        /// Process the accept message from the ClientInterface.  This is the response
        /// to the challenge response
        /// </summary>
        /// <param name="hostSock">HostSocket and session the message was received</param>
        private void ProcessAcceptMessage(HostSocket hostSock)
        {
            ClientConfigSingleton.Instance.Log(String.Format("process accept message {0}", hostSock.localEP.ToString()));
            // The accept body is decrypted only when the session is already encrypted.
            // DecryptMessage strips the trailer, while the plain path keeps it in the string; the
            // tag search is unaffected either way.
            byte[] decrypted_data = null;
            if (hostSocket.terminalConnection.EncryptStatus == EncryptionStatus.Encrypted)
                decrypted_data = DecryptMessage (this.data);
            else
                decrypted_data = this.data;

            // Extract the GCID from the response.
            // Get the source data as a string.
            //
            string s = (decrypted_data != null) ? Encoding.ASCII.GetString(decrypted_data) : String.Empty;

            // Now look for the GCID, if we find one.
            //
            int i = s.IndexOf("<Root><Gcid _type=\"ULONG\">");
            int j = 0;
            // gcid stays 0 when the tag is absent, the closing tag is missing, or parsing throws,
            // since the empty catch discards the exception.
            int gcid = 0;
            try
            {
                if (i >= 0)
                {
                	// 26 is the length of the opening tag searched for, so i now indexes the first
                	// digit. For example, "<Root><Gcid _type=\"ULONG\">42</Gcid>" yields the
                	// substring "42" and gcid 42.
                	i += 26;
                    j = s.IndexOf("</Gcid>", i);
                    if (j >= 0)
                    {
                        s = s.Substring(i, j-i);
                        gcid = Int32.Parse (s);
                    }
                }
            }
            catch
            {
            }
            

            // only the gcid for now needs processing in the accept message
            hostSocket.authenticationState = AuthenticationState.Authenticated;
            // Authenticated and registered states are set whether or not a GCID was found.
            hostSocket.terminalConnection.Status = TerminalStatus.Registered;
            // If encryption is still pending, the key exchange starts here and the wired-up notice
            // is not sent from this method.
            if (hostSocket.terminalConnection.EncryptStatus == EncryptionStatus.NeedsEncrypting)
            {
                ClientConfigSingleton.Instance.Log(String.Format("sending encryption message {0}", hostSock.localEP.ToString()));
                hostSocket.terminalConnection.SendEncryptionMessage ();
            }
            else
            {
                ClientConfigSingleton.Instance.Log(String.Format("were wired up {0}", hostSock.localEP.ToString()));
                hostSocket.NotifyWiredUp(gcid);
            }
        }

        /// <summary>
        /// Parses an encryption response laid out as two four-byte lengths, then the container
        /// name, then the key. It imports them through the encryptor and, on success, marks the
        /// session encrypted and sends the challenge response. Reached only from ProcessDataMessage
        /// while the session is waiting to encrypt.
        /// </summary>
        private unsafe void ProcessEncryptionResponse(HostSocket hostSock)
        {
            ClientConfigSingleton.Instance.Log(String.Format("process enc response {0}", hostSock.localEP.ToString()));
            byte[] ToCopy = new byte[4];
            int ret = 0;

            // The two length fields need eight bytes; a shorter body is logged and ignored, and
            // the session stays waiting.
            if (this.data == null || this.data.Length < 8)
            {
                ClientInterface.ClientLogItem("Encryption response too short in ProcessEncryptionResponse", System.Diagnostics.EventLogEntryType.Error);
                return;
            }

            // Each length is passed through FlipString and then NetworkToHostOrder before use.
            ToCopy = this.FlipString(this.data, 0, 4);
            this.newNameLength = (uint)System.Net.IPAddress.NetworkToHostOrder(BitConverter.ToInt32(ToCopy, 0));
            ToCopy = this.FlipString(this.data, 4, 4);
            this.newKeyLength = (uint)System.Net.IPAddress.NetworkToHostOrder(BitConverter.ToInt32(ToCopy, 0));
           
            // Lengths this large end processing without a log entry.
            if (this.newNameLength > 1000000 || this.newKeyLength > 1000000)
            {
                // we don't expect a name or key this big so something went wrong
                return;
            }
            // Summed as long so two large uint values cannot wrap. For example, a name of 10 and a
            // key of 20 need a body of at least 38 bytes.
            if (8L + this.newNameLength + this.newKeyLength > this.data.Length)
            {
                ClientInterface.ClientLogItem("Encryption response lengths exceed message size in ProcessEncryptionResponse", System.Diagnostics.EventLogEntryType.Error);
                return;
            }
            // Name and key are stored on the socket before import, so they remain there even if
            // the import fails.
            hostSock.containerName = new byte[this.newNameLength];
            hostSock.encryptionKey = new byte[this.newKeyLength];
            try
            {
                Array.Copy(this.data, 8, hostSock.containerName, 0, this.newNameLength); 
                Array.Copy(this.data, (int)(8 + this.newNameLength), hostSock.encryptionKey, 0, this.newKeyLength);
            }
            catch (Exception ex)
            {
                ClientInterface.ClientLogException("Error copying data in ProcessEncryptionResponse", ex);
                return;
            }
            // the wrapper guys give 1000 bytes, so we will assume the same here
            byte[] containerName = new byte[1000];
            // The buffers are pinned so their addresses stay valid for the pointer-based import
            // call.
            fixed (byte* pDataBuffer = hostSock.containerName)
            {
                fixed (byte* pNewKey = hostSock.encryptionKey)
                {
                    fixed (byte* newName = containerName)
                    {
                        try
                        {
                            ret = hostSocket.terminalConnection.myEncryptor.ImportKeyAndName(pDataBuffer, this.newNameLength, pNewKey, this.newKeyLength, newName, 1000);
                        }
                        catch (Exception ex)
                        {
                            ClientInterface.ClientLogException("Error in ProcessEncryptionResponse - exception", ex);
                        }
                    }
                }
            }
            // Only a zero return marks the session encrypted and sends the challenge response; any
            // other value leaves the status unchanged.
            if (ret == 0)
            {
                hostSocket.terminalConnection.EncryptStatus = EncryptionStatus.Encrypted;
                SendChallengeResponse(hostSock);
            }
        }
        
        /// <summary>
        /// Process data received from the ClientInterface to hand off to the terminal
        /// session to display on the terminal host.
        /// </summary>
        /// <param name="hostSock">HostSocket and session the message was received</param>
        /// <param name="status">Status of the message received, data or error message</param>
        private void ProcessDataMessage(HostSocket hostSock, StatusType status)
        {
            // A non-response status is forwarded with no payload and a length of zero.
            if (status != StatusType.WS_HOST_RESPONSE)
            {
                hostSock.terminalConnection.HostMessageReceived(null, 0, 0, status);
            }
            else
            {
				// The plain payload length excludes the trailer, which stays in the buffer passed
				// on.
				int dataLen = data.Length - this.myTrailerLength;
				// Data that arrives before the key exchange is requested is logged and dropped.
				if (hostSocket.terminalConnection.EncryptStatus == EncryptionStatus.NeedsEncrypting)
				{
					if (this.data != null)
					{
						ClientInterface.ClientLogItem("Message received prior to encryption", System.Diagnostics.EventLogEntryType.Warning);
						this.data = null;
					}
				}
				else if (hostSocket.terminalConnection.EncryptStatus == EncryptionStatus.WaitingToEncrypt)
				{
					// While waiting to encrypt, the body is the encryption response, not terminal
					// data.
					ProcessEncryptionResponse(hostSock);
				}
				else
				{
					if (hostSocket.terminalConnection.EncryptStatus == EncryptionStatus.Encrypted)
					{
						if (this.data == null)
						{
							return;
						}
						// The decrypted result replaces data. Its length is the exact plaintext
						// length because DecryptMessage already removed the trailer; a failed
						// decrypt passes null with length zero.
						this.data = DecryptMessage(this.data);
						if (this.data == null)
						{
							dataLen = 0;
						}
						else
							dataLen = this.data.Length;
					}

					hostSock.terminalConnection.HostMessageReceived(this.data, 0, dataLen, status);
				}


            }
        }


        /// <summary>
        /// Decrypts a received message with the session key: the bytes before the trailer are the
        /// cipher text. Returns null when the encryptor reports a failure.
        /// </summary>
        unsafe private byte[] DecryptMessage(byte[] data)
        {
            // The trailer is excluded from the cipher text. A message no longer than the trailer
            // returns null, the same result as a decrypt failure.
            int cipherLength = data.Length - myTrailerLength;
            if (cipherLength <= 0)
                return null;
            // Output is sized to the cipher length. The encryptor writes the actual plaintext
            // length through outLen, and only that many bytes are copied into the result.
            byte[] outBuff = new byte[cipherLength];
            // This 4000-byte buffer receives the encryptor's error text, which is logged as ASCII
            // with trailing NULs removed.
            byte[] errBuff = new byte[4000];
            uint outLen = 0;
            int retVal;

            fixed (byte* pIn = data)
            fixed (byte* pOut = outBuff)
            fixed (byte* pErr = errBuff)
            {
                retVal = hostSocket.terminalConnection.myEncryptor.DecryptData(pIn, (uint)cipherLength, pOut, &outLen, pErr, 4000);
            }
            if (retVal != 0)
            {
                ClientInterface.ClientLogItem("Error decrypting data - " + Encoding.ASCII.GetString(errBuff).TrimEnd('\0'), System.Diagnostics.EventLogEntryType.Error);
                return null;
            }

            byte[] retData = new byte[outLen];
            Array.Copy(outBuff, retData, outLen);
            return retData;
        }

        /// <summary>
        /// Releases the buffers held by this message
        /// </summary>
        public void Dispose()
        {
            // Repeated calls return here and do nothing.
            if (isDisposed)
                return;

            Dispose(true);

            // This object was explicitly disposed, suppress finalization
            GC.SuppressFinalize(this);
        }



        /// <summary>
        /// References are dropped only when disposing is true. The flag is set either way, which
        /// makes every guarded method return early afterwards.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Clean up local variables
            //
            // Do not check for not null, but assign 
            // null to all object variables
            // The goal is not for optimization here, but to force garbage collection
            // of the memory

            if (disposing) {
				header = null;
				data = null;
				readBuffer = null;
				hostSocket = null;
			}

            // Indicqate that this object has been disposed to prevent (or force)
            // double disposal
            isDisposed = true;
        }


    }
}
