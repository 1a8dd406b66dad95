using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Encoding = System.Text.Encoding;
using Exception = System.Exception;

namespace Fenvato.TravelData.ContentBroker.Helpers.Connections.Soap
{
    /// <summary>
    /// This class is responsible for communicating with the testing tool with the
    /// actual web service or in  case of loopback with loopback web servlet. It sends the request document which is 
    /// required for testing to the relevant test tool service and also sends the response object back to the test tool service.
    /// </summary>
    public class HttpRelay
    {
        #region Member Variables

        /// <summary>
        /// Only the first two constructors set this. The credentials constructor leaves it null, so
        /// the parameterless SendRequest() only works after one of the document constructors.
        /// </summary>
        private readonly HttpWebRequest request;
        private readonly MemoryStream requestStream;
        private MemoryStream decompressedRequestStream;
        private MemoryStream decompressedResponseStream;
        private XmlDocument requestXmlDoc;
        private HttpWebResponse response;
        private bool responseErrorExists;
        private HttpStatusCode responseStatus;
        private MemoryStream responseStream;
        public XmlDocument responseXmlDoc;
        /// <summary>
        /// The prefix constants below are applied by GetSoapEnvelope_SessionShared when it builds
        /// the Security header; the URIs must match what the service expects.
        /// </summary>
        private const string SessionContextNamespace = "http://www.fenvato.com/soa/common/security/SessionContext_v1";
        private const string SessionContextNamespaceDescription = "h";
        private const string SecurityNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        private const string SecurityContextNamespace = "http://docs.oasis-open.org/ws-sx/ws-secureconversation/200512/ws-secureconversation-1.3-os.html";
        private const string SecurityContextNamespaceDescription = "wsc";
        private const string SecurityContextWsuNamespace = "wsu";
        private const string SecurityContextWsuNamespaceDescription = "a";
        private string responseError = string.Empty;
        private int Timeout = 40000;

        #endregion

        #region Constructors

        /// <summary>
        /// This constructor represents the messages , reqested document and requested endpoint.
        /// And sets all the variables of HttpRelay accoridingly like Endpoint, requestStream. This construcor just create request object.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="endpoint"></param>
        public HttpRelay(SoapDocument document, string endpoint)
        {
            // Context sharing is off here, so these relays carry no session or security headers.
            ContextSharingApplied = false;
            Endpoint = endpoint;

            // The request is built and its body written in the constructor. Opening the request
            // stream starts the connection before SendRequest() is called.
            request = (HttpWebRequest)WebRequest.Create(Endpoint);
            request.Method = "POST";
            request.ContentType = "text/xml";
            request.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip,deflate");
            request.Timeout = Timeout;

            // The body is sent as UTF-8, as the other requests of this relay are. ContentLength
            // must be set before GetRequestStream, or HttpWebRequest throws.
            var dataByte = Encoding.UTF8.GetBytes(document.OuterXml);
            request.ContentLength = dataByte.Length;
            var requestStream = request.GetRequestStream();
            requestStream.Write(dataByte, 0, dataByte.Length);
            requestStream.Close();
        }

        /// <summary>
        /// Same as the SoapDocument overload, but takes the raw XML text directly.
        /// </summary>
        public HttpRelay(string document, string endpoint)
        {
            ContextSharingApplied = false;
            Endpoint = endpoint;

            request = (HttpWebRequest)WebRequest.Create(Endpoint);
            request.Method = "POST";
            request.ContentType = "text/xml";
            request.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip,deflate");
            request.Timeout = Timeout;

            var dataByte = Encoding.UTF8.GetBytes(document);
            request.ContentLength = dataByte.Length;
            var requestStream = request.GetRequestStream();
            requestStream.Write(dataByte, 0, dataByte.Length);
            requestStream.Close();
        }

