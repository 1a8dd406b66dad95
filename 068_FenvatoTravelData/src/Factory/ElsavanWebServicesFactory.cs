using Fenvato.TravelData.Factory.Elsavan;
using Fenvato.TravelData.Factory.Elsavan.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.SharedServices;

namespace Fenvato.TravelData.Factory
{
    /// <summary>
    ///  Elsavan Web Services Factory will communicate with Elsavan Web Services
    /// </summary>
    /// <remarks>
    /// it derives from ElsavanFactory class.
    /// populates Statistics property whenever the methods are called to the related factory methods.
    /// </remarks>
    public sealed class ElsavanWebServicesFactory : ElsavanFactory
    {
        /// <summary>
        /// Thirty minutes in milliseconds. It is sent as an invariant-culture string whenever a
        /// host session is begun.
        /// </summary>
        private const Int32 SessionTimeoutInMilliSeconds = 1800000;
        /// <summary>
        /// Builds a fresh "&lt;_ /&gt;" element on every read. Each caller gets its own document,
        /// so a filter passed to one request is never shared with another.
        /// </summary>
        private static XmlElement EmptyFilter
        {
            get
            {
                XmlDocument doc = new XmlDocument();

                // This is intentionally done here to prevent extenal entity attack
#pragma warning disable CA3075 // Insecure DTD processing in XML
                doc.XmlResolver = null;
#pragma warning restore CA3075 // Insecure DTD processing in XML

                // Loaded only after the resolver is cleared, so nothing referenced by the markup
                // can be fetched.
                doc.LoadXml("<_ />");
                return doc.DocumentElement;
            }
        }
        /// <summary>
        /// The session used by the Gws proxy. It is set by BeginSession or by a caller-supplied
        /// token. EndSession sets it to empty rather than null when that session is closed.
        /// </summary>
        string _lastSessionToken;
        /// <summary>
        /// Used only when _useSessionToken is true. It is placed in the context-sharing proxy's
        /// SessionContext on every proxy creation.
        /// </summary>
        string _contextSharingSessionToken;
        private bool _useSessionToken;

