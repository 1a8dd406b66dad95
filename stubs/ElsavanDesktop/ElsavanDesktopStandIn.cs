// Stand-in for Elsavan Desktop, the agents' desktop program whose desktop API the GD tools
// (Fenvato.GDTools, part 101) use. It listens on 127.0.0.1 and answers the API's requests, each a
// length-framed UTF-8 message "VERB\nbody", with "OK\n..." or "ERROR\n...":
//   PING    its name, version and terminal id, one a line
//   SIGNON  the agent's sign-on and PCC, one a line (empty when nobody is signed on)
//   ENTRY / SCREEN  a terminal entry; it is logged, and with no host behind this desktop the
//           answer is the entry itself as the screen line
//   XML     a structured request: the reply is the record held for the request's root element
//           name (the transaction) and one of the request's values (for example a ticket number),
//           else the one held for the transaction alone, else an ErrorResponse "NO DATA".
// Records are loaded from a folder (<Transaction>.xml, <Transaction>_<value>.xml) or set by code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace ElsavanDesktop
{
    public sealed class ElsavanDesktopStandIn : IDisposable
    {
        private readonly TcpListener listener;
        private readonly Dictionary<string, string> records = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> entries = new List<string>();
        private readonly List<string> requests = new List<string>();
        private volatile bool stopping;

        /// <summary>Listens on 127.0.0.1 at the port (0: any free port).</summary>
        public ElsavanDesktopStandIn(int port)
        {
            SignOn = string.Empty;
            Pcc = string.Empty;
            Version = "4.0.0.0";
            TerminalId = "00ABC1";
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public string SignOn { get; set; }
        public string Pcc { get; set; }
        public string Version { get; set; }
        public string TerminalId { get; set; }

        /// <summary>Terminal entries received (ENTRY and SCREEN), in order.</summary>
        public IList<string> Entries
        {
            get { lock (entries) { return entries.ToList(); } }
        }

        /// <summary>Structured requests received, in order.</summary>
        public IList<string> Requests
        {
            get { lock (requests) { return requests.ToList(); } }
        }

        /// <summary>Writes each entry and request to this writer as it comes (for the program).</summary>
        public TextWriter Log { get; set; }

        /// <summary>Holds a reply for the transaction; with a value, only for requests carrying it.</summary>
        public void SetRecord(string transaction, string value, string replyXml)
        {
            lock (records) { records[Key(transaction, value)] = replyXml; }
        }

        /// <summary>Loads every &lt;Transaction&gt;[_&lt;value&gt;].xml file of the folder.</summary>
        public void LoadRecords(string folder)
        {
            foreach (string file in Directory.GetFiles(folder, "*.xml"))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                int split = name.IndexOf('_');
                SetRecord(split < 0 ? name : name.Substring(0, split), split < 0 ? string.Empty : name.Substring(split + 1), File.ReadAllText(file));
            }
        }

        public void Dispose()
        {
            stopping = true;
            listener.Stop();
        }

        private static string Key(string transaction, string value)
        {
            return transaction + "\u0001" + (value ?? string.Empty).Trim();
        }

        private void AcceptLoop()
        {
            while (!stopping)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    string message = ReadFrame(stream);
                    int lineEnd = message.IndexOf('\n');
                    string verb = lineEnd < 0 ? message : message.Substring(0, lineEnd);
                    string body = lineEnd < 0 ? string.Empty : message.Substring(lineEnd + 1);
                    string answer;
                    try
                    {
                        answer = "OK\n" + Answer(verb.Trim(), body);
                    }
                    catch (Exception ex)
                    {
                        answer = "ERROR\n" + ex.Message;
                    }
                    WriteFrame(stream, answer);
                }
                catch (IOException)
                {
                }
            }
        }

        private string Answer(string verb, string body)
        {
            switch (verb)
            {
                case "PING":
                    return "Elsavan Desktop\n" + Version + "\n" + TerminalId;
                case "SIGNON":
                    return SignOn + "\n" + Pcc;
                case "ENTRY":
                    return Entry(body);
                case "SCREEN":
                    // window number and options first, then the entry
                    string[] parts = body.Split(new[] { '\n' }, 3);
                    return Entry(parts.Length == 3 ? parts[2] : body);
                case "XML":
                    return Structured(body);
                default:
                    throw new InvalidOperationException("Unknown request " + verb);
            }
        }

        private string Entry(string entry)
        {
            lock (entries) { entries.Add(entry); }
            Write(">" + entry);
            return entry;
        }

        private string Structured(string body)
        {
            XElement request = XElement.Parse(body);
            string transaction = request.Name.LocalName;
            lock (requests) { requests.Add(body); }
            Write("XML " + transaction);

            lock (records)
            {
                string reply;
                foreach (XElement leaf in request.Descendants().Where(e => !e.HasElements))
                {
                    if (leaf.Value.Trim().Length > 0 && records.TryGetValue(Key(transaction, leaf.Value), out reply))
                        return reply;
                }
                if (records.TryGetValue(Key(transaction, string.Empty), out reply))
                    return reply;
            }
            return new XElement(transaction, new XElement("ErrorResponse", new XElement("Text", "NO DATA"))).ToString();
        }

        private void Write(string line)
        {
            TextWriter log = Log;
            if (log != null)
                lock (log) { log.WriteLine(line); log.Flush(); }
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
            return Encoding.UTF8.GetString(ReadExactly(stream, (length[0] << 24) | (length[1] << 16) | (length[2] << 8) | length[3]));
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    throw new IOException("connection closed");
                read += n;
            }
            return buffer;
        }
    }
}
