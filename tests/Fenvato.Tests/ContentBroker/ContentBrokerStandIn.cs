// Stand-in for the content broker's shop service (LccShopService, ILCCShopManager): a loopback
// HTTP endpoint that takes the SOAP posts of the shop client and answers each one with the body
// that the test builds from the request it got.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Fenvato.Tests.ContentBroker
{
    /// <summary>
    /// Answers SOAP 1.1 posts on http://127.0.0.1 with the body its answer function returns for
    /// the request body, and keeps every request body and SOAP action it got.
    /// </summary>
    internal sealed class ContentBrokerStandIn : IDisposable
    {
        /// <summary>
        /// SOAP 1.1 envelope namespace: Serve finds the Body element under it in each post and
        /// wraps each answer in an Envelope and Body in it.
        /// </summary>
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>
        /// Port 0 lets the system pick a free loopback port; Uri reads the chosen port back from
        /// LocalEndpoint, which works only after Start.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Func<XElement, XElement> answer;

        internal ContentBrokerStandIn(Func<XElement, XElement> answer)
        {
            this.answer = answer;
            this.Requests = new List<XElement>();
            this.Actions = new List<string>();
            this.listener.Start();
            // A background thread does not keep the test process alive, and it serves one
            // connection at a time.
            new Thread(this.Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Requests and Actions are appended in pairs under a lock on Requests, so the same index
        /// in both lists belongs to one post.
        /// </summary>
        internal List<XElement> Requests { get; }

        internal List<string> Actions { get; }

        internal Uri Uri
        {
            get { return new Uri("http://127.0.0.1:" + ((IPEndPoint)this.listener.LocalEndpoint).Port + "/ShopService"); }
        }

        public void Dispose()
        {
            // Stopping the listener makes the blocking AcceptTcpClient in Serve throw, which ends
            // its loop.
            this.listener.Stop();
        }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = this.listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }

                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    var headers = ReadHeaders(stream);
                    // Substring(15) skips the 15 characters of "Content-Length:", so
                    // "Content-Length: 312" gives 312; First throws if the header is absent.
                    int length = int.Parse(headers.First(h => h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)).Substring(15).Trim());
                    string action = headers.FirstOrDefault(h => h.StartsWith("SOAPAction:", StringComparison.OrdinalIgnoreCase));
                    byte[] body = new byte[length];
                    // Read may return fewer bytes than asked, so it is repeated until the whole
                    // body is in.
                    for (int read = 0; read < length;)
                    {
                        read += stream.Read(body, read, length - read);
                    }

                    // Only the first child of Body, the operation element, is kept and passed to
                    // the answer function.
                    XElement request = XDocument.Parse(Encoding.UTF8.GetString(body)).Root.Element(Soap + "Body").Elements().First();
                    lock (this.Requests)
                    {
                        this.Requests.Add(request);
                        // Substring(11) drops "SOAPAction:" and the quotes are trimmed, so
                        // SOAPAction: "urn:Shop/Get" is stored as urn:Shop/Get; no header stores
                        // null.
                        this.Actions.Add(action == null ? null : action.Substring(11).Trim().Trim('"'));
                    }

                    var envelope = new XElement(Soap + "Envelope", new XElement(Soap + "Body", this.answer(request)));
                    byte[] reply = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
                    byte[] head = Encoding.ASCII.GetBytes(
                        "HTTP/1.1 200 OK\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: " + reply.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(reply, 0, reply.Length);
                }
            }
        }

        private static List<string> ReadHeaders(Stream stream)
        {
            var text = new StringBuilder();
            // One byte at a time, so no body byte is read past the blank line; end of stream stops
            // it early.
            while (!text.ToString().EndsWith("\r\n\r\n"))
            {
                int next = stream.ReadByte();
                if (next < 0)
                {
                    break;
                }

                text.Append((char)next);
            }

            // Empty entries are dropped, so the list holds the request line and the header lines
            // only.
            return text.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }
    }
}
