using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Xml;

namespace Fenvato.GDTools
{
    /// <summary>
    /// The desktop API of the agents' desktop program (Elsavan Desktop): a connection on this
    /// machine (127.0.0.1, port from the DesktopApiPort setting) over which one request is sent
    /// and one answer read. A request is a verb line and a body; the answer starts with "OK" or
    /// "ERROR" on its first line. Each message is framed by its length (4 bytes, big-endian) and
    /// sent as UTF-8.
    /// Verbs: PING (the desktop's name and version), SIGNON (sign-on and PCC of the agent),
    /// ENTRY (a terminal entry; the answer is the host's screen text), SCREEN (an entry made on
    /// the desktop's own window), XML (a structured request; the answer is an XML document).
    /// </summary>
    internal static class DesktopApi
    {
        internal static string Send(string verb, string body)
        {
            using (TcpClient client = new TcpClient())
            {
                client.Connect("127.0.0.1", Properties.Settings.Default.DesktopApiPort);
                client.ReceiveTimeout = Properties.Settings.Default.DesktopApiTimeout;
                NetworkStream stream = client.GetStream();
                WriteFrame(stream, verb + "\n" + (body ?? string.Empty));
                string answer = ReadFrame(stream);

                int lineEnd = answer.IndexOf('\n');
                string status = lineEnd < 0 ? answer : answer.Substring(0, lineEnd);
                string text = lineEnd < 0 ? string.Empty : answer.Substring(lineEnd + 1);
                if (status != "OK")
                    throw new DesktopApiException(text);
                return text;
            }
        }

        /// <summary>True when the desktop answers on its API.</summary>
        internal static bool IsAvailable()
        {
            try
            {
                Send("PING", string.Empty);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static void WriteFrame(Stream stream, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            byte[] length = { (byte)(bytes.Length >> 24), (byte)(bytes.Length >> 16), (byte)(bytes.Length >> 8), (byte)bytes.Length };
            stream.Write(length, 0, 4);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }

        private static string ReadFrame(Stream stream)
        {
            byte[] length = ReadExactly(stream, 4);
            int size = (length[0] << 24) | (length[1] << 16) | (length[2] << 8) | length[3];
            return Encoding.UTF8.GetString(ReadExactly(stream, size));
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    throw new IOException("The desktop closed the connection.");
                read += n;
            }
            return buffer;
        }
    }

    /// <summary>The desktop refused a request; the message is its reason.</summary>
    public class DesktopApiException : Exception
    {
        public DesktopApiException(string message) : base(message) { }
    }

    /// <summary>
    /// Who a structured request is made for: the terminal (sign-on and PCC) the desktop sends it
    /// under. Empty values mean the desktop's current sign-on.
    /// </summary>
    public class XmlIdentity
    {
        public XmlIdentity() : this(string.Empty, string.Empty) { }

        public XmlIdentity(string userSON, string pcc)
        {
            UserSON = userSON ?? string.Empty;
            PCC = pcc ?? string.Empty;
        }

        public string UserSON { get; set; }
        public string PCC { get; set; }
    }

    /// <summary>
    /// A structured request to the desktop: the subclass puts the request document in
    /// CurrentRequest, Execute sends it under Identity and returns the reply document.
    /// </summary>
    internal abstract class XmlRequest
    {
        protected XmlRequest()
        {
            Identity = new XmlIdentity();
        }

        public XmlIdentity Identity { get; set; }

        public string CurrentRequest { get; set; }

        public XmlDocument Execute()
        {
            XmlDocument request = new XmlDocument();
            request.LoadXml(CurrentRequest);
            XmlElement root = request.DocumentElement;
            if (!string.IsNullOrEmpty(Identity.UserSON))
                root.SetAttribute("SON", Identity.UserSON);
            if (!string.IsNullOrEmpty(Identity.PCC))
                root.SetAttribute("PCC", Identity.PCC);

            XmlDocument response = new XmlDocument();
            response.XmlResolver = null;
            response.LoadXml(DesktopApi.Send("XML", request.OuterXml));
            return response;
        }
    }
}
