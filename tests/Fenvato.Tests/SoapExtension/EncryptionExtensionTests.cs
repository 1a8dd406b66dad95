/*
 * Checks the SOAP encryption extension end to end. An EchoClient method tagged with
 * EncryptionExtension calls an EchoService listening on loopback. The service decrypts the request
 * with the RSA private key, echoes its text and sends back an encrypted body, which the client's
 * extension must decrypt. Each EchoService answers at most one request, on its own background
 * thread, and keeps the raw body it read in RawRequest for the test to read once the client call
 * has returned. A second client method carries an unreadable key, so its call fails before
 * anything is sent.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;
using Fenvato.SoapExtension;
using Xunit;

namespace Fenvato.Tests.SoapExtension
{
    public class EncryptionExtensionTests
    {
        static EncryptionExtensionTests()
        {
            // Mono's CryptoConfig does not map the XML-encryption AES-256 URI (the .NET Framework
            // does), so EncryptedXml could not decrypt on Mono without it.
            CryptoConfig.AddAlgorithm(typeof(RijndaelManaged), EncryptedXml.XmlEncAES256Url);
        }

        /// <summary>
        /// RSA public key XML that the client's extension encrypts requests with. EchoService
        /// decrypts them with PrivateKey below, so the two must be one key pair for the round trip
        /// to succeed.
        /// </summary>
        private const string PublicKey = "<RSAKeyValue><Modulus>rQYN/Er5YYXfXEy8ymt1y9ErjKDGndmIQIlE6zZsI6cX3lXXGnmM4KUgJkjXCOmHltoHt1u9NqrmXawPIkO8a5twQPxsSWItHseYxyVztynopyWp1clKmCNGdW5CSDoFVf/9tcKPraajehcNEKxlh9Jrmrvoh2Gh6doKRd/S/yM=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        /// <summary>
        /// The same key with its private parameters. The service uses it both to decrypt requests
        /// and to wrap its reply's AES key, and the client extension reads replies with it as
        /// ServerToClientPrivateKey.
        /// </summary>
        private const string PrivateKey = "<RSAKeyValue><Modulus>rQYN/Er5YYXfXEy8ymt1y9ErjKDGndmIQIlE6zZsI6cX3lXXGnmM4KUgJkjXCOmHltoHt1u9NqrmXawPIkO8a5twQPxsSWItHseYxyVztynopyWp1clKmCNGdW5CSDoFVf/9tcKPraajehcNEKxlh9Jrmrvoh2Gh6doKRd/S/yM=</Modulus><Exponent>AQAB</Exponent><P>3Kab/UbOfZNbgwCLcVRIBwXTgqZrci9x82AJCImqZmkUNsRkcL/11fr7DC5ME+A9oijLb1WEvskY9CbMNTsOEQ==</P><Q>yL4lqgwsrKAtwmPdtwEeT0+f3fEmm+rmyIPSxvdjhD1nHveV1UzBcv/IaUCY0dD6jhYJCp6qADlXJ5oG1olV8w==</Q><DP>z2RuU+ZcqZ16syws5K2CMc+hGTkQ3reHlGictQCoQC/eBwgbG/rht2l6090kNr5bT/KmHBQ2fBiKMtnQsOu78Q==</DP><DQ>g404mYuI60e9NRrE/VzaRBdmKMgUCTGTM+xPgNw2dz7WCVEu+61lSLue1nriqv1MdTizjCYWOjdZijZCLO2rSQ==</DQ><InverseQ>YQ/4OnVEnyPH8x5HGaKbAEU7OHKilXVTQEH7Yiufrf/UdQqNWRJINpyW5dZSt7f5ptr14E9Tzyli9K5DBOceOA==</InverseQ><D>c4p7hGK8rbcsNQK5f6LLAtQndL1YZMiDCDWiZD/vbs+CTOKdxfwta0ZZdbdmgXkRJldql7MXY440T5E6efMpusinXNyDDYyrin9sYOdKe0cOIaAUVk6GJZDwcw1kk3+1I+hWBNFc0xAwPeUnLqx+dD8kDzCz7wyJ2k6L1bZuGoE=</D></RSAKeyValue>";

        /// <summary>
        /// The binding, SOAP actions and namespaces here must agree with the tempuri.org namespace
        /// and the element names EchoService builds its answer from.
        /// </summary>
        [WebServiceBinding(Name = "EchoSoap", Namespace = "http://tempuri.org/")]
        public class EchoClient : SoapHttpClientProtocol
        {
            [SoapDocumentMethod("http://tempuri.org/Echo", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
            [EncryptionExtension(ClientToServerPublicKey = PublicKey, ServerToClientPrivateKey = PrivateKey)]
            public string Echo(string text)
            {
                // Invoke returns the wrapped response's values with the return value first, so
                // element 0 is the EchoResult text.
                return (string)Invoke("Echo", new object[] { text })[0];
            }

            /// <summary>
            /// The public key is text that cannot be parsed as key XML, so the extension is
            /// expected to fail while encrypting, before any request is sent.
            /// </summary>
            [SoapDocumentMethod("http://tempuri.org/EchoBadKey", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
            [EncryptionExtension(ClientToServerPublicKey = "not a key")]
            public string EchoBadKey(string text)
            {
                return (string)Invoke("EchoBadKey", new object[] { text })[0];
            }
        }

        /// <summary>
        /// A loopback stand-in for a service that holds the key pair: it decrypts the request
        /// body with the private key, echoes the text and encrypts its answer for the client.
        /// </summary>
        private sealed class EchoService : IDisposable
        {
            /// <summary>
            /// Closed by Dispose, which also ends a GetContext still waiting in Serve.
            /// </summary>
            private readonly HttpListener listener;
            public readonly string Url;
            /// <summary>
            /// Written on the listener thread before the reply is sent, so it is complete by the
            /// time the client call returns.
            /// </summary>
            public string RawRequest;

            public EchoService()
            {
                listener = Loopback.Listen("/echo/", out Url);
                // A background thread, so a test that ends without sending a request cannot keep
                // the process alive.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            private void Serve()
            {
                // A call that fails on the client before it is sent leaves nothing to answer:
                // GetContext then ends with the listener's close.
                try
                {
                    // Only one context is ever taken, so each EchoService instance serves a single
                    // call.
                    Answer(listener.GetContext());
                }
                catch (Exception)
                {
                }
            }

            private void Answer(HttpListenerContext context)
            {
                // Kept before decryption so tests can check what actually went over the wire.
                RawRequest = new StreamReader(context.Request.InputStream).ReadToEnd();
                var rsa = new RSACryptoServiceProvider();
                rsa.FromXmlString(PrivateKey);
                var doc = new XmlDocument();
                doc.LoadXml(RawRequest);
                var decryptor = new EncryptedXml(doc);
                // DecryptDocument finds the RSA key only through this name, so it succeeds only
                // when the request's encrypted key names rsaKey in its KeyInfo.
                decryptor.AddKeyNameMapping("rsaKey", rsa);
                decryptor.DecryptDocument();
                // The lookup is by qualified name, so the envelope must use the soap prefix. After
                // decryption the body's first child is the wrapped call element; for Echo its
                // inner text is the argument.
                XmlNode call = doc.GetElementsByTagName("soap:Body")[0].FirstChild;

                var answer = new XmlDocument();
                // Builds the literal wrapped reply from the call's name. For Echo with "PNR
                // ABC123" this gives EchoResponse holding EchoResult "echo: PNR ABC123".
                answer.LoadXml("<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><" + call.LocalName + "Response xmlns=\"http://tempuri.org/\"><"
                    + call.LocalName + "Result>echo: " + call.InnerText + "</" + call.LocalName + "Result></" + call.LocalName + "Response></soap:Body></soap:Envelope>");
                var body = (XmlElement)answer.GetElementsByTagName("soap:Body")[0];
                // A fresh 256-bit key for each reply. Its URI below is the one the static
                // constructor registers.
                using (var aes = new RijndaelManaged { KeySize = 256 })
                {
                    // The AES key is wrapped with the RSA key using PKCS#1 v1.5 (false means no
                    // OAEP), and the method URI tells the decrypting side so.
                    var key = new EncryptedKey { CipherData = new CipherData(EncryptedXml.EncryptKey(aes.Key, rsa, false)), EncryptionMethod = new EncryptionMethod(EncryptedXml.XmlEncRSA15Url) };
                    // Named rsaKey so the receiving EncryptedXml can map the name to its own RSA
                    // key.
                    key.KeyInfo.AddClause(new KeyInfoName("rsaKey"));
                    var data = new EncryptedData { Type = EncryptedXml.XmlEncElementUrl, EncryptionMethod = new EncryptionMethod(EncryptedXml.XmlEncAES256Url), KeyInfo = new KeyInfo() };
                    data.KeyInfo.AddClause(new KeyInfoEncryptedKey(key));
                    // With false the whole soap:Body element is encrypted, not only its children.
                    data.CipherData.CipherValue = new EncryptedXml().EncryptData(body, aes, false);
                    // Swaps the body element itself for the EncryptedData element, so the envelope
                    // carries only the encrypted form.
                    EncryptedXml.ReplaceElement(body, data, false);
                }
                byte[] bytes = Encoding.UTF8.GetBytes(answer.OuterXml);
                // A SOAP 1.1 client expects a text/xml content type.
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }

            public void Dispose()
            {
                listener.Close();
            }
        }

        [Fact]
        public void Encrypts_the_request_and_decrypts_the_reply()
        {
            using (var service = new EchoService())
            {
                var client = new EchoClient { Url = service.Url, Timeout = 10000 };

                string reply = client.Echo("PNR ABC123");

                Assert.Equal("echo: PNR ABC123", reply);
                // The request must hold an EncryptedData element and no trace of the plain
                // argument.
                Assert.Contains("EncryptedData", service.RawRequest);
                Assert.DoesNotContain("ABC123", service.RawRequest);
            }
        }

        [Fact]
        public void A_key_that_cannot_be_read_fails_the_call_on_the_client()
        {
            using (var service = new EchoService())
            {
                var client = new EchoClient { Url = service.Url, Timeout = 10000 };

                // The bad key fails on the client. The service thread stays in GetContext until
                // Dispose closes the listener, and Serve's empty catch absorbs that.
                var fault = Assert.Throws<SoapException>(() => client.EchoBadKey("PNR ABC123"));

                // The client fault code, since the failure happened on the sending side.
                Assert.Equal(SoapException.ClientFaultCode, fault.Code);
            }
        }
    }
}
