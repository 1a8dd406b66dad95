// Stand-in for the marketplace server's callback home and authentication services (the
// ICallBackHomeService and IAuthenticationService contracts of Fenvato.Marketplace.Services.Interface,
// SOAP 1.1 over HTTP as basicHttpBinding speaks it), on loopback. It never grants a licence: every
// product the request names is answered with the licence status Disabled and no licence. A
// Smartpoint update check is answered with no update. A host user is known by the sign-on given:
// it is answered as the marketplace user of that login (mode Default, no services token); no
// sign-on is refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Fenvato.Marketplace.Services.Interface;
using Fenvato.Marketplace.Services.Interface.Authentication;

namespace Fenvato.Marketplace.Services.StandIn
{
    public sealed class MarketplaceServiceStandIn : IDisposable
    {
        private const string ServiceNamespace = "http://tempuri.org/";
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;
        private readonly List<NewUpdatesRequest> requests = new List<NewUpdatesRequest>();

        /// <summary>
        /// Serves on 127.0.0.1 at the given port (8733 is the one marketplaceServices.config
        /// names), or at a free port when it is 0.
        /// </summary>
        public MarketplaceServiceStandIn(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }

            BaseUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public string BaseUrl { get; private set; }

        /// <summary>
        /// Address of the callback home service.
        /// </summary>
        public string CallBackHomeUrl
        {
            get { return BaseUrl + "cbh"; }
        }

        /// <summary>
        /// The callback home requests received so far.
        /// </summary>
        public IList<NewUpdatesRequest> Requests
        {
            get { lock (requests) { return requests.ToList(); } }
        }

        public void Dispose()
        {
            listener.Close();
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
                catch (Exception ex)
                {
                    Write(context.Response, 500, Envelope(new XElement(Soap + "Fault",
                        new XElement("faultcode", "s:Server"), new XElement("faultstring", ex.Message))));
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string action = (context.Request.Headers["SOAPAction"] ?? string.Empty).Trim('"');
            XDocument request;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                request = XDocument.Load(reader);
            }

            XElement operation = request.Root.Element(Soap + "Body").Elements().First();
            switch (action)
            {
                case ServiceNamespace + "ICallBackHomeService/CheckForNewUpdates":
                    var asked = Read<NewUpdatesRequest>(operation.Elements().First());
                    lock (requests)
                    {
                        requests.Add(asked);
                    }

                    var answer = new NewUpdatesResponse
                    {
                        PushUpdates = new List<Guid>(),
                        AppPackages = (asked.InstalledProducts ?? new Dictionary<Guid, string>()).Select(p => new AppPackageInfo
                        {
                            Guid = p.Key,
                            Version = p.Value,
                            LicenseStatus = LicenseInfoStatus.Disabled,
                            License = null
                        }).ToList()
                    };
                    Write(context.Response, 200, Envelope(Result("CheckForNewUpdates", answer)));
                    break;

                case ServiceNamespace + "ICallBackHomeService/CheckForSmartpointUpdate":
                    Write(context.Response, 200, Envelope(Result("CheckForSmartpointUpdate", new SmartpointUpdateResponse())));
                    break;

                case ServiceNamespace + "IAuthenticationService/ValidateHostUser":
                    string signOn = (string)operation.Element(XName.Get("signOn", ServiceNamespace));
                    MarketplaceUserData user = string.IsNullOrEmpty(signOn) ? null : new MarketplaceUserData
                    {
                        UserId = signOn,
                        MarketplaceUserInfo = new MarketplaceUserInfo { LoginName = signOn, LoginMode = LoginModes.Default }
                    };
                    XElement validated = Result("ValidateHostUser", user);
                    validated.Add(new XElement(XName.Get("errorMessage", ServiceNamespace), user == null ? "No sign-on given" : string.Empty));
                    Write(context.Response, 200, Envelope(validated));
                    break;

                default:
                    throw new InvalidOperationException("Operation not served by the stand-in: " + action);
            }
        }

        private static T Read<T>(XElement element)
        {
            var serializer = new DataContractSerializer(typeof(T), element.Name.LocalName, element.Name.NamespaceName);
            using (XmlReader reader = element.CreateReader())
            {
                return (T)serializer.ReadObject(reader);
            }
        }

        private static XElement Result<T>(string operation, T value)
        {
            var serializer = new DataContractSerializer(typeof(T), operation + "Result", ServiceNamespace);
            var result = new XDocument();
            using (XmlWriter writer = result.CreateWriter())
            {
                serializer.WriteObject(writer, value);
            }

            return new XElement(XName.Get(operation + "Response", ServiceNamespace), result.Root);
        }

        private static XDocument Envelope(XElement body)
        {
            return new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap.NamespaceName), new XElement(Soap + "Body", body)));
        }

        private static void Write(HttpListenerResponse response, int status, XDocument document)
        {
            byte[] body = Encoding.UTF8.GetBytes(document.ToString(SaveOptions.DisableFormatting));
            response.StatusCode = status;
            response.ContentType = "text/xml; charset=utf-8";
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.OutputStream.Close();
        }
    }
}
