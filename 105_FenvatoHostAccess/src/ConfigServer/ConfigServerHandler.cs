/*
 * Fetches a host's configuration from a config server and turns the BOOTP-style reply into a
 * BOOTPConfigurationInfo. GetConfigurationAsync chooses between two transports. With no SSL server
 * name it sends a 300-byte request over UDP and arms a timeout timer; with one it connects through
 * the ElsavanSSL plugin and sends the same request once the Connected event fires. Both reply
 * paths run ParseIpcsResponse, store the result in bootpInfo, set configured, and raise
 * ConfigReceived when parsing succeeded. Errors go out through ConfigErrorReceived: Timeout when
 * the UDP timer elapses first, and AccessDenied when the SSL link drops before any reply was
 * received.
 */
using System;
using System.Net.Sockets;
using System.Net;
using Fenvato.HostAccess.Helpers;
using System.Timers;
using Fenvato.HostAccess.Communications.Plugin.Interface;
using System.Text;
using System.Text.RegularExpressions;
using Fenvato.HostAccess.ElsavanSSL;

namespace Fenvato.HostAccess.ConfigServer
{
    internal class ConfigServerHandler
    {
        private const int MSG_TYPE_OFFSET = 0x0;
        /// <summary>
        /// 0xEC is 236, the length of the fixed BOOTP header, so the four cookie bytes occupy
        /// 236–239 and options begin at 0xF0 = 240.
        /// </summary>
        private const int MAGIC_COOKIE_OFFSET = 0xEC;
        private const int OPTION61_OFFSET = 0xF0;
        /// <summary>
        /// Static, so every handler instance shares one timer and each GetConfigurationAsync call
        /// replaces it; ReceiveCallback stops and disposes whichever timer is current at that
        /// moment.
        /// </summary>
        private static Timer UdpResponseTimer;
        /// <summary>
        /// Set as soon as any reply arrives, whether or not it parsed;
        /// communicationshandler_Disconnected reads it to decide whether to report AccessDenied.
        /// </summary>
        private bool configured;
        private UdpClient udpClient;
        /// <summary>
        /// Created only when a server name is given; stays null in UDP mode.
        /// </summary>
        private ICommunicationsPlugin communicationshandler;
        /// <summary>
        /// Saved by GetConfigurationAsync in SSL mode because the request is built later, in the
        /// Connected handler.
        /// </summary>
        private string clientID = string.Empty;
        /// <summary>
        /// A non-empty value selects the SSL transport in GetConfigurationAsync; an empty one
        /// selects UDP.
        /// </summary>
        private string SSLServer = string.Empty;
        private BOOTPConfigurationInfo bootpInfo;

        public ConfigServerHandler(string connectionId, string server)
        {
            SSLServer = server;
            
            // A null server throws here; an empty one leaves no plugin, so only the UDP path can
            // be used.
            if (SSLServer.Length > 0)
            {
                communicationshandler =  new ElsavanSSL.ElsavanSSL(true, connectionId);
                communicationshandler.Connected += new EventHandler(communicationshandler_Connected);
                communicationshandler.DataReceived += new DataEventHandler(communicationshandler_DataReceived);
                communicationshandler.Disconnected += new EventHandler(communicationshandler_Disconnected);
            }
        }

        //Expose the BOOTPInfo to other host access code
        public BOOTPConfigurationInfo BootpInfo
        {
            get { return bootpInfo; }
            set { bootpInfo = value; }
        }


        /// <summary>
        /// Removing new delegate instances still detaches the handlers, because delegates compare
        /// equal when they wrap the same method on the same object.
        /// </summary>
        ~ConfigServerHandler()
        {
            if (communicationshandler != null)
            {
                communicationshandler.Connected -= new EventHandler(communicationshandler_Connected);
                communicationshandler.DataReceived -= new DataEventHandler(communicationshandler_DataReceived);
                communicationshandler.Disconnected -= new EventHandler(communicationshandler_Disconnected);
                communicationshandler = null;
            }
        }