        /// <summary>
        /// Used with SendRequest(XmlDocument), which builds a fresh request from Uri each call. The
        /// request field stays null, so the parameterless SendRequest() cannot be used with this
        /// constructor.
        /// </summary>
        public HttpRelay(string endpoint, string username, string password, string sessionToken, string securityToken,
                         bool contextSharingApplies)
        {
            Endpoint = endpoint;
            UserName = username;
            Password = password;
            Uri = new Uri(endpoint);
            SessionToken = sessionToken;
            SecurityToken = securityToken;
            ContextSharingApplied = contextSharingApplies;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the XML representation of the request that this object contains.
        /// </summary>
        public XmlDocument RequestXmlDocument
        {
            get
            {
                // The stream is rewound on every read so a later load starts from the first byte.
                if (requestStream != null) requestStream.Position = 0;
                //  Return the request XML document. If it hasn't been available then load it from the request stream.
                if (requestXmlDoc == null && requestStream != null)
                {
                    //  Decompress the request stream before we load it into an XML document.
                    //  But only if it hasn't been done already.
                    if (decompressedRequestStream == null)
                    {
                        // A missing Content-Encoding header means the stream is used as is.
                        var encoding = request.Headers["Content-Encoding"];
                        decompressedRequestStream = GetDecompressedStream(encoding, requestStream);
                    }

                    //  Now load it into the request XML document.
                    requestXmlDoc = GetXmlDocFromStream(decompressedRequestStream);
                }

                return requestXmlDoc;
            }
            set
            {
                // Setting the document bypasses the stream. SendRequestForuAPI sends whatever is
                // stored here.
                requestXmlDoc = value;
            }
        }

        /// <summary>
        /// Returns the error generated from the web service call after SendRequest() is called.
        /// </summary>
        public string ResponseError
        {
            get { return responseError; }
        }

        /// <summary>
        /// Indicates if there was a failure with sending the message to the service.
        /// </summary>
        /// <returns>
        /// Result of the request to the service.
        /// True  = Failure occured.
        /// False = Successfully sent.
        /// </returns>
        public bool ResponseFailure
        {
            get { return responseErrorExists; }
        }

        /// <summary>
        /// Returns status information of HTTP header.
        /// </summary>
        public WebHeaderCollection ResponseHeaders
        {
            get
            {
                if (response != null)
                    return response.Headers;
                else
                    return null;
            }
        }

        /// <summary>
        /// Includes HTTP status code and description.
        /// </summary>
        public HttpStatusCode ResponseStatus
        {
            get { return responseStatus; }
        }

        /// <summary>
        /// Returns the XML representation of the response that this object contains.
        /// </summary>
        public XmlDocument ResponseXmlDocument
        {
            get
            {
                //  Rewind the response stream.
                if (responseStream != null) responseStream.Position = 0;

                //  Return the response XML document. If it hasn't been available then load it from the response stream.
                if (responseXmlDoc == null)
                {
                    //  Decompress the response stream before we load it into an XML document.
                    //  But only if it hasn't been done already.
                    if (decompressedResponseStream == null)
                    {
                        // Requires a response, so this getter is only valid after a successful
                        // SendRequest() that ran TranslateResponse.
                        var encoding = response.Headers["Content-Encoding"];
                        decompressedResponseStream = GetDecompressedStream(encoding, responseStream);
                    }

                    //  Now load it into the response XML document.
                    responseXmlDoc = GetXmlDocFromStream(decompressedResponseStream);
                }

                return responseXmlDoc;
            }
        }

        /// <summary>
        /// Stores the Travel data target url from the configuration file
        /// </summary>
        public string Endpoint { get; set; }

        public string LastError { get; set; }

        /// <summary>
        /// Stores the password used for the web service authentication
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Stores sessiom token id if the connections are reused
        /// </summary>
        public string SessionToken { get; set; }

        /// <summary>
        /// Stores the security token if the connections are reused.
        /// </summary>
        public string SecurityToken { get; set; }

        /// <summary>
        /// Stores the indication flag whether context sharing is applied or not.
        /// </summary>
        public bool ContextSharingApplied { get; set; }

        /// <summary>
        /// Stores the travel data target url
        /// </summary>
        public Uri Uri { get; set; }

        /// <summary>
        /// Stores the username for the web service authentication
        /// </summary>
        public string UserName { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// For very request call this method has to be invoked to close the session with service.
        /// </summary>
        public void CloseRequest()
        {
            if (response != null)
                response.Close();
        }

        /// <summary>
        /// There are no parameters because the relevant request and endpoint have been provided to the constructor.
        ///</summary>
        public void SendRequest()
        {
            // MinValue marks "no response time recorded yet", so the catch block can tell whether
            // GetResponse returned.
            var endTime = DateTime.MinValue;

            try
            {
                response = (HttpWebResponse)request.GetResponse();
                endTime = DateTime.Now;
                responseStatus = response.StatusCode;

                //  Examine the content of the response.
                TranslateResponse();
            }
            catch (WebException exception)
            {
                if (endTime == DateTime.MinValue)
                    endTime = DateTime.Now;

                responseErrorExists = true;
                responseError = exception.Message;
                // Response is null when no HTTP reply arrived, such as a timeout or a connection
                // failure. In that case the status below falls back to RequestTimeout.
                response = (HttpWebResponse)exception.Response;

                //  Populate HTTP status code and associated description. 
                if (response != null) responseStatus = response.StatusCode;
                else
                    responseStatus = HttpStatusCode.RequestTimeout;

                var innerException = exception.InnerException;

                // The failure state is recorded before rethrowing, so callers that catch the
                // exception can still read ResponseError, ResponseFailure and ResponseStatus.
                throw exception;
            }
            catch (Exception exception)
            {
                var innerException = exception.InnerException;
                throw exception;
            }
        }

        /// <summary>
        /// For the given soap request , sending the request to responsible Travel data in this method for both session based and session free connections.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public XmlDocument SendRequest(XmlDocument request)
        {
            // Each call creates a new HttpWebRequest, so one relay can send many documents in
            // sequence.
            if (request == null) throw new ArgumentNullException("request");

            var httpWebRequest = CreateRequestObject();
            byte[] soapEnvelopeBytes;

            // The session-shared envelope is used only when both tokens are non-empty and sharing
            // is on. Otherwise the plain envelope is sent, and CreateRequestObject adds Basic
            // authentication.
            if (!String.IsNullOrEmpty(SessionToken) && !String.IsNullOrEmpty(SecurityToken) && ContextSharingApplied)
                soapEnvelopeBytes = GetSoapEnvelope_SessionShared(request);
            else
            {
                soapEnvelopeBytes = GetSoapEnvelope(request);
            }

            // The body is written before GetResponse, which sends it.
            var requestStream = httpWebRequest.GetRequestStream();
            requestStream.Write(soapEnvelopeBytes, 0, soapEnvelopeBytes.Length);
            requestStream.Close();

            Stream responseStream = null;
            // Cleared first so an error from an earlier call doesn't block parsing of this reply.
            LastError = string.Empty;
            

            try
            {
                var webResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                responseStream = webResponse.GetResponseStream();
            }
            catch (WebException webException)
            {
                //  Extract the exception from the WebException. 
                SetErrorMessage(webException);

                //RESPONSE FROM SERVICE WHEN TRAVEL TICKET INTERNAL ERROR OCCURS
                responseStream = webException.Response != null
                    ? ((HttpWebResponse)webException.Response).GetResponseStream()
                    : null;
            }

            XmlDocument responseDocument = null;

            // Parsing happens when there was no error or an error reply carried a body. With
            // neither, the result is null.
            if (string.IsNullOrEmpty(LastError) || responseStream != null)
            {
                //  Read the response and convert it to an XmlDocument.
                var result = new StreamReader(responseStream, Encoding.UTF8).ReadToEnd();

                // The service reply is read as UTF-8, while the request bodies written by this
                // method are also UTF-8.
                responseDocument = GetResponseDocument(result);
            }
            return responseDocument;
        }

        /// <summary>
        /// Sends the stored request document through the session-aware path and stores the reply.
        /// With no request document the reply is set to null.
        /// </summary>
        public void SendRequestForuAPI() {
            if (requestXmlDoc != null)
            {
                responseXmlDoc = SendRequest(requestXmlDoc);
            }
            else
            {
                responseXmlDoc = null;
            }
        }
        #endregion

        #region Private Helpers

        /// <summary>
        /// Rewinds the stream and inflates it according to the Content-Encoding value. An encoding
        /// containing "gzip" uses GZip. One containing "zlib" uses Inflater. Any other value reads
        /// from an empty stream, so the result is empty.
        /// </summary>
        private static MemoryStream DecompressStream(string encodingHeader, MemoryStream stream)
        {
            Stream uncompressedStream = new MemoryStream();

            //  Rewind the stream.
            if (stream.CanSeek) stream.Position = 0;

            if (encodingHeader.Contains("gzip"))
                uncompressedStream = new ICSharpCode.SharpZipLib.GZip.GZipInputStream(stream, 1024 * 16);
            else if (encodingHeader.Contains("zlib"))
                uncompressedStream = new ICSharpCode.SharpZipLib.Zip.Compression.Streams.InflaterInputStream(stream);

            //  Write the decompressed stream into a memory stream.
            var decompressedStream = new MemoryStream();
            var buffer = new byte[1024 * 16];
            // The data is copied in 16 KB (16384-byte) chunks until Read returns 0. A 40000-byte
            // body takes three reads plus a final read that returns 0.
            var count = uncompressedStream.Read(buffer, 0, 1024 * 16);

            while (count > 0)
            {
                decompressedStream.Write(buffer, 0, count);
                count = uncompressedStream.Read(buffer, 0, 1024 * 16);
            }

            //  Rewind the stream.
            decompressedStream.Seek(0, SeekOrigin.Begin);

            return decompressedStream;
        }

        /// <summary>
        /// Returns the same stream instance when there is no encoding header, or a new decompressed
        /// stream when there is one.
        /// </summary>
        private static MemoryStream GetDecompressedStream(string encodingHeader, MemoryStream reqStream)
        {
            //  Some operators don't compress their HTTP requests or responses so
            //  we therefore cannot decompress the stream and just return the request
            //  stream itself, which should contain an unreadable (to a human) XML string.
            if (encodingHeader == null)
                return reqStream;

            //  If we're here then the request (or response) was compressed and so we
            //  need to decompress it and then read it.
            return DecompressStream(encodingHeader, reqStream);
        }

        /// <summary>
        /// Copies from the start of a seekable source until Read returns 0, then flushes the
        /// target. The target's position is left at its end.
        /// </summary>
        private static void CopyStream(Stream from, Stream to)
        {
            //  Rewind the "from" stream.
            if (from.CanSeek) from.Position = 0;

            var buffer = new byte[4096];
            var loop = true;

            while (loop)
            {
                var bytesReceived = from.Read(buffer, 0, buffer.Length);

                if (bytesReceived > 0)
                {
                    to.Write(buffer, 0, bytesReceived);
                }
                else
                {
                    to.Flush();
                    loop = false;
                }
            }
        }

        private static XmlDocument GetXmlDocFromStream(MemoryStream stream)
        {
            var document = new XmlDocument();
            document.Load(stream);
            return document;
        }

        /// <summary>
        /// Buffers the whole reply into memory so ResponseXmlDocument can rewind and re-read it
        /// after the network stream is gone.
        /// </summary>
        private void TranslateResponse()
        {
            responseStream = new MemoryStream();
            CopyStream(response.GetResponseStream(), responseStream);
        }

        /// <summary>
        /// Wraps the root element in a bare SOAP 1.1 envelope with no header. Using
        /// DocumentElement.OuterXml drops any XML declaration from the request.
        /// </summary>
        private static byte[] GetSoapEnvelope(XmlDocument request)
        {
            var soapEnvelope = new StringBuilder();

            soapEnvelope.Append("<SOAP-ENV:Envelope xmlns:SOAP-ENV=\"http://schemas.xmlsoap.org/soap/envelope/\">");
            soapEnvelope.Append("<SOAP-ENV:Body>");
            soapEnvelope.Append(request.DocumentElement.OuterXml);
            soapEnvelope.Append("</SOAP-ENV:Body>");
            soapEnvelope.Append("</SOAP-ENV:Envelope>");

            return new UTF8Encoding().GetBytes(soapEnvelope.ToString());
        }

        /// <summary>
        /// Builds a SOAP 1.1 envelope whose header carries the session token and the security
        /// context token, so the server can reuse an existing session instead of Basic
        /// authentication.
        /// </summary>
        private byte[] GetSoapEnvelope_SessionShared(XmlDocument request)
        {
            var soapEnvelope = new StringBuilder();

            soapEnvelope.Append("<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">");
            soapEnvelope.Append("<soapenv:Header>");

            // The XNamespace values mirror SecurityMessageHeader. The Id attribute sits in the
            // "wsu" namespace, bound to prefix "a".
            XNamespace securityContextNamespace = SecurityContextNamespace;
            XNamespace securityContexWsuNamespace = SecurityContextWsuNamespace;
            XNamespace securityNamespace = SecurityNamespace;

            //  Create a new session context header.
            soapEnvelope.Append("<h:SessionContext xmlns:h=\"http://www.fenvato.com/soa/common/security/SessionContext_v1\" xmlns=\"http://www.fenvato.com/soa/common/security/SessionContext_v1\">");
            // The token is concatenated as written, so it must contain no quote or markup
            // characters.
            soapEnvelope.Append("<SessTok id=\"" + SessionToken + "\"/>");
            soapEnvelope.Append("</h:SessionContext>");

            XNamespace securityNamespaceContext = XNamespace.Get(SecurityNamespace);

            // XElement writes the namespace declarations itself. ToString() indents the output,
            // which the service receives as whitespace inside the header.
            var security = new XElement(securityNamespaceContext + "Security",
                                        new XElement(securityContextNamespace + "SecurityContextToken",
                                                     new XAttribute(securityContexWsuNamespace + "Id",
                                                                    "SecurityTokenId1"),
                                                     new XAttribute(XNamespace.Xmlns +
                                                                        SecurityContextNamespaceDescription,
                                                                    securityContextNamespace),
                                                     new XAttribute(XNamespace.Xmlns +
                                                                        SecurityContextWsuNamespaceDescription,
                                                                    securityContexWsuNamespace),
                                                     new XElement(securityContextNamespace + "Identifier",
                                                                  SecurityToken)));
            soapEnvelope.Append(security.ToString());

            //  Finish off the header.
            soapEnvelope.Append("</soapenv:Header>");

            //  Start the body.
            soapEnvelope.Append("<soapenv:Body>");
            // Compacts self-closing tags, for example "<A x=\"1\" />" becomes "<A x=\"1\"/>". The
            // replacement also changes any text that contains " />".
            soapEnvelope.Append(request.DocumentElement.OuterXml.Replace(" />", "/>"));
            soapEnvelope.Append("</soapenv:Body>");

            //  Finish the SOAP Envelope.
            soapEnvelope.Append("</soapenv:Envelope>");

            return new UTF8Encoding().GetBytes(soapEnvelope.ToString());
        }

        /// <summary>
        /// Turns 401 and 404 into fixed explanatory messages. Every other failure keeps the
        /// WebException message.
        /// </summary>
        private void SetErrorMessage(WebException exception)
        {
            //Setting the Web exception message on client side.. Purpose is to find and return the real exception messsage from server to client.
            if (exception.Response != null && ((HttpWebResponse)exception.Response).StatusCode == HttpStatusCode.Unauthorized)
            {
                LastError =
                    "The server returned Unauthorized. Please ensure that you are using the correct user name and password.";
                return;
            }

            if (exception.Response != null && ((HttpWebResponse)exception.Response).StatusCode == HttpStatusCode.NotFound)
            {
                LastError = "The service could not be found on the server. Please check that you are using the correct URL.";
                // Two blank lines separate the two sentences of the 404 message.
                LastError = LastError + Environment.NewLine + Environment.NewLine;
                LastError += "The URL will vary depending on the service you want to access.";
                return;
            }

            LastError = exception.Message;
        }

        /// <summary>
        /// Extracts the first element inside the SOAP Body as its own document. If the text is not
        /// XML or has no Body child, the exception is caught and null is returned.
        /// </summary>
        private XmlDocument GetResponseDocument(string result)
        {
            var outerDoc = new XmlDocument();
            XmlDocument innerDoc = null;

            try
            {
                outerDoc.LoadXml(result);
                var bodyNode = outerDoc.SelectSingleNode("//*[local-name()='Body']/*");

                innerDoc = new XmlDocument();
                innerDoc.LoadXml(bodyNode.OuterXml);
            }
            catch (Exception exception)
            {
                // A message already set by SetErrorMessage takes priority over the parse error.
                if (String.IsNullOrEmpty(LastError))
                    if (exception.Message.StartsWith("'xsd' is an undeclared prefix", StringComparison.OrdinalIgnoreCase))
                    {
                        LastError =
                            "The server could not find a valid schema document for the schema referenced in your request. Please check the version number of each schema referenced.";
                    }
                    else
                        LastError = exception.Message;
            }

            return innerDoc;
        }

        private HttpWebRequest CreateRequestObject()
        {
            var webRequest = (HttpWebRequest)WebRequest.Create(Uri);
            webRequest.Method = "POST";
            webRequest.ContentType = "text/xml";

            // ServicePointManager settings are process-wide, so these two lines affect every later
            // HTTP request in the application.
            ServicePointManager.UseNagleAlgorithm = false;
            ServicePointManager.Expect100Continue = false;

            //  Ask for the response to be GZip-encoded.
            webRequest.AutomaticDecompression = DecompressionMethods.GZip;

            // Basic credentials are sent only without context sharing. The UTF-8 bytes here differ
            // from the ASCII bytes used by ClientMessageInspector for non-ASCII names or
            // passwords.
            if (!ContextSharingApplied)
            {
                //  Java customer requested base64 encoding for username and password.
                var binaryEncoding = Encoding.UTF8.GetBytes((UserName + ":" + Password).ToCharArray());
                webRequest.Headers["Authorization"] = "Basic " + Convert.ToBase64String(binaryEncoding);
            }

            return webRequest;
        }

        #endregion
    }
}
