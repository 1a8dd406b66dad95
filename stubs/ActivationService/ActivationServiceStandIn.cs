// Stand-in for the activation web service that Fenvato.Activation.Client (part 085) calls
// (ActivateProduct, UpdateActivationData over SOAP 1.1). It listens on 127.0.0.1 and refuses every
// request with a SOAP fault naming the operation it was asked for: no registration is ever granted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace ActivationService
{
    public sealed class ActivationServiceStandIn : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<string> operations = new List<string>();

        public ActivationServiceStandIn()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port { get; private set; }

        /// <summary>Address of the service, for the client's URL setting.</summary>
        public string Url
        {
            get { return "http://127.0.0.1:" + Port + "/ActivationService/ActivationServiceV2.asmx"; }
        }

        /// <summary>Operations asked for, in order (the first element of each SOAP body).</summary>
        public IList<string> Operations
        {
            get { lock (operations) { return operations.ToList(); } }
        }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>
        /// Any method and any path on the port gets the same SOAP 1.1 fault, since neither the
        /// request path nor the SOAPAction header is checked, unlike an ASMX service, which answers
        /// only at its .asmx address.
        /// </summary>
        private void Serve()
        {
            while (true)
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

                string operation = "(unreadable request)";
                try
                {
                    string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    XElement soapBody = XDocument.Parse(body).Root.Elements().First(e => e.Name.LocalName == "Body");
                    operation = soapBody.Elements().First().Name.LocalName;
                }
                catch (Exception)
                {
                }
                lock (operations) { operations.Add(operation); }

                string fault =
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                    "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault>" +
                    "<faultcode>soap:Client</faultcode>" +
                    "<faultstring>" + System.Security.SecurityElement.Escape(operation + " refused: this product cannot be activated") + "</faultstring>" +
                    "</soap:Fault></soap:Body></soap:Envelope>";
                byte[] bytes = Encoding.UTF8.GetBytes(fault);
                context.Response.StatusCode = 500;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.OutputStream.Close();
            }
        }
    }
}