        /// <summary>
        /// Method to get configuration asyncronously.
        /// </summary>
        /// <param name="clientId"> Clinet id to Sent.</param>
        /// <param name="ipep">IP Endpoint of the server.</param>
        public void GetConfigurationAsync(string clientId, string pwd, IPEndPoint ipep, int timeout)
        {
            
            // System.Timers.Timer takes its interval in milliseconds. The timer is started only in
            // the UDP branch, so in SSL mode it never fires and a failed connection is reported by
            // the Disconnected handler instead.
            UdpResponseTimer = new Timer(timeout);
            // Runs on a thread-pool thread when no reply arrived within the timeout; it stops and
            // disposes the timer that elapsed and raises a Timeout error.
            UdpResponseTimer.Elapsed += delegate(object s, ElapsedEventArgs e)
            {
                ((Timer)s).Stop();
                ((Timer)s).Dispose();

                ConfigErrorEventArgs errorArgs = new ConfigErrorEventArgs(ConfigurationErrors.Timeout);
                OnConfigErrorReceived(errorArgs);
            };

            // Exceptions while building or sending the request are only traced and raise no
            // ConfigErrorReceived; an exception after the timer has started still ends in a
            // Timeout error when it elapses.
            try
            {
                if (string.IsNullOrEmpty(SSLServer))
                {
                    byte[] ipcsReq = ConstructIpcsRequest(clientId);
                    // A fresh client is created for each call; sending binds it to a local
                    // ephemeral port, and BeginReceive then waits on that same port for the reply.
                    udpClient = new UdpClient();
                    IAsyncResult result = udpClient.BeginSend(ipcsReq, ipcsReq.Length, ipep, SendCallback, udpClient);
                    HostAccessTracing.WriteInformation(string.Format(A.J.B(11595), Helpers.HostAccessHelper.GetHex(ipcsReq, ipcsReq.Length)));
                    // Started after the send is queued and before the receive is posted, so the
                    // timeout covers the whole round trip.
                    UdpResponseTimer.Start();
                    udpClient.BeginReceive(ReceiveCallback, udpClient);
                }
                else
                {
                    // pwd is used only here, where it is handed to the plugin's connect call.
                    clientID = clientId;
                    communicationshandler.ConnectToServer(SSLServer, ipep, clientId, pwd);
                }
            }
            catch (Exception ex)
            {
                HostAccessTracing.WriteExceptionError(ex, ex.Message);
            }
        }

        /// <summary>
        /// Alternative UDP send that binds local port 5067 and addresses the server by host name.
        /// It starts UdpResponseTimer, so that timer must already exist. It returns false only when
        /// setting up the send or receive throws.
        /// </summary>
        private bool SendUdpPacketAsync(byte[] data, string host, int port)
        {
            bool result = true;

            try
            {
                udpClient = new UdpClient(5067);

                IAsyncResult sendResult = udpClient.BeginSend(data, data.Length, host, port, SendCallback, udpClient);
                HostAccessTracing.WriteInformation(A.J.B(11674) + data.Length.ToString() + A.J.B(11735));
                UdpResponseTimer.Start();
                IAsyncResult receiveResult = udpClient.BeginReceive(ReceiveCallback, udpClient);
            }
            catch (Exception ex)
            {
                HostAccessTracing.WriteExceptionError(ex, ex.Message);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Completes the asynchronous send; the client comes back as AsyncState. Errors are only
        /// traced, so the pending receive and the timer stay active.
        /// </summary>
        public void SendCallback(IAsyncResult ar)
        {
            try
            {
                UdpClient callBack = (UdpClient)ar.AsyncState;
                callBack.EndSend(ar);
            }
            catch (Exception ex)
            {
                HostAccessTracing.WriteExceptionError(ex, ex.Message);
            }
        }

        /// <summary>
        /// Handles the UDP reply. The timer is stopped first so that no Timeout error follows a
        /// reply. The datagram is then read and the client closed, since only one reply is
        /// expected.
        /// </summary>
        public void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                UdpResponseTimer.Stop();
                UdpResponseTimer.Dispose();

                IPEndPoint remoteIpEndPoint = null;
                byte[] bootp = udpClient.EndReceive(ar, ref remoteIpEndPoint);
                udpClient.Close();
                if (bootp != null)
                {
                    HostAccessTracing.WriteInformation(A.J.B(11764) + Helpers.HostAccessHelper.GetHex(bootp, bootp.Length));
                    bootpInfo = ParseIpcsResponse(bootp);
                    // ParseIpcsResponse returns null for a malformed reply, yet configured is
                    // still set; ConfigReceived is raised only for a parsed reply.
                    configured = true;
                    if (bootpInfo != null)
                    {
                        OnConfigReceived(new ConfigEventArgs(bootpInfo));
                    }
                }
            }
            catch (Exception ex)
            {
                HostAccessTracing.WriteExceptionError(ex, ex.Message);
            }
        }

