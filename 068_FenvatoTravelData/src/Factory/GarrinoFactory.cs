using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Xml;
using System.Diagnostics;
#region using statements
using System.Linq;
using Fenvato.TravelData.Factory.Garrino;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Search;
#endregion
namespace Fenvato.TravelData.Factory {
    /// <summary>
    /// <para>This class handles all communication transactions with an Garrino host.</para>
    /// <para>It implements the abstract methods defined in the existing factory class CommunicationFactory.cs</para>
    /// </summary>
    public sealed class GarrinoFactory : PARSFactory {
        #region Constant Definitions

        private string _factoryName = null;

        /// <summary>
        /// Carriage return used as the line separator in requests sent to the host.
        /// </summary>
        private string GarrinoHostRequestlNewLineCharacter { get { return ((char)13).ToString(); } }

        #endregion

        #region Constructors

        /// <summary>
        /// Used when the factory is instantiated by derived classes.
        /// </summary>
        public GarrinoFactory()
            : base()
        {
        }
        /// <summary>
        /// Constructor that allows the calling application to specify the factory name and connects to the host.
        /// </summary>
        /// <param name="sidId">Login Source System Id.</param>
        /// <param name="cdsIP">Crypto Host IP address</param>
        /// <param name="factoryName">The Garrino Factory Name</param>
        public GarrinoFactory(string sidId, string cdsIP, string factoryName) {
            _factoryName = factoryName;
            TraveldataTracing.WriteFactoryWarning("Constructor", "Connect to CREA API", Name);
            // Connects the shared singleton connection. Every instance built with this constructor
            // connects the same object.
            Fenvato.Garrino.GarrinoConnection.Instance.Connect();
        }

        #endregion

        #region ICommunicationFactory Members

        /// <summary>
        /// If selected, this property tells the factory to use a partner's provided dll file and API calls to setup and perform transactions.
        /// </summary>
        public static bool UseManagedCommunications { get; set; }
        #region Garrino Specific
        /// <summary>
        /// Gets the nominal data connection.
        /// </summary>
        /// <value>The nominal data connection.</value>
        public System.Net.IPAddress HostAddress { get; private set; }
        public string ClientId { get; private set; }
        public string ConnectionName { get; private set; }
        public string Pcc { get; private set; }
        /// <summary>
        /// The memberIDSource_id that the session will use at initial session connection time.
        /// </summary>
        /// <value>The source id.</value>
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string SourceId { get; private set; }
        /// <summary>
        /// Gets or sets a value indicating whether [use legacy DFL files].
        /// When true, the environment is configured to increment data, instead of creating a new session.
        /// Also then, the DFLHelper uses LoginKey for Dynamic configurations.
        /// Otherwise, the Factory class uses the CATEGORY+SUBCATEGORY values to choose DFL sections when a new session is created for a session to agent transactions.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [use legacy DFL files]; otherwise, <c>false</c>.
        /// </value>
        public bool UseLegacyDflFiles { get; set; }

        #endregion //Garrino Specifics
        /// <summary>
        /// Reported as CommunicationFactoryName in statistics and passed to tracing as the source
        /// name.
        /// </summary>
        public override string Name { get { return "GarrinoFactory"; } }

