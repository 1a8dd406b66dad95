using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;
using Fenvato.TravelData.Factory.Worldspan.zlib;
using ComponentAce.Compression.Libs.zlib;

namespace Fenvato.TravelData.Factory.Worldspan
{
    /// <summary>
    /// XmlProNet contains logic and methods necessary to submit XML to 
    /// Worldspan.  It also contains methods to submit terminal transactions.
    /// </summary>
    internal class XmlProNet
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public XmlProNet()
        {
            KeepAlive = false;
            Proxy = null;
        }

        /// <summary>
        /// Constructor that accepts a URL string.
        /// </summary>
        /// <param name="serverUrl">The URL string representing the
        /// Worldspan server.</param>
        public XmlProNet(string serverUrl)
            : this()
        {
            ServerUri = new Uri(serverUrl);
        }

        /// <summary>
        /// General object-based constructor.
        /// </summary>
        /// <param name="serverUrl">The URL string representing the
        /// Worldspan server.</param>
        /// <param name="userName">Worldspan user name that will be 
        /// used when submitting the requests.</param>
        /// <param name="password">Password associated with the user name.</param>
        /// <param name="pcc">PCC (agency) to use when submitting requests.</param>
        /// <param name="providerSession">Session ID of the provider.</param>
        public XmlProNet(string serverUrl, string userName, string password, string pcc,
            string providerSession)
            : this(serverUrl)
        {
            UserName = userName;
            Password = password;
            Pcc = pcc;
            ProviderSession = providerSession;
        }

        /// <summary>
        /// Worldspan login ID used when submitting the Worldspan 
        /// XML request.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Worldspan password for the user specified in 
        /// <code>UserName</code>.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Session token of the outside provider.
        /// </summary>
        public string ProviderSession { get; set; }

        /// <summary>
        /// PCC (Worldspan agency) instance.
        /// </summary>
        public string Pcc { get; set; }

        /// <summary>
        /// Returns true if the HTTP connection to and from Worldspan should
        /// be left open.  Otherwise, returns false.
        /// 
        /// Do not use this type of connection.  KeepAlive is not 
        /// properly supported and may have detrimental effects when used.
        /// </summary>
        public Boolean KeepAlive { get; set; }

        /// <summary>
        /// Instance of the HTTP proxy if necessary when calling the Worldspan 
        /// server.
        /// </summary>
        public WebProxy Proxy { get; set; }

        /// <summary>
        /// The Uri that specifies the Worldspan server.
        /// </summary>
        public Uri ServerUri { get; set; }

        /// <summary>
        /// Submits a Worldspan XML request.
        /// 
        /// All pertinent information must be included in this request when
        /// calling Worldspan, i.e., user name, password; session token, PCC.
        /// There is no concept in the object for a "login" method.
        /// </summary>
        /// <param name="request">An XML request formatted per Worldspan's
        /// XML implementation.</param>
        /// <returns>A response object that contains the Worldspan generated
        /// response XML.</returns>
        public XmlElement SubmitXml(XmlElement request)
        {
            if (!CheckForAllData())
            {
                return null;
            }

            // SendRequest returns the whole SOAP envelope; RetrieveResponsePart takes the first
            // child of the first RSP element, so the caller never sees the envelope.
            return RetrieveResponsePart(SendRequest(request));
        }

        /// <summary>
        /// Submits a Worldspan terminal command wrapped in an XML request.
        /// 
        /// In order to ensure that the session still remains open when a subsequent
        /// terminal transaction is called, the Session ID is preserved and passed 
        /// back to the caller.
        /// </summary>
        /// <param name="terminalCommand">The Worldspan terminal command to call.</param>
        /// <param name="sessionToken">Session token that is preserved in order to call 
        /// terminal transactions sequentially.  This is an [IN] [OUT] parameter.</param>
        /// <returns>The Worldspan responses to the requested terminal command, one item per 
        /// output line.  If an error is returned, the only thing returned in the list
        /// is the error text; an expired session also clears the session token.</returns>
        public List<string> SubmitTerminalTransaction(String terminalCommand, ref String sessionToken)
        {
            XmlDocument response;
            XmlDocument request = new XmlDocument();

            if (!CheckForAllData())
            {
                return null;
            }

            request.LoadXml(GenerateTerminalRequest(terminalCommand, sessionToken));

            response = SendRequest(request.DocumentElement);

            // An ERROR/TEXT node anywhere in the response takes precedence over any NMW3 data; its
            // text becomes the only item in the list returned.
            if (response.SelectSingleNode("//XXW/ERROR/TEXT") != null)
            {
                // Only this exact text resets the session token, so the next call to
                // GenerateTerminalRequest opens a new session; any other error leaves the token as
                // it was.
                if (response.SelectSingleNode("//XXW/ERROR/TEXT").InnerXml == "SESSION EXPIRED")
                {
                    sessionToken = String.Empty;
                }

                var returnList = new List<string>();
                returnList.Add(response.SelectSingleNode("//XXW/ERROR/TEXT").InnerXml);
                return returnList;
            }

            // The out argument replaces the caller's token with the SES_NUM from this response, so
            // each call carries on the session returned by the previous one.
            return GenerateFormattedTerminalResponse(response.DocumentElement, out sessionToken);

        }