        // Socket handler when connection to Watchdog has been Etablished.
        private void communicationshandler_Connected(object sender, EventArgs e)
        {
            // Sends the same request the UDP path uses, built from the id saved by
            // GetConfigurationAsync, once the plugin reports that the connection is up.
            byte[] ipcsReq = ConstructIpcsRequest(clientID);
            communicationshandler.SendAsync(ipcsReq);
        }

        // Socket handler when connection to Watchdog has been terminated.
        private void communicationshandler_Disconnected(object sender, EventArgs e)
        {
            // A disconnect after any reply, even one that failed to parse, raises nothing; only a
            // disconnect before any reply is reported, as AccessDenied.
            if (!configured)
            {
                ConfigErrorEventArgs errorArgs = new ConfigErrorEventArgs(ConfigurationErrors.AccessDenied);
                OnConfigErrorReceived(errorArgs);
            }
        }

        // parse bootp packet received from watchdog.
        private void communicationshandler_DataReceived(object sender, DataEventArgs e)
        {
            // Each DataReceived event is parsed as one complete reply and overwrites bootpInfo;
            // this matches ReceiveCallback but has no timer to stop.
            bootpInfo = ParseIpcsResponse(e.Data);
            configured = true;
            if (bootpInfo != null)
            {
                OnConfigReceived(new ConfigEventArgs(bootpInfo));
            }
        }

        // Construct Ipcs packet from which configuration will be sent.
        private byte[] ConstructIpcsRequest(string clientId)
        {
            // 300 zeroed bytes: op byte 0x01 at offset 0, the rest of the fixed header left at
            // zero, the cookie at 0xEC–0xEF, then option 0x3D (61).
            byte[] ipcsReq = new byte[300];
            ipcsReq[MSG_TYPE_OFFSET] = 0x01;
            ipcsReq[MAGIC_COOKIE_OFFSET] = 0x63;
            ipcsReq[0xED] = 0x72;
            ipcsReq[0xEE] = 0x54;
            ipcsReq[0xEF] = 0x63;
            ipcsReq[OPTION61_OFFSET] = 0x3D;
            // The length covers the 0x01 type byte plus the id. For "AB12" it is 5: the id fills
            // 0xF3–0xF6 and the 0xFF end marker lands at 0xF7.
            ipcsReq[0xF1] = (byte)((clientId.Length) + 1);
            ipcsReq[0xF2] = 0x01;
            // 0xF3 is 243, so in a 300-byte buffer an id of at most 56 characters keeps the 0xFF
            // marker inside the array, at index 299 at the latest.
            Helpers.HostAccessHelper.StringToBytes(clientId, ref ipcsReq, 0xF3);
            ipcsReq[0xF3 + clientId.Length] = 0xFF;
            return ipcsReq;
        }

