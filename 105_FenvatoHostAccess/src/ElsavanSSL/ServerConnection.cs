using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Diagnostics;
using System.Net;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Fenvato.HostAccess.Helpers;
using Fenvato.SmartpointSetup;

namespace Fenvato.HostAccess.ElsavanSSL
{
    #region ServerConnection

    /// <summary>
    /// Class is used to encrypt data talking to the SSL Server.
    /// </summary>
    abstract class ServerConnection : IDisposable
    {
        // local variables
        SslStream SSLStream;
        TcpClient client;
        internal TraceSource traceSource;
        AsyncCallback ServerReceiveData;
        private Byte[] serverBuffer;
        ResponseCallbackDelegate receiveDataDelegate;
        private bool isUDP;

        private const int bytesperlong = 4;
        private const int bitsperbyte = 8;

        /// <summary>
        /// constructor to create a client for encrypting data to the server.
        /// </summary>
        protected ServerConnection()
        {
            serverBuffer = new Byte[1024 * 4];
            ServerReceiveData = new AsyncCallback(ReceivedServerData_Handler);
        }

        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringW", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern Int32 GetPrivateProfileString(string lpAppName,
                                                            string lpKeyName,
                                                            string lpDefault,
                                                            string lpReturnString,
                                                            Int32 nSize,
                                                            string lpFilename);

        private static string GetIniFileString(string category, string key,
                                               string defaultValue, 
                                               string iniFile)
        {
            string mystring = new string(' ', 1024);



            int RetVal = GetPrivateProfileString(category, key, defaultValue, mystring, 1024, iniFile);

            return (mystring.Split('\0'))[0];

        }