        /// <summary>
        /// This method accepts a string entered at the "Terminal" interface, and returns equivalent strings. Useful for unstructured communication
        /// repsonsibilities such as queue counts, availability, fares, history, and other display entries.
        /// </summary>
        /// <remarks>
        /// <para>
        /// In the Garrino host, many structure travel data that is contained in a PNR, can be handled
        /// by communicating via the DIR protocol.  The DIR type messages are detected by the "1I1I" or "1J1J"
        /// and need to be communicated via connections that are established using an XML schema type
        /// communication. This is sometimes referred to as structured communications. If you use a terminal entry to request
        /// a PNR flight segment, host responses are default measured in whole lines. This makes it
        /// difficult for applications to parse short fields of text from the host.
        /// </para>
        /// <para>
        /// Now the developer has the issue of converting output from terminal entries such as DIR-Limited cabins into
        /// either XML with ATL or to a format that is more conducive to applications. Use of this method as an XML request
        /// does not have this problem so is the recommened approach.
        /// </para>
        /// </remarks>
        /// <param name="terminalEntry">
        /// The terminal command that will be sent to the host. If the command is an empty string, the method will simply wait for the input of a host response. 
        /// </param>
        /// <param name="moveDownCharacters">
        /// The parameter that instructs the method to persue GARRINO responses when results exceed a response page. For example, this method can return
        /// fare cards that are distributed over several screens.  Setting this parameter to the empty string forces the method to return only
        /// the first page found. Recommended default value = "MD"
        /// </param>
        /// <param name="stopAtThisValue">
        /// Recommended value is an empty string. This parameter allows the developer to stop the message at a specified value. This is often needed with Apollo Contiunation Strings.
        /// </param>
        /// <param name="moreIndicator">
        /// Rarely used. Available if the call should terminate at a certain point, such as when no more data is available. Recommended value is ")>" which indicates that there is no more data on the screen.
        /// </param>
        /// <param name="sessionToken">
        /// The <see cref="string"/> value that uniquely identifies the call.
        /// </param>
        /// <param name="removeDuplicateLines">
        /// <c>true</c>, remove a line that IS repeated at the top of the lines returned from the host as it is expressed as a continuation string at the end of the current page.
        /// </param>
        /// <returns>The method returns a colleciton of strings that can be processed by the caller.</returns>
        public override ReadOnlyCollection<string> SendTerminalCommand(string terminalEntry, string moveDownCharacters, string stopAtThisValue, string moreIndicator, string sessionToken, bool removeDuplicateLines) {
            // Lines from the first page, followed by each further page in order.
            List<string> returnLines = new List<string>();
            DateTime terminalStartActionTime = DateTime.Now;
            bool moreDataIndicator;
            string lastResult = string.Empty;
            returnLines.AddRange(SendIndividualTerminalTransaction(terminalEntry, moreIndicator, out moreDataIndicator, ref lastResult));
            // Starts as an alias of returnLines. It is reassigned to each new page so that
            // duplicate removal compares only against the page just before.
            List<string> resultsFromPreviousCall = returnLines;
            if (!string.IsNullOrEmpty(moveDownCharacters)) {
                // A trailing ")>" marks the end of a page. It becomes a newline so it does not
                // stay in the text, and the same rewrite is applied to every later page.
                returnLines = returnLines.Select(s => s.EndsWith(")>") ? s.Replace(")>", TerminalNewLineCharacter) : s).ToList();
                resultsFromPreviousCall = returnLines;
                // Paging continues while the flag is false. The callee sets it true when a page
                // repeats the previous response, or when a more indicator is given but not found
                // on the page.
                while (!moreDataIndicator) {
                    var newReturnLines = SendIndividualTerminalTransaction(moveDownCharacters, moreIndicator, out moreDataIndicator, ref lastResult);
                    newReturnLines = newReturnLines.Select(s => s.EndsWith(")>") ? s.Replace(")>", TerminalNewLineCharacter) : s).ToList();
                    // Strips lines at the top of the new page that repeat the continuation line at
                    // the end of the previous page.
                    if (removeDuplicateLines && resultsFromPreviousCall != null) {
                        GeneralHelper.RemoveDuplicateTerminalLines(ref newReturnLines, resultsFromPreviousCall, TerminalNewLineCharacter);
                    }
                    returnLines.AddRange(newReturnLines);
                    resultsFromPreviousCall = newReturnLines;
                }
            }
            DateTime terminalEndActionTime = DateTime.Now;
            /* Statistics object should be always updated once the operation is completed. */
            Statistics = new CommunicationStatistics();
            Statistics.CommunicationType = CommunicationType.TerminalEntry;
            Statistics.TerminalRequest = terminalEntry;
            Statistics.TerminalResponse = new ReadOnlyCollection<string>(returnLines);
            // Measured from before the first page to after the last one, so the time covers all
            // paging round trips.
            Statistics.ResponseTime = terminalEndActionTime - terminalStartActionTime;
            Statistics.CommunicationFactoryName = Name;
            Statistics.Gds = Gds.Garrino;
            return returnLines.AsReadOnly();
        }

        /// <summary>
        /// Static, so one lock serializes terminal and structured calls across all factory
        /// instances. They all use the single GarrinoConnection.Instance.
        /// </summary>
        private static readonly object Locker = new object();