        // Parse bootp message and save it into bootpRep as IpcsResponse format.
        private BOOTPConfigurationInfo ParseIpcsResponse( byte[] bootp )
        {
            BOOTPConfigurationInfo bootpRep = new BOOTPConfigurationInfo();
            // A reply must be at least 4 bytes, start with 0x02 and have zero in bytes 1–3;
            // anything else returns null.
            if (bootp.Length >= 4 && bootp[0] == 0x02)//check msgtype
            {
                if (bootp[1] == 0x0 && bootp[2] == 0x0 && bootp[3] == 0x0)// check Hlencum
                {                    
                    // Only the first occurrence of the four cookie bytes counts, and it must sit
                    // at 0xEC. The reply is rejected if the same bytes appear earlier in the
                    // header, or if they are absent and the search returns -1.
                    int MCookieOffset = IndexOfBytesInBytesArray(bootp,new byte[4]{0x63,0x72,0x54,0x63});
                    if (MCookieOffset == MAGIC_COOKIE_OFFSET)// check MCookie 
                    {
                        // Options start right after the cookie, at 240. Each case leaves i on the
                        // next tag, and the loop ends once i reaches the end of the packet.
                        int i = MCookieOffset + 4;
                        do
                        {
                            switch (bootp[i])
                            {
                                // Tags 0x06, 0x0C and 0x0F have a two-byte length after the tag. i
                                // steps past the tag, the length is validated, then i skips the
                                // length field and the data. For example, a tag at 240 with length
                                // 8 puts the next tag at 240 + 1 + 2 + 8 = 251.
                                case 0x06:
                                    {
                                        i++;
                                        int len;
                                        if (!TryReadOptionLength(bootp, i, out len))
                                        {
                                            i = bootp.Length; // force out of the loop
                                            break;
                                        }
                                        i += 2;
                                        i += len; // skip the name server options
                                        break;
                                    }
                                case 0x0C:
                                    {
                                        i++;
                                        int len;
                                        if (!TryReadOptionLength(bootp, i, out len))
                                        {
                                            i = bootp.Length; // force out of the loop
                                            break;
                                        }
                                        i += 2;
                                        // Decoded as ASCII and then stripped by
                                        // CleanupClientIDString; a later 0x0C option overwrites an
                                        // earlier one.
                                        bootpRep.ClientId = CleanupClientIDString(Encoding.ASCII.GetString(bootp, i, len));
                                        i += len;//added to skip to end of options
                                        break;
                                    }
                                case 0x0f:
                                    {
                                        i++;
                                        int len;
                                        if (!TryReadOptionLength(bootp, i, out len))
                                        {
                                            i = bootp.Length; // force out of the loop
                                            break;
                                        }
                                        i += 2;
                                        i += len; // skip the domain options
                                        break;
                                    }
                                // Vendor block with nested sub-options. Its length is read, but
                                // the inner loop runs to the end of the packet rather than to that
                                // length, so no top-level option that follows 0x2B is read.
                                case 0x2B:
                                    {
                                        i++;
                                        // Requires two length bytes plus at least one sub-option
                                        // tag after i.
                                        if (i > bootp.Length - 3)
                                        {
                                            i = bootp.Length; // force out of the loop
                                            break;
                                        }
                                        int subOptLen = Helpers.HostAccessHelper.BytesToInt(bootp, i);
                                        i += 2;
                                        do
                                        {
                                            // Here i points at a sub-option tag, and any unknown
                                            // tag ends all parsing through the default case.
                                            // continue jumps straight to the while test.
                                            switch (bootp[i])
                                            {
                                                // These are skipped without first moving i past the
                                                // tag: the length is read at i + 1, and the jump
                                                // covers tag, length field and data. A tag at 300
                                                // with length 4 gives i = 307.
                                                case 0x01:
                                                case 0x02:
                                                case 0x96:
                                                    {
                                                        int len;
                                                        if (!TryReadOptionLength(bootp, i + 1, out len))
                                                        {
                                                            i = bootp.Length; // force out of the loop
                                                            continue;
                                                        }
                                                        i += 1 + len + 2;
                                                        continue;
                                                    }
                                                case 0xBF:
                                                    {
                                                        i++;
                                                        int len;
                                                        if (!TryReadOptionLength(bootp, i, out len))
                                                        {
                                                            i = bootp.Length; // force out of the loop
                                                            continue;
                                                        }
                                                        i += 2;
                                                        i += len;
                                                        continue;
                                                    }
                                                case 0xC8:
                                                    {
                                                        i++;
                                                        int len;
                                                        if (!TryReadOptionLength(bootp, i, out len))
                                                        {
                                                            i = bootp.Length; // force out of the loop
                                                            continue;
                                                        }
                                                        i += 2;
                                                        int noOfGtid = len / 8;

                                                        // Each entry is 8 bytes: ordinal, type, four value
                                                        // bytes, LDV, and a flag byte that equals 1 when the
                                                        // LDV may change. Only whole entries are read, so
                                                        // len 20 gives 2 entries and advances i by 16.
                                                        bootpRep.GtidList = new Gtid[noOfGtid];
                                                        for (int ii = 0; ii < noOfGtid; ii++)
                                                        {
                                                            bootpRep.GtidList[ii] = new Gtid();
                                                            bootpRep.GtidList[ii].Ordinal = bootp[i];
                                                            bootpRep.GtidList[ii].Type = (Enumerations.GtidType)bootp[i + 1];
                                                            // Each byte is formatted as hex without zero
                                                            // padding, so the bytes 00 1F 02 AB become "01F2AB".
                                                            bootpRep.GtidList[ii].Value = bootp[i + 2].ToString("X") +
                                            bootp[i + 3].ToString("X") + bootp[i + 4].ToString("X") + bootp[i + 5].ToString("X");
                                                            bootpRep.GtidList[ii].Ldv = bootp[i + 6];
                                                            bootpRep.GtidList[ii].LdvCanBeChanged = bootp[i + 7] == 1;
                                                            i += 8;
                                                        }
                                                        continue;
                                                    }
                                                case 0x97:
                                                    {
                                                        i++;
                                                        int len;
                                                        if (!TryReadOptionLength(bootp, i, out len))
                                                        {
                                                            i = bootp.Length; // force out of the loop
                                                            continue;
                                                        }
                                                        i += 2;

                                                        int noOfIpc = len / 4;
                                                        bootpRep.IpcList = new string[noOfIpc];
                                                        for (int ii = 0; ii < noOfIpc; ii++)
                                                        {
                                                            bootpRep.IpcList[ii] = bootp[i].ToString();
                                                            bootpRep.IpcList[ii] += '.' + bootp[i + 1].ToString();
                                                            bootpRep.IpcList[ii] += '.' + bootp[i + 2].ToString();
                                                            bootpRep.IpcList[ii] += '.' + bootp[i + 3].ToString();
                                                            i += 4;
                                                        }
                                                        continue;
                                                    }
                                                case 0xBE:
                                                    {
                                                        i++;
                                                        int len;
                                                        if (!TryReadOptionLength(bootp, i, out len))
                                                        {
                                                            i = bootp.Length; // force out of the loop
                                                            continue;
                                                        }
                                                        i += 2;
                                                        // Each 4-byte attribute whose first byte has any of
                                                        // the bits 0x01, 0x02 or 0x04 set supplies a port,
                                                        // read by BytesToInt at offset 2 of the entry. A
                                                        // later matching attribute overwrites IpcPort.
                                                        int noOfAttribute = len / 4;
                                                        for (int ii = 0; ii < noOfAttribute; ii++)
                                                        {
                                                            if ((bootp[i] & 0x01) > 0 || (bootp[i] & 0x02) > 0 || (bootp[i] & 0x04) > 0)
                                                            {
                                                                bootpRep.IpcPort = Helpers.HostAccessHelper.BytesToInt(bootp, i + 2).ToString();
                                                            }
                                                            i = i + 4;
                                                        }
                                                        continue;
                                                    }
                                                default:
                                                    {
                                                        i = bootp.Length; // force out of the loop
                                                        continue;
                                                    }
                                            }
                                        } while (i < bootp.Length);
                                        break;
                                    }
                                default:
                                    {
                                        // Any other byte, such as a pad or the 0xFF end marker,
                                        // advances i by one; the data of an unrecognised option is
                                        // not skipped by its length.
                                        i++;
                                        break;
                                    }
                            }
                        } while (i < bootp.Length);
                    }
                    else
                    {
                        bootpRep = null;
                    }
               }
                else
                {
                    bootpRep = null;
                }
            }
            else
            {
                bootpRep = null;
            }
            return bootpRep;

        }

