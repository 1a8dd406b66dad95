/*
 * Manages one TCP connection to a host endpoint for a derived class: it connects, sends bytes and
 * delivers each received chunk to a single callback given at connect time. Connect builds a fresh
 * TcpClient with a 10-second receive timeout and keep-alive, connects synchronously and starts an
 * asynchronous read loop on one shared 4 KB buffer. Each completed read copies its bytes out and
 * calls the callback; a zero length tells the callback the peer closed or receiving failed, and
 * the loop then stops. Send failures are traced and swallowed, while Connect rethrows
 * authentication and I/O failures wrapped with the server address.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Security.Authentication;
using System.IO;
using Fenvato.HostAccess.Helpers;

// =========================================================================
//
// This class object contain all the methods and events to manage
// connection to endpoint and send and receive data on TCP port
//
// =========================================================================

namespace Fenvato.HostAccess.ElsavanIP
{
    /// <summary>
    /// Derived classes drive it through the protected Connect, Send and Close; Dispose releases the
    /// client and stream.
    /// </summary>
    internal abstract class ElsavanIPConnection : IDisposable
    {
        /// <summary>
        /// Obtained from the client after a successful connect; Send, Close and the read loop all
        /// use it.
        /// </summary>
        private NetworkStream ipStream;
        private TcpClient client = null;
        /// <summary>
        /// Allocated once as 4096 bytes and overwritten by every read, so its contents are only
        /// valid until the next read is started.
        /// </summary>
        private byte[] serverBuffer = null;

        /// <summary>
        /// Every TraceSource call checks for null first, so leaving this unset disables that
        /// output.
        /// </summary>
        internal TraceSource traceSource = null;

        // Define the AsyncCallback Delegate.
        private AsyncCallback ServerReceiveData;
        /// <summary>
        /// Set by Connect before the first read is started and called from the read completion
        /// thread.
        /// </summary>
        private ResponseCallbackDelegate receiveDataDelegate;
        // This is used to indicate UDP communication request for
        // ElsavanTunelConnection.
        private bool isUDP;

        /// <summary>
        /// The data argument is a fresh array of exactly datalength bytes, or null after a receive
        /// failure; a datalength of 0 means the connection is gone.
        /// </summary>
        internal delegate void ResponseCallbackDelegate(byte[] data, int datalength);
        internal delegate void EventCallbackDelegate();

        /// <summary>
        /// Used by SetKeepAlive to pack each value as 4 bytes of 8 bits.
        /// </summary>
        private const int bytesperlong = 4;  // 32/8.
        private const int bitsperbyte = 8;   // 8 bits per byte.

        /// <summary>
        /// Unicode entry point for reading a value from an INI file section.
        /// </summary>
        [DllImport("KERNEL32.DLL", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int GetPrivateProfileString(
        string lpAppName,
        string lpKeyName,
        string lpDefault,
        string lpReturnString,
        int nSize,
        string lpFilename);

        /// <summary>
        /// The AsyncCallback is created once so every BeginRead in the read loop reuses the same
        /// instance.
        /// </summary>
        protected ElsavanIPConnection()
        {
            serverBuffer = new byte[1024 * 4];
            ServerReceiveData = new AsyncCallback(ReceivedServerData_Handler);
        }

        /// <summary>
        /// Pre-sizes a 1024-character string for the native call and returns the text before the
        /// first NUL character.
        /// </summary>
        private static string GetIniFileString(string category, string key, string defaultValue, string iniFile)
        {
            string s = new string(' ', 1024);
            int bytesCopied = GetPrivateProfileString(category, key, defaultValue, s, 1024, iniFile);

            return s.Split(new char[] { (char)0 })[0];
        }

        /// <summary>
        /// Set by the derived class; when true, the read loop keeps reading synchronously after
        /// each completed read to collect all data that is available.
        /// </summary>
        protected bool isUdp
        {
            get { return isUDP; }
            set { isUDP = value; }
        }

        /// <summary>
        /// This method is called to connect to a LHCC server.
        /// </summary>
        protected bool Connect(string sslServerAddress, string sslServerPort, IPEndPoint ep, ResponseCallbackDelegate receiveDelegate, object asyncState)
        {
            bool status = false;
            try
            {
                // Stored before any read starts, because the first read can complete on another
                // thread as soon as BeginRead is called.
                this.receiveDataDelegate = receiveDelegate;
                // Setup connection here
                IPAddress ipAddress = Dns.GetHostEntry(Dns.GetHostName()).AddressList.FirstOrDefault(address => address.AddressFamily == AddressFamily.InterNetwork);
                // The local IPv4 address looked up above is used only for this trace entry.
                if (traceSource != null)
                {

                    traceSource.TraceEvent(TraceEventType.Information, (int)TraceEventNumber.EndPointAddress, "Address: " + ipAddress.ToString());
                }
                // Replaces any earlier client, so a reconnect always starts from a new socket.
                InitializeTcpClient();

                // Blocks until the endpoint accepts or the attempt fails.
                client.Connect(ep);
                ipStream = client.GetStream();

                // asyncState travels with each completion and is passed unchanged to every later
                // BeginRead.
                IAsyncResult BeginReadResult = ipStream.BeginRead(serverBuffer, 0, serverBuffer.Length, ServerReceiveData, asyncState);
                status = true;
            }
            catch (AuthenticationException e)
            {
                // Also closes the client, so a failed attempt leaves no open socket.
                TraceConnectException(e.GetType().ToString(),e.Message);
                // The server address is the one the caller passed and appears only in this
                // message.
                throw new AuthenticationException("SSL certificate validation failed for "+sslServerAddress+" socket will be closed.", e);
            }
            catch (SocketException e)
            {
                // Socket errors are not rethrown; the caller sees them only as a false return.
                this.TraceConnectException(e.GetType().ToString(), e.Message);
            }
            catch (IOException e)
            {
                TraceConnectException(e.GetType().ToString(), e.Message);
                // Wrapped with the server address and rethrown after the client has been closed.
                throw new IOException("IO Exception occurred while connecting to " + sslServerAddress + " socket will be closed.", e);
            }

            // True only when the connect and the first BeginRead both succeeded.
            return status;
        }

        /// <summary>
        /// Shared by the connect failure paths: logs the exception type and message, then closes
        /// the client.
        /// </summary>
        private void TraceConnectException(string exceptionType, string exceptionMessage)
        {
            if (traceSource != null)
            { 
                traceSource.TraceEvent(TraceEventType.Error, (int)TraceEventNumber.UnknowntcpError, "Failed to connect to Host Access service tcp socket. Reason: " + exceptionType + ", " + exceptionMessage);             
            }
            client.Close();
        }

        /// <summary>
        /// This method is called before connecting to socket port to a LHCC server
        /// </summary>
        private void InitializeTcpClient()
        {
            try
            {
                // Closing the previous client first releases its socket before the field is
                // overwritten.
                if (client != null)
                {
                    client.Close();
                }
            }
            catch (SocketException)
            {
                // do nothing.
            }
            client = new TcpClient();
            // Also bounds each synchronous Read used to drain data in the read loop to 10 seconds.
            client.ReceiveTimeout = 10000;

            client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);

            // Keep-alive time comes from HostAccessHelper.GetKeepalivePeriod and the retry
            // interval is 1000 ms; a failure here does not stop the connect.
            bool b = SetKeepAlive(client.Client, (ulong)HostAccessHelper.GetKeepalivePeriod(), 1000);
        }

        /// <summary>
        /// This method is called to close connection to a LHCC server.
        /// </summary>
        protected void Close()
        {
            try
            {
                // The client is closed only when a stream exists, which means a connect got as far
                // as GetStream.
                if (ipStream != null)
                {
                    ipStream.Close();
                    client.Close();
                }
            }
            catch (ObjectDisposedException e)
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(TraceEventType.Error, (int)TraceEventNumber.CloseSocketError, "Failed to close tcp socket. Reason: " + e.Message);
                }
            }
        }

        /// <summary>
        /// This method sends data to a LHCC
        /// </summary>
        protected void Send(string data)
        {
            // Encodes as UTF-8; the tunnel's own string overload encodes as ASCII instead.
            byte[] aryDataBuffer = System.Text.Encoding.UTF8.GetBytes(data);
            this.Send(aryDataBuffer, aryDataBuffer.Length);
        }

        /// <summary>
        /// Writes synchronously and flushes; every exception is traced and swallowed, so the caller
        /// gets no signal that the write failed.
        /// </summary>
        protected void Send(byte[] message, int length)
        {
            try
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(TraceEventType.Verbose, (int)TraceEventNumber.SendingData, "Sending data: " + HostAccessHelper.GetHex(message, length));
                }
                
                // Logged through HostAccessTracing whether or not a TraceSource is set.
                HostAccessTracing.WriteInformation("Request to socket with length: " + length.ToString());
                HostAccessTracing.WriteInformation(HostAccessHelper.GetHex(message, length));
                ipStream.Write(message, 0, length);
                ipStream.Flush();
            }
            catch (ObjectDisposedException e)
            {
                if (traceSource != null)
                {                                                                
                    traceSource.TraceEvent(TraceEventType.Error, (int)TraceEventNumber.SenddataError, "ObjectDisposedException: Failed to send data to Host.  Reason: " + e.Message);
                }
            }
            catch (IOException e)
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(TraceEventType.Error, (int)TraceEventNumber.SendingDataError, "IOException: Failed to send data to Host.  Reason: " + e.Message);
                }
            }
            catch (NotSupportedException e)
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(TraceEventType.Error, (int)TraceEventNumber.SendingDataError, "NotSupportedException: Failed to send data to Host.  Reason: " + e.Message);
                }
            }
            catch (ArgumentNullException e)
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(TraceEventType.Error, (int)TraceEventNumber.SendingDataError, "ArgumentNullException: Failed to send data to Host.  Reason: " + e.Message);
                }
            }
            catch (ArgumentException e)
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(TraceEventType.Error, (int)TraceEventNumber.SendingDataError, "ArgumentException: Failed to send data to Host.  Reason: " + e.Message);
                }
            }
            catch (Exception e)
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(TraceEventType.Error, (int)TraceEventNumber.SendataUnknownError, "Failed to send data to Host.  Reason: " + e.Message);
                }
            }
        }

        /// <summary>
        /// This method receives data from a LHCC
        /// </summary>
        private void ReceivedServerData_Handler(IAsyncResult ar)
        {
            try
            {
                int bytesread = 0;
                try
                {
                    // If the stream can no longer be read, bytesread stays 0 and the chunk is
                    // treated as a lost connection.
                    if (ipStream.CanRead)
                    {
                        // EndRead returns 0 when the remote side has closed the connection.
                        bytesread = ipStream.EndRead(ar);
                    }
                }
                catch (IOException)
                {
                    // if server is not able to read from stream.
                }

                if (bytesread > 0)
                {
                    // workaround to make plain sockets behave the same way [originally Vista specific] as
                    // elsavan sockets by receiving all available data.

                    if (isUDP == true)
                    {
                        // Drain loop example: a first read of 1000 bytes leaves room for 3096 more
                        // at offset 1000; reading stops when a Read returns 0, when the buffer
                        // reaches 4096 bytes, or when a read times out.
                        int bytesread2 = 0;
                        try
                        {
                            do
                            {
                                bytesread2 = ipStream.Read(serverBuffer, bytesread, serverBuffer.Length - bytesread);
                                bytesread += bytesread2;
                            } while (bytesread2 > 0 && bytesread < serverBuffer.Length);
                        }
                        catch (Exception)
                        {
                            // 'ReadTimeout' exception will occur when no more data is to be read;
                            // what was read so far is still delivered below.
                        }
                    }

                    HostAccessTracing.WriteInformation("Server Response from socket: "+ HostAccessHelper.GetHex(serverBuffer, bytesread));
                }
                else
                {
                    // Reached when the peer closed, the stream was unreadable or EndRead threw an
                    // IOException.
                    HostAccessTracing.WriteInformation("receiving data from socket further ");
                    if (traceSource != null)
                    {
                        traceSource.TraceEvent(TraceEventType.Information, (int)TraceEventNumber.SocketClosed, "Connection to the Elsavan host has been lost.");
                    }
                }

                // The callback gets its own copy because serverBuffer is reused by the next read;
                // with 0 bytes this is an empty array.
                byte[] dataBuffer = new byte[bytesread];
                Array.Copy(serverBuffer, dataBuffer, bytesread);

                // Called on every completion, including a zero-length one, which the tunnel treats
                // as a disconnect.
                this.receiveDataDelegate(dataBuffer, bytesread);

                // The loop is re-armed only after real data; a zero-length read ends it.
                if (bytesread > 0)
                {
                    if (ipStream.CanRead == true)
                    {
                        ipStream.BeginRead(serverBuffer, 0, serverBuffer.Length, ServerReceiveData, ar.AsyncState);
                    }
                }
            }
            catch (ObjectDisposedException)
            {
                // A disposed stream ends the loop with only a trace; the callback is not called on
                // this path.
                if (traceSource != null)
                {
                    traceSource.TraceEvent(TraceEventType.Information, (int)TraceEventNumber.SocketClosed, "Elsavan socket has been closed.");
                }
            }
            catch (Exception e)
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(TraceEventType.Error, (int)TraceEventNumber.ReceivingDatafromHostError, "Failed to receive data from Host.  Reason: " + e.Message);
                }
                // Any other failure, including one thrown by the callback itself, closes the
                // connection and reports it as a null, zero-length chunk.
                this.Close();
                this.receiveDataDelegate(null, 0);
            }
        }

        /// <summary>
        /// Function to set socket keepalive option
        /// </summary>
        /// <param name="sock"></param>
        /// <param name="time"></param>
        /// <param name="interval"></param>
        /// <returns></returns>
        private bool SetKeepAlive(Socket sock, ulong time, ulong interval)
        {
            // Builds the 12-byte input for the socket keep-alive control code: an on/off flag, the
            // keep-alive time and the retry interval, each a 32-bit little-endian value in
            // milliseconds.
            try
            {
                //Array to hold input values.
                byte[] inArray = new byte[3 * bytesperlong];
                //Array to hold input values.
                ulong[] input = new ulong[3];

                // A zero time or interval turns keep-alive off through this control code.
                if (time == 0 || interval == 0)
                {
                    input[0] = (0UL); // on or off
                }
                else
                {
                    input[0] = (1UL); // on or off
                }

                input[1] = (ulong)(time);
                input[2] = (ulong)(interval);

                // Only the low 4 bytes of each value are kept. Example: a time of 30000 (0x7530)
                // becomes bytes 0x30, 0x75, 0x00, 0x00 at offsets 4 to 7.
                for (int i = 0; i < input.Length; i++)
                {
                    inArray[i * bytesperlong + (bytesperlong - 1)] = (byte)(input[i] >> ((bytesperlong - 1) * bitsperbyte) & 0xff);
                    inArray[i * bytesperlong + (bytesperlong - 2)] = (byte)(input[i] >> ((bytesperlong - 2) * bitsperbyte) & 0xff);
                    inArray[i * bytesperlong + (bytesperlong - 3)] = (byte)(input[i] >> ((bytesperlong - 3) * bitsperbyte) & 0xff);
                    inArray[i * bytesperlong + (bytesperlong - 4)] = (byte)(input[i] & 0xff);
                }

                // A 4-byte output buffer for the control call.
                byte[] outArray = BitConverter.GetBytes(0);
                int r = sock.IOControl(IOControlCode.KeepAliveValues, inArray, outArray);
            }
            catch (Exception e)
            {
                // Any failure of the control call is reported only as false.
                return false;

            }
            return true;
        }

        /// <summary>
        /// Closes the client and disposes the stream, then clears both fields.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (client != null)
                    client.Close();
                client = null;
                if (ipStream != null)
                    ipStream.Dispose();
                ipStream = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