        private List<string> SendIndividualTerminalTransaction(string terminalEntry, string moreIndicator, out bool stopCondition, ref string lastResult) {
            // Stays true for the empty-entry path, so a caller paging with an empty entry stops
            // after one pass.
            stopCondition = true; //assume there is no more data.
            string responseString = string.Empty;
            Stopwatch hostWaitingStopwatch = new Stopwatch();
            lock(Locker) {
            // Waits until the shared connection reports no transaction running, while the lock
            // keeps other callers of this class out.
            while (Fenvato.Garrino.GarrinoConnection.Instance.TransactionInProgress) {
            }
            if (!string.IsNullOrEmpty(terminalEntry)) {
                hostWaitingStopwatch.Start();
                // Callers use TerminalNewLineCharacter between lines, but the host request expects
                // a carriage return (char 13).
                terminalEntry = terminalEntry.Replace(TerminalNewLineCharacter, GarrinoHostRequestlNewLineCharacter);
                TraveldataTracing.WriteFactoryWarning("Send Terminal command", "CREA LOCK STATUS = " + Fenvato.Garrino.GarrinoConnection.Instance.CREALockStatus.ToString(), Name);
                TraveldataTracing.WriteFactoryWarning("Send Terminal command", "CREA CONNECTION STATUS = " + Fenvato.Garrino.GarrinoConnection.Instance.CREAConnectionStatus.ToString(), Name);
                responseString = Fenvato.Garrino.GarrinoConnection.Instance.Send(terminalEntry, false);
                hostWaitingStopwatch.Stop();
                TraveldataTracing.WriteFactoryTransaction(terminalEntry, responseString, hostWaitingStopwatch.Elapsed, Name);
                List<string> linesFromHostResponse = GetResponseLines(responseString);
                // lastResult is carried by ref across every page of one SendTerminalCommand call.
                // A host reply identical to the previous one means paging has reached the end, so
                // it returns no lines and avoids appending the same page twice.
                if (lastResult == responseString) {
                    stopCondition = true; //if the response is repeated.
                    return new List<string>();
                }
                stopCondition = false; //if the response is not repeated, which means there is more data.
                lastResult = responseString;
                bool isMoreData = false;
                foreach (string hostLine in linesFromHostResponse) {
                    if (!string.IsNullOrEmpty(moreIndicator) && hostLine.Contains(moreIndicator)) {
                        isMoreData = true;
                        break;
                    }
                }
                // With an empty moreIndicator this branch never runs and stopCondition stays
                // false, so only a repeated response or an empty entry ends the paging loop.
                if (!string.IsNullOrEmpty(moreIndicator) && !isMoreData) {
                    stopCondition = true; //if there is no more data, even though the response is not repeated.
                }
                else if(isMoreData) {
                    // Removes only the first line exactly equal to moreIndicator. A line that
                    // merely contains it is kept unchanged.
                    linesFromHostResponse.Remove(moreIndicator);
                }
                return linesFromHostResponse;
            }
            else {
                // No command is sent for an empty entry. This fixed reply is split like a host
                // response instead.
                responseString = "CK ACT CODE" + Environment.NewLine + ">";
            }
            }
            return GetResponseLines(responseString);
        }

        private List<string> GetResponseLines(string responseString) {
            //cleanup response to replace tab containing (non-printable in XP5.3) characters.
            responseString = responseString.Replace("(", GetTabStopCharacter()).Replace("]", ">").Replace("\t", " ");
            //check for special cases
            //handle this situation: lines over 80 char. displayed on 79 column cygwin (C3300, C3517)
            List<string> holdingLines = new List<string>();
            // Every line is cut to this width, so one long host line can become several returned
            // lines.
            int maxWidth = TerminalLineMaxLength;
            List<string> responseLines;
            // Without the host newline character the whole response is treated as one line before
            // width splitting.
            if (!responseString.Contains(HostResponseNewLineCharacter)) {
                responseLines = new List<string>();
                responseLines.Add(responseString);
            } else {
                responseLines = responseString.Split(Convert.ToChar(HostResponseNewLineCharacter)).ToList();
            }
            // if an empty line is found, it is likely to fail;
            // since not sure about which other events this logic is going to affect, let's apply this logic only to TIET and TICT lines.
            if (responseString.Contains("TIETAOA") || responseString.Contains("TIETAOB") || responseString.Contains("TIETAZA") ||
                responseString.Contains("TIETAZB") || responseString.Contains("TIETAP")) {
                foreach (string line in responseLines) {
                    holdingLines.AddRange(SplitByLengthForEmptyLines(line, maxWidth));
                }
            } else {
                foreach (string line in responseLines) {
                    holdingLines.AddRange(SplitByLength(line, maxWidth));
                }
            }
            //last line may be ")" with max length
            string lastLine = holdingLines.Where(r => r.Contains(HostResponseNewLineCharacter)).FirstOrDefault();
            if (!string.IsNullOrEmpty(lastLine)) {
                int lastLineIndex = holdingLines.IndexOf(lastLine);
                IEnumerable<string> splittedLines = lastLine.Split(Convert.ToChar(HostResponseNewLineCharacter)).Select(p => p.Trim());
                holdingLines.Remove(lastLine);
                holdingLines.InsertRange(lastLineIndex, splittedLines);
            }
            return holdingLines;
        }