        // Reads a two byte option length at offset and checks that the option data fits in the packet.
        private static bool TryReadOptionLength(byte[] data, int offset, out int len)
        {
            // Fails when the two length bytes don't fit or when the declared data would run past
            // the end. In a 300-byte packet, offset 290 with length 8 passes (8 ≤ 300 − 290 − 2 =
            // 8), while length 9 fails.
            len = 0;
            if (offset < 0 || offset > data.Length - 2)
                return false;
            len = Helpers.HostAccessHelper.BytesToInt(data, offset);
            return len >= 0 && len <= data.Length - offset - 2;
        }

        /// <summary>
        /// Returns the offset of the first match of arrayToFind in mainArray, or -1; foundMatch
        /// stops the outer loop after the first hit.
        /// </summary>
        private int IndexOfBytesInBytesArray(byte[] mainArray,byte[] arrayToFind)
        {
            bool foundMatch = false;
            int offset = 0;
            int returnValue = 0;
            
            
            //Search theough the array to find the byte sequence in the array
            for (offset = 0;offset < mainArray.Length-arrayToFind.Length && !foundMatch;offset++)
            {
                for(int i=0;i<arrayToFind.Length;i++)
                {
                    if(mainArray[offset+i]!= arrayToFind[i])
                    {//Not a match bail out here and move on
                        break;
                    }
                    if(i== arrayToFind.Length-1)
                    {
                        returnValue = offset;
                        foundMatch = true;
                    }
                }
            }

            if (foundMatch)
                return returnValue;
            return -1;
          
        }
        //// remove [xx.antares.ipcs] portion in the clientid.
        private string CleanupClientIDString(string clientid)
        {
         

            // Removes from the decoded id a bracketed run whose characters are separated by zero
            // bytes, which is how UTF-16 little-endian text looks after ASCII decoding; an id
            // without such a run comes back unchanged.
            string clientid2 = System.Text.RegularExpressions.Regex.Replace
           (clientid, @"\[\x00\x2E\x00\x61\x00\x6E\x00\x74\x00\x61\x00\x72\x00\x65\x00\x73\x00\x2E+\x00[a-z]*\x00\]", "");

            return clientid2;
        }

        #region Events
        public event ConfigEventHandler ConfigReceived;

        /// <summary>
        /// Handlers run on the calling thread, which for UDP replies is the socket's callback
        /// thread.
        /// </summary>
        protected virtual void OnConfigReceived(ConfigEventArgs e)
        {
            if (ConfigReceived != null)
            {
                ConfigReceived(this, e);
            }
        }

        public event ConfigErrorEventHandler ConfigErrorReceived;

        /// <summary>
        /// Called from the timer's thread for Timeout and from the plugin's Disconnected event for
        /// AccessDenied.
        /// </summary>
        protected virtual void OnConfigErrorReceived(ConfigErrorEventArgs e)
        {
            if (ConfigErrorReceived != null)
            {
                ConfigErrorReceived(this, e);
            }
        }
        #endregion

    }
}
