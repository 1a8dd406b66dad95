/*
 * Runs CdsInterface against a local HTTP listener that answers one SOAP call per instance. The
 * listener records the call's inner text, loads it as XML after its first character, and builds a
 * reply from the name it finds there. A workstation-devices call gets one pool named after the
 * workstation, and a pool call gets a gateway element or the test's PoolAnswer. Each test seeds
 * the ref error text with a value opposite to the one it expects, so that success or failure is
 * shown by whether the call changed it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;
using global::PriveNo;
using Xunit;

namespace Fenvato.Tests.PriveNo
{
    public class CdsInterfaceTests
    {
        /// <summary>
        /// A loopback stand-in for the CDS web service: answers one SOAP call from the request it
        /// gets (the workstation or pool named in it).
        /// </summary>
        private sealed class CdsService : IDisposable
        {
            private readonly HttpListener listener;
            private readonly Thread worker;
            public readonly string Address;
            /// <summary>
            /// Set by Answer on the worker thread; the tests read it only after the client call has
            /// returned.
            /// </summary>
            public string Request;
            /// <summary>When set, the pool reply given instead of the gateway element.</summary>
            public string PoolAnswer;

            public CdsService()
            {
                listener = Loopback.Listen("/cdsservice/", out string url);
                Address = new Uri(url).Authority;
                // A background thread does not keep the test process alive if the listener is
                // never answered.
                worker = new Thread(Serve) { IsBackground = true };
                worker.Start();
            }

            private void Serve()
            {
                // A call that fails on the client before it is sent leaves nothing to answer:
                // GetContext then ends with the listener's close.
                try
                {
                    // GetContext is called once, so each instance serves a single request; each
                    // test makes one call.
                    Answer(listener.GetContext());
                }
                catch (Exception)
                {
                }
            }

            private void Answer(HttpListenerContext context)
            {
                var soap = new XmlDocument();
                soap.Load(context.Request.InputStream);
                // The SOAP Body's first child is the method element, and its local name selects
                // the answer below.
                XmlElement call = (XmlElement)soap.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0].FirstChild;
                Request = call.InnerText;
                var xml = new XmlDocument();
                // The text begins with one character before the XML; the workstation test shows it
                // as "0" ahead of "<REQUEST>".
                xml.LoadXml(Request.Substring(1));
                string result;
                if (call.LocalName == "GetAllWorkstationDevicesEx")
                {
                    string ws = xml.SelectSingleNode("//WSFQDN").InnerText;
                    // For the workstation "WS1234" this yields the pool "WS1234-DIR" and the
                    // gateway "gw-WS1234", which the first test expects.
                    result = "<_indexed><POOLNAME>" + ws + "-DIR</POOLNAME><GWFQDN>gw-" + ws + "</GWFQDN><DEVICETYPE>23</DEVICETYPE></_indexed>";
                }
                else
                {
                    string pool = xml.SelectSingleNode("//POOLNAME").InnerText;
                    // Without PoolAnswer, the pool "POOL1" is answered with a GWFQDN of
                    // "gw-POOL1".
                    result = PoolAnswer ?? "<GWFQDN _type=\"LPSTR\"><![CDATA[gw-" + pool + "]]></GWFQDN>";
                }
                // The result is escaped because it travels as the text of the Result element,
                // inside a Response element in the tempuri.org namespace that is named after the
                // called method.
                string answer = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                    + "<" + call.LocalName + "Response xmlns=\"http://tempuri.org/\"><" + call.LocalName + "Result>" + SecurityElement.Escape(result)
                    + "</" + call.LocalName + "Result></" + call.LocalName + "Response></soap:Body></soap:Envelope>";
                byte[] body = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }

            public void Dispose()
            {
                // Closing the listener ends a GetContext that is still waiting; the exception it
                // raises is swallowed in Serve.
                listener.Close();
            }
        }

        [Fact]
        public void Lists_the_pools_of_a_workstation()
        {
            using (var cds = new CdsService())
            {
                // Starting from "unset" proves that a successful call clears the error text to
                // empty.
                string except = "unset";
                List<Pool> pools = CdsInterface.GetAllWorkstationDevicesEx(cds.Address, "WS1234", false, false, ref except);

                Assert.Equal(string.Empty, except);
                Assert.StartsWith("0<REQUEST><REQUESTTYPE>GetAllWorkstationDevicesEx</REQUESTTYPE>", cds.Request);
                Pool pool = Assert.Single(pools);
                Assert.Equal("WS1234-DIR", pool.PoolName);
                Assert.Equal("gw-WS1234", pool.GatewayVIP);
                Assert.Equal(Pool.NativeDeviceType.DIR, pool.DeviceType);
            }
        }

        [Fact]
        public void Finds_the_gateway_of_a_pool()
        {
            using (var cds = new CdsService())
            {
                string except = "unset";
                string gateway = CdsInterface.GetPoolInformation(cds.Address, "WS1234", "POOL1", false, false, ref except);

                Assert.Equal(string.Empty, except);
                Assert.Contains("<CONNECTIONID _type=\"LPSTR\">WS1234</CONNECTIONID>", cds.Request);
                Assert.Equal("gw-POOL1", gateway);
            }
        }

        [Fact]
        public void A_pool_reply_without_a_gateway_gives_no_gateway_and_the_error_text()
        {
            using (var cds = new CdsService())
            {
                // A reply that has a pool name but no GWFQDN element.
                cds.PoolAnswer = "<POOLNAME _type=\"LPSTR\"><![CDATA[POOL1]]></POOLNAME>";
                // Starting from empty proves that the failing lookup writes an error text.
                string except = string.Empty;
                string gateway = CdsInterface.GetPoolInformation(cds.Address, "WS1234", "POOL1", false, false, ref except);

                Assert.Equal(string.Empty, gateway);
                Assert.NotEqual(string.Empty, except);
            }
        }

        [Fact]
        public void An_unreachable_service_gives_no_pools_and_the_error_text()
        {
            string except = string.Empty;
            // No listener is started here, and port 1 on the loopback address is where the test
            // expects nothing to answer.
            List<Pool> pools = CdsInterface.GetAllWorkstationDevicesEx("127.0.0.1:1", "WS1234", false, false, ref except);

            Assert.Empty(pools);
            Assert.NotEqual(string.Empty, except);
        }
    }
}
