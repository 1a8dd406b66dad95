// Stand-in for the advertisement service, which is not rebuilt. It listens on loopback over https
// (with the self-signed loopback certificate beside it, which the caller has to trust) and answers
// the ad request (SOAP action urn:AdTransact) from the ads it is given: as many ads for the
// destination city as the request's param style asks for. The click url of each ad leads to a
// page on the same server that describes the full-size ad. Calls without the agreed Basic
// credentials are refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace AdService
{
    /// <summary>An ad as the service holds it.</summary>
    public class Ad
    {
        public string Id { get; set; }

        public string Name { get; set; }

        /// <summary>The destination city the ad is shown for.</summary>
        public string City { get; set; }

        public string Image { get; set; }

        public string ChainCode { get; set; }

        public string PropertyCode { get; set; }

        public string FullSizeImageUrl { get; set; }
    }

    public sealed class AdServer : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Service = "http://adserver.ad.fenvato.com/";
        private static readonly XNamespace Types = "http://adserver.ad.fenvato.com/AdService/";
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly List<Ad> ads;
        private readonly string expectedAuthorization;

        public AdServer(IEnumerable<Ad> ads, string login, string password)
        {
            this.ads = ads.ToList();
            expectedAuthorization = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(login + ":" + password));
            Certificate = new X509Certificate2(Convert.FromBase64String(LoopbackCertificate.Pfx), LoopbackCertificate.Password);

            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task.Run(Serve);
        }

        public int Port { get; }

        public string Endpoint => $"https://127.0.0.1:{Port}/adservice";

        /// <summary>The server's certificate.</summary>
        public X509Certificate2 Certificate { get; }

        /// <summary>Each request received: request line and body.</summary>
        public List<(string RequestLine, string Body)> Requests { get; } = new List<(string, string)>();

        private async Task Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch
                {
                    return;
                }

                _ = Task.Run(() => Handle(client));
            }
        }

        /// <summary>
        /// Each connection serves a single request and is then closed, as the Connection: close
        /// header says, whereas HTTP/1.1 keeps connections open by default.
        /// </summary>
        private void Handle(TcpClient client)
        {
            using (client)
            using (var ssl = new SslStream(client.GetStream()))
            {
                try
                {
                    ssl.AuthenticateAsServer(Certificate, false, System.Security.Authentication.SslProtocols.Tls12, false);
                    var (requestLine, headers, body) = Read(ssl);
                    lock (Requests)
                    {
                        Requests.Add((requestLine, body));
                    }

                    int status = 200;
                    string answer;
                    string contentType = "text/xml; charset=utf-8";
                    headers.TryGetValue("authorization", out var authorization);
                    var target = requestLine.Split(' ')[1];
                    if (target.StartsWith("/fullsize/"))
                    {
                        var ad = ads.FirstOrDefault(a => a.Id == target.Substring("/fullsize/".Length));
                        status = ad == null ? 404 : 200;
                        contentType = "text/html; charset=utf-8";
                        answer = ad == null ? string.Empty
                            : $"<html><body><AdData>\n<ImageURL>{ad.FullSizeImageUrl}</ImageURL>\n<ChainCode>{ad.ChainCode}</ChainCode>\n<PropertyID>{ad.PropertyCode}</PropertyID>\n<DesCity>{ad.City}</DesCity>\n</AdData></body></html>";
                    }
                    else if (authorization != expectedAuthorization)
                    {
                        status = 401;
                        answer = string.Empty;
                    }
                    else
                    {
                        answer = Answer(XDocument.Parse(body)).ToString(SaveOptions.DisableFormatting);
                    }

                    var bytes = Encoding.UTF8.GetBytes(answer);
                    // Every status other than 200 gets the reason phrase Error rather than the
                    // standard one (Unauthorized, Not Found); HTTP clients go by the code, not the
                    // phrase.
                    var head = $"HTTP/1.1 {status} {(status == 200 ? "OK" : "Error")}\r\nContent-Type: {contentType}\r\nContent-Length: {bytes.Length}\r\nConnection: close\r\n\r\n";
                    var headBytes = Encoding.ASCII.GetBytes(head);
                    ssl.Write(headBytes, 0, headBytes.Length);
                    ssl.Write(bytes, 0, bytes.Length);
                    ssl.Flush();
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// Only a body sized by Content-Length is read: a chunked body, which HTTP/1.1 servers must
        /// accept, is read as empty here, and header bytes are taken one to one as characters
        /// rather than decoded.
        /// </summary>
        private static (string, Dictionary<string, string>, string) Read(Stream stream)
        {
            var head = new StringBuilder();
            while (!head.ToString().EndsWith("\r\n\r\n"))
            {
                var b = stream.ReadByte();
                if (b < 0)
                {
                    break;
                }

                head.Append((char)b);
            }

            var lines = head.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            var headers = lines.Skip(1).Select(l => l.Split(new[] { ':' }, 2))
                .GroupBy(p => p[0].Trim().ToLowerInvariant()).ToDictionary(g => g.Key, g => g.First()[1].Trim());
            var body = new byte[headers.TryGetValue("content-length", out var length) ? int.Parse(length) : 0];
            for (int read = 0; read < body.Length;)
            {
                var count = stream.Read(body, read, body.Length - read);
                if (count <= 0)
                {
                    break;
                }

                read += count;
            }

            return (lines.FirstOrDefault() ?? string.Empty, headers, Encoding.UTF8.GetString(body));
        }

        private XElement Answer(XDocument request)
        {
            var info = request.Descendants().First(e => e.Name.LocalName == "AdDataInfo");
            string Field(string name) => info.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value;
            var city = Field("DESCITY");
            var count = int.Parse(Regex.Match(Field("PARAMSTYLE") ?? string.Empty, @"\d+$").Value is var digits && digits.Length > 0 ? digits : "1");
            var chosen = ads.Where(a => a.City == city).Take(count).ToList();

            var response = new XElement(Service + "AdServiceResponse",
                new XElement(Service + "errorCode", chosen.Count == 0 ? "100" : "0"),
                new XElement(Service + "errorResponse", chosen.Count == 0 ? "NO ADS FOR " + city : string.Empty),
                new XElement(Service + "AdServiceRsp", chosen.Select(ad => new XElement(Types + "ImageData",
                    new XElement(Types + "ADID", ad.Id),
                    new XElement(Types + "ADNAME", ad.Name),
                    new XElement(Types + "Image", ad.Image),
                    new XElement(Types + "AdResponseData",
                        new XElement(Types + "CLICKURL", Uri.EscapeDataString($"https://127.0.0.1:{Port}/fullsize/{ad.Id}")),
                        new XElement(Types + "CHAINCODE", ad.ChainCode),
                        new XElement(Types + "PROPERTYCODE", ad.PropertyCode)),
                    new XElement(Types + "MetaData",
                        new XElement(Types + "ADSIZE", Field("ADSIZE") ?? request.Descendants().FirstOrDefault(e => e.Name.LocalName == "ADSIZE")?.Value))))),
                new XElement(Service + "trackingId", Guid.NewGuid().ToString("N")));
            return new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap), new XElement(Soap + "Body", response));
        }

        public void Dispose()
        {
            listener.Stop();
            Certificate.Dispose();
        }
    }
}
