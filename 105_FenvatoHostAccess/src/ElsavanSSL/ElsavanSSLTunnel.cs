/*
 * Carries one tunnelled connection. On Connect it builds a fixed-layout authentication packet for
 * a host address and port, opens an encrypted connection through ServerConnection to the
 * configured handler port, and sends that packet first. Outgoing data goes through Send, which
 * sends the authentication packet beforehand if it has not been sent yet. Every read from the
 * server comes back into ServerResponse_Handler. That handler looks for a redirect record and
 * stores its URL against connectionId, passes the remaining bytes to the protocol handler's
 * callback, and reports a disconnect when a read yields no bytes. The authenticatedThroughTunnel
 * flag is shared by the send and receive paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Net;
using Fenvato.HostAccess.Helpers;
using System.Configuration;

namespace Fenvato.HostAccess.ElsavanSSL
{
    #region ElsavanSSLTunnel

    /// <summary>
    /// Represents an SSL Tunnel used by the Protocol Handler
    /// </summary>
    sealed class ElsavanSSLTunnel: ServerConnection
    {
        // Local variables for the ElsavanSSLTunnel
        private bool tunnelIsUDP;
        /// <summary>
        /// Set after the authentication packet is sent or any data arrives, and cleared by
        /// Disconnect; while it is false, the next non-empty Send sends the authentication packet
        /// first.
        /// </summary>
        private bool authenticatedThroughTunnel;
        /// <summary>
        /// Created once in the constructor and handed to the base Connect, so every decrypted read
        /// from the server reaches ServerResponse_Handler before the protocol handler sees it.
        /// </summary>
        private ResponseCallbackDelegate elsavanSslReceiveData;
        /// <summary>
        /// Supplied by the caller of Connect; receives server data with any redirect record
        /// removed.
        /// </summary>
        private ResponseCallbackDelegate protocolHandlerResponseDelegate;
        /// <summary>
        /// Supplied by the caller of Connect; called after a zero-length read has closed the
        /// tunnel.
        /// </summary>
        private EventCallbackDelegate protocolHandlerTunnelDisconnectedDelegate;
        /// <summary>
        /// Built once in Connect before the socket opens, then sent again unchanged each time
        /// authentication is repeated.
        /// </summary>
        private byte[] authenticationPacket;
        /// <summary>
        /// Key under which a received redirect URL is saved in the connection properties.
        /// </summary>
        private string connectionId = string.Empty;

        /// <summary>
        /// Constructor to create a ElsavanSSLTunnel
        /// </summary>
        /// <param name="isForUdp"> Is a Udp Connection false means Tcp</param>
        internal ElsavanSSLTunnel(bool isForUdp, string strConnection)
        {
            tunnelIsUDP = isForUdp;
            // The inherited isUdp flag is what later chooses the connection-type byte of the
            // authentication packet and the read-draining loop in the base class, so it must be
            // set here before Connect.
            isUdp = isForUdp;
            connectionId = strConnection;
            // Bound to this instance so the base receive callback ends up in this tunnel's
            // handler.
            elsavanSslReceiveData = new ResponseCallbackDelegate(ServerResponse_Handler);
        }

        /// <summary>
        /// Connect to the SSL Server
        /// </summary>
        /// <param name="sSSLServer">SSL Server to Connect to</param>
        /// <param name="userid">User Name</param>
        /// <param name="pwd">Password</param>
        /// <param name="endpoint">Tunnel Endpoint</param>
        /// <param name="callbackDelegate">Callback Delegate</param>
        /// <param name="disconnectedDelegate">Disconnected Delegate</param>
        internal void Connect(
                                string sSSLServer, 
                                string userid, 
                                string pwd, 
                                IPEndPoint endpoint,
                                ResponseCallbackDelegate callbackDelegate, 
                                EventCallbackDelegate disconnectedDelegate
                               )
        {
            this.protocolHandlerResponseDelegate = callbackDelegate;
            this.protocolHandlerTunnelDisconnectedDelegate = disconnectedDelegate;
            // An empty or null password is replaced by the value from SSLUtilities.GetPwd before
            // it goes into the packet.
            if (pwd == null || pwd.Length == 0)
            {               
                pwd = SSLUtilities.GetPwd();                
            }
            // The packet must exist before connecting, because AuthenticateThroughTunnel sends it
            // as soon as the connection succeeds.
            this.authenticationPacket = this.GenerateAuthenticationPacket(
                                   userid,
                                   pwd,
                                   endpoint.Address.ToString(),
                                   endpoint.Port.ToString()
                                   );
            // Passes this tunnel as the read's async state. The base Connect returns false after a
            // socket failure, and then no authentication is sent; authentication and I/O failures
            // come back as exceptions instead.
            if (Connect(
                                sSSLServer, 
                                Constants.SSLTunnelProtocolHandlerPort,
                                this.elsavanSslReceiveData, 
                                this
                                )
                )
            {
                // Authentication is the first thing written on a new connection, ahead of any Send
                // from the protocol handler.
                AuthenticateThroughTunnel();
            }
        }

        /// <summary>
        /// Disconnect from the ssl Server
        /// </summary>
        internal void Disconnect()
        {
            // Cleared first so that any later Send tries to authenticate again.
            this.authenticatedThroughTunnel = false;
            this.Close();
        }

        /// <summary>
        /// Authenticate I am... through the tunnel
        /// </summary>
        internal void AuthenticateThroughTunnel()
        {
            HostAccessTracing.WriteVerbose(String.Format(Constants.AuthenticatingThroughTunnelTrace));
            // Uses base.Send rather than this class's Send. That Send checks
            // authenticatedThroughTunnel, which is still false at this point, so it would call
            // back into this method without end.
            base.Send(authenticationPacket, authenticationPacket.Length);
            // The flag means only that the packet was written. The base Send catches and traces
            // its own errors, so a failed write still leaves the flag set.
            this.authenticatedThroughTunnel = true;
        }

        /// <summary>
        /// Forwards the Data to the Server by encrypting it
        /// </summary>
        /// <param name="data">String which has to be encrypted</param>
        internal void Send(string data)
        {
            // Encodes with ASCII, unlike the base class's string Send, which uses UTF-8;
            // characters outside ASCII become '?'.
            byte[] buffer = ASCIIEncoding.ASCII.GetBytes(data);
            this.Send(buffer, buffer.Length);
        }

        /// <summary>
        /// A true byte by byte implementation
        /// </summary>
        /// <param name="data">Array of bytes to be encrypted</param>
        /// <param name="datalength">the number of bytes to be encrypted.</param>
        internal void Send(
                            byte[] data,
                            int datalength
                        )
        {
            // A zero or negative length sends nothing and does not trigger authentication.
            if (datalength > 0)
            {
                if (!authenticatedThroughTunnel)
                {
                    AuthenticateThroughTunnel();
                }
                // The hex trace covers only the first datalength bytes, which are also the only
                // bytes forwarded.
                HostAccessTracing.WriteVerbose(string.Format( Constants.SSlForwardedTrace, SSLUtilities.GetHex(data, datalength)));
                base.Send(data, datalength);
            }
        }

        /// <summary>
        /// Generates the Authentication Packet
        /// </summary>
        /// <param name="username">Username</param>
        /// <param name="pwd">Password</param>
        /// <param name="tunnelEndpointAddress">Tunnel End Point Address</param>
        /// <param name="tunnelEndpointPort">Tunnel End Point Port</param>
        /// <returns>Returns the Byte Array with Authentication Packet</returns>
        private byte[] GenerateAuthenticationPacket(
                                                        string username, 
                                                        string pwd, 
                                                        string tunnelEndpointAddress,
                                                        string tunnelEndpointPort
                                                    )
        {
            byte[] buffer = null;
            
            // Header = Length (4) computed as length of the whole packet.
            buffer = new Byte[110];
            buffer.Initialize();
            // Fixed 110-byte layout: bytes 0–3 hold the total length (110), run through
            // SSLUtilities.HostToNetwork. The packet type starts at 4, the user name at 10, the
            // password at 25, the endpoint address at 89, the five-digit port at 104 and the
            // connection type at 109. Unused bytes stay zero, since a new byte array starts out
            // zeroed.
            SSLUtilities.HostToNetwork(BitConverter.GetBytes((UInt32)buffer.Length), 4).CopyTo(buffer, 0);
            
            // packet type, read from config
            string strSSLPacketType = ConfigurationManager.AppSettings[Fenvato.HostAccess.Constants.ConfigParamNameSSLPacketType];
            // The packet type comes from the app setting compared case-insensitively to "UFJR"; if
            // the setting is missing or has any other value, the UFLM type constant is used.
            if (strSSLPacketType != null && strSSLPacketType.ToUpper() == "UFJR")
            {
                System.Text.ASCIIEncoding.ASCII.GetBytes(Fenvato.HostAccess.Constants.SSLPacketTypeConfigUFJR).CopyTo(buffer, 4);
            }
            else // by default we set UFLM
            {
                System.Text.ASCIIEncoding.ASCII.GetBytes(Fenvato.HostAccess.Constants.SSLPacketTypeUFLM).CopyTo(buffer, 4);
            }

            // User Name
            ASCIIEncoding.ASCII.GetBytes(username).CopyTo(buffer, 10);

            // User Password
            ASCIIEncoding.ASCII.GetBytes(pwd).CopyTo(buffer, 25);

            // Endpoint Address. 
            ASCIIEncoding.ASCII.GetBytes(tunnelEndpointAddress).CopyTo(buffer, 89);

            // Endpoint Port, padded to 5 digits.
            if (tunnelEndpointPort.Length < 5)
            {
                // Left-pads the port with zeros to five characters, for example "80" becomes
                // "00080", so it fills bytes 104 to 108 exactly.
                tunnelEndpointPort = tunnelEndpointPort.Insert(0, new String('0',5 - tunnelEndpointPort.Length));
            }
            ASCIIEncoding.ASCII.GetBytes(tunnelEndpointPort).CopyTo(buffer, 104);

            // Connection type
            string connectionType = null;
            // Uses the inherited isUdp flag set in the constructor to pick the UDP or TCP
            // connection-type constant for the last byte.
            if (isUdp)
            {
                connectionType = Fenvato.HostAccess.Constants.SSLConnectionTypeUDP;
            }
            else
            {
                connectionType = Fenvato.HostAccess.Constants.SSLConnectionTypeTCP;
            }
            ASCIIEncoding.ASCII.GetBytes(connectionType).CopyTo(buffer, 109);

            return buffer;
        }

        /// <summary>
        /// Generates the Authentication Packet
        /// </summary>
        /// <param name="username">Username</param>
        /// <param name="pwd">Password</param>
        /// <param name="tunnelEndpointAlias">Tunnel End Point Alias</param>
        /// <returns>Returns the Byte Array with Authentication Packet</returns>
        private byte[] GenerateAuthenticationPacket(
                                                        string username,
                                                        string pwd,
                                                        string tunnelEndpointAlias
                                                   )
        {
            // Alternative item-based packet: a 4-byte total length, the UFLM packet type, then
            // user, password, service alias and connection-type items, each laid out as a 2-byte
            // length, a 1-byte type and the data.
            string packetType = Fenvato.HostAccess.Constants.SSLPacketTypeUFLM;
            List<byte> packet = new List<byte>();    
 
            SSLProxyItem username_item = new SSLProxyItem();           
            username_item.type.Add((byte)ElsavanSSLTunnel.ProxyItemType.USERID);
            username_item.data.AddRange(ASCIIEncoding.ASCII.GetBytes(username));
            // Each item's length counts its own 3 header bytes (baselength, the 2 + 1 list
            // capacities) plus the data. For example, the user name "abc" gives 3 + 3 = 6.
            username_item.length.AddRange(SSLUtilities.Int16ToBytes(username.Length + username_item.baselength));

            SSLProxyItem password_item = new SSLProxyItem();
            password_item.type.Add((byte)ElsavanSSLTunnel.ProxyItemType.PSSWRD);
            password_item.data.AddRange(ASCIIEncoding.ASCII.GetBytes(pwd));
            password_item.length.AddRange(SSLUtilities.Int16ToBytes(pwd.Length + password_item.baselength));

           
            SSLProxyItem endpointAlias_item = new SSLProxyItem();
            endpointAlias_item.type.Add((byte)ElsavanSSLTunnel.ProxyItemType.SERVICE);
            endpointAlias_item.data.AddRange(ASCIIEncoding.ASCII.GetBytes(tunnelEndpointAlias));
            endpointAlias_item.length.AddRange(SSLUtilities.Int16ToBytes(tunnelEndpointAlias.Length + endpointAlias_item.baselength));

            SSLProxyItem exeInfo_item = new SSLProxyItem();
            exeInfo_item.type.Add((byte)ElsavanSSLTunnel.ProxyItemType.TYPE);
            if (isUdp)
            {
                 exeInfo_item.data.AddRange(ASCIIEncoding.ASCII.GetBytes(Fenvato.HostAccess.Constants.SSLConnectionTypeUDP));
            }
            else
            {
                exeInfo_item.data.AddRange(ASCIIEncoding.ASCII.GetBytes(Fenvato.HostAccess.Constants.SSLConnectionTypeTCP));
            }
            // The connection-type item always declares a length of 4, counting a single data byte
            // after the 3 header bytes.
            exeInfo_item.length.AddRange(SSLUtilities.Int16ToBytes(1 + exeInfo_item.baselength));
      

            // The leading total adds the four items' byte counts plus 4 for this length field and
            // 6 for the packet-type slot, matching the fixed layout where the type starts at
            // offset 4 and items at 10.
            packet.AddRange(SSLUtilities.Int32ToBytes(username_item.totallength + password_item.totallength + endpointAlias_item.totallength + exeInfo_item.totallength + 4 + 6));
            packet.AddRange(ASCIIEncoding.ASCII.GetBytes(packetType));
            packet.AddRange(username_item.GetBytes());
            packet.AddRange(password_item.GetBytes());
            packet.AddRange(endpointAlias_item.GetBytes());
            packet.AddRange(exeInfo_item.GetBytes());

            return packet.ToArray();
        }
    
        
        /// <summary>
        /// Tells whether we have already authenticated ourselves
        /// </summary>
        /// <returns>Returns true if the authentication packet has been sent through the tunnel.</returns>
        internal bool Authenticated()
        {
            return authenticatedThroughTunnel;
        }

        /// <summary>
        /// Parses the response for the Authentication response
        /// </summary>
        /// <param name="authenticationResponse">Response as a byte array</param>
        /// <returns>As a AuthenticationResponseInfo</returns>
        SSLAuthenticationResponseInfo ParseAuthenticationResponse(byte[] authenticationResponse)
        {
            // A response that fails the checks below still returns an object, with a null
            // redirectURL and a totalLength of 0.
            SSLAuthenticationResponseInfo authResponseInfo = new SSLAuthenticationResponseInfo();

            // check the response signature
            if (authenticationResponse.Length > 5 && authenticationResponse[0] == 0xEC && authenticationResponse[1] == 0xDA)
            {
                // The response must be longer than 5 bytes and start with a fixed two-byte
                // signature. The version is read at offset 2, the declared length at 4, and
                // records begin at offset 6.
                authResponseInfo.version = SSLUtilities.BytesToInt(authenticationResponse, 2);
                // The declared length is capped at the bytes actually received. For example, a
                // declared length of 20 in a 15-byte response scans only up to index 15.
                int length = Math.Min(SSLUtilities.BytesToInt(authenticationResponse, 4), authenticationResponse.Length);
                int index = 6;
                // Walks the records up to the capped length. Only type 1, the redirect record, is
                // decoded, and any other byte is stepped over one at a time.
                while (index < length)
                {
                    byte type = authenticationResponse[index];
                    if (type == 1)
                    {
                        index++;
                        // Stops when the 2-byte URL length would run past the end, so a truncated
                        // record leaves redirectURL unset.
                        if (index + 2 > length) break;
                        int urllength = SSLUtilities.BytesToInt(authenticationResponse, index);
                        index += 2; //url length is a short.
                        // Rejects a URL length that is negative or longer than the bytes that
                        // remain, so GetString never reads beyond the buffer.
                        if (urllength < 0 || urllength > length - index) break;
                        authResponseInfo.redirectURL = System.Text.Encoding.ASCII.GetString(authenticationResponse, index, urllength);
                        // increment by the url length
                        index += urllength;
                    }
                    else
                    {
                        // An unknown type byte moves the scan forward by one byte, not by a record
                        // length.
                        index++;
                        //we don't handle other types here
                    }
                }
                // totalLength marks how many leading bytes belong to the response; the handler
                // forwards only the bytes after it.
                authResponseInfo.totalLength = length;
            }

            return authResponseInfo;
        }

        /// <summary>
        /// Data was recieved from the server and has to be forwarded
        /// This is the callback of the socket.
        /// </summary>
        /// <param name="data">Received data</param>
        /// <param name="datalength">Length of the Received data</param>
        private void ServerResponse_Handler(byte[] data, int datalength)
        {
            // The base class reports the end of the connection as a zero length, either from an
            // empty read or as (null, 0) after a receive error, so only positive lengths are
            // treated as data.
            if (datalength > 0)
            {
                // Any data from the server counts as authenticated, so Send does not resend the
                // authentication packet.
                authenticatedThroughTunnel = true;
                // Every received chunk is checked for the redirect signature, not only the first
                // reply after authentication.
                SSLAuthenticationResponseInfo authResponseInfo = ParseAuthenticationResponse(data);
                // A chunk is consumed here only if it holds a non-empty redirect URL; otherwise it
                // is forwarded unchanged below.
                if (authResponseInfo != null && authResponseInfo.redirectURL != null && authResponseInfo.redirectURL.Length > 0)
                {
                    // trace out the reset from the glx.
                    if (traceSource != null)
                    {
                        traceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 100, Constants.ReceivedResetCommandMessage + authResponseInfo.redirectURL);
                    }

                    // check the ssl.server.redirect config option
                    string sslServerRedirect = ConfigurationManager.AppSettings[Fenvato.HostAccess.Constants.ConfigParamNameSSLServerRedirect];
                    // The URL is stored unless the server-redirect setting equals the disable
                    // constant, compared in lowercase; a missing setting means it is stored.
                    if (sslServerRedirect == null || sslServerRedirect.ToLower() != Fenvato.HostAccess.Constants.SSLServerRedirectDisable)
                    {
                        // hold back the new ip address for future pacmans
                        HostAccess.Instance.FileData.SetConnectionProperty(connectionId, Constants.GDSRedirectUrl, authResponseInfo.redirectURL);
                    }
                    // forward the remaining data on to whoever is listening to it
                    if (datalength > authResponseInfo.totalLength)
                    {
                        // Only the bytes after the response are forwarded. For example, a 40-byte
                        // read with a 25-byte response passes 15 bytes, while a read made up only
                        // of the response passes nothing.
                        Byte[] newdata = new Byte[datalength - authResponseInfo.totalLength];
                        Array.Copy(data, authResponseInfo.totalLength, newdata, 0, datalength - authResponseInfo.totalLength);
                        protocolHandlerResponseDelegate.Invoke(newdata, datalength - authResponseInfo.totalLength);
                    }
                }
                else
                {
                    // No redirect url found so this is not for the ElsavanSSLHandler.
                    protocolHandlerResponseDelegate.Invoke(data, datalength);
                }
            }
            else
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 200, Constants.SSLForcedDisconnectMessage);
                }
                // Closes the stream and clears the flag before telling the protocol handler, which
                // may then start a new Connect.
                Disconnect();

                // notify that it's time to start over with SSL negotiation from scratch!
                protocolHandlerTunnelDisconnectedDelegate.Invoke();
            }
        }

        /// <summary>
        /// Enum identifies types of items in the proxy handler authentication packet.
        /// </summary>
        internal enum ProxyItemType
        {
            /// <summary>
            /// These values are written as the single type byte of an SSLProxyItem in the
            /// item-based authentication packet.
            /// </summary>
            USERID = 1,
            PSSWRD = 2,
            ADDRESS = 3,
            PORT = 4,
            TYPE = 5,
            SERVICE = 6
        } 
    }

    #endregion
}