        private IEnumerable<string> SplitByLengthForEmptyLines(string str, int maxLength) {
            // A line one character over the width that ends in the newline character is cut back
            // to the width. For a width of 80, an 81-character line ending in the newline becomes
            // 80 characters rather than an 80-character line plus a 1-character line.
            if (str.Length == maxLength + 1 && str.EndsWith(TerminalNewLineCharacter)) {
                str = str.Substring(0, maxLength);
            }
            // An empty line still yields one empty entry, so blank lines are kept for these
            // responses. SplitByLength yields nothing for an empty string and drops them.
            if (str.Length == 0) {
                yield return str;
            }
            // Cuts into chunks of at most maxLength. For example, 170 characters at a width of 80
            // give 80, 80 and 10.
            for (int index = 0; index < str.Length; index += maxLength) {
                yield return str.Substring(index, Math.Min(maxLength, str.Length - index));
            }
        }

        //This could have been an extension method.
        private IEnumerable<string> SplitByLength(string str, int maxLength) {
            // Same trim as in SplitByLengthForEmptyLines. Here an empty line produces no output at
            // all.
            if (str.Length == maxLength + 1 && str.EndsWith(TerminalNewLineCharacter)) {
                str = str.Substring(0, maxLength);
            }
            for (int index = 0; index < str.Length; index += maxLength) {
                yield return str.Substring(index, Math.Min(maxLength, str.Length - index));
            }
        }

        /// <summary>
        /// This method is designed to send TDXmlDocuments to a host that assume communications will be handled in a schema-type of approach.
        /// For Garrino hosts, this first builds a DIR string and then converts the *response* to an XML schema. After the cycle of tasks are completed, the
        /// method returns an XML node containing the required information.
        /// </summary>
        /// <param name="request">The complete XML node to be sent. Normally, it contains request, header, administration, agent details</param>
        /// <returns>An XmlNode that represents the ATL structures of the grammar of the host.</returns>
        protected override XmlNode SendXmlRequest(XmlNode request) {
            Stopwatch hostWaitingStopwatch = new Stopwatch();
            DateTime hostTransactionStart = DateTime.Now;
            // The initial value is overwritten after Send. It only matters if Send throws.
            DateTime hostTransactionEnd = DateTime.Now;
            lock (Locker) {
                //We have to convert the XML to GARRINO format.
                string xmlParams = DIRHelper.BuildDIRRequestFromXML(request.OuterXml, true, "1J1J", true);
                while (Fenvato.Garrino.GarrinoConnection.Instance.TransactionInProgress) {
                }
                hostWaitingStopwatch.Start();
                TraveldataTracing.WriteFactoryWarning("Send DIR command", "CREA LOCK STATUS = " + Fenvato.Garrino.GarrinoConnection.Instance.CREALockStatus.ToString(), Name);
                TraveldataTracing.WriteFactoryWarning("Send DIR command", "CREA CONNECTION STATUS = " + Fenvato.Garrino.GarrinoConnection.Instance.CREAConnectionStatus.ToString(), Name);
                // Raised inside the lock just before sending, so handlers see requests in the same
                // order they go to the host.
                OnSendingXmlRequest(new SendingXmlRequestEventArgs(null, request));
                string responseString = Fenvato.Garrino.GarrinoConnection.Instance.Send(xmlParams, true);
                hostWaitingStopwatch.Stop();
                hostTransactionEnd = DateTime.Now;
                /* Statistics object should be always updated once the operation is completed. */
                Statistics = new CommunicationStatistics();
                Statistics.CommunicationType = CommunicationType.StructuredData;
                Statistics.RequestDocument = request;
                Statistics.ResponseTime = hostTransactionEnd - hostTransactionStart;
                Statistics.CommunicationFactoryName = Name;
                Statistics.Gds = Gds.Garrino;
                if (!string.IsNullOrEmpty(responseString)) {
                    TraveldataTracing.WriteFactoryTransaction(xmlParams, responseString, hostWaitingStopwatch.Elapsed, Name);
                    //If the response matches with test terminal lock then we are adding the terminallkocked string in the message
                    XmlNode receivedXmlResponse;
                    Stopwatch xmlConversionTime = Stopwatch.StartNew();
                    // This locked-terminal text is not in DIR form, so it is wrapped directly in
                    // an error element instead of being passed to the DIR converter.
                    if (responseString == ">TERMINAL LOCKED>") {
                        receivedXmlResponse = GeneralHelper.CreateXmlNodeFromString(string.Format("<PNR><ERR><E><T>{0}</T></E></ERR></PNR>", responseString));
                    }
                    else {
                        // The DIR-to-XML conversion is timed separately from the host wait and
                        // stored in DirToXMLConversionTIme.
                        receivedXmlResponse = GeneralHelper.CreateXmlNodeFromString(DIRHelper.BuildXmlResponseFromDIR(responseString));
                    }
                    xmlConversionTime.Stop();
                    /* Statistics object should be always updated once the operation is completed. */
                    Statistics.CommunicationType = CommunicationType.StructuredData;
                    Statistics.RequestDocument = request;
                    // ResponseTime still ends at hostTransactionEnd, so it excludes the XML
                    // conversion measured above.
                    Statistics.ResponseTime = hostTransactionEnd - hostTransactionStart;
                    Statistics.CommunicationFactoryName = Name;
                    Statistics.DirToXMLConversionTIme = xmlConversionTime.Elapsed;
                    Statistics.Gds = Gds.Garrino;
                    // Raised only when the response was non-empty, after the statistics are
                    // complete.
                    OnReceivedXmlResponse(new ReceivedXmlResponseEventArgs(null, request, receivedXmlResponse));
                    TraveldataTracing.WriteFactoryWarning("After DIR Response", "CREA LOCK STATUS = " + Fenvato.Garrino.GarrinoConnection.Instance.CREALockStatus.ToString(), Name);
                    TraveldataTracing.WriteFactoryWarning("After DIR Response", "CREA CONNECTION STATUS = " + Fenvato.Garrino.GarrinoConnection.Instance.CREAConnectionStatus.ToString(), Name);
                    return receivedXmlResponse;
                }
            }
            // Reached only when the host returned null or an empty string.
            return null;
        }

