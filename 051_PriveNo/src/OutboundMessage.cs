/*
 * Builds one outgoing frame and tracks its transmission across partial writes. After construction
 * with a HostSocket, MsgConstruct fills Buffer with a 24-byte header, the payload (encrypted first
 * if asked) and a 16-byte trailer, and sets BytesLeftToSend to the frame size. The caller then
 * sends from Buffer and passes each write's byte count to isMsgSendComplete until it returns true.
 * Integer fields are written in the same byte order that ClientMessage.GetHeaderValues reads.
 * Dispose drops the buffers and the socket reference, after which MsgConstruct builds nothing.
 */
using System;
using System.Text;
using System.Net;

namespace PriveNo
{
    class OutboundMessage : ClientMessage, IDisposable
    {
        #region Class & Member Variables
        private bool isDisposed = false;

        private byte[] msgBuffer = null;

        private long bytesSent = 0;
        private long bytesLeftToSend = 0;

        private uint guidD1;
        private UInt16 guidD2;
        private UInt16 guidD3;
        private byte[] guidD4;

        private uint endGuidD1;
        private UInt16 endGuidD2;
        private UInt16 endGuidD3;
        private byte[] endGuidD4;


        internal HostSocket hostSock;

        #endregion

        #region Properties
        public byte[] Buffer
        {
            get
            {
                return msgBuffer;
            }
        }
        public long BytesSent
        {
            get { return bytesSent; }
            set { bytesSent = value; }
        }
        public long BytesLeftToSend
        {
            get { return bytesLeftToSend; }
            set { bytesLeftToSend = value; }
        }
        #endregion

        #region Construction
        internal OutboundMessage(HostSocket thisSocket)
        {
            // Protocol header layout
            // 0 - 3 GuidD1
            // 4 - 5 GuidD2
            // 6 - 7 GuidD3
            // 8 - 15 GuidD4
            // 16 - 19 Message length
            // 20 - 23 Message Type
            //
            guidD1 = 0xE619F888;  // 3863429648

            guidD2 = 1785;
            guidD3 = 4563;
            // Code page 28591 maps each character to one byte. MsgConstruct copies the first eight
            // bytes, so this array must be at least that long.
            guidD4 = Encoding.GetEncoding(28591).GetBytes("\u0095\u00DE@\0\u0011P\05");
            guidD4[0] = 149;

            // Trailer
            endGuidD1 = 0x3C239440;  //1007315072
            endGuidD2 = 3201;
            endGuidD3 = 56981;
            // D4 of the trailer GUID is eight zero bytes, as ClientMessage.TrailerPattern
            // expects.
            endGuidD4 = new byte[8];

            hostSock = thisSocket;
        }
        #endregion

        #region Methods

