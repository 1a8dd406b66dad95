// Stand-in for the host's XML Select web service (SOAP 1.1, namespace
// http://webservices.elsavan.com), which the Elsavan web services factory of Fenvato.TravelData
// calls and which is not part of this repository. It listens on http://127.0.0.1:<port>/ and
// answers:
//   BeginSession / EndSession   a new session token / nothing
//   SubmitXml / SubmitXmlOnSession   the answer held for the request: first the one held for the
//           request's root element name and one of the values in the request (for example a
//           record locator), then, for a request for the current booking file (one with a
//           CurrentPNR element), the last answer given that holds a booking file (PNRBFRetrieve),
//           as the host keeps the session's current booking, then the one held for the root
//           element name alone; with none held, an ErrText "NO DATA" answer
//   SubmitTerminalTransaction   the next screen held for the entry (HoldScreen), else the entry
//           itself, as the screen shows it, ended as the host ends a screen: the prompt and the
//           end-of-message mark ("><"), whose last character the terminal drops
// Answers are set by code (Hold), or read from a folder by the program (Program.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace XmlSelectService
{
    public sealed class XmlSelectServiceStandIn : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Service = "http://webservices.elsavan.com";

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, string> answers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> requests = new List<string>();
        private readonly Dictionary<string, Queue<string>> screens = new Dictionary<string, Queue<string>>(StringComparer.OrdinalIgnoreCase);
        private readonly Thread thread;
        private int sessions;
        private string currentBookingFile;

        public XmlSelectServiceStandIn()
            : this(0)
        {
        }

        /// <summary>Listens on <paramref name="port"/> of 127.0.0.1 (0: a free one).</summary>
        public XmlSelectServiceStandIn(int port)
        {
            var probe = new TcpListener(IPAddress.Loopback, port);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true, Name = "XmlSelectServiceStandIn" };
            thread.Start();
        }

        public int Port { get; private set; }

        public string Url
        {
            get { return "http://127.0.0.1:" + Port + "/XmlSelect/"; }
        }

        /// <summary>The XML requests received (the request element, as sent).</summary>
        public IList<string> Requests
        {
            get { lock (requests) { return requests.ToList(); } }
        }

        /// <summary>Holds the answer for requests with this root element name (and, if given, this value).</summary>
        public void Hold(string rootName, string value, string answerXml)
        {
            lock (answers)
            {
                answers[string.IsNullOrEmpty(value) ? rootName : rootName + "_" + value] = answerXml;
            }
        }

        /// <summary>
        /// Holds the answer of each &lt;key&gt;.xml file of <paramref name="folder"/> for requests whose
        /// root element name is the key, or whose root name and one value make it (root_value).
        /// </summary>
        public void HoldAnswers(string folder)
        {
            foreach (string file in Directory.GetFiles(folder, "*.xml"))
            {
                Hold(Path.GetFileNameWithoutExtension(file), null, XElement.Load(file).ToString(SaveOptions.DisableFormatting));
            }
        }

        /// <summary>Holds a screen (lines separated by "\n") to answer the next time this entry is sent.</summary>
        public void HoldScreen(string entry, string screen)
        {
            lock (screens)
            {
                Queue<string> held;
                if (!screens.TryGetValue(entry, out held))
                {
                    screens[entry] = held = new Queue<string>();
                }

                held.Enqueue(screen);
            }
        }

        public void Dispose()
        {
            try
            {
                listener.Stop();
                listener.Close();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                try
                {
                    Answer(context);
                }
                catch (Exception exception)
                {
                    Write(context, 500, Fault(exception.Message));
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            XElement operation = XDocument.Parse(body).Root.Element(Soap + "Body").Elements().First();
            string name = operation.Name.LocalName;
            switch (name)
            {
                case "BeginSession":
                    Write(context, 200, Result(name, new XText("SESSION" + Interlocked.Increment(ref sessions))));
                    break;
                case "EndSession":
                    Write(context, 200, Result(name, null));
                    break;
                case "SubmitTerminalTransaction":
                    Write(context, 200, Result(name, new XText(Screen((string)operation.Element(Service + "Request")))));
                    break;
                case "SubmitXml":
                case "SubmitXmlOnSession":
                    XElement request = operation.Element(Service + "Request").Elements().First();
                    lock (requests)
                    {
                        requests.Add(request.ToString(SaveOptions.DisableFormatting));
                    }

                    Write(context, 200, Result(name, XElement.Parse(Find(request))));
                    break;
                default:
                    Write(context, 500, Fault("Unknown operation " + name));
                    break;
            }
        }

        private string Screen(string entry)
        {
            lock (screens)
            {
                Queue<string> held;
                if (screens.TryGetValue(entry, out held) && held.Count > 0)
                {
                    return held.Dequeue();
                }
            }

            return ">" + entry + "\n><";
        }

        private string Find(XElement request)
        {
            string root = request.Name.LocalName;
            lock (answers)
            {
                foreach (string value in request.Descendants().Where(e => !e.HasElements).Select(e => e.Value.Trim()).Where(v => v.Length > 0))
                {
                    string answer;
                    if (answers.TryGetValue(root + "_" + value, out answer))
                    {
                        return Remember(answer);
                    }
                }

                if (currentBookingFile != null && request.Descendants().Any(e => e.Name.LocalName == "CurrentPNR"))
                {
                    return currentBookingFile;
                }

                string rootAnswer;
                if (answers.TryGetValue(root, out rootAnswer))
                {
                    return Remember(rootAnswer);
                }
            }

            return "<" + root + "><ErrText><Text>NO DATA</Text></ErrText></" + root + ">";
        }

        /// <summary>Keeps an answer that holds a booking file as the current booking file.</summary>
        private string Remember(string answer)
        {
            if (XElement.Parse(answer).Descendants().Any(e => e.Name.LocalName == "PNRBFRetrieve"))
            {
                currentBookingFile = answer;
            }

            return answer;
        }

        private static XDocument Result(string operation, XNode content)
        {
            var response = new XElement(Service + (operation + "Response"));
            if (content != null)
            {
                response.Add(new XElement(Service + (operation + "Result"), content));
            }

            return new XDocument(new XElement(Soap + "Envelope", new XElement(Soap + "Body", response)));
        }

        private static XDocument Fault(string text)
        {
            return new XDocument(new XElement(Soap + "Envelope", new XElement(Soap + "Body",
                new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", text)))));
        }

        private static void Write(HttpListenerContext context, int status, XDocument document)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(document.Declaration + document.ToString(SaveOptions.DisableFormatting));
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.OutputStream.Close();
        }
    }
}
