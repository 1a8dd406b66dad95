/*
 * Wraps request XML in a SOAP envelope carrying the configured credentials, zlib-compresses it,
 * POSTs it to ServerUri, then inflates and parses the reply. SubmitXml and
 * SubmitTerminalTransaction are the entry points. Both validate the connection settings first,
 * then call SendRequest, which builds the envelope with GenerateSoapHeader and GenerateSoapBody,
 * sends the bytes from Compress and reads the reply through Uncompress. SubmitXml returns the
 * payload under the reply's RSP element, while the terminal path builds an NMC3 command and turns
 * the NMW3 reply into plain text lines. The caller owns the terminal session token and passes it
 * by ref so each reply can replace it.
 */
using System;
using System.Xml;
using System.Text;
using System.Net;
using System.IO;
using System.Security;

using ComponentAce.Compression.Libs.zlib;

namespace Fenvato.XmlPro.Utility
{

	/// <summary>
	/// Sends XML and terminal requests to the XML Pro server.
	/// </summary>
	public class XmlProNet
	{
		#region Instance Variables

		private string m_username;
		private string m_password;
		private string m_providerSession;
		private string m_pcc;
		/// <summary>
		/// Copied onto every HttpWebRequest in SendRequest; the parameterless constructor sets it
		/// to false.
		/// </summary>
		private bool m_keepAlive;
		/// <summary>
		/// When null, SendRequest leaves the request's default proxy in place.
		/// </summary>
		private WebProxy m_proxy;
		private Uri m_serverUri;

		#endregion

		#region Public methods

		public string UserName 
		{
			get
			{
				return m_username;
			}
			set
			{
				m_username = value;
			}
		}

		public string Password 
		{
			get
			{
				return m_password;
			}
			set
			{
				m_password = value;
			}
		}

		public string ProviderSession
		{
			get
			{
				return m_providerSession;
			}
			set
			{
				m_providerSession = value;
			}
		}

		public string Pcc
		{
			get
			{
				return m_pcc;
			}
			set
			{
				m_pcc = value;
			}
		}

		public bool KeepAlive
		{
			get
			{
				return m_keepAlive;
			}
			set
			{
				m_keepAlive = value;
			}
		}

		public WebProxy Proxy 
		{
			get
			{
				return m_proxy;
			}
			set
			{
				m_proxy = value;
			}
		}

		public Uri ServerUri 
		{
			get
			{
				return m_serverUri;
			}
			set
			{
				m_serverUri = value;
			}
		}

		#endregion

		#region Constructors

		public XmlProNet()
		{
			KeepAlive = false;
			Proxy = null;
		}

		public XmlProNet(string serverUrl):this()
		{
			// The Uri constructor throws here if serverUrl is null or not a well-formed absolute
			// URI, so a bad address fails at construction rather than at send time.
			this.ServerUri = new Uri(serverUrl);
		}

		public XmlProNet(string serverUrl, string userName, string password, string pcc, string providerSession)
			:this(serverUrl)
		{
			this.UserName = userName;
			this.Password = password;
			this.Pcc = pcc;
			this.ProviderSession = providerSession;
		}

		#endregion

		#region Utilities

		public XmlElement SubmitXml(XmlElement request)
		{
			// CheckForAllData throws on the first blank setting and otherwise returns true, so in
			// practice this guard does not produce the null return.
			if (!CheckForAllData())
				return null;

			XmlDocument rsp = SendRequest(request);

			return RetrieveResponsePart(rsp);
		}

		public string SubmitTerminalTransaction(string terminalCommand, ref string sessionToken)
		{
			XmlDocument doc = new XmlDocument();

			if (!CheckForAllData())
				return null;

			doc.LoadXml(GenerateTerminalRequest(terminalCommand, sessionToken));

			XmlDocument rsp = SendRequest(doc.DocumentElement);
			
			// check to see if session timed out
			if (rsp.SelectSingleNode("//XXW/ERROR/TEXT") != null)
			{
				// Clearing the token makes the next call's GenerateTerminalRequest send SES_IND B
				// without a SES_NUM, instead of reusing the expired number.
				if (rsp.SelectSingleNode("//XXW/ERROR/TEXT").InnerXml == "SESSION EXPIRED")
					sessionToken = "";

				// Any server error text is returned in place of terminal output; only the exact
				// text "SESSION EXPIRED" resets the token.
				return rsp.SelectSingleNode("//XXW/ERROR/TEXT").InnerXml;
			}
			
			return GenerateFormattedTerminalResponse(rsp.DocumentElement, ref sessionToken);
		}
		