        #region Construction methods
        /// <summary>
        /// Builds the frame into Buffer and resets bytesSent so the same object can carry another
        /// message. Returns false if encryption gives no result or framing throws.
        /// </summary>
        internal bool MsgConstruct(TerminalMessageType msgType, byte[] data, long offset, long length, bool encryptit)
        {
            byte[] tmpBuff = null;
            byte[] guidBuff = null;
            int offIdx;

            // Once disposed, returns true without building anything.
            if (isDisposed)
            {
                return true;
            }
            // reset sent byte count, and set length, msgtype.

            bytesSent = 0;
            this.msgType = msgType;

            if (encryptit)
            {
                // Clone the outbound message before the encryption, just in case we receive
                // a response from the peer while still encrypting, otherwise it hoses things up
                // All message within a single thread context here...

                hostSock.terminalConnection.MessageSending(msgType, data, 0, data == null ? 0 : data.Length);

                // Only the slice from offset to offset+length is encrypted. This copy and the
                // encryption run outside the try below, so their exceptions reach the caller.
                tmpBuff = new byte[length];
                if (length > 0)
                {
                    Array.Copy(data, offset, tmpBuff, 0, length);
                }
                tmpBuff = EncryptMessage(tmpBuff);

                if (tmpBuff == null)
                {
                    return false;
                }
                // From here length and offset describe the whole ciphertext, which starts at index
                // 0.
                length = tmpBuff.Length;
                offset = 0;
            }
            else
                tmpBuff = data;

            // Example: a 100-byte payload gives a 140-byte frame whose length field, set below,
            // holds 116.
            bytesLeftToSend = HeaderLength + length + TrailerLength;
            msgBuffer = new byte[bytesLeftToSend];

            if (msgBuffer == null)
            {
                return false;
            }

            // Each integer field is swapped by NetworkToHostOrder on little-endian hosts, turned
            // into bytes and reversed by FlipString. This puts it least-significant byte first on
            // any host, so 32 becomes 20 00 00 00.
            try
            {
                // GuidD1
                guidBuff = FlipString(BitConverter.GetBytes(IPAddress.NetworkToHostOrder((int)guidD1)), 0, 4);
                Array.Copy(guidBuff, 0, msgBuffer, HdrPosGuidD1, HdrLenGuidD1);

                // GuidD2
                guidBuff = FlipString(BitConverter.GetBytes(IPAddress.NetworkToHostOrder((short)guidD2)), 0, 2);
                Array.Copy(guidBuff, 0, msgBuffer, HdrPosGuidD2, HdrLenGuidD2);
                // GuidD3
                guidBuff = FlipString(BitConverter.GetBytes(IPAddress.NetworkToHostOrder((short)guidD3)), 0, 2);
                Array.Copy(guidBuff, 0, msgBuffer, HdrPosGuidD3, HdrLenGuidD3);

                // GuidD4
                Array.Copy(guidD4, 0, msgBuffer, HdrPosGuidD4, HdrLenGuidD4);

                // Length & MsgType
                msgLength = (uint)(length + 16);
                guidBuff = FlipString(BitConverter.GetBytes(IPAddress.NetworkToHostOrder((int)msgLength)), 0, 4);
                Array.Copy(guidBuff, 0, msgBuffer, HdrPosLength, HdrLenLength);

                // The full 32-bit type is written here. GetHeaderValues keeps only its upper 16
                // bits as the type and reads its first byte as a status code.
                guidBuff = FlipString(BitConverter.GetBytes(IPAddress.NetworkToHostOrder((int)this.msgType)), 0, 4);
                Array.Copy(guidBuff, 0, msgBuffer, HdrPosMsgType, HdrLenMsgType);

                // Data
                if (length > 0)
                {
                    Array.Copy(tmpBuff, offset, msgBuffer, HeaderLength, length);
                }

                // Start of the trailer, directly after the payload.
                offIdx = HeaderLength + (int)length;

                // Trailer
                guidBuff = FlipString(BitConverter.GetBytes(IPAddress.NetworkToHostOrder((int)endGuidD1)), 0, 4);
                Array.Copy(guidBuff, 0, msgBuffer, offIdx, TrlrLenGuidD1);

                guidBuff = FlipString(BitConverter.GetBytes(IPAddress.NetworkToHostOrder((short)endGuidD2)), 0, 2);
                Array.Copy(guidBuff, 0, msgBuffer, offIdx + TrlrLenGuidD1, TrlrLenGuidD2);

                guidBuff = FlipString(BitConverter.GetBytes(IPAddress.NetworkToHostOrder((short)endGuidD3)), 0, 2);
                Array.Copy(guidBuff, 0, msgBuffer, offIdx + TrlrLenGuidD1 + TrlrLenGuidD2, TrlrLenGuidD3);

                // Trailer D4 goes at offIdx + 8, the last eight bytes of the frame.
                Array.Copy(endGuidD4, 0, msgBuffer, TrlrLenGuidD1 + TrlrLenGuidD2 + TrlrLenGuidD3 + offIdx, TrlrLenGuidD4);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error encrypting data: " + e.Message);
                // A failed build leaves Buffer null rather than half-filled.
                msgBuffer = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Pins the payload and two work arrays, and the encryptor writes the ciphertext into
        /// inBuff and its size into outLen, with outBuff passed as a 4000-byte block. The first
        /// outLen bytes are then copied into an array of exactly that size. Null is returned when
        /// EncryptData gives a non-zero code or outLen is zero or above 256000 (defo * 4), and
        /// MsgConstruct turns null into false. For an empty payload, fixed yields a null pointer
        /// with inLen 0.
        /// </summary>
        unsafe private byte[] EncryptMessage(byte[] data)
        {
            int defo = 64000;
            byte[] inBuff = new byte[defo];
            byte[] outBuff = new byte[4000];
            int retVal = 0;
            uint inLen = (uint)data.Length;
            uint outLen = 0;

            fixed (byte* pIn = data)
            {
                fixed (byte* pOut = inBuff)
                {
                    fixed (byte* pBlock = outBuff)
                    {
                        retVal = hostSock.terminalConnection.myEncryptor.EncryptData(pIn, inLen, pOut, &outLen, pBlock, 4000);
                    }
                }
            }
            // check against insane length, ridiculous size or whatever...
            if (outLen <= 0 || inBuff == null || inBuff.Length <= 0)
            {
                return null;
            }

            // Assume the encrypted result will be less or equal to the
            // unencrypted block, with packet overhead.
            if (retVal == 0)
            {
                if (outLen <= 0 || outLen > defo * 4)
                {
                    return null;
                }

                byte[] retData = null;
                try
                {
                    retData = new byte[outLen];
                }
                catch
                {
                    return null;
                }


                Array.Copy(inBuff, retData, (long)outLen);
                inBuff = null;

                // check against insane length, ridiculous size or whatever...
                if (retData == null || retData.Length <= 0)
                {
                    return null;
                }

                return retData;

            }
            else
            {
                return null; // wrong.
            }
        }

        #endregion

        #region Transmission methods
        /// <summary>
        /// Adds each partial write to the counters and returns true once the writes cover what was
        /// left, resetting both counters to zero. Example: for a 140-byte frame, sending 100 leaves
        /// 40 and returns false; sending 40 more returns true. A count larger than what remains
        /// also counts as complete. Once disposed, it always returns false.
        /// </summary>
        internal bool isMsgSendComplete(int bytesJustSent)
        {
            if (isDisposed)
            {
                return false;
            }
            // Before we do anything, check the size of the data left to be sent, if its less than
            // max size of one block, then it has to be sent in full. Otherwise blocks in one buffer
            // have to be at least 8 bytes long

            if (bytesLeftToSend <= bytesJustSent)
            {
                bytesSent = 0;
                bytesLeftToSend = 0;
                return true;
            }
            try
            {

                bytesSent += bytesJustSent;
                bytesLeftToSend -= bytesJustSent;

                return false;
            }
            catch (Exception e)
            {
                ClientInterface.ClientLogItem("Error in isMsgSendComplete - " + e.Message, System.Diagnostics.EventLogEntryType.Error);
                return false;
            }
        }
        #endregion

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Repeat calls return at once.
        /// </summary>
        public void Dispose()
        {
            if (isDisposed)
            {
                return;
            }

            Dispose(true);

            GC.SuppressFinalize(this);
        }
        #endregion


        #region Destruction methods
        /// <summary>
        /// Only the disposing path does anything. It marks the object disposed, which makes
        /// MsgConstruct and isMsgSendComplete stop early, and drops the buffers and the socket
        /// reference.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                isDisposed = true;

                msgBuffer = null;

                guidD4 = null;
                endGuidD4 = null;

                hostSock = null;
            }
        }

        #endregion
    } // end class OutboundMessage
}