        private static List<String> GenerateFormattedTerminalResponse(XmlElement response, out String sessionToken)
        {
            var responseList = new List<String>();

            // Get session token
            sessionToken = response.SelectSingleNode("//NMW3/SES_NUM").InnerXml;

            // Now get the data
            var nodes = response.SelectNodes("//NMW3/HOS_RSP/LIN");

            foreach (XmlNode node in nodes)
            {
                // Lines that are empty or all whitespace are dropped, so the list can be shorter
                // than the number of LIN elements, and it is empty when there are none.
                if (node.InnerText.Trim().Length > 0)
                {
                    // Clean
                    var responseLine = node.InnerText.Trim().Replace("&gt;", ">");
                    responseList.Add(responseLine);
                }
            }

            return responseList;
        }

        private static String GenerateTerminalRequest(String terminalCommand, String sessionToken)
        {
            var request = new StringBuilder();

            // The command is upper-cased before CMD_LEN is computed, so the length sent always
            // matches the command text sent.
            terminalCommand = terminalCommand.ToUpper(CultureInfo.InvariantCulture);

            request.Append(@"<NMC3><MSG_VER>3</MSG_VER><CMD_LEN>");
            // CMD_LEN is the length of the unescaped command; for example "*R" gives 2 even when
            // escaping makes the text inside HOS_CMD longer.
            request.Append(terminalCommand.Length);
            request.Append("</CMD_LEN>");

            // A null or empty token sends SES_IND B with no SES_NUM; any other token sends SES_IND
            // C together with that token.
            if (sessionToken == null || sessionToken.Length == 0)
            {
                request.Append("<SES_IND>B</SES_IND>");
            }
            else
            {
                request.Append("<SES_IND>C</SES_IND>");
                request.Append("<SES_NUM>" + SecurityElement.Escape(sessionToken) + "</SES_NUM>");
            }

            request.Append("<HOS_RSP_SCR>F</HOS_RSP_SCR>");
            request.Append("<HOS_CMD>" + SecurityElement.Escape(terminalCommand) + "</HOS_CMD></NMC3>");
            return request.ToString();
        }

        private static byte[] Compress(byte[] originalBytes)
        {
            MemoryStream ms = new MemoryStream();
            // Level 1 is the fastest compression setting; finish() must run before ToArray, or the
            // end of the compressed stream is never written to ms.
            ZOutputStream zos = new ZOutputStream(ms, 1);
            zos.Write(originalBytes, 0, originalBytes.Length);
            zos.finish();

            byte[] returnValue = ms.ToArray();

            ms.Dispose();
            return returnValue;
        }

        private static string Uncompress(Stream receiveStream)
        {
            var ms = new MemoryStream();
            // Written without a level, ZOutputStream inflates what is written to it, so copying
            // the received bytes through it leaves the decompressed text in ms.
            var zos = new ZOutputStream(ms);
            CopyStream(receiveStream, zos);

            var reader = new StreamReader(ms, Encoding.UTF8);

            // Writing left the position at the end, so it goes back to 0 before reading, otherwise
            // ReadToEnd would return an empty string.
            ms.Position = 0;
            string returnValue = reader.ReadToEnd();
            reader.Dispose();

            return returnValue;
        }

        private static void CopyStream(Stream input, Stream output)
        {
            var buffer = new byte[2000];
            int len;
            while ((len = input.Read(buffer, 0, 2000)) > 0)
            {
                output.Write(buffer, 0, len);
            }
            // Flush pushes out any output the stream is still holding, so the data is in the
            // underlying stream before the caller reads it.
            output.Flush();
        }

