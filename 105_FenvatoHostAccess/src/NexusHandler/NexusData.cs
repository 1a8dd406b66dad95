/*
 * Builds and reads the framed messages exchanged with a Nexus gateway. Every frame is a 16-byte
 * start marker, a 4-byte length, a 4-byte protocol word, the payload, and a 16-byte end marker;
 * the length counts the payload plus the end marker. Static builders produce negotiation frames
 * (an XML auth record), close frames and data frames. The constructor checks both markers, reads
 * length and protocol, and copies the payload out. For CRT host responses it first strips a
 * two-byte display prefix whose second byte sets WriteLine and ClearScreen.
 * NexusDataReceivedEventArgs carries a parsed frame to event handlers.
 */
using System;
using System.Linq;
using System.Text;

using Fenvato.HostAccess.GarrenixHostPlugin.CDSConfiguration;
using Fenvato.HostAccess.Helpers;

namespace Fenvato.HostAccess.NexusHandler
{
    /// <summary>
    /// Passes along the data response from the communications layer.
    /// </summary>
    internal class NexusDataReceivedEventArgs : EventArgs
    {
        private readonly NexusData dataResponse;

        internal NexusDataReceivedEventArgs(NexusData dataResponse)
        {
            this.dataResponse = dataResponse;
        }

        /// <summary>
        /// The property can be used to retrieve data from the data session.
        /// </summary>
        internal NexusData DataResponse
        {
            get { return dataResponse; }
        }
    }

    /// <summary>
    /// Represents the Nexus Message where the message payload is compiled from received packets.
    /// </summary>
    internal class NexusData
    {
        /// <summary>
        /// These defaults describe a complete frame that clears the screen. The constructor only
        /// turns them off, or sets the query flags, as parsing finds.
        /// </summary>
        private bool isDIR = false;
        private bool isRTMQuery = false;
        private bool isFullMsg = true;
        private bool clearScreen = true;
        private uint writeLine = 1;                           // default to write a carriage return
        private uint messageLength = 0;
        private uint osiProtocol = 0;
        private const string MODULENAME = "Fenvato.UniversalDesktop.GarrenixHostPlugin.NexusGateway";

        private DeviceEnums deviceType = DeviceEnums.Unknown;
        private string destinationWindow = String.Empty;
        /// <summary>
        /// Stays empty unless a frame passes every check in the constructor.
        /// </summary>
        internal byte[] message = new byte[0];

        internal NexusData()
        {
        }

