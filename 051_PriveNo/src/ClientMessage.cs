/*
 * Defines the byte layout of a framed message, a 24-byte header and a 16-byte trailer, and decodes
 * a received header into fields. GetHeaderValues reads the length, the message type, a status byte
 * and the header GUID parts from fixed offsets, reversing each integer field with FlipString
 * before converting it. OutboundMessage derives from this class and uses the same offsets and
 * FlipString to write headers and trailers.
 */
using System;
using System.Text;
using System.Net;

namespace PriveNo
{
    class ClientMessage
    {
        // Protocol header layout
        // 0 - 3 GuidD1
        // 4 - 5 GuidD2
        // 6 - 7 GuidD3
        // 8 - 15 GuidD4
        // 16 - 19 Message length
        // 20 - 23 Message Type

        internal const int HdrPosGuidD1 = 0;
        internal const int HdrPosGuidD2 = 4;
        internal const int HdrPosGuidD3 = 6;
        internal const int HdrPosGuidD4 = 8;
        internal const int HdrPosLength = 16;
        internal const int HdrPosMsgType = 20;

        internal const int HdrLenGuid = 16;
        internal const int HdrLenGuidD1 = 4;
        internal const int HdrLenGuidD2 = 2;
        internal const int HdrLenGuidD3 = 2;   
        internal const int HdrLenGuidD4 = 8;
        internal const int HdrLenLength = 4;
        internal const int HdrLenMsgType = 4;
        internal const int HeaderLength = 24;
        /// <summary>
        /// Equals the 16 that OutboundMessage adds to the payload length when it fills the length
        /// field.
        /// </summary>
        internal const int HeaderAdjustedLength = 16;

        // Protocol trailer layout
        // 0 - 3 GuidD1
        // 4 - 5 GuidD2
        // 6 - 7 GuidD3
        // 8 - 15 GuidD4

        internal const int TrlrPosGuidD1 = 0;
        internal const int TrlrPosGuidD2 = 4;
        internal const int TrlrPosGuidD3 = 6;
        internal const int TrlrPosGuidD4 = 8;
        internal const int TrlrLenGuidD1 = 4;
        internal const int TrlrLenGuidD2 = 2;
        internal const int TrlrLenGuidD3 = 2;
        internal const int TrlrLenGuidD4 = 8;
        internal const int TrailerLength = 16;


        /// <summary>
        /// Rebuilt on each GetHeaderValues call, so it is set once any header has been parsed.
        /// </summary>
        internal byte[] TrailerPattern;
        internal TerminalMessageType msgType;
        internal uint msgLength;
        internal uint hdrmsgtype;

        internal uint hdrGuidD1;
        internal UInt16 hdrGuidD2;
        internal UInt16 hdrGuidD3;
        internal byte[] hdrGuidD4;

        internal ClientMessage() { }