		private string GenerateFormattedTerminalResponse(XmlElement response, ref string sessionToken)
		{
			string serverText = "";	// response text
			XmlNodeList nodelist;

			// first grab the session token
			sessionToken = response.SelectSingleNode("//NMW3/SES_NUM").InnerText;

			// Every LIN under HOS_RSP becomes one output line, in document order.
			nodelist = response.SelectNodes("//NMW3/HOS_RSP/LIN");
			foreach (XmlNode node in nodelist)
			{
				// Lines that are empty or whitespace-only are dropped, and trailing spaces are
				// trimmed, so "ABC   " becomes "ABC" followed by Environment.NewLine.
				if (node.InnerXml.Trim().Length > 0)
					serverText += node.InnerXml.TrimEnd() + System.Environment.NewLine;
			}

			// InnerXml returns markup, so a literal '>' arrives as "&gt;".
			serverText = serverText.Replace("&gt;", ">");

			return serverText;
		}

		private string GenerateTerminalRequest(string terminalCommand, string sessionToken)
		{
			StringBuilder request = new StringBuilder();

			// Upper-casing happens before CMD_LEN is taken, and the length is taken before
			// escaping: "a&b" gives CMD_LEN 3 and HOS_CMD "A&amp;B".
			terminalCommand = terminalCommand.ToUpper();
			
			request.Append("<NMC3><MSG_VER>3</MSG_VER><CMD_LEN>");
			request.Append(terminalCommand.Length);
			request.Append("</CMD_LEN>");

			// A null or empty token sends SES_IND B with no SES_NUM; any other token sends SES_IND
			// C plus the escaped token.
			if ((sessionToken == null) || (sessionToken.Length == 0))
			{
				request.Append("<SES_IND>B</SES_IND>");
			}
			else
			{
				request.Append("<SES_IND>C</SES_IND>");
				request.Append("<SES_NUM>" + SecurityElement.Escape(sessionToken) + "</SES_NUM>");
			}

			request.Append("<HOS_RSP_SCR>F</HOS_RSP_SCR>" + 
				"<HOS_CMD>" + SecurityElement.Escape(terminalCommand) + "</HOS_CMD>" +
				"</NMC3>");

			return request.ToString();
		}

		/// <summary>
		/// Do some verification to make sure we have all the data we need
		/// This errors at this stage to avoid wrong password issue etc.
		/// </summary>
		/// <returns>true if ok</returns>
		private bool CheckForAllData()
		{
			// The checks run in a fixed order, and only the first blank field is reported.
			if ((this.UserName == null) || (this.UserName.Length == 0))
				throw new InvalidOperationException("User name is blank");

			if ((this.Password == null) || (this.Password.Length == 0))
				throw new InvalidOperationException("Password is blank");

			if ((this.ProviderSession == null) || (this.ProviderSession.Length == 0))
				throw new InvalidOperationException("Provider session is blank");

			if ((this.Pcc == null) || (this.Pcc.Length == 0))
				throw new InvalidOperationException("PCC is blank");

			if (this.ServerUri == null)
				throw new InvalidOperationException("Server Uri must be set");

			return true;
		}

		/// <summary>
		/// Send request to the server URL and retrieve the answer back
		/// </summary>
		/// <param name="request">SOAP request</param>
		/// <returns>XML document pointer for the result</returns>
		private XmlDocument SendRequest(XmlElement request)
		{
			// create the http request object
			HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(this.ServerUri);
			StringBuilder soapEnvelope = new StringBuilder();
			HttpWebResponse httpResp = null;
			Stream streamResponse = null;

			// setup request variables.
			httpReq.Method = "POST";
			if (this.Proxy != null)
				httpReq.Proxy = this.Proxy;
			httpReq.KeepAlive = KeepAlive;
			httpReq.ContentType = "text/xml";
			// These ServicePointManager settings are static, so they apply to every later HTTP
			// connection in the process, not just this request.
			ServicePointManager.Expect100Continue = false;
			ServicePointManager.UseNagleAlgorithm = false;

			// generate soap envelope and serialize to byte array.
			soapEnvelope.Append(
				"<SOAP-ENV:Envelope xmlns:SOAP-ENV=\"http://schemas.xmlsoap.org/soap/envelope/\">");
			
			GenerateSoapHeader(soapEnvelope); // Add in the header

			GenerateSoapBody(request, soapEnvelope); // Add in request element

			soapEnvelope.Append("</SOAP-ENV:Envelope>");

			// The header declares the zlib body produced by Compress. Text-Length carries the
			// envelope's character count before UTF-8 encoding and compression.
			httpReq.Headers.Add("Content-Encoding: zlib");
			httpReq.Headers.Add("Text-Length: "+soapEnvelope.Length);

			UTF8Encoding utf8encoder = new UTF8Encoding();

			byte[] originalBytes = utf8encoder.GetBytes(soapEnvelope.ToString());

			byte[] compressedMessage = Compress(originalBytes);

			// Copy Byte array to RequestStream.
			Stream sendStream = httpReq.GetRequestStream();

			// Copy to stream
			sendStream.Write(compressedMessage, 0, compressedMessage.Length);
			sendStream.Close();

			// finally get response
			httpResp = (HttpWebResponse)httpReq.GetResponse();
			// GetResponse sits outside the try, so a WebException from it propagates and httpResp
			// is never null inside the finally block.
			try
			{
				streamResponse = httpResp.GetResponseStream();

				// create and return xml doc
				XmlDocument retVal = new XmlDocument();
				retVal.LoadXml(Uncompress(streamResponse));

				return retVal;
			}
			finally
			{
				if (streamResponse != null)
					streamResponse.Close();
				httpResp.Close();
			}
		}