        private static void GenerateSoapBody(XmlElement request, StringBuilder builder)
        {
            // The ns1 prefix declared here must use the same namespace URI as the t prefix in
            // GenerateSoapHeader and the ns1 prefix in RetrieveResponsePart.
            builder.Append(@"<SOAP-ENV:Body><ns1:ProviderTransaction xmlns:ns1=""xxs""><REQ>");
            builder.Append(request.OuterXml);
            builder.Append(@"</REQ></ns1:ProviderTransaction></SOAP-ENV:Body>");
        }

        private static XmlElement RetrieveResponsePart(XmlDocument fullResponse)
        {
            var manager = new XmlNamespaceManager(fullResponse.NameTable);
            manager.AddNamespace("SOAP-ENV", "http://schemas.xmlsoap.org/soap/envelope/");
            manager.AddNamespace("ns1", "xxs");
            // The query uses no prefix, so the namespace manager built above is not applied; if no
            // RSP element exists, node is null and the next line throws.
            var node = fullResponse.SelectSingleNode("//RSP");

            return (XmlElement)(node.FirstChild);
        }

        /// <summary>
        /// Each missing value throws InvalidOperationException with a message naming it, so this
        /// method either throws or returns true.
        /// </summary>
        private bool CheckForAllData()
        {
            if (UserName == null || UserName.Length == 0)
            {
                throw new InvalidOperationException("User name is blank");
            }

            if (Password == null || Password.Length == 0)
            {
                throw new InvalidOperationException("Password is blank");
            }

            if (ProviderSession == null || ProviderSession.Length == 0)
            {
                throw new InvalidOperationException("Provider session is blank");
            }

            if (Pcc == null || Pcc.Length == 0)
            {
                throw new InvalidOperationException("PCC is blank");
            }

            if (ServerUri == null)
            {
                throw new InvalidOperationException("Server Uri must be set");
            }

            return true;
        }

        private XmlDocument SendRequest(XmlElement request)
        {
            //Worldspan gateway address.
            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(ServerUri);

            var sb = new StringBuilder();
            HttpWebResponse response = null;
            Stream receiveStream = null;

            httpRequest.Method = "POST";

            if (Proxy != null)
            {
                httpRequest.Proxy = Proxy;
            }

            httpRequest.KeepAlive = KeepAlive;
            httpRequest.ContentType = "text/xml";

            // These ServicePointManager settings apply to the whole process, not just to this
            // request, so they also change every other connection made by the application.
            System.Net.ServicePointManager.Expect100Continue = false;
            System.Net.ServicePointManager.UseNagleAlgorithm = false;

            sb.Append(@"<SOAP-ENV:Envelope xmlns:SOAP-ENV=""http://schemas.xmlsoap.org/soap/envelope/"">");

            GenerateSoapHeader(sb);
            GenerateSoapBody(request, sb);

            sb.Append(@"</SOAP-ENV:Envelope>");

            httpRequest.Headers.Add("Content-Encoding: zlib");
            // Text-Length is the character count of the uncompressed envelope, not its UTF-8 byte
            // count, so the two differ once the envelope contains non-ASCII characters.
            httpRequest.Headers.Add("Text-Length: " + sb.Length);

            UTF8Encoding enc = new UTF8Encoding();
            var bytes = enc.GetBytes(sb.ToString());
            var newBytes = Compress(bytes);

            Stream stuffToSend = httpRequest.GetRequestStream();
            stuffToSend.Write(newBytes, 0, newBytes.Length);
            // The request body has to be fully written and the stream closed before GetResponse is
            // called.
            stuffToSend.Close();

            var xdoc = new XmlDocument();
            using (response = (HttpWebResponse)httpRequest.GetResponse())
            using (receiveStream = response.GetResponseStream())
            {
                xdoc.LoadXml(Uncompress(receiveStream));
            }

            return xdoc;

        }

        private void GenerateSoapHeader(StringBuilder builder)
        {
            builder.Append("<SOAP-ENV:Header>");
            builder.Append(@"<t:Transaction xmlns:t=""xxs""><tc><iden u=""");
            // Each value is escaped because it goes inside a double-quoted attribute value, where
            // quotes and ampersands would otherwise break the XML.
            builder.Append(SecurityElement.Escape(UserName));
            builder.Append(@""" p=""");
            builder.Append(SecurityElement.Escape(Password));
            builder.Append(@"""/><provider session=""");
            builder.Append(SecurityElement.Escape(ProviderSession));
            builder.Append(@""" pcc=""");
            builder.Append(SecurityElement.Escape(Pcc));
            builder.Append(@""">Worldspan</provider></tc></t:Transaction>");
            builder.Append("</SOAP-ENV:Header>");
        }
    }
}
