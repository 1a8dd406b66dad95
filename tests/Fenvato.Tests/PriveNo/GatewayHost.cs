/*
 * Acts as the gateway end of a TCP connection on a loopback port picked by the system.
 * AcceptClient must run before Send or Receive, because both use the stream it opens. Each frame
 * has a 24-byte header with the length at offset 16 and the type at offset 20, then the payload,
 * then a 16-byte trailer that the length counts. AnswerKeyExchange creates the TripleDES
 * SessionKey that Encrypt and Decrypt require, and each encrypted payload is an 8-byte IV followed
 * by the ciphertext.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

namespace Fenvato.Tests.PriveNo
{
    /// <summary>
    /// A loopback stand-in for the terminal gateway: frames messages as the client library does
    /// (24-byte header, payload, 16-byte trailer, little-endian length and type).
    /// </summary>
    internal sealed class GatewayHost : IDisposable
    {
        /// <summary>
        /// Frame type codes: Send writes them at header offset 20, and Receive reads them back from
        /// there.
        /// </summary>
        public const uint Challenge = 0x00010000, ChallengeResponse = 0x00020000, Accept = 0x00030000,
            Reject = 0x00040000, Data = 0x00060000, Data2 = 0x00060001;

        /// <summary>
        /// Sent after a payload whenever Send is not given another trailer; Receive drops the
        /// trailer without checking it.
        /// </summary>
        private static readonly byte[] Trailer = { 0x40, 0x94, 0x23, 0x3C, 0x81, 0x0C, 0x95, 0xDE, 0, 0, 0, 0, 0, 0, 0, 0 };
        /// <summary>
        /// Port 0 lets the system choose a free port, which the Port property reads back after
        /// Start.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private TcpClient client;
        private NetworkStream stream;

        public GatewayHost()
        {
            listener.Start();
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        /// <summary>The session key once the client's key exchange has been answered.</summary>
        public byte[] SessionKey { get; private set; }

        /// <summary>The 24-byte header of the frame that <see cref="Receive"/> read last.</summary>
        public byte[] Header { get; private set; }

        public void AcceptClient()
        {
            client = listener.AcceptTcpClient();
            // Reads that wait longer than 10 seconds fail instead of hanging the test.
            client.ReceiveTimeout = 10000;
            stream = client.GetStream();
        }

        public void Send(uint type, byte[] payload, byte[] trailer = null)
        {
            var frame = new byte[24 + payload.Length + 16];
            // Header bytes 0 to 15 stay zero. A 5-byte payload writes a length of 21 and produces
            // a 45-byte frame.
            BitConverter.GetBytes(payload.Length + 16).CopyTo(frame, 16);
            BitConverter.GetBytes(type).CopyTo(frame, 20);
            payload.CopyTo(frame, 24);
            (trailer ?? Trailer).CopyTo(frame, 24 + payload.Length);
            stream.Write(frame, 0, frame.Length);
        }

        public void Send(uint type, string payload)
        {
            // Each character becomes one ASCII byte.
            Send(type, Encoding.ASCII.GetBytes(payload));
        }

        /// <summary>Reads one frame from the client; gives its type and its payload (trailer removed).</summary>
        public byte[] Receive(out uint type)
        {
            byte[] header = ReadExactly(24);
            Header = header;
            int length = BitConverter.ToInt32(header, 16);
            type = BitConverter.ToUInt32(header, 20);
            // The length read includes the trailer, so the trailer is read too and then cut off by
            // the copy below.
            byte[] body = ReadExactly(length);
            // A length field below 16 makes this array size negative and throws.
            byte[] payload = new byte[length - 16];
            Array.Copy(body, payload, payload.Length);
            return payload;
        }

        /// <summary>
        /// Answers the client's "#SWGW#ENCRYPT#" key-exchange message: a fresh TripleDES session
        /// key, encrypted with the RSA public key the client sent, behind the key name.
        /// </summary>
        public void AnswerKeyExchange(byte[] request)
        {
            Assert("#SWGW#ENCRYPT#" == Encoding.ASCII.GetString(request, 0, 14), "not a key exchange");
            // Request layout: a 14-byte tag, then the name length at offset 14, the key length at
            // offset 18, the name from offset 22, and then the RSA key blob.
            int nameLength = BitConverter.ToInt32(request, 14);
            int keyLength = BitConverter.ToInt32(request, 18);
            byte[] name = new byte[nameLength];
            byte[] blob = new byte[keyLength];
            Array.Copy(request, 22, name, 0, nameLength);
            Array.Copy(request, 22 + nameLength, blob, 0, keyLength);
            using (var rsa = new RSACryptoServiceProvider())
            using (var des = TripleDES.Create())
            {
                rsa.ImportCspBlob(blob);
                // TripleDES.Create gives a fresh random key, which is kept for Encrypt and
                // Decrypt.
                SessionKey = des.Key;
                // The false argument selects PKCS#1 v1.5 padding rather than OAEP.
                byte[] encryptedKey = rsa.Encrypt(SessionKey, false);
                var answer = new MemoryStream();
                // The reply mirrors the request without its tag: name length, encrypted key
                // length, name, then the encrypted key, sent as a Data frame.
                answer.Write(BitConverter.GetBytes(name.Length), 0, 4);
                answer.Write(BitConverter.GetBytes(encryptedKey.Length), 0, 4);
                answer.Write(name, 0, name.Length);
                answer.Write(encryptedKey, 0, encryptedKey.Length);
                Send(Data, answer.ToArray());
            }
        }

        public byte[] Encrypt(string text)
        {
            using (var des = TripleDES.Create())
            {
                des.Key = SessionKey;
                byte[] plain = Encoding.ASCII.GetBytes(text);
                // The default CBC mode with PKCS7 padding makes the two ASCII bytes of "OK" into 8
                // bytes of ciphertext, so the result is 16 bytes.
                byte[] cipher = des.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                var result = new byte[8 + cipher.Length];
                // A fresh IV is made for each call and placed first, so that Decrypt can read it
                // back.
                des.IV.CopyTo(result, 0);
                cipher.CopyTo(result, 8);
                return result;
            }
        }

        public string Decrypt(byte[] data)
        {
            using (var des = TripleDES.Create())
            {
                des.Key = SessionKey;
                byte[] iv = new byte[8];
                // The first 8 bytes are the IV; the rest is the ciphertext.
                Array.Copy(data, iv, 8);
                des.IV = iv;
                return Encoding.ASCII.GetString(des.CreateDecryptor().TransformFinalBlock(data, 8, data.Length - 8));
            }
        }

        public void Dispose()
        {
            // The client is still null if AcceptClient never ran.
            if (client != null) client.Close();
            listener.Stop();
        }

        private byte[] ReadExactly(int count)
        {
            var buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                // Read returns 0 once the client has closed, so stopping here prevents an endless
                // loop on a short frame.
                if (n <= 0) throw new EndOfStreamException();
                read += n;
            }
            return buffer;
        }

        private static void Assert(bool condition, string message)
        {
            // A failed check on a key-exchange request surfaces as an InvalidDataException
            // carrying the given message.
            if (!condition) throw new InvalidDataException(message);
        }
    }
}