		private byte[] Compress(byte[] originalBytes)
		{
			MemoryStream compressStream = new MemoryStream();

			// Passing a level makes this a deflating stream, and level 1 chooses speed over ratio.
			ZOutputStream CompressRequest = new ZOutputStream(compressStream, 1);
			CompressRequest.Write(originalBytes, 0, originalBytes.Length);
			// finish writes out the remaining deflate data; without it, ToArray would return a
			// truncated stream.
			CompressRequest.finish();
			return compressStream.ToArray();
		}

		private string Uncompress(Stream receiveStream)
		{
			//(1) Stream to hold the uncompressed receive stream

			Stream UnZippedStream = new MemoryStream();
						
			//(2) The receive stream passed to ZOutputStream

			ZOutputStream DeCompressResponse = new ZOutputStream(UnZippedStream);
			// ZOutputStream built without a level inflates, so each compressed block written to it
			// lands decompressed in UnZippedStream.
			CopyStream(receiveStream, DeCompressResponse);

			StreamReader UnZippedStreamReader = new StreamReader(UnZippedStream, Encoding.UTF8);
			
			//(3) Read the contents of (1)
			UnZippedStream.Position = 0;
			
			// The position reset above is required, because otherwise the reader would start at
			// the end of the freshly written stream and return an empty string.
			return UnZippedStreamReader.ReadToEnd();
		}

		private void CopyStream(Stream input, Stream output) 
		{
			// Copies in 2000-byte chunks until Read returns 0, which marks the end of the response
			// stream.
			byte[] buffer = new byte[2000];
			int len;
			while ((len = input.Read(buffer, 0, 2000)) > 0) 
			{
				output.Write(buffer, 0, len);
			}
			// Flush pushes any inflated output still buffered in the zlib stream into the target
			// before Uncompress reads it.
			output.Flush();
		}

		private void GenerateSoapHeader(StringBuilder builder)
		{
			builder.Append("<SOAP-ENV:Header>");
			// Each value is escaped before it goes into an attribute, so a password like a"b is
			// written as a&quot;b and the header stays well-formed XML.
			builder.Append("<t:Transaction xmlns:t=\"xxs\"><tc><iden u=\"");
			builder.Append(SecurityElement.Escape(this.UserName));
			builder.Append("\" p=\"");
			builder.Append(SecurityElement.Escape(this.Password));
			builder.Append("\"/><provider session=\"");
			builder.Append(SecurityElement.Escape(this.ProviderSession));
			builder.Append("\" pcc=\"");
			builder.Append(SecurityElement.Escape(this.Pcc));
			builder.Append("\">Worldspan</provider></tc></t:Transaction>");
			builder.Append("</SOAP-ENV:Header>");
		}

		private void GenerateSoapBody(XmlElement request, StringBuilder builder)
		{
			builder.Append("<SOAP-ENV:Body><ns1:ProviderTransaction xmlns:ns1=\"xxs\">");
			builder.Append("<REQ>");
			// OuterXml includes the request element's own tag, so the whole element, not just its
			// children, is wrapped in REQ.
			builder.Append(request.OuterXml);
			builder.Append("</REQ></ns1:ProviderTransaction></SOAP-ENV:Body>");
		}

		private XmlElement RetrieveResponsePart(XmlDocument fullResponse)
		{
			XmlNamespaceManager mgr = new XmlNamespaceManager(fullResponse.NameTable);
			mgr.AddNamespace("SOAP-ENV", "http://schemas.xmlsoap.org/soap/envelope/");
			mgr.AddNamespace("ns1", "xxs");
			// The search matches RSP at any depth and takes the first one in document order. Its
			// first child node is then cast to an element and returned to SubmitXml.
			XmlNode node = fullResponse.SelectSingleNode("//RSP");
			return (XmlElement)node.FirstChild;
		}

		#endregion
	}
}