        /// <summary>
        /// Initializes a new instance of the <see cref="ElsavanWebServicesFactory"/> class.
        /// </summary>
        /// <param name="hostAccessProfile">The host access profile.</param>
        /// <param name="serviceUri">The service URI.</param>
        public ElsavanWebServicesFactory(string hostAccessProfile, Uri serviceUri)
        {
            // An empty profile is rejected the same way as a null one, because every stateless and
            // terminal call sends it.
            if (string.IsNullOrEmpty(hostAccessProfile))
            {
                TraveldataTracing.WriteFactoryError("Constructor", "hostAccessProfile is null", Name);
                throw new ArgumentNullException("hostAccessProfile");
            }
            if (serviceUri == null)
            {
                TraveldataTracing.WriteFactoryError("Constructor", "serviceUri is null", Name);
                throw new ArgumentNullException("serviceUri");
            }

            HostAccessProfile = hostAccessProfile;
            ServiceUri = serviceUri;
            this.CustomHttpHeaders = new NameValueCollection();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElsavanWebServicesFactory"/> class.
        /// </summary>
        /// <param name="hostAccessProfile">The host access profile.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="pwd">The PWD.</param>
        /// <param name="serviceUri">The service URI.</param>
        public ElsavanWebServicesFactory(string hostAccessProfile, string userName, string pwd, Uri serviceUri) : this(hostAccessProfile, serviceUri)
        {
            // These checks run only on the credentialed overloads. The two-argument overload
            // leaves UserName null, so no credentials are attached to the proxy.
            if (string.IsNullOrEmpty(userName))
            {
                TraveldataTracing.WriteFactoryError("Constructor", "userName is null", Name);
                throw new ArgumentNullException("userName");
            }
            if (string.IsNullOrEmpty(pwd))
            {
                TraveldataTracing.WriteFactoryError("Constructor", "password is null", Name);
                throw new ArgumentNullException("pwd");
            }

            UserName = userName;
            Password = pwd;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElsavanWebServicesFactory"/> class.
        /// </summary>
        /// <param name="hostAccessProfile">The host access profile.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="pwd">The PWD.</param>
        /// <param name="serviceUri">The service URI.</param>
        /// <param name="apolloMode">if set to <c>true</c> [apollo mode].</param>
        public ElsavanWebServicesFactory(string hostAccessProfile, string userName, string pwd, Uri serviceUri, bool apolloMode)
            : this(hostAccessProfile, userName, pwd, serviceUri)
        {
            ApolloMode = apolloMode;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElsavanWebServicesFactory"/> class.
        /// </summary>
        /// <param name="hostAccessProfile">The host access profile.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="pwd">The PWD.</param>
        /// <param name="serviceUri">The service URI.</param>
        /// <param name="apolloMode">if set to <c>true</c> [apollo mode].</param>
        /// <param name="useSessionToken">if set to <c>true</c> [use session token].</param>
        public ElsavanWebServicesFactory(string hostAccessProfile, string userName, string pwd, Uri serviceUri, bool apolloMode, bool useSessionToken)
            : this(hostAccessProfile, userName, pwd, serviceUri, apolloMode)
        {
            // The token is read from TokenInfo once, at construction. A later change to TokenInfo
            // does not reach this instance.
            _useSessionToken = useSessionToken;   
            _contextSharingSessionToken = TokenInfo.Instance.SessionToken; 
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElsavanWebServicesFactory"/> class.
        /// </summary>
        /// <param name="hostAccessProfile">The host access profile.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="pwd">The PWD.</param>
        /// <param name="serviceUri">The service URI.</param>
        /// <param name="apolloMode">if set to <c>true</c> [apollo mode].</param>
        /// <param name="useSessionToken">if set to <c>true</c> [use session token].</param>
        /// <param name="sessionToken">The session token.</param>
        public ElsavanWebServicesFactory(string hostAccessProfile, string userName, string pwd, Uri serviceUri, bool apolloMode, bool useSessionToken, string sessionToken)
            : this(hostAccessProfile, userName, pwd, serviceUri, apolloMode)
        {
            // Same as the overload above, but the caller supplies the token instead of TokenInfo.
            _useSessionToken = useSessionToken;
            _contextSharingSessionToken = sessionToken;
        }

        /// <summary>
        /// Gets/Sets the host access profile to use in pre-authentictated mode
        /// </summary>
        /// <value>The host access profile.</value>
        public string HostAccessProfile { get; set; }

        /// <summary>
        /// Gets the custom HTTP headers.
        /// </summary>
        /// <value>The custom HTTP headers.</value>
        public NameValueCollection CustomHttpHeaders { get; private set; }

        /// <summary>
        /// Gets the Name of the factory.
        /// </summary>
        /// <value>The name.</value>
        public override string Name
        {
            get { return "Elsavan Web Services"; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [send all requests in a session].
        /// </summary>
        /// <value><c>true</c> if [send all requests in a session]; otherwise, <c>false</c>.</value>
        public Boolean SendAllRequestsInASession { get; set; }

        /// <summary>
        /// Gets the uri of the Elsavan Web Services asmx file.
        /// </summary>
        /// <value>The service URI.</value>
        public Uri ServiceUri { get; private set; }

        /// <summary>
        /// Gets/Sets the username
        /// </summary>
        /// <value>The name of the user.</value>
        public string UserName { get; set; }

        /// <summary>
        /// Gets/Sets the password
        /// </summary>
        /// <value>The password.</value>
        public string Password { get; set; }

        /// <summary>
        /// Starts a new session and returns the session token.
        /// BeginSession is typically called as a web method delegate of a server-side creation
        /// routine and this method MUST return the session key token to the client.
        /// </summary>
        /// <returns>
        /// Returns a string that represents a session token specific to the given session transaction. The caller MUST
        /// return the session key to the host.
        /// </returns>
        public override string BeginSession()
        {
            IXmlSelect sel = GetXmlSelectInstance();
            // The cast assumes the plain Gws proxy. Only the plain proxy has this BeginSession
            // overload. The token is also kept in _lastSessionToken so later sessioned calls reuse
            // it.
            _lastSessionToken = (sel as Gws.XmlSelect).BeginSession(HostAccessProfile, SessionTimeoutInMilliSeconds.ToString(NumberFormatInfo.InvariantInfo));
            sel.Dispose();

            return _lastSessionToken;
        }

        /// <summary>
        /// Terminates a system session given an existing session token.
        ///  EndSession is typically called as a web method delegate of a server-side destructor routine,
        /// and is used to free various resources that were previously created by BeginSession.
        /// </summary>
        /// <param name="sessionToken">A session token as created by a previous call to the XmlSelect web service proxy's BeginSession method.
        /// </param>
        public override void EndSession(string sessionToken)
        {
            try
            {
                // Any failure here, including a failure to build the proxy, is only traced as a
                // warning. Closing a session never throws to the caller.
                IXmlSelect sel = GetXmlSelectInstance();
                sel.EndSession(sessionToken);
                // The remembered token is cleared only when it is the one being closed. Closing
                // some other session leaves the current one in use.
                if (_lastSessionToken != null && _lastSessionToken.Equals(sessionToken))
                {
                    _lastSessionToken = string.Empty; 
                }
                sel.Dispose();
            }
            catch 
            {
                TraveldataTracing.WriteFactoryWarning("EndSession", "An exception occured while closing session.", Name); 
            }
        }

       /// <summary>
       /// Sends a native XML request using the native XML protocol associated with this interface.
       /// </summary>
       /// <param name="request">The XML entity representing a request, which is dependent on the native protocol associated with this factory.</param>
       /// <param name="sessionToken">The session token to use for the transaction. This overrides the factory's Last Session Token.</param>
       /// <returns>
       /// The XML entity representing the result of the request, which is dependent on the native protocol associated with this factory.
       /// </returns>
        public override IXPathNavigable SendNativeXmlRequestOnSession(IXPathNavigable request, string sessionToken)
        {
            // A blank token keeps the current session. A non-blank one replaces it for this call
            // and for all later calls.
            if (!string.IsNullOrWhiteSpace(sessionToken))
            {
                this._lastSessionToken = sessionToken; 
            }
            return SendSessionedXmlRequest(request as XmlNode);
        }

        /// <summary>
        /// Sends a plain-text terminal command.
        /// </summary>
        /// <param name="terminalEntry">The terminal entry.</param>
        /// <param name="moveDownCharacters">The Move down characters.</param>
        /// <param name="stopAtThisValue">The stop at this value.</param>
        /// <param name="moreIndicator">The more indicator.</param>
        /// <param name="sessionToken">The session token.</param>
        /// <param name="removeDuplicateLines">if set to <c>true</c> [remove duplicate lines].</param>
        /// <returns>
        /// The plain-text response terminal response, represented as one string per native line.
        /// </returns>
        public override ReadOnlyCollection<string> SendTerminalCommand(string terminalEntry, string moveDownCharacters, string stopAtThisValue, string moreIndicator, string sessionToken, Boolean removeDuplicateLines)
        {
            OnSendingTerminalCommand(new SendingTerminalCommandEventArgs(terminalEntry));
            IXmlSelect sel = GetXmlSelectInstance();
            List<string> ret = new List<string>();
           
            // In context-sharing mode the session comes from the proxy's SessionContext, so no Gws
            // session is chosen or created.
            if (!_useSessionToken)
            {
                // A supplied token wins over the remembered one. A session is begun only when
                // neither exists; that check also treats the empty value left by EndSession as
                // missing.
                if (!string.IsNullOrEmpty(sessionToken))
                {
                    _lastSessionToken = sessionToken;
                }
                else if (string.IsNullOrEmpty(_lastSessionToken))
                {
                    _lastSessionToken = (sel as Gws.XmlSelect).BeginSession(HostAccessProfile, SessionTimeoutInMilliSeconds.ToString(NumberFormatInfo.InvariantInfo));
                }
            }
            Boolean stopCondition;
            DateTime startTime = DateTime.Now;
            // The first page is always sent. Paging only happens when moveDownCharacters is given.
            ret.AddRange(this.SendIndividualTerminalTransaction(sel, terminalEntry, stopAtThisValue, moreIndicator, out stopCondition));
            if (!string.IsNullOrEmpty(moveDownCharacters))
            {
                // Stays null for the first move-down page, so duplicates are removed only between
                // consecutive move-down pages, never against the first page.
                List<string> previousTransaction = null;
                // Ends only when a page contains stopAtThisValue, or when moreIndicator is given
                // and a page lacks it. With neither condition met, pages keep being requested.
                while (!stopCondition)
                {
                    List<string> nextTransaction = this.SendIndividualTerminalTransaction(sel, moveDownCharacters, stopAtThisValue, moreIndicator, out stopCondition);
                    if (removeDuplicateLines && previousTransaction != null)
                    {
                        GeneralHelper.RemoveDuplicateTerminalLines(ref nextTransaction, previousTransaction); 
                    }
                    ret.AddRange(nextTransaction);
                    previousTransaction = nextTransaction;
                }
            }
            // ResponseTime covers the whole exchange, including every paging round trip.
            DateTime endTime = DateTime.Now;

            // Statistics is replaced, not merged, so it always describes only the latest call.
            Statistics = new CommunicationStatistics();
            Statistics.CommunicationType = CommunicationType.TerminalEntry;
            Statistics.TerminalRequest = terminalEntry;
            Statistics.TerminalResponse = new ReadOnlyCollection<string>(ret);
            Statistics.ResponseTime = endTime - startTime;
            Statistics.CommunicationFactoryName = Name;
            Statistics.Gds = Gds.Elsavan;
            ReadOnlyCollection<string> terminalResponse = ret.AsReadOnly();
            OnReceivedTerminalResponse(new ReceivedTerminalResponseEventArgs(terminalEntry, terminalResponse));
            return terminalResponse;
        }

       /// <summary>
       /// Sends a structured data XML request over a session using the native XML protocol associated with this interface.
       /// </summary>
       /// <param name="request">The XML entity representing a request, which is dependent on the native protocol associated with this factory.</param>
       /// <returns>
       /// The XML entity representing the result of the request, which is dependent on the native protocol associated with this factory.
       /// </returns>
        protected override XmlNode SendSessionedXmlRequest(XmlNode request)
        {
            // Context-sharing mode skips the Gws session and the null check below. The request
            // goes through the stateless path.
            if (_useSessionToken)
            {
                return this.SendXmlRequest(request);
            }
            if (request == null)
            {
                TraveldataTracing.WriteFactoryError("SendSessionedXmlRequest", "request is null", Name);
                throw new ArgumentNullException("request");
            }

            // Ensure we have an Session Token.  If we don't have one create one.
            if (string.IsNullOrEmpty(_lastSessionToken))
                _lastSessionToken = this.BeginSession();

            IXmlSelect sel = GetXmlSelectInstance();

            // Unlike the stateless path, this timing also includes proxy setup work and both event
            // callbacks.
            DateTime startTime = DateTime.Now;
            XmlElement response = null;
            try
            {
                OnSendingXmlRequest(new SendingXmlRequestEventArgs(new Uri(sel.Url), request));
                sel.CustomHttpHeaders = this.CustomHttpHeaders;
                response = sel.SubmitXmlOnSession(_lastSessionToken, request as XmlElement, EmptyFilter);
                OnReceivedXmlResponse(new ReceivedXmlResponseEventArgs(new Uri(sel.Url), request, response));
            }
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                // This message is matched as text. A timed-out session surfaces as a
                // TimeoutException, and other SOAP faults are rethrown unchanged.
                if (ex.Message.Contains("Session May Have Timed Out"))
                {
                    TraveldataTracing.WriteFactoryFailedRequest("SendSessionedXmlRequest", request.OuterXml, "Session have timed out", Name);
                    throw new TimeoutException("Session have timed out" );
                }
                else
                {
                    TraveldataTracing.WriteFactoryFailedRequest("SendSessionedXmlRequest", request.OuterXml, ex.Message, Name);
                    throw;
                }
            }
            DateTime endTime = DateTime.Now;
            TraveldataTracing.WriteFactoryTransaction(request.OuterXml, response.OuterXml, endTime - startTime, Name);

            Statistics = new CommunicationStatistics();
            Statistics.CommunicationType = CommunicationType.StructuredData;
            Statistics.RequestDocument = request;
            Statistics.ResponseElement = response;
            Statistics.ResponseTime = endTime - startTime;
            Statistics.Gds = Gds.Elsavan;
            Statistics.CommunicationFactoryName = Name;

            return response;
        }

    /// <summary>
    /// Sends a structured data XML request as a stateless operation, using the 
    /// native XML protocol associated with this interface.
    /// </summary>
    /// <param name="request">The XML entity representing a request, which is dependent on the native protocol associated with this factory.</param>
    /// <returns>
    /// The XML entity representing the result of the request, which is dependent on the native protocol associated with this factory.
    /// </returns>
        protected override XmlNode SendXmlRequest(XmlNode request)
        {
            return this.SendXmlRequest(request, EmptyFilter);
        }

        /// <summary>
        /// Breaks the text into screen lines of at most 64 characters. A break is added after the
        /// 64th character of a line or at each '\n', and the counter restarts at the new line. For
        /// example, a run of 100 characters with no '\n' yields a first line of characters 1 to 64,
        /// and the rest goes on the next line.
        /// </summary>
        private  static string FormatElsavanResponseWithLineBreaks(string output)
        {
            int outputLength = 0;
            string returnString = string.Empty;

            // The loop stops one short of the last index, and a line break is always appended at
            // the end.
            while (outputLength < output.Length - 1)
            {
                if ((outputLength + 1) == 64)
                {
                    returnString += output.Substring(outputLength, 1);
                    returnString += Environment.NewLine;
                    output = output.Substring(outputLength + 1);
                    outputLength = 0;
                }
                else if (output.Substring(outputLength, 1).ToCharArray()[0] == '\n')
                {
                    returnString += Environment.NewLine;
                    output = output.Substring(outputLength + 1);
                    outputLength = 0;
                }
                else
                {
                    returnString += output.Substring(outputLength, 1);
                    outputLength++;
                }
            }

            returnString += Environment.NewLine;

            return returnString;
        }

        private static List<string> GetResponseLines(string response)
        {
            List<string> ret = new List<string>();

            // Semicolons are shown as '·' before splitting. This is the same mark
            // CleanupTerminalRequest is given for requests.
            response = response.Replace(";", "·");
            string formattedOutpt = FormatElsavanResponseWithLineBreaks(response);
            // RemoveEmptyEntries drops blank lines, so consecutive breaks never produce empty
            // entries.
            string[] arrResp = formattedOutpt.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in arrResp)
            {
                ret.Add(s.Replace("\n", string.Empty));
            }
            return ret;
        }

        private IXmlSelect GetXmlSelectInstance()
        {
            // These are process-wide ServicePointManager settings. Each proxy creation resets them
            // for every connection in the AppDomain, not just this factory's.
            ServicePointManager.Expect100Continue = false;
	        // http://msdn.microsoft.com/en-us/library/system.net.servicepointmanager.usenagglealgorithm.aspx
	        // Reduce Apollo latency
	        ServicePointManager.UseNagleAlgorithm = false;
            
	       IXmlSelect svc = null;
            // The proxy type follows _useSessionToken. Callers that cast to Gws.XmlSelect or
            // GwsContextSharing.XmlSelect rely on this choice.
            if (this._useSessionToken)
            {
                svc = new GwsContextSharing.XmlSelect();
                (svc as GwsContextSharing.XmlSelect).SessionContext = new GwsContextSharing.SessionContext { SessTok = new GwsContextSharing.SessionToken { Id = this._contextSharingSessionToken } };
            }
            else
            {
                svc = new Gws.XmlSelect();
                (svc as Gws.XmlSelect).SessionContext = null;
            }
           
            
            svc.Url = ServiceUri.ToString();
            // Credentials are attached only when a user name is set. PreAuthenticate then sends
            // them on the first request instead of waiting for a challenge.
            if (!string.IsNullOrEmpty(this.UserName))
            {
                svc.Credentials = new NetworkCredential(this.UserName, this.Password);
                svc.PreAuthenticate = true;
            }

            svc.EnableDecompression = true;
            return svc;
        }

        /// <summary>
        /// Sends the individual terminal transaction.
        /// </summary>
        /// <param name="xmlSelect">The XML select.</param>
        /// <param name="terminalEntry">The terminal entry.</param>
        /// <param name="stopAtThisString">The stop at this string.</param>
        /// <param name="moreIndicator">The more indicator.</param>
        /// <param name="stopCondition">if set to <c>true</c> [stop condition].</param>
        /// <returns>List of response lines.</returns>
        private List<string> SendIndividualTerminalTransaction(IXmlSelect xmlSelect, string terminalEntry, string stopAtThisString, string moreIndicator, out bool stopCondition)
        {
            // The entry is normalised with the same '·' mark used when splitting responses.
            StringBuilder sBuilder = GeneralHelper.CleanupTerminalRequest(terminalEntry, "·").ToStringBuilder();
            
            Stopwatch sTime = new Stopwatch();
            String response = string.Empty;
            try
            {
                sTime.Start();
                // Context-sharing mode identifies the caller by host access profile. The Gws mode
                // identifies the caller by the remembered session token.
                response = this._useSessionToken ? (xmlSelect as GwsContextSharing.XmlSelect).SubmitTerminalTransaction(this.HostAccessProfile, null, sBuilder.ToString(), null)
                    : (xmlSelect as Gws.XmlSelect).SubmitTerminalTransaction(_lastSessionToken, sBuilder.ToString(), "STANDBY");
                
                
                sTime.Stop();
            }
            catch (Exception ex)
            {
                TraveldataTracing.WriteFactoryFailedRequest("SendIndividualTerminalTransaction", sBuilder.ToString(), ex.Message, Name);
                throw;
            }
           
            TraveldataTracing.WriteFactoryTransaction(sBuilder.ToString(), response, sTime.Elapsed, Name);
            // The stop string is matched case-sensitively against the raw response, before line
            // splitting.
            if (!string.IsNullOrEmpty(stopAtThisString) && !string.IsNullOrEmpty(response) && response.Contains(stopAtThisString))
            {
                stopAtThisString = stopAtThisString.ToUpper(CultureInfo.InvariantCulture);
                stopCondition = true;
            }
            else
            {
                stopCondition = false;
            }


            List<string> responseLines = GetResponseLines(response);

            Boolean hasMoreIndicator = false;

            foreach (String responseLine in responseLines)
            {
                // moreIndicator is matched as a substring anywhere in a line.
                if (!string.IsNullOrEmpty(moreIndicator) && responseLine.Contains(moreIndicator))
                {
                    hasMoreIndicator = true;
                }
            }

            // When a more indicator is expected but missing, the screen is treated as the last
            // one, even if the stop string was not found.
            if (!string.IsNullOrEmpty(moreIndicator) && !hasMoreIndicator)
            {
                stopCondition = true;
            }
            else if (hasMoreIndicator)
            {
                // List.Remove drops only the first line exactly equal to the indicator. A line
                // that merely contains it stays in the result.
                responseLines.Remove(moreIndicator);
            }
            
            return responseLines;
        }

     /// <summary>
     /// Sends the XML request.
     /// </summary>
     /// <param name="request">The request.</param>
     /// <param name="filterElement">The filter element.</param>
     /// <returns></returns>
        private XmlElement SendXmlRequest(XmlNode request, XmlElement filterElement)
        {
            // When SendAllRequestsInASession is set outside context-sharing mode, stateless
            // requests are redirected to the sessioned path, and filterElement is not used.
            if (SendAllRequestsInASession && !_useSessionToken)
            {
                return SendSessionedXmlRequest(request) as XmlElement;
            }
            else
            {
                // The request is passed on as XmlElement. A whole XmlDocument would become null in
                // that cast, so it is refused up front.
                if (request.GetType() == typeof(XmlDocument))
                {
                    TraveldataTracing.WriteFactoryError("SendXmlRequest", "request was incorrect type", Name);
                    throw new ArgumentException("The request cannot be of type XmlDocument.");
                }
                XmlElement response = null;
                Stopwatch sTime = new Stopwatch();
                try
                {
                    IXmlSelect proxy = GetXmlSelectInstance();
                    OnSendingXmlRequest(new SendingXmlRequestEventArgs(new Uri(proxy.Url), request));
                    // The stopwatch measures only the SubmitXml round trip. Proxy creation and the
                    // event handlers are excluded.
                    sTime.Start();
                    proxy.CustomHttpHeaders = this.CustomHttpHeaders;
                    response = proxy.SubmitXml(HostAccessProfile, request as XmlElement, filterElement);
                    sTime.Stop();
                    OnReceivedXmlResponse(new ReceivedXmlResponseEventArgs(new Uri(proxy.Url), request, response));
                }
                catch (Exception ex)
                {
                    TraveldataTracing.WriteFactoryError("SendXmlRequest", ex.Message, Name);
                    throw;
                }

                TraveldataTracing.WriteFactoryTransaction(request.OuterXml, response.OuterXml, sTime.Elapsed, Name);

                Statistics = new CommunicationStatistics();
                Statistics.CommunicationType = CommunicationType.StructuredData;
                Statistics.RequestDocument = request;
                Statistics.ResponseElement = response;
                Statistics.ResponseTime = sTime.Elapsed;
                Statistics.Gds = Gds.Elsavan;
                Statistics.CommunicationFactoryName = Name;
                return response;
            }
        }

    }
}