        /// <summary>
        /// Returns false, after logging, if header is null or shorter than 24 bytes, or if any read
        /// throws. Status is written only when parsing reaches the switch, so on failure it keeps
        /// the caller's value.
        /// </summary>
        internal bool GetHeaderValues(byte[] header, ref StatusType status)
        {
            byte[] tmpbuff = null;
            byte statmsg = 0;

            TrailerPattern = null;

            try
            {
                // The trailer as OutboundMessage writes it (GUID D1-D3 of endGuid, D4 zero).
                TrailerPattern = new byte[] { 0x40, 0x94, 0x23, 0x3C, 0x81, 0x0C, 0x95, 0xDE, 0, 0, 0, 0, 0, 0, 0, 0 };

                // Message length
                tmpbuff = FlipString(header, HdrPosLength, HdrLenLength);
                // FlipString reverses the four bytes, and HostToNetworkOrder reverses them again
                // on a little-endian host. On a big-endian host the read itself undoes the flip,
                // so the field is read least-significant byte first on any host. Example: bytes 20
                // 00 00 00 flip to 00 00 00 20, read as 0x20000000 and swap back to 32.
                msgLength = (uint)IPAddress.HostToNetworkOrder(BitConverter.ToInt32(tmpbuff, 0));

                if (msgLength < 0)
                {
                    Console.WriteLine("somethings fed up here");
                    ClientInterface.ClientLogItem("Invalid host message length read from header, length given = " + msgLength.ToString(), System.Diagnostics.EventLogEntryType.Error);
                    return false;
                }

                // Here we actually think the message type in the header, but we assume the only difference is the parameter
                // which seems to be used for status messages...

                tmpbuff = FlipString(header, HdrPosMsgType, HdrLenMsgType);
                // Index 3 of the reversed copy is header byte 20, the first byte of the type
                // field, which selects the status below.
                statmsg = tmpbuff[3];

                hdrmsgtype = (uint)IPAddress.HostToNetworkOrder(BitConverter.ToInt32(tmpbuff, 0));
                // The mask keeps bytes 22 and 23 and clears bytes 20 and 21, so msgType does not
                // include the status byte. Example: type bytes 06 00 01 00 give status 6,
                // WS_HOST_DOWN, and hdrmsgtype 0x00010000.
                hdrmsgtype &= 0xFFFF0000;

                tmpbuff = FlipString(header, HdrPosGuidD1, HdrLenGuidD1);
                hdrGuidD1 = (uint)IPAddress.HostToNetworkOrder(BitConverter.ToInt32(tmpbuff, 0));

                tmpbuff = FlipString(header, HdrPosGuidD2, HdrLenGuidD2);
                hdrGuidD2 = (UInt16)IPAddress.HostToNetworkOrder(BitConverter.ToInt16(tmpbuff, 0));

                tmpbuff = FlipString(header, HdrPosGuidD3, HdrLenGuidD3);
                hdrGuidD3 = (UInt16)IPAddress.HostToNetworkOrder(BitConverter.ToInt16(tmpbuff, 0));


                hdrGuidD4 = new byte[HdrLenGuidD4];
                // The last eight GUID bytes are copied in wire order without reversal.
                Array.Copy(header, HdrPosGuidD4, hdrGuidD4, 0, HdrLenGuidD4);


                switch (statmsg)
                {
                    case 6:
                        status = StatusType.WS_HOST_DOWN;
                        break;
                    case 7:
                        status = StatusType.WS_HOST_UP;
                        break;
                    case 8:
                        status = StatusType.WS_SESSION_DOWN;
                        break;
                    case 10:
                        status = StatusType.WS_SESSION_UP;
                        break;
                    case 12:
                        status = StatusType.WS_SESSION_CLOSED;
                        break;
                    case 14:
                        status = StatusType.WS_SESSION_SNITCH;
                        break;
                    default:
                        status = StatusType.WS_HOST_RESPONSE;
                        break;
                }

                tmpbuff = FlipString(header, HdrPosMsgType, HdrLenMsgType);
                msgType = (TerminalMessageType)hdrmsgtype;
                return true;
            }
            catch (Exception e)
            {
                ClientInterface.ClientLogItem("Exception caught in GetHeaderValues " + e.Message, System.Diagnostics.EventLogEntryType.Error);
                return false;
            }
        }

        /// <summary>
        /// Returns a new array holding thisSize bytes of flipper, starting at offset, in reverse
        /// order; for example, {1,2,3,4} from offset 0 gives {4,3,2,1}. It throws
        /// IndexOutOfRangeException if the range runs past the end of flipper.
        /// </summary>
        internal byte[] FlipString(byte[] flipper, int offset, int thisSize)
        {
            int loop;
            byte[] target = new byte[thisSize];

            loop = thisSize - 1; // index offset

            while (loop >= 0)
            {
                target[loop] = flipper[offset];

                offset++;
                loop--;
            }
            return target;
        }
    } // end class ClientMessage
}
