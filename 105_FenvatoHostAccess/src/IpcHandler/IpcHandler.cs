/*
 * Runs one terminal's link to the host. Connect picks a plain TCP or SSL tunnel plugin, a
 * registration frame is sent once the plugin reports it is connected, and only the host's first
 * control message reply raises Connected. Requests are wrapped by BuildFrame and sent. Incoming
 * bytes are buffered until whole frames are present, each frame is parsed by ParseFrame, control
 * messages are absorbed and all others are raised as DataReceived. The registered flag and the
 * held-back bytes are the state shared between these steps, and Connect resets both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Fenvato.HostAccess.Communications.Plugin.Interface;
using Fenvato.HostAccess.Helpers;

namespace Fenvato.HostAccess.IpcHandler
{
    /// <summary>
    /// Carries terminal and structured data traffic of one terminal (GTID) to the host over IPARS
    /// frames, through a plain TCP link (ElsavanIP) or, when an SSL server is configured, through
    /// the SSL tunnel (ElsavanSSL).
    /// </summary>
    /// <remarks>
    /// Frame layout, both directions. Session header: total frame length (2 bytes, network
    /// order, header included), flags (1 byte: 0x01 registration, 0x02 refresh configuration),
    /// LDV (1 byte), destination and origin LCN targets (each type, length, value bytes).
    /// Presentation header: format indicator, function indicator, block flags (0x01 numbered,
    /// then a 2-byte block number), 4 stopwatch bytes. Then the data: a request carries the entry
    /// text; a reply carries the command byte, the line-advance byte and the text.
    /// </remarks>
    internal class IpcHandler
    {
        /// <summary>
        /// Session flag bits of a frame, and the bit in the presentation block flags that says a
        /// block number follows.
        /// </summary>
        private const byte RegistrationFlag = 0x01;
        private const byte RefreshConfigFlag = 0x02;
        private const byte BlockNumberingFlag = 0x01;
        /// <summary>
        /// Every frame carries four stopwatch bytes; requests send them as zeros.
        /// </summary>
        private const int StopwatchLength = 4;
        /// <summary>
        /// Code page 1252 turns request text into bytes, one byte per character.
        /// </summary>
        private static readonly Encoding HostEncoding = Encoding.GetEncoding(1252);

        private readonly string connectionId;
        private readonly string server;
        /// <summary>
        /// Guards pending, so bytes from two receive callbacks cannot interleave while frames are
        /// cut out.
        /// </summary>
        private readonly object receiveLock = new object();
        private ICommunicationsPlugin communications;
        /// <summary>
        /// Bytes of a frame not yet complete, kept until the next receive supplies the rest.
        /// </summary>
        private byte[] pending = new byte[0];
        /// <summary>
        /// Window of the most recent request; every reply parsed afterwards is tagged with it, not
        /// with the window of the request it answers.
        /// </summary>
        private string destinationWindow = string.Empty;
        /// <summary>
        /// Starts at one, for the user that created the link.
        /// </summary>
        private int referenceCount = 1;
        private bool registered;

        internal IpcHandler(string connectionId, string server)
        {
            this.connectionId = connectionId;
            this.server = server ?? string.Empty;
        }

        internal event EventHandler Connected;

        internal event EventHandler Disconnected;

        internal event EventHandler<IpcDataReceivedEventArgs> DataReceived;

        /// <summary>
        /// The terminal this link registers and speaks for.
        /// </summary>
        internal string GTID { get; set; }

        /// <summary>
        /// Opens the link to the IPC endpoint and registers the terminal; Connected is raised when
        /// the host accepts the registration, Disconnected when the link cannot be opened.
        /// </summary>
        internal void Connect(string endpoint, string port, string username, string password, string sslServer)
        {
            // Cleared first so bytes or registration from an earlier connection cannot carry into
            // this one.
            registered = false;
            pending = new byte[0];
            // The plugin is chosen by the server given to the constructor, where empty or null
            // means plain TCP; the sslServer argument is only passed on to the plugin.
            if (string.IsNullOrEmpty(this.server))
            {
                communications = new ElsavanIP.ElsavanIP(false, connectionId);
            }
            else
            {
                communications = new ElsavanSSL.ElsavanSSL(false, connectionId);
            }

            communications.Connected += Communications_Connected;
            communications.Disconnected += Communications_Disconnected;
            communications.DataReceived += Communications_DataReceived;

            IPAddress address;
            // A name that is not an IP address is resolved, and its first IPv4 address is used.
            // With no IPv4 address First throws, and a non-numeric port makes int.Parse throw.
            // Both happen before the plugin is asked to connect, so no Disconnected event follows.
            if (!IPAddress.TryParse(endpoint, out address))
            {
                address = Dns.GetHostAddresses(endpoint).First(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
            }

            communications.ConnectToServer(sslServer, new IPEndPoint(address, int.Parse(port)), username, password);
        }

        internal void Disconnect()
        {
            if (communications != null)
            {
                // Handlers are removed before disconnecting, so the plugin's own Disconnected
                // event during shutdown does not reach this handler's listeners.
                communications.Connected -= Communications_Connected;
                communications.Disconnected -= Communications_Disconnected;
                communications.DataReceived -= Communications_DataReceived;
                communications.DisconnectFromServer();
                IDisposable disposable = communications as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }

                communications = null;
            }

            registered = false;
        }

        /// <summary>
        /// Releases one user of this link and returns how many remain.
        /// </summary>
        internal int DecRef()
        {
            // Never drops below zero: a link with one user returns 0 on the first call and again
            // on any later call.
            if (referenceCount > 0)
            {
                referenceCount--;
            }

            return referenceCount;
        }

        internal void SendTerminalRequestAsync(string request, string gtid, byte ldv, bool isMapped, string responseDestinationWindow)
        {
            // The gtid and ldv given here go into the frame; the GTID property is used only for
            // registration.
            SendRequest(IpcTrafficType.TERMINAL, request, gtid, ldv, responseDestinationWindow);
        }

        internal void SendStructuredDataRequestAsync(string request, string gtid, byte ldv, bool isMapped, string responseDestinationWindow)
        {
            SendRequest(IpcTrafficType.STRUCTURED_DATA, request, gtid, ldv, responseDestinationWindow);
        }

        /// <summary>
        /// Sends bytes that are already framed.
        /// </summary>
        internal void SendDataAsync(byte[] data)
        {
            // With no open plugin the data is dropped without error.
            if (communications != null)
            {
                communications.SendAsync(data);
            }
        }

        private void SendRequest(IpcTrafficType trafficType, string request, string gtid, byte ldv, string responseDestinationWindow)
        {
            // A null window becomes empty text, and a null request becomes an empty data part.
            this.destinationWindow = responseDestinationWindow ?? string.Empty;
            SendDataAsync(BuildFrame(trafficType, gtid, ldv, HostEncoding.GetBytes(request ?? string.Empty)));
        }

        /// <summary>
        /// Builds a request frame from the terminal (origin) to the host complex (destination).
        /// </summary>
        internal static byte[] BuildFrame(IpcTrafficType trafficType, string gtid, byte ldv, byte[] data)
        {
            // Requests always go from the terminal's GTID address to the host complex, whose
            // target value is empty.
            SessionHeaderInfo session = new SessionHeaderInfo
            {
                Flags = trafficType == IpcTrafficType.REGISTRATION ? RegistrationFlag : (byte)0,
                LdvToUse = ldv,
                Destination = new LcnTarget { type = LcnTargetType.HOST_COMPLEX, value = new byte[0] },
                Origin = new LcnTarget { type = LcnTargetType.GTID_ADDRESS, value = Encoding.ASCII.GetBytes(gtid ?? string.Empty) }
            };
            // The format indicator follows the traffic type: control message for registration, the
            // structured data format for structured requests, basic IPARS otherwise. No function
            // is set.
            PresentationHeaderInfo presentation = new PresentationHeaderInfo
            {
                FormatIndicator = trafficType == IpcTrafficType.REGISTRATION ? DataFormatIndicator.CONTROL_MESSAGE
                    : trafficType == IpcTrafficType.STRUCTURED_DATA ? DataFormatIndicator.ELSAVAN_ADP_STRUCTURED_DATA
                    : DataFormatIndicator.ASCII_BASIC_IPARS,
                FunctionIndicator = IpcFunctionIndicator.NONE,
                StopwatchValues = new byte[StopwatchLength]
            };

            List<byte> body = new List<byte>();
            body.Add(session.Flags);
            body.Add(session.LdvToUse);
            AddTarget(body, session.Destination);
            AddTarget(body, session.Origin);
            body.Add((byte)presentation.FormatIndicator);
            body.Add((byte)presentation.FunctionIndicator);
            // Block flags are zero: requests are never block numbered, so no block number bytes
            // follow.
            body.Add(0);
            body.AddRange(presentation.StopwatchValues);
            body.AddRange(data);

            // The length counts the two length bytes themselves, written high byte first. For
            // example, a registration for a four-character GTID has 17 body bytes (flags, LDV,
            // destination type and length, origin type, length and 4 GTID bytes, format, function,
            // block flags, 4 stopwatch bytes), so the total is 19, sent as 0x00 0x13.
            int total = body.Count + 2;
            body.Insert(0, (byte)(total & 0xFF));
            body.Insert(0, (byte)((total >> 8) & 0xFF));
            return body.ToArray();
        }

        private static void AddTarget(List<byte> frame, LcnTarget target)
        {
            // Type and length take one byte each, so the length byte holds values 0 to 255.
            frame.Add((byte)target.type);
            frame.Add((byte)target.value.Length);
            frame.AddRange(target.value);
        }

        private void Communications_Connected(object sender, EventArgs e)
        {
            // Registration carries no data and uses an LDV computed from GTID, so GTID must be set
            // before Connect.
            SendDataAsync(BuildFrame(IpcTrafficType.REGISTRATION, GTID, HostAccessHelper.CalculateLDV(GTID), new byte[0]));
        }

        private void Communications_Disconnected(object sender, EventArgs e)
        {
            // Cleared so that after a reconnect the next control message raises Connected again.
            registered = false;
            Disconnected?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Joins the received bytes to any incomplete frame held back and hands on every complete
        /// frame in order.
        /// </summary>
        private void Communications_DataReceived(object sender, DataEventArgs e)
        {
            List<IpcDataResponse> responses = new List<IpcDataResponse>();
            lock (receiveLock)
            {
                // Held-back bytes go first, so a frame split across two receives is rejoined in
                // order.
                byte[] buffer = new byte[pending.Length + e.Data.Length];
                pending.CopyTo(buffer, 0);
                e.Data.CopyTo(buffer, pending.Length);

                int offset = 0;
                while (buffer.Length - offset >= 2)
                {
                    int length = HostAccessHelper.BytesToInt(buffer, offset);
                    // A length below two cannot even cover itself, so the position in the stream
                    // is lost and all buffered bytes are discarded.
                    if (length < 2)
                    {
                        HostAccessTracing.WriteWarning("Frame with length " + length + " dropped on connection " + connectionId + ".");
                        offset = buffer.Length;
                        break;
                    }

                    // A frame that has not fully arrived stops the loop and is kept, from its
                    // length bytes on, for the next receive. For example, 30 bytes where the first
                    // frame says 19 and the next says 25 yield one frame and keep 11 bytes.
                    if (buffer.Length - offset < length)
                    {
                        break;
                    }

                    IpcDataResponse response = ParseFrame(buffer, offset, length);
                    // A frame too short for its headers is skipped, but its length is still
                    // consumed.
                    if (response != null)
                    {
                        responses.Add(response);
                    }

                    offset += length;
                }

                pending = buffer.Skip(offset).ToArray();
            }

            // Events are raised after the lock is released, in frame order.
            foreach (IpcDataResponse response in responses)
            {
                if (response.formatInd == DataFormatIndicator.CONTROL_MESSAGE)
                {
                    // Control messages never reach DataReceived; only the first one after a
                    // connect raises Connected.
                    if (!registered)
                    {
                        registered = true;
                        Connected?.Invoke(this, EventArgs.Empty);
                    }

                    continue;
                }

                DataReceived?.Invoke(this, new IpcDataReceivedEventArgs(response));
            }
        }

        /// <summary>
        /// Reads one host reply frame; a frame too short for its headers gives null.
        /// </summary>
        private IpcDataResponse ParseFrame(byte[] buffer, int start, int length)
        {
            try
            {
                int end = start + length;
                // Skips the two length bytes; TotalMessageLength keeps the length read from them.
                int i = start + 2;
                SessionHeaderInfo session = new SessionHeaderInfo { TotalMessageLength = length };
                session.Flags = buffer[i++];
                session.LdvToUse = buffer[i++];
                session.Destination = ReadTarget(buffer, ref i);
                session.Origin = ReadTarget(buffer, ref i);
                // The session header length is measured from the frame start, and the presentation
                // header length from the format byte.
                session.ActualHeaderLength = i - start;

                PresentationHeaderInfo presentation = new PresentationHeaderInfo();
                int presentationStart = i;
                presentation.FormatIndicator = (DataFormatIndicator)buffer[i++];
                presentation.FunctionIndicator = (IpcFunctionIndicator)buffer[i++];
                presentation.BlockNumberingEnabled = (buffer[i++] & BlockNumberingFlag) != 0;
                if (presentation.BlockNumberingEnabled)
                {
                    // The block number takes two bytes after the flags, and is read only when the
                    // numbering bit is set.
                    presentation.BlockNumber = HostAccessHelper.BytesToInt(buffer, i);
                    i += 2;
                }

                // Skip and Take stop at the buffer's end without throwing, so the check below
                // against the frame end is what catches headers running past a complete frame.
                presentation.StopwatchValues = buffer.Skip(i).Take(StopwatchLength).ToArray();
                i += StopwatchLength;
                presentation.ActualHeaderLength = i - presentationStart;
                if (i > end)
                {
                    throw new IndexOutOfRangeException();
                }

                IpcDataResponse response = new IpcDataResponse
                {
                    newLdv = session.LdvToUse,
                    destination = session.Destination,
                    origin = session.Origin,
                    formatInd = presentation.FormatIndicator,
                    function = presentation.FunctionIndicator,
                    stopWatchValues = presentation.StopwatchValues,
                    refreshConfig = (session.Flags & RefreshConfigFlag) != 0,
                    blockNumberingEnabled = presentation.BlockNumberingEnabled,
                    blockNumber = presentation.BlockNumber,
                    destinationWindow = this.destinationWindow,
                    responseData = new byte[0]
                };

                // Non-control frames with at least two bytes after the headers give the command
                // byte, the line-advance byte and the rest as text; otherwise responseData stays
                // empty.
                if (presentation.FormatIndicator != DataFormatIndicator.CONTROL_MESSAGE && end - i >= 2)
                {
                    response.cmd = buffer[i++];
                    response.la = buffer[i++];
                    response.responseData = buffer.Skip(i).Take(end - i).ToArray();
                }

                return response;
            }
            catch (IndexOutOfRangeException)
            {
                // Only IndexOutOfRangeException is caught, including the one thrown above.
                HostAccessTracing.WriteWarning("Incomplete frame headers dropped on connection " + connectionId + ".");
                return null;
            }
        }

        private static LcnTarget ReadTarget(byte[] buffer, ref int i)
        {
            LcnTarget target = new LcnTarget();
            target.type = (LcnTargetType)buffer[i++];
            // The length is a single byte, so a target value holds at most 255 bytes. Take returns
            // fewer bytes if the buffer ends first, while i still moves by the full length.
            int length = buffer[i++];
            target.value = buffer.Skip(i).Take(length).ToArray();
            i += length;
            return target;
        }
    }
}