        /// <summary>
        /// Expose if we are using UDP. 
        /// </summary>
        protected bool isUdp
        {
            set { isUDP = value; }
            get { return (isUDP); }
        }
 /// <summary>
        /// Connects to the server
        /// </summary>
        /// <param name="sslServerAddress">Address of the server.</param>
        /// <param name="sslServerPort">Port for which connection has to be made.</param>
        /// <param name="receiveDelegate">Delegate which receives the data recieved from Server.</param>
        /// <param name="asyncState">State object associated with the reads.</param>
        /// <returns>true if the connection was successfull</returns>
        protected bool Connect(
                                string sslServerAddress, 
                                string sslServerPort, 
                                ResponseCallbackDelegate receiveDelegate, 
                                object asyncState
                              )
        {
            bool fSuccess = false;
            try
            {
                receiveDataDelegate = receiveDelegate;

                IPAddress sslServerIPAddress = Dns.GetHostEntry(Dns.GetHostName())
                                                  .AddressList
                                                  .FirstOrDefault(address => address.AddressFamily == AddressFamily.InterNetwork);

                if (traceSource != null)
                {
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 102, Constants.TRACE_CONNECTING_SSLHANDLER + sslServerIPAddress.ToString());
                }

                this.InitializeTcpClient();

                // Look for proxy setting in app config file
                string strProxyAddress = ConfigurationManager.AppSettings[Fenvato.HostAccess.Constants.ConfigParamNameSSLProxyIP];
                string strProxyPort = ConfigurationManager.AppSettings[Fenvato.HostAccess.Constants.ConfigParamNameSSLProxyPort];
                string strUsername = ConfigurationManager.AppSettings[Fenvato.HostAccess.Constants.ConfigParamNameSSLProxyUserName];
                string strProxyPwd = ConfigurationManager.AppSettings[Fenvato.HostAccess.Constants.ConfigParamNameSSLProxyPassword];
                bool fConectedToProxy = false;

                // read from AppDomain if IP and Port are not available
                if (String.IsNullOrEmpty(strProxyAddress) || String.IsNullOrEmpty(strProxyPort))
                {
                    strProxyAddress = AppDomain.CurrentDomain.GetData(MetaData.SSLProxyIP) as string;
                    strProxyPort = AppDomain.CurrentDomain.GetData(MetaData.SSLProxyPort) as string;
                    strUsername = AppDomain.CurrentDomain.GetData(MetaData.SSLProxyUserName) as string;
                    strProxyPwd = AppDomain.CurrentDomain.GetData(MetaData.SSLProxyPassword) as string;
                }

                //Discover the SSL Proxy server 
                if (String.IsNullOrEmpty(strProxyAddress) || String.IsNullOrEmpty(strProxyPort))
                {
                    string[] sslServers = ProxyDiscoveryUtils.DiscoverProxyServer(Constants.SslServerDiscoveryPrefix + sslServerAddress);
                    if (sslServers != null && sslServers.Length > 0) // found atleast one try it!
                    {
                        foreach (string strProxyServer in sslServers)
                        {
                            try
                            {
                                string[] arrProxy = strProxyServer.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                                strProxyAddress = arrProxy[0];
                                strProxyPort = arrProxy[1];

                                ProxyReponse response = TryConnectToProxy(sslServerAddress, sslServerPort, strProxyAddress, strProxyPort, strUsername, strProxyPwd);
                                switch (response)
                                {
                                    case ProxyReponse.Success:
                                        fConectedToProxy = true;
                                        break;
                                    case ProxyReponse.AuthenticationRequired:
                                        // reinitialize TcpClient for next try!
                                        this.InitializeTcpClient();
                                        break;
                                    case ProxyReponse.Fail:
                                        // reinitialize TcpClient for next try!
                                        this.InitializeTcpClient();
                                        break;
                                }

                                if (fConectedToProxy)
                                {
                                    break;
                                }

                            }
                            catch (System.Exception)
                            {
                                // reinitialize TcpClient for next try!
                                this.InitializeTcpClient();
                            }
                        }
                    }
                }
                else
                {
                    // try on configured proxy - no retry!
                    ProxyReponse response = TryConnectToProxy(sslServerAddress, sslServerPort, strProxyAddress, strProxyPort, strUsername, strProxyPwd);
                    switch (response)
                    {
                        case ProxyReponse.Success:
                            fConectedToProxy = true;
                            break;
                        case ProxyReponse.AuthenticationRequired:
                            // Got response but couldn't connect ... authentication required!
                            break;
                        case ProxyReponse.Fail:
                            // No connection / Got response but couldn't connect!
                            break;
                        default:
                            break;
                    }
                }

                // connect to the sslServer address directly.
                // Could not connect to proxy or bad authentication - let's try directly!
                if (!fConectedToProxy)
                {
                    // Use IP4 address of tunnel enpoint..
                    IPAddress tunnelEndpointIPAddress = Dns.GetHostEntry(sslServerAddress)
                                                                 .AddressList
                                                                 .FirstOrDefault(address => address.AddressFamily == AddressFamily.InterNetwork);
                    client.Connect(tunnelEndpointIPAddress, int.Parse(sslServerPort));
                }

                SSLStream = new SslStream(
                                            client.GetStream(),
                                            false,
                                            new RemoteCertificateValidationCallback(ValidateServerCertificate),
                                            null
                                          );
                SSLStream.AuthenticateAsClient(sslServerAddress);

                SSLStream.BeginRead(
                                        serverBuffer,
                                        0,
                                        serverBuffer.Length,
                                        ServerReceiveData,
                                        asyncState //associate the protocol handler with the socket.
                                      );
                fSuccess = true;
            }
            catch (AuthenticationException exception)
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(
                                            TraceEventType.Error, 
                                            303, 
                                            Constants.SSLAuthenticationFailed + exception.Message
                                          );
                }
                client.Close();
                throw new AuthenticationException(Constants.SSLAuthenticationFailedTesterError + sslServerAddress + Constants.STR_ProxyConnectionFailedTesterMessage2, exception);
            }
            catch (SocketException SSLSocketException)
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(
                                            TraceEventType.Error, 
                                            304, 
                                            Constants.SSLConnectionFailed + SSLSocketException.Message
                                          );
                }
                client.Close();
            }
            catch (IOException IOException) // added specific for Proxy connection!
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(
                                            TraceEventType.Error,
                                            305,
                                            Constants.STR_ServerConnectionIOException + IOException.Message
                                          );
                }
                client.Close();
                throw new IOException(Constants.STR_ProxyConnectionFailedTesterMessage + sslServerAddress + Constants.STR_ProxyConnectionFailedTesterMessage2, IOException);
            }
            return (fSuccess);
        }

        /// <summary>
        /// Inititalizes a tcp client and sets it so that it keeps the connection alive.
        /// </summary>
        private void InitializeTcpClient()
        {
            // close the already existing tcp client connection.
            try
            {
                if (client != null)
                {
                    client.Close();
                }
            }
            catch (SocketException)
            {
                // do nothing with SocketException
            }
            // create a new client.
            client = new TcpClient();
            client.ReceiveTimeout = 10000;
            //Makes this socket a keep alive socket
            client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
            bool set = SetKeepAlive(client.Client, SSLUtilities.GetKeepalivePeriod(), 1000);
        }

        /// <summary>
        /// Try To Connect via Available Proxies...
        /// </summary>
        /// <param name="sslServerAddress">SSL server address</param>
        /// <param name="sslServerPort">SSL server port</param>
        /// <param name="strProxyAddress">Proxy address</param>
        /// <param name="strProxyPort">Proxy port</param>
        /// <param name="strProxyUsername">Proxy user name</param>
        /// <param name="strProxyPassword">Proxy password</param>
        /// <returns>Result of the proxy handshake</returns>
        private ProxyReponse TryConnectToProxy(string sslServerAddress, string sslServerPort, string strProxyAddress, string strProxyPort, string strProxyUsername, string strProxyPassword)
        {
            ProxyReponse handshake = ProxyReponse.Fail;
            IPAddress proxyIPAddress = null;
            foreach (IPAddress ipaddress in Dns.GetHostAddresses(strProxyAddress))
            {
                if (ipaddress.AddressFamily == AddressFamily.InterNetwork)
                {
                    proxyIPAddress = ipaddress;
                    break;
                }
            }
            if (proxyIPAddress != null)
            {
                if (String.IsNullOrEmpty(strProxyPort))
                {
                    // Use default proxy port.
                    strProxyPort = "80";
                }
                client.Connect(proxyIPAddress, Int32.Parse(strProxyPort));

                // Connection greeting to proxy....
                string proxygreeting = String.Empty;
                // Password
                if (!String.IsNullOrEmpty(strProxyUsername))
                {
                    if (!String.IsNullOrEmpty(strProxyPassword))
                    {
                        // Append authenticaction item in base64(username:password)
                        string strCredentials = Convert.ToBase64String(ASCIIEncoding.ASCII.GetBytes(strProxyUsername + ":" + strProxyPassword));
                        proxygreeting = String.Format("CONNECT {0}:{1} HTTP/1.0\r\nUser-Agent: HTTPTunnel/1.1\r\nProxy-Authorization: Basic {2}\r\n\r\n", sslServerAddress, sslServerPort, strCredentials);
                    }
                }
                if (String.IsNullOrEmpty(proxygreeting))
                {
                    // Connection greeting to proxy....
                    proxygreeting = String.Format("CONNECT {0}:{1} HTTP/1.0\r\nUser-Agent: HTTPTunnel/1.1\r\n\r\n", sslServerAddress, sslServerPort);
                }

                // we have to force it to in a ascii version.
                Byte[] data = System.Text.ASCIIEncoding.ASCII.GetBytes(proxygreeting);
                // connection response varibale
                Byte[] proxyresponse = new Byte[1024];
                // get the network steam
                NetworkStream ns = client.GetStream();
                // sned it to hte proxy.
                ns.Write(data, 0, data.Length);

                // read back the response
                int proxybytes = ns.Read(proxyresponse, 0, proxyresponse.Length);
                String validresponse = System.Text.ASCIIEncoding.ASCII.GetString(proxyresponse, 0, proxybytes);

                // log out hte response
                if (traceSource != null)
                {
                    traceSource.TraceEvent(TraceEventType.Information, 104, Constants.ProxyConnectionEvStringTesterMessage + validresponse);
                }

                // process the response against expected responses.
                Match m = Regex.Match(validresponse, @"^HTTP/1\.\d (\d{3}) .*$", RegexOptions.Compiled | RegexOptions.Multiline);
                GroupCollection g = m.Groups;

                if (g.Count > 1)
                {
                    // match variable for response code
                    switch (g[1].Value)
                    {
                        // Valid/Success!
                        case "200": 
                            handshake = ProxyReponse.Success;
                            break;
                        // Bad username/password
                        case "402": 
                            handshake = ProxyReponse.AuthenticationRequired;
                            break;
                        default:
                            handshake = ProxyReponse.Fail;
                            break;
                    }
                }
            }

            return handshake;
        }

        /// <summary>
        /// Closes the client connection...
        /// </summary>
        protected void Close()
        {
            try
            {
                //close the client connection.
                if (SSLStream != null)
                {
                    SSLStream.Close();
                    client.Close();
                }
            }
            catch (ObjectDisposedException ex)
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 306, Constants.SSLObjectDisposed + ex.Message);
                }
            }
        }

        /// <summary>
        /// Send the data after encrypting it...
        /// </summary>
        /// <param name="data">Data to be sent</param>
        protected void Send(string data)
        {
            // by default the encoding used will be UTF8
            byte[] buffer = UTF8Encoding.UTF8.GetBytes(data);
            this.Send(buffer, buffer.Length);
        }

        /// <summary>
        /// To connect to the SSL Server and forward the data after encrypting it
        /// </summary>
        /// <param name="message">Data to be encrypted and recieved</param>
        /// <param name="length">Length of the Data to be encrypted</param>
        protected void Send(
                            byte[] message,
                            int length
                           )
        {
            try
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(
                                            TraceEventType.Verbose, 
                                            901, 
                                            Constants.TRACE_SSL_ENCRYPTED + SSLUtilities.GetHex(message, length)
                                          );
                }
                SSLStream.Write(message, 0, length);
                SSLStream.Flush();
            }
            catch (ObjectDisposedException ex)
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(
                                            TraceEventType.Error, 
                                            320, 
                                            Constants.ObjectDisposedExceptionWhileSendingToHost + ex.Message
                                          );
                }
            }
            catch (IOException ex)
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(
                                            TraceEventType.Error, 
                                            321, 
                                            Constants.IOExceptionWhileSendingToHost + ex.Message
                                          );
                }
            }
            catch (NotSupportedException ex)
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(
                                            TraceEventType.Error, 
                                            321, 
                                            Constants.NotSupportedExceptionWhileSendingToHost + ex.Message
                                          );
                }
            }
            catch (ArgumentNullException ex)
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(
                                            TraceEventType.Error, 
                                            321, 
                                            Constants.ArgumentNullExceptionWhileSendingToHost + ex.Message
                                          );
                }
            }
            catch (ArgumentException ex)
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(
                                            TraceEventType.Error, 
                                            321, 
                                            Constants.ArgumentExceptionWhileSendingToHost + ex.Message
                                          );
                }
            }
            catch (Exception ex)
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(
                                            TraceEventType.Error, 
                                            308, 
                                            Constants.ServerConnectionGeneralException + ex.Message
                                          );
                }
            }
        }

        #region Certificate-Handling
        /// <summary>
        /// Certificate validation on the client side.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="certificate">Server certificate</param>
        /// <param name="chain">Certificate chain</param>
        /// <param name="sslPolicyErrors">Policy errors</param>
        /// <returns>true if the certificate is accepted</returns>
        private Boolean ValidateServerCertificate(
                                                    object sender,
                                                    X509Certificate certificate,
                                                    X509Chain chain,
                                                    SslPolicyErrors sslPolicyErrors
                                                  )
        {
            bool serverOk = false;
            try
            {
                if (sslPolicyErrors == SslPolicyErrors.None)
                {
                    if (traceSource != null)
                    {
                        traceSource.TraceEvent(TraceEventType.Information, 105, Constants.ServerConnectionCertificateAccepted);
                    }

                    serverOk = true;
                }
                else
                {
                    if (traceSource != null)
                    {
                        traceSource.TraceEvent(TraceEventType.Critical, 400, Constants.ServerConnectionCertificateError + sslPolicyErrors.ToString());
                    }

                    serverOk = false;
                }
            }
            catch (Exception ex)
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(
                                            TraceEventType.Error,
                                            309,
                                            Constants.ValidateServerCertificateException + ex.Message
                                          );
                }
            }
            return serverOk;
        }
        #endregion

        /// <summary>
        /// Implements Asynchronous receive of responses from the server
        /// </summary>
        /// <param name="ar">Async object which holds the request context</param>
        private void ReceivedServerData_Handler(IAsyncResult ar)
        {
            try
            {
                int reallyReadBytes = 0;
                try
                {
                    if(SSLStream.CanRead)
                {
                    reallyReadBytes = SSLStream.EndRead(ar);
                }
                }
                  catch (System.IO.IOException)
                {
                    // the connection is being closed
                 }
                int totalBytesRead= reallyReadBytes;

                if (totalBytesRead > 0)
                {
                    // For UDP keep reading until no more data remains or the buffer is full.
                    if (this.isUDP == true)
                    {
                        int testbytes =0;
                        try
                        {
                            do
                            {
                                testbytes = SSLStream.Read(serverBuffer, totalBytesRead, serverBuffer.Length - totalBytesRead);
                                totalBytesRead += testbytes;
                            } while (testbytes > 0 && totalBytesRead < serverBuffer.Length);
                        }
                        catch (Exception)
                        {
                            // The receive timeout ends the reading when no more data is to be
                            // read; what was read so far is still delivered below.
                        }
                    }
                    HostAccessTracing.WriteVerbose(string.Format(Constants.ReceiveResponseFromSslServerTrace, SSLUtilities.GetHex(serverBuffer, totalBytesRead)));
                }
                else
                {
                    HostAccessTracing.WriteVerbose(string.Format(Constants.TRACE_READ_ZERO_BYTES));
                }

                // copy the received bytes
                Byte[] dataRecieved = new Byte[totalBytesRead];
                Array.Copy(serverBuffer, dataRecieved, totalBytesRead);

                // Send the data that we got off to the receive callback delegate.
                receiveDataDelegate.Invoke(dataRecieved, totalBytesRead);

                // Only read again if something was received.
                if (totalBytesRead > 0 && SSLStream.CanRead)
                {
                    IAsyncResult asyncResult = SSLStream.BeginRead(
                                                                    serverBuffer,
                                                                    0,
                                                                    serverBuffer.Length,
                                                                    ServerReceiveData,
                                                                    ar.AsyncState // data object associated with the socket.
                                                                    );
                }
            }
            catch (ObjectDisposedException)
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(
                                            TraceEventType.Information, 
                                            107, 
                                            Constants.ReceiveFailedHostDisconnected
                                          );
                }
            }
            catch (Exception ex)
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(
                                            TraceEventType.Error, 
                                            310, 
                                            Constants.ReceivedServerDataHandlerEvent + ex.Message
                                          );
                }

                this.Close();
                receiveDataDelegate.Invoke(null, 0);
            }
        }

        /// <summary>
        /// Function enables Keep-Alive functionality
        /// </summary>
        /// <param name="sock"> Input parameter. Socket to be monitored</param>
        /// <param name="time">Input parameter. Specifies the timeout, in milliseconds,
        ///  with no activity until the first keep-alive packet is sent</param>
        /// <param name="interval">Input parameter. Specifies the interval, in milliseconds,
        /// between when successive keep-alive packets are sent if no acknowledgement is received.</param>
        private bool SetKeepAlive(Socket sock, ulong time, ulong interval)
        {
            try
            {
                byte[] inOptionValues = new byte[3 * bytesperlong];
                ulong[] lAliveValues = new ulong[3];

                if ((time > 0) && (interval > 0))
                    lAliveValues[0] = 1; //This is a boolean value. Strangely it would be represented by a decimal 1 instead of hex 1...
                else
                    lAliveValues[0] = 0;

                lAliveValues[1] = time;
                lAliveValues[2] = interval;

                for (int i = 0; i < lAliveValues.Length; i++)
                {
                    inOptionValues[i * bytesperlong + 3] = (byte)(lAliveValues[i] >> ((bytesperlong - 1) * bitsperbyte) & 0xff);
                    inOptionValues[i * bytesperlong + 2] = (byte)(lAliveValues[i] >> ((bytesperlong - 2) * bitsperbyte) & 0xff);
                    inOptionValues[i * bytesperlong + 1] = (byte)(lAliveValues[i] >> ((bytesperlong - 3) * bitsperbyte) & 0xff);
                    inOptionValues[i * bytesperlong + 0] = (byte)(lAliveValues[i] & 0xff);
                }
                byte[] outOptionValues = BitConverter.GetBytes((int)0);
                int ret = sock.IOControl(
                        IOControlCode.KeepAliveValues,
                        inOptionValues,
                        outOptionValues
                    );
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Implements IDisposable - cleans resources.
        /// </summary>
        /// <param name="disposing">true when called from Dispose</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // dispose managed resources of the class
                //
                if (this.client != null)
                {
                    ((IDisposable)this.client).Dispose();
                }
                this.client = null;
                if (this.SSLStream != null)
                {
                    this.SSLStream.Dispose();
                }
                this.SSLStream = null;
            }
        }

        /// <summary>
        /// Public implementation of IDispose pattern -  public side...
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #region DELEGATES

        // declare the delegate and events
        internal delegate void EventCallbackDelegate();

        internal delegate void ResponseCallbackDelegate(byte[] data, int datalength);

        #endregion DELEGATES

        private enum ProxyReponse
        {
            Success,
            AuthenticationRequired,
            Fail
        }

    }
    #endregion
}