        /// <summary>
        /// Method to get Observable Ob Fees information including InBoundflight with the group of segments as input.
        /// </summary>
        /// <param name="segments">Segments</param>
        /// <param name="airfiledfareQuote">AirFiledFareQuote</param>
        /// <param name="dispLocn">Custom Organization Id for Airport location of Destination</param>
        /// <returns>Returns a dictionay of observable Ob feesdetails </returns>
        public override IDictionary<string, Object> GetObFeesdetails(Collection<AirSegment> segments, AirFiledFareQuote airfiledfareQuote, IataLocation dispLocn) {
            // Always returns null, so callers have to handle the absence of a dictionary.
            return null;
        }

        /// <summary>
        /// Method to Update Air Segment In Pnr Apollo and Elsavan
        /// </summary>
        /// <param name="segment">segement</param>
        /// <param name="newSegmentDepartureDate">newSegmentDepartureDate</param>
        /// <param name="newBookingClass">newBookingClass</param>
        /// <param name="newSegmentStatusCode">newSegmentStatusCode</param>
        /// <param name="isApollo">Apollo</param>
        /// <returns>List<string></string></returns>
        public override List<string> UpdateAirSegmentInPnrApolloElsavan(AirSegment segment, DateTime newSegmentDepartureDate, string newBookingClass, string newSegmentStatusCode = null, bool isApollo = false) {
            List<string> commands = new List<string>();
            // Always returns an empty list, so no commands are produced.
            return commands;
        }

        /// <summary>
        /// Method to call ChangePassword.
        /// </summary>
        /// <param name="newPassword">Password which needs to be set</param>
        /// <returns>
        /// Returns string as response
        /// </returns>
        public string ChangePassword(string newPassword) {
            // Always returns an empty string, and nothing is sent to the host.
            return string.Empty;
        }

        /// <summary>
        /// This method is intended to permit an orderly, efficient and responsible disconnect strategy.
        /// It is important for the integrity of the process to call this method before exiting any process that has called the constructor.
        /// </summary>
        public override void DisconnectFromHost() {
            // Disconnects the shared singleton, which affects every factory instance using it, not
            // only this one.
            Fenvato.Garrino.GarrinoConnection.Instance.Disconnect();
        }
        #endregion
    }
}