        internal NexusData(DeviceEnums deviceType, byte[] nexusResponse, string destinationWindow)
        {
            // Stored before the try, so the window is kept even when parsing fails.
            this.destinationWindow = destinationWindow;
            try
            {
                // Anything shorter than 40 bytes (both markers plus the two 4-byte fields) is
                // ignored and keeps every default.
                if (nexusResponse.Length >= cMinimumResponse)
                {
                    if (ValidGuids(nexusResponse))
                    {
                        // Both fields are read in BitConverter's machine byte order, which matches
                        // how the builders below write them.
                        this.messageLength = BitConverter.ToUInt32(nexusResponse, cIdxMsgLength);
                        this.osiProtocol = BitConverter.ToUInt32(nexusResponse, cIdxOSIProtocol);
                        this.deviceType = deviceType;
                        // A length too small to cover the end marker sets the length to 0 and
                        // leaves no message.
                        if (this.MessageLength >= cEndGuid.Length)
                        {
                            int idxModifier = 0;
                            // Must run before the end-marker subtraction. It tests the raw length
                            // and may itself subtract 2 for the prefix.
                            if (TerminalDisplay(nexusResponse))
                            {
                                idxModifier = 2;
                            }

                            // Worked example: a CRT host response whose length field is 30 loses 2
                            // for the prefix and 16 for the end marker, leaving 12 payload bytes
                            // copied from offset 26.
                            this.messageLength -= (uint)(cEndGuid.Length);
                            // Rejects a length that would read past the buffer. Casting to long
                            // keeps the subtraction from wrapping on short buffers.
                            if ((long)this.MessageLength > (long)nexusResponse.Length - cIdxMessage - idxModifier)
                            {
                                this.messageLength = 0;
                            }
                            else
                            {
                                byte[] hostResponse = new byte[this.MessageLength];
                                Array.ConstrainedCopy(nexusResponse, cIdxMessage + idxModifier, hostResponse, 0, (int)(this.MessageLength));
                                message = hostResponse;
                            }
                        }
                        else
                        {
                            this.messageLength = 0;
                        }
                    }
                }
                else
                {
                    OSIProtocolTypes protocolType = OSIProtocolType;
                    //Known pattern that should be ignored
                }
            }
            catch (Exception) { }
        }
        #region Field Readers
        internal bool IsDIR
        {
            get { return this.isDIR; }
        }
        internal bool IsRTMQuery
        {
            get { return this.isRTMQuery; }
        }
        internal bool IsFullMsg
        {
            get { return this.isFullMsg; }
        }
        internal bool ClearScreen
        {
            get { return this.clearScreen; }
        }
        internal bool IsPrinter
        {
            get
            {
                // True unless every CRT bit is set in DeviceType.
                if ((DeviceType & DeviceEnums.CRT) != DeviceEnums.CRT)
                {
                    return true;
                }
                return false;
            }
        }
        internal uint WriteLine
        {
            get { return this.writeLine; }
        }
        internal uint MessageLength
        {
            get { return this.messageLength; }
        }
        internal string Message
        {
            // ASCII decoding turns bytes above 0x7F into '?'.
            get { return Encoding.ASCII.GetString(message); }
        }
        internal OSIProtocolTypes OSIProtocolType
        {
            // The upper 16 bits of the protocol word give the protocol type and the lower 16 bits
            // the data type. For example, 0x00020005 splits into 0x00020000 and 0x0005.
            get { return (OSIProtocolTypes)(this.osiProtocol & (uint)(OSIMasks.Protocol)); }
        }
        internal OSIDataTypes OSIDataType
        {
            get { return (OSIDataTypes)(this.osiProtocol & (uint)(OSIMasks.Message)); }
        }
        internal DeviceEnums DeviceType
        {
            get { return this.deviceType; }
        }
        internal string DestinationWindow
        {
            get { return destinationWindow; }
        }
        #endregion
        #region OSI Message Generation
        /// <summary>
        /// These markers open and close every frame. ValidGuids compares received frames against
        /// them byte for byte.
        /// </summary>
        private static readonly byte[] cStartGuid = new byte[] { 0x10, 0x42, 0x47, 0xE6, 0xF9, 0x06, 0xD3, 0x11, 0x95, 0xDE, 0x40, 0x00, 0x11, 0x50, 0x00, 0x35 };
        private static readonly byte[] cEndGuid = new byte[] { 0x80, 0x68, 0x0A, 0x3C, 0x81, 0x0C, 0x95, 0xDE, 0xD3, 0x11, 0xF9, 0x06, 0x10, 0x42, 0x47, 0xE6 };
        private static readonly int cIdxStartGuid = 0;
        /// <summary>
        /// With a 16-byte start marker, the length sits at offset 16, the protocol word at 20, and
        /// the payload at 24.
        /// </summary>
        private static readonly int cIdxMsgLength = cIdxStartGuid + cStartGuid.Length;
        private static readonly int cIdxOSIProtocol = cIdxMsgLength + 4;
        private static readonly int cIdxMessage = cIdxOSIProtocol + 4;
        internal static readonly int cMinimumResponse = cStartGuid.Length + cEndGuid.Length + 8;
        private enum OSIMasks : uint
        {
            Message = 0x0000FFFF,
            Protocol = 0xFFFF0000
        }
        internal static byte[] OSIChallengeResponse(string applicationName, string connectAs, string poolName)
        {
            byte[] osiMessage = new byte[0];
            try
            {
                string lixa = string.Format(@"<?xml version='1.0'?><authRecord connectAs='{2}'><applicationName>{0}</applicationName><poolName>{1}</poolName></authRecord><stop />", applicationName, poolName, connectAs);
                // The buffer is sized by the byte count of the UTF-8 encoded body.
                byte[] lixaBytes = Encoding.UTF8.GetBytes(lixa);
                osiMessage = new byte[cStartGuid.Length + cEndGuid.Length + lixaBytes.Length + 8];
                // The length field counts payload plus end marker, e.g. a 100-byte body gives
                // 116.
                int msgLength = cEndGuid.Length + lixaBytes.Length;
                // A negotiation frame carries only the protocol type; the data-type bits stay
                // zero.
                uint osiProtocol = (uint)OSIProtocolTypes.Negotiation;
                Array.ConstrainedCopy(cStartGuid, 0, osiMessage, cIdxStartGuid, cStartGuid.Length);
                Array.ConstrainedCopy(BitConverter.GetBytes(msgLength), 0, osiMessage, cIdxMsgLength, 4);
                Array.ConstrainedCopy(BitConverter.GetBytes(osiProtocol), 0, osiMessage, cIdxOSIProtocol, 4);
                Array.ConstrainedCopy(lixaBytes, 0, osiMessage, cIdxMessage, lixaBytes.Length);
                // The end marker goes at the tail, directly after the payload, because the buffer
                // is sized exactly.
                Array.ConstrainedCopy(cEndGuid, 0, osiMessage, osiMessage.Length - cEndGuid.Length, cEndGuid.Length);
            }
            catch (Exception) { }
            return osiMessage;
        }
        internal static byte[] OSIClose()
        {
            byte[] osiMessage = new byte[0];
            try
            {
                // A frame with no payload is 40 bytes long, and its length field is 16.
                osiMessage = new byte[cStartGuid.Length + cEndGuid.Length + 8];
                int msgLength = cEndGuid.Length;
                uint osiProtocol = (uint)OSIProtocolTypes.Close;
                Array.ConstrainedCopy(cStartGuid, 0, osiMessage, cIdxStartGuid, cStartGuid.Length);
                Array.ConstrainedCopy(BitConverter.GetBytes(msgLength), 0, osiMessage, cIdxMsgLength, 4);
                Array.ConstrainedCopy(BitConverter.GetBytes(osiProtocol), 0, osiMessage, cIdxOSIProtocol, 4);
                Array.ConstrainedCopy(cEndGuid, 0, osiMessage, osiMessage.Length - cEndGuid.Length, cEndGuid.Length);
            }
            catch (Exception) { }
            return osiMessage;
        }
        internal static byte[] OSIData(OSIDataTypes dataType)
        {
            return OSIData(dataType, new byte[0], 0);
        }
        internal static byte[] OSIData(OSIDataTypes dataType, byte[] hostRequest, uint requestLength)
        {
            byte[] osiMessage = new byte[0];
            try
            {
                // A null request becomes empty. A requestLength of zero with a non-empty request
                // sends the whole array; a nonzero requestLength sends only that many leading
                // bytes.
                if (null == hostRequest)
                {
                    hostRequest = new byte[0];
                }
                if (requestLength == 0 && hostRequest.Length != 0)
                {
                    requestLength = (uint)hostRequest.Length;
                }
                           
                osiMessage = new byte[cMinimumResponse + requestLength];
                uint msgLength = (uint)(cEndGuid.Length + requestLength);
                // The Data protocol bits are OR-ed with the data type, and OSIDataType later
                // recovers the data type with the low mask.
                uint osiProtocol = (uint)OSIProtocolTypes.Data | (uint)dataType;
                Array.ConstrainedCopy(cStartGuid, 0, osiMessage, cIdxStartGuid, cStartGuid.Length);
                Array.ConstrainedCopy(BitConverter.GetBytes(msgLength), 0, osiMessage, cIdxMsgLength, 4);
                Array.ConstrainedCopy(BitConverter.GetBytes(osiProtocol), 0, osiMessage, cIdxOSIProtocol, 4);
                if (requestLength > 0)
                {
                    Array.ConstrainedCopy(hostRequest, 0, osiMessage, cIdxMessage, (int)requestLength);
                }
                Array.ConstrainedCopy(cEndGuid, 0, osiMessage, osiMessage.Length - cEndGuid.Length, cEndGuid.Length);
            }
            catch (Exception) { }
            return osiMessage;
        }
        #endregion
        #region Utilities
        /// <summary>
        /// Applies only to CRT devices receiving Data/HostResponse frames whose raw length exceeds
        /// 2. A payload that starts with 0x40 0x40 0x3A marks an RTM query, and on a DIR device
        /// 0x44 0x49 0x52 marks a DIR frame; neither case strips anything. Otherwise the second
        /// payload byte becomes WriteLine, ClearScreen stays true only when that byte is 1, and 2
        /// is taken off the length. The method returns true only in this last case.
        /// </summary>
        private bool TerminalDisplay(byte[] nexusResponse)
        {
            bool rtn = false;
            try
            {
                if ((this.DeviceType & DeviceEnums.CRT) == DeviceEnums.CRT)
                {
                    if (OSIProtocolType == OSIProtocolTypes.Data)
                    {
                        if (OSIDataType == OSIDataTypes.HostResponse)
                        {
                            if (MessageLength > 2)
                            {
                                if (nexusResponse[cIdxMessage] == 0x40 && nexusResponse[cIdxMessage + 1] == 0x40 && nexusResponse[cIdxMessage + 2] == 0x3A)
                                {
                                    this.isRTMQuery = true;
                                }
                                else if (this.DeviceType == DeviceEnums.DIR && nexusResponse[cIdxMessage] == 0x44 && nexusResponse[cIdxMessage + 1] == 0x49 && nexusResponse[cIdxMessage + 2] == 0x52)
                                {
                                    this.isDIR = true;
                                }
                                else
                                {
                                    if (nexusResponse[cIdxMessage + 1] != 1)    // not clear
                                    {
                                        this.clearScreen = false;
                                    }
                                    this.writeLine = nexusResponse[cIdxMessage + 1];
                                    this.messageLength -= 2;
                                    rtn = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
            return rtn;
        }
        private bool ValidGuids(byte[] nexusResponse)
        {
            bool validGuids = true;
            try
            {
                // The end marker is located in the buffer's last 16 bytes, not through the length
                // field. One loop checks both markers because they are the same length.
                int idxEnd = nexusResponse.Length - cEndGuid.Length;
                for (int idx = 0; idx < cStartGuid.Length; idx++)
                {
                    if (nexusResponse[cIdxStartGuid + idx] != cStartGuid[idx] || nexusResponse[idxEnd + idx] != cEndGuid[idx])
                    {
                        // A mismatch marks the frame as not full, and the constructor then leaves
                        // the message empty.
                        this.isFullMsg = false;
                        validGuids = false;
                        break;
                    }
                }
            }
            catch (Exception) { }
            return validGuids;
        }
        #endregion
    }
}
