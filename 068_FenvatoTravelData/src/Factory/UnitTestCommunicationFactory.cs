/*
 * Stands in for the host communication factory in unit tests: operations are answered from XML
 * that the test registered beforehand, and most of them first record a call under a name together
 * with its arguments. Tests register XML as a node, XDocument, file path or string, keyed by a
 * type, with typeof(object) as the fallback key. Each override looks up the entry for its type
 * argument, or the fallback, and hands it to the parsing helpers. The key it used is kept in
 * lastResponseType, so a later SendXmlRequest returns that same XML. Tests then inspect
 * MethodCallsCount and GetMethodCalls and reset with EmptyTestData; responses must be registered
 * before an operation runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Linq;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.HostAccess;
using Fenvato.TravelData.Factory.Elsavan;
using Fenvato.TravelData.Request;
using Fenvato.TravelData.Search;
using Fenvato.TravelData.Response;

namespace Fenvato.TravelData.Factory
{
    /// <summary>
    /// Operations from the IProviderInternal interfaces only.
    /// </summary>
    public class UnitTestCommunicationFactory : ElsavanFactory
    {
        /// <summary>
        /// This class is used to verify the method calls on the UnitTest Factory
        /// Used by FareQuote tests, for example.
        /// </summary>
        public class MethodCallInfo
        {
            /// <summary>
            /// One recorded name/value pair. The pairs are kept in a list rather than a dictionary,
            /// so the same name can be added more than once.
            /// </summary>
            private class ParameterValueInfo
            {
                public string ParamName { get; set; }
                public object ParamValue { get; set; }
            }
            readonly string methodName;

            /// <summary>
            /// Holds the pairs in the order WithParameter added them. It is never cleared, so a
            /// record only grows.
            /// </summary>
            readonly List<ParameterValueInfo> parameters;

            public string MethodName { get { return methodName; } }
            /// <summary>
            /// A record starts with no parameters; AddMethodCall creates one per recorded call and
            /// returns it for chaining.
            /// </summary>
            public MethodCallInfo(string method)
            {
                methodName = method;
                parameters = new List<ParameterValueInfo>();
            }
            /// <summary>
            /// Returns the same instance, so overrides can chain
            /// AddMethodCall(...).WithParameter(...).WithParameter(...) into one record.
            /// </summary>
            public MethodCallInfo WithParameter(string paramName, Object paramValue)
            {
                parameters.Add(new ParameterValueInfo() { ParamName = paramName, ParamValue = paramValue });
                return this;
            }
            /// <summary>
            /// Uses exact, case-sensitive string equality. The name must match the string the
            /// override passed, which may differ from the C# parameter name (GetFares records
            /// "airSearch").
            /// </summary>
            public bool HasParamOfName(string name)
            {
                return parameters.Any(p => p.ParamName == name);
            }

            /// <summary>
            /// Single throws InvalidOperationException when no pair or more than one pair has this
            /// name. Check HasParamOfName first when a record may lack the parameter. Records made
            /// by RetrievePersonalClientFiles hold one parameter each, so asking the first of them
            /// for "pcc" throws.
            /// </summary>
            public object ParameterValue(string name)
            {
                return parameters.Single(p => p.ParamName == name).ParamValue;
            }
        }

        /// <summary>
        /// Keyed by the string passed to AddMethodCall, which is not always the running method's
        /// name; QueueSignIn records under "CreateQueueSignonRequest". Each list holds one
        /// MethodCallInfo per AddMethodCall, in call order.
        /// </summary>
        private Dictionary<string, List<MethodCallInfo>> methodCalls;

        /// <summary>
        /// All three stores start empty, so any operation run before a matching or fallback
        /// response is registered fails on lookup.
        /// </summary>
        public UnitTestCommunicationFactory()
        {
            this.responses = new Dictionary<Type, XmlNode>();
            this.requests = new Dictionary<Type, XmlNode>();
            this.methodCalls = new Dictionary<string, List<MethodCallInfo>>();

        }

        /// <summary>
        /// Register a new response node for this factory
        /// </summary>
        /// <param name="node">response node to test with</param>
        /// <returns>this factory instance (fluent)</returns>
        public UnitTestCommunicationFactory WithResponse(XmlNode node)
        {
            // Registers under typeof(object), the fallback key that TryToGetResponse uses for any
            // type without its own entry. The node is stored by reference.
            this.WithResponse(typeof(object), node);
            return this;
        }

        /// <summary>
        /// Register a new response node for this factory
        /// </summary>
        /// <param name="node">response node to test with</param>
        /// <returns>this factory instance (fluent)</returns>
        public UnitTestCommunicationFactory WithResponse<T>(XmlNode node)
        {
            // T must equal the type argument the operation passes to TryToGetResponse.
            // RetrieveCurrentBookingFile, QueueSignIn and RetrieveBookingFile all look up
            // BookingFile, so they share one entry.
            this.WithResponse(typeof(T), node);
            return this;
        }

        /// <summary>
        /// Register a new response document for this factory
        /// </summary>
        /// <param name="document">response document to test with</param>
        /// <returns>this factory instance (fluent)</returns>
        public UnitTestCommunicationFactory WithResponse(XDocument document)
        {
            // Converts the XDocument into an XmlDocument through the private overload and stores
            // it under the fallback key.
            return this.WithResponse(typeof(Object), document);
        }

        /// <summary>
        /// Register a new response document for this factory
        /// </summary>
        /// <param name="document">response document to test with</param>
        /// <returns>this factory instance (fluent)</returns>
        public UnitTestCommunicationFactory WithResponse<T>(XDocument document)
        {
            return this.WithResponse(typeof(T), document);
        }

        /// <summary>
        /// Specify a test response file
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="xmlfile"></param>
        /// <returns></returns>
        public UnitTestCommunicationFactory WithResponse<T>(string xmlfile)
        {
            // The file is read now rather than when an operation runs, so a missing or malformed
            // file throws during setup.
            return this.WithResponse(typeof(T), xmlfile);
        }

        /// <summary>
        /// Specify a test request file
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="xmlfile"></param>
        /// <returns></returns>
        public UnitTestCommunicationFactory WithRequest<T>(string xmlfile)
        {
            // Stores into the request map, which only TryToGetRequest reads; GetLowCostFares needs
            // an entry there.
            return this.WithRequest(typeof(T), xmlfile);
        }

        /// <summary>
        /// Register a new response file for this factory
        /// </summary>
        /// <param name="xmlFile">response file path to test with</param>
        /// <returns>this factory instance (fluent)</returns>
        public UnitTestCommunicationFactory WithResponse(string xmlfile)
        {
            return this.WithResponse(typeof(object), xmlfile);
        }

        /// <summary>
        /// Register a new response stream for this factory
        /// </summary>
        /// <param name="xml">response xml to test with</param>
        /// <returns>this factory instance (fluent)</returns>
        public UnitTestCommunicationFactory WithResponseString(string xml)
        {
            // LoadXml parses at once, so malformed text throws XmlException during registration.
            return this.WithResponseString(typeof(object), xml);
        }

        /// <summary>
        /// Register a new response stream for this factory
        /// </summary>
        /// <param name="xml">response xml to test with</param>
        /// <returns>this factory instance (fluent)</returns>
        public UnitTestCommunicationFactory WithResponseString<T>(string xml)
        {
            return this.WithResponseString(typeof(T), xml);
        }

        /// <summary>
        /// Write-only. It lets a test choose which registered entry SendXmlRequest returns without
        /// running an operation. A type with no entry makes SendXmlRequest throw
        /// KeyNotFoundException; null makes it return null.
        /// </summary>
        public Type LastResponseType
        {
            set
            {
                lastResponseType = value;
            }
        }
        #region Private methods
        /// <summary>
        /// Register a new response stream for this factory
        /// </summary>
        /// <param name="xml">response xml to test with</param>
        /// <returns>this factory instance (fluent)</returns>
        private UnitTestCommunicationFactory WithResponseString(Type type, string xml)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities that the XML
            // references.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            this.WithResponse(type, doc);
            return this;
        }

        /// <summary>
        /// Register a new response document for this factory
        /// </summary>
        /// <param name="document">response document to test with</param>
        /// <returns>this factory instance (fluent)</returns>
        private UnitTestCommunicationFactory WithResponse(Type type, XDocument document)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // The reader is disposed once the DOM is built; the XmlDocument keeps no link to the
            // source XDocument.
            using (XmlReader reader = document.CreateReader())
            {
                doc.Load(reader);
            }
            this.WithResponse(type, doc);
            return this;
        }

        /// <summary>
        /// Specify a response file for the type given
        /// </summary>
        /// <param name="type"></param>
        /// <param name="xmlfile"></param>
        /// <returns></returns>
        private UnitTestCommunicationFactory WithResponse(Type type, string xmlfile)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // Load(string) treats the argument as a URL or file path, so a relative path resolves
            // against the process's current directory.
            doc.Load(xmlfile);
            this.WithResponse(type, doc);
            return this;
        }

        /// <summary>
        /// Register a new response node for this factory
        /// </summary>
        /// <param name="node">response node to test with</param>
        /// <returns>this factory instance (fluent)</returns>
        private UnitTestCommunicationFactory WithResponse(Type type, XmlNode node)
        {
            // Replace-or-add: registering the same type again overwrites the earlier node, so the
            // last registration wins.
            if (this.responses.ContainsKey(type))
            {
                this.responses[type] = node;
            }
            else
            {
                this.responses.Add(type, node);
            }
            return this;
        }

        /// <summary>
        /// Specify a test request file
        /// </summary>
        /// <param name="type"></param>
        /// <param name="xmlfile"></param>
        /// <returns></returns>
        private UnitTestCommunicationFactory WithRequest(Type type, string xmlfile)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(xmlfile);
            this.WithRequest(type, doc);
            return this;
        }

        /// <summary>
        /// Register a new request node for this factory
        /// </summary>
        /// <param name="node">request node</param>
        /// <returns>this factory instance (fluent)</returns>
        private UnitTestCommunicationFactory WithRequest(Type type, XmlNode node)
        {
            // Same replace-or-add rule as for responses: a later request registered for a type
            // replaces the earlier one.
            if (this.requests.ContainsKey(type))
            {
                this.requests[type] = node;
            }
            else
            {
                this.requests.Add(type, node);
            }
            return this;
        }
        #endregion

        /// <summary>
        /// Inter-factory must define this also.
        /// </summary>
        /// <param name="request">The generated XmlNode for the request</param>
        /// <returns>The response from the GDS</returns>
        protected virtual XmlNode SendSessionedXmlRequest(XmlNode request)
        {
            // Rejects null before delegating. SendXmlRequest ignores the request's content and
            // returns the response last chosen by lookup.
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            return this.SendXmlRequest(request);
        }

        /// <summary>
        /// For test usage, indicates how many times a method is called.
        /// </summary>
        /// <param name="methodName"></param>
        /// <returns></returns>
        public int MethodCallsCount(string methodName)
        {
            // Returns 0 for names never recorded instead of throwing. It counts records, not
            // invocations, so one RetrievePersonalClientFiles call adds 5 and one
            // GetHotelRoomAvailability call adds 2.
            if (!methodCalls.ContainsKey(methodName))
            {
                return 0;
            }
            return methodCalls[methodName].Count;
        }

        /// <summary>
        /// For test usage only, removes all recorded responses and method calls.
        /// </summary>
        public void EmptyTestData()
        {
            // Only responses and call records are cleared. Registered requests and
            // lastResponseType survive, so a SendXmlRequest after this throws KeyNotFoundException
            // until something is registered again under that type.
            responses.Clear();
            methodCalls.Clear();
        }

        /// <summary>
        /// For test usage, retrieves the method call lines.
        /// </summary>
        /// <param name="methodName">Method to query</param>
        /// <returns></returns>
        public IEnumerable<MethodCallInfo> GetMethodCalls(string methodName)
        {
            // Returns null, not an empty sequence, for unknown names. The result is the live
            // internal list, so calls made afterwards show up in it.
            if (!methodCalls.ContainsKey(methodName))
            {
                return null;
            }
            return methodCalls[methodName];
        }

        /// <summary>
        /// Retrieves the current booking file from the host
        /// </summary>
        /// <returns>A Booking File Object</returns>
        public override BookingFile RetrieveCurrentBookingFile()
        {
            // The pattern most overrides follow: record the call, fetch the XML for the result
            // type or the fallback, and parse it with the shared helper, passing ApolloMode
            // through.
            AddMethodCall("RetrieveCurrentBookingFile");
            XmlNode xmlResponse = TryToGetResponse<BookingFile>();
            return BookingFileRetrievalHelper.ParseBookingFileResponse(xmlResponse, this.ApolloMode);
        }

        /// <summary>
        /// Adds a new Car segment to the PNR.
        /// </summary>
        /// <param name="carRentalSegment">Given Car segment to be added to PNR</param>
        /// <param name="bookingParameters">Contains the negotiated rates and Corporate ID to be added with the segment</param>
        /// <param name="segmentPosition">Contains the segment positions at which the new segment will added.</param>
        /// <param name="isPassive">If true, adds segment as passive.</param>
        /// <returns></returns>
        public override BookingFileResponse BookCarSegment(CarRentalSegment carRentalSegment, CarBookingParameters bookingParameters, int segmentPosition, bool isPassive)
        {
            // The helper fills a fresh response object in place rather than returning one.
            AddMethodCall("BookCarSegment");
            XmlNode xmlResponse = TryToGetResponse<BookingFileResponse>();
            var response = new BookingFileResponse();
            Fenvato.TravelData.Factory.Elsavan.BookingFileCreationHelper.ParseCarSegmentSellResponse(xmlResponse, response);
            return response;
        }

        public override BookingFileSearchResultCollection FindBookingFiles(
                         string passengerName,
                         bool nameRelatesToInfant,
                         bool nameRelatesToGroup,
                         DateTime departureDate,
                         bool searchBranches,
                         string branchPcc,
            Fenvato.TravelData.Gds host)
        {
            // Every argument is stored under its own name on one record, so a test can read, for
            // example, ParameterValue("departureDate"). host is also passed on to the parser.
            AddMethodCall("FindBookingFiles")
                .WithParameter("passengerName", passengerName)
                .WithParameter("nameRelatesToInfant", nameRelatesToInfant)
                .WithParameter("nameRelatesToGroup", nameRelatesToGroup)
                .WithParameter("departureDate", departureDate)
                .WithParameter("searchBranches", searchBranches)
                .WithParameter("branchPcc", branchPcc)
                .WithParameter("host", host);
            XmlNode xmlResponse = TryToGetResponse<BookingFileSearchResultCollection>();
            return BookingFileRetrievalHelper.ParseBookingFileSearchResponse(xmlResponse, host, this.ApolloMode);
        }

        public override ReadOnlyCollection<string> GetFareRules(AirTariff airTariff, int paragraphNumber = 0)
        {
            // paragraphNumber is recorded even when the caller relies on its default of 0.
            AddMethodCall("GetFareRules")
                .WithParameter("airTariff", airTariff)
                .WithParameter("paragraphNumber", paragraphNumber);
            XmlNode xmlResponse = TryToGetResponse<ReadOnlyCollection<string>>();
            return FaresHelper.ParseAirFareRulesResponse(xmlResponse).AsReadOnly();
        }

        public override AirfareResponse GetFares(AirfareSearch airfareSearch)
        {
            // Recorded under "airSearch", so tests must query that string rather than
            // "airfareSearch".
            AddMethodCall("GetFares")
                .WithParameter("airSearch", airfareSearch);
            XmlNode xmlResponse = TryToGetResponse<AirfareResponse>();
            return FaresHelper.ParseAirFareResponse(xmlResponse);
        }

        public override BookingFile RetrieveCurrentBookingFile(Collection<int> filedFareQuoteNumbers)
        {
            // Shares the "RetrieveCurrentBookingFile" list and the BookingFile response with the
            // parameterless overload. Only this overload records filedFareQuoteNumbers, so
            // HasParamOfName tells the two apart.
            AddMethodCall("RetrieveCurrentBookingFile")
                .WithParameter("filedFareQuoteNumbers", filedFareQuoteNumbers);
            XmlNode xmlResponse = TryToGetResponse<BookingFile>();
            return BookingFileRetrievalHelper.ParseBookingFileResponse(xmlResponse, this.ApolloMode);
        }

        public override ClientFileResponse RetrievePersonalClientFiles(
            bool gdsIsApollo,
            string pcc,
            string businessTitle,
            string personalTitle,
            bool includeOtherFiles)
        {
            // Each AddMethodCall creates a new record, so one invocation adds five records of one
            // parameter each under this name.
            AddMethodCall("RetrievePersonalClientFiles").WithParameter("gdsIsApollo", gdsIsApollo);
            AddMethodCall("RetrievePersonalClientFiles").WithParameter("pcc", pcc);
            AddMethodCall("RetrievePersonalClientFiles").WithParameter("businessTitle", businessTitle);
            AddMethodCall("RetrievePersonalClientFiles").WithParameter("personalTitle", personalTitle);
            AddMethodCall("RetrievePersonalClientFiles").WithParameter("includeOtherFiles", includeOtherFiles);
            XmlNode xmlResponse = TryToGetResponse<ClientFileResponse>();
            return ClientFileHelper.ParseClientFileResponse(xmlResponse);
        }

        public override ClientFileResponse RetrieveBusinessClientFiles(
            bool gdsIsApollo,
            string pcc,
            string businessTitle,
            bool includeAgencyFile)
        {
            // Records under "RetrievePersonalClientFiles", four single-parameter records per call,
            // so these calls are counted together with RetrievePersonalClientFiles.
            AddMethodCall("RetrievePersonalClientFiles").WithParameter("gdsIsApollo", gdsIsApollo);
            AddMethodCall("RetrievePersonalClientFiles").WithParameter("pcc", pcc);
            AddMethodCall("RetrievePersonalClientFiles").WithParameter("businessTitle", businessTitle);
            AddMethodCall("RetrievePersonalClientFiles").WithParameter("includeAgencyFile", includeAgencyFile);
            XmlNode xmlResponse = TryToGetResponse<ClientFileResponse>();
            return ClientFileHelper.ParseClientFileResponse(xmlResponse);
        }

        public override ClientFileResponse MoveClientFileLinesToBookingFile(bool gdsIsApollo, string pcc, string businessTitle, string personalTitle, int[] lineNumbers)
        {
            // Adds five single-parameter records under "RetrievePersonalClientFiles"; the
            // lineNumbers array is stored by reference.
            AddMethodCall("RetrievePersonalClientFiles").WithParameter("gdsIsApollo", gdsIsApollo);
            AddMethodCall("RetrievePersonalClientFiles").WithParameter("pcc", pcc);
            AddMethodCall("RetrievePersonalClientFiles").WithParameter("businessTitle", businessTitle);
            AddMethodCall("RetrievePersonalClientFiles").WithParameter("personalTitle", personalTitle);
            AddMethodCall("RetrievePersonalClientFiles").WithParameter("lineNumbers", lineNumbers);
            XmlNode xmlResponse = TryToGetResponse<ClientFileResponse>();
            return ClientFileHelper.ParseClientFileResponse(xmlResponse);
        }

        public override BookingFile QueueSignIn(string pcc, int queueNumber, string queueCategoryCode, int dateRange)
        {
            // Accepts 0 through 99 inclusive. Anything else throws before a call is recorded or a
            // response is read.
            if (queueNumber < 0 || queueNumber > 99)
            {
                throw new ArgumentException("Queue number must be between 1 and 99.", "queueNumber");
            }

            // dateRange is not recorded.
            AddMethodCall("CreateQueueSignonRequest")
                .WithParameter("pcc", pcc)
                .WithParameter("queueNumber", queueNumber)
                .WithParameter("queueCategoryCode", queueCategoryCode);
            XmlNode xmlResponse = TryToGetResponse<BookingFile>();
            BookingFile bf = BookingFileRetrievalHelper.ParseBookingFileResponse(xmlResponse, this.ApolloMode);
            // An empty booking file becomes an exception only when the whole InnerText is exactly
            // one of the two phrases. InnerText joins all descendant text, so "<R>FIN OR IGN</R>"
            // throws. Any other empty result returns null to the caller.
            if (bf.BookingFileContainsNoData)
            {
                if (xmlResponse.InnerText == "FINISH OR IGNORE" || xmlResponse.InnerText == "FIN OR IGN")
                {
                    throw new InvalidOperationException("Check that you are not already signed on to a queue.");
                }
                else
                {
                    bf = null;
                }
            }
            return bf;
        }

        public override BookingFile RetrieveBookingFile(string recordLocator)
        {
            // Recorded under "RetrievePersonalClientFiles" with the record locator as its only
            // parameter.
            AddMethodCall("RetrievePersonalClientFiles")
                .WithParameter("recordLocator", recordLocator);
            XmlNode xmlResponse = TryToGetResponse<BookingFile>();
            return BookingFileRetrievalHelper.ParseBookingFileResponse(xmlResponse, this.ApolloMode);
        }

        public override QueueListResponse ListQueues(string pcc)
        {
            // Only the pcc is recorded; the parser builds the queue list from the registered XML.
            AddMethodCall("ListQueues")
                .WithParameter("pcc", pcc);
            XmlNode xmlResponse = TryToGetResponse<QueueListResponse>();
            return QueueHelper.ParseListQueuesResponse(xmlResponse);
        }

        public override ReadOnlyCollection<QueueBookingFile> ListBookingFilesOnQueue(string pcc, int queueNumber, string queueCategoryCode, int dateRange, out bool areMoreBookingFiles, bool getMore = false)
        {
            // dateRange and getMore are not recorded. areMoreBookingFiles comes only from the
            // registered XML, whatever getMore is.
            AddMethodCall("ListBookingFilesOnQueue")
                .WithParameter("pcc", pcc)
                .WithParameter("queueNumber", queueNumber)
                .WithParameter("queueCategoryCode", queueCategoryCode);
            XmlNode xmlResponse = TryToGetResponse<ReadOnlyCollection<QueueBookingFile>>();
            return QueueHelper.ParseListBookingFilesResponse(xmlResponse, out areMoreBookingFiles);
        }

        public override ClientFileResponse RetrieveAgencyClientFile(bool gdsIsApollo, string pcc)
        {
            // Both arguments go on one record, unlike the other client-file operations.
            AddMethodCall("RetrieveAgencyClientFile")
                .WithParameter("gdsIsApollo", gdsIsApollo)
                    .WithParameter("pcc", pcc);
            XmlNode xmlRequest = TryToGetResponse<ClientFileResponse>();
            return ClientFileHelper.ParseClientFileResponse(xmlRequest);
        }

        public override ChangeWorkAreaResponse ChangeWorkArea(string areaCode)
        {
            AddMethodCall("ChangeWorkArea")
                .WithParameter("areaCode", areaCode);
            XmlNode xmlResponse = TryToGetResponse<ChangeWorkAreaResponse>();
            var response = new ChangeWorkAreaResponse();

            // Informational and error text are read from fixed paths anywhere in the response.
            response.InformationalText = xmlResponse.ToString("//SecurityMessage/Text");
            response.ErrorText = xmlResponse.ToString("//HostApplicationError/Text");
            // Session information is parsed only when no error text was found, so an error
            // response leaves SessionInformation unset by this method.
            if (String.IsNullOrEmpty(response.ErrorText))
            {
                response.SessionInformation = GeneralHelper.ParseSessionInfoResponse(xmlResponse);
            }

            return response;
        }

        #region Private methods
        /// <summary>
        /// Creates the list for a name on first use. It always appends a new record, so repeated
        /// calls with the same name never merge.
        /// </summary>
        private MethodCallInfo AddMethodCall(string methodName)
        {
            if (!methodCalls.ContainsKey(methodName))
            {
                methodCalls[methodName] = new List<MethodCallInfo>();
            }
            MethodCallInfo methodInfo = new MethodCallInfo(methodName);
            methodCalls[methodName].Add(methodInfo);
            return methodInfo;
        }

        /// <summary>
        /// Tries the exact type first, then typeof(object). If only WithResponse(node) was
        /// registered, every operation gets that node. If neither key exists, the indexer throws
        /// KeyNotFoundException. The key actually used, not T, is stored, so after a fallback
        /// lastResponseType is typeof(object).
        /// </summary>
        private XmlNode TryToGetResponse<T>()
        {
            Type key = responses.ContainsKey(typeof(T)) ? typeof(T) : typeof(Object);
            lastResponseType = key;
            return responses[key];
        }

        /// <summary>
        /// Same exact-then-fallback lookup over the request map, with the same KeyNotFoundException
        /// when neither key is registered.
        /// </summary>
        private XmlNode TryToGetRequest<T>()
        {
            Type key = requests.ContainsKey(typeof(T)) ? typeof(T) : typeof(Object);
            lastRequestType = key;
            return requests[key];
        }


        private IDictionary<Type, XmlNode> responses;
        private IDictionary<Type, XmlNode> requests;
        /// <summary>
        /// Set by every TryToGetResponse and by the LastResponseType setter; read by
        /// SendXmlRequest.
        /// </summary>
        private Type lastResponseType;
        private Type lastRequestType;
        #endregion

        /// <summary>
        /// Reads the dictionary again on each call, so re-registering that type after a lookup
        /// changes what is returned. It returns null before any lookup has happened.
        /// </summary>
        protected override XmlNode SendXmlRequest(XmlNode request)
        {
            if (lastResponseType != null)
            {
                return responses[lastResponseType];
            }
            else
            {
                return null;
            }
        }

        public override string Name
        {
            // GetLowCostFares copies this value into the response's FactoryName.
            get { return "UNITTEST"; }
        }

        public override ReadOnlyCollection<string> SendTerminalCommand(string terminalEntry, string moveDownCharacters, string stopAtThisValue, string moreIndicator, string sessionToken, bool removeDuplicateLines)
        {
            // All six arguments are recorded on one record, including flags that the canned
            // response ignores.
            AddMethodCall("SendTerminalCommand")
                .WithParameter("terminalEntry", terminalEntry)
                .WithParameter("moveDownCharacters", moveDownCharacters)
                .WithParameter("stopAtThisValue", stopAtThisValue)
                .WithParameter("moreIndicator", moreIndicator)
                .WithParameter("sessionToken", sessionToken)
                .WithParameter("removeDuplicateLines", removeDuplicateLines);
            XmlNode xmlResponse = TryToGetResponse<ReadOnlyCollection<string>>();
            // The node is serialised back to text so GetResponseLines can swap marker elements as
            // strings before parsing again.
            List<string> lines = this.GetResponseLines(xmlResponse.OuterXml);
            return new ReadOnlyCollection<string>(lines);
        }

        /// <summary>
        /// Each direct child of the root becomes one line through its InnerText. For example,
        /// "&lt;R&gt;&lt;L&gt;A&lt;/L&gt;&lt;L&gt;B&lt;/L&gt;&lt;/R&gt;" gives ["A", "B"].
        /// </summary>
        private List<string> GetResponseLines(string responseString)
        {
            var collection = new List<string>();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;

            // XmlDocument doesn't like nonentitized XML chars. In this case,
            // we're replacing the PILLOW and TABSTOPS characters.
            responseString = responseString.Replace("<PILLOW/>", this.PillowCharacter);
            // The replacements match only this exact text, with no space before the slash.
            responseString = responseString.Replace("<TABSTOP/>", "·");
            // The inserted "&gt;" is an entity, so after LoadXml it appears in InnerText as ">".
            responseString = responseString.Replace("<EOM/>", "&gt;");
            responseString = responseString.Replace("<SOM/>", "&gt;");

            doc.LoadXml(responseString);

            // Only the root's direct children count; deeper markup inside a child is flattened
            // into that child's single line.
            XmlNodeList nodes = doc.DocumentElement.ChildNodes;
            foreach (XmlNode node in nodes)
            {
                collection.Add(node.InnerText);
            }

            // Text directly inside the root is a child node too, so "<R>hi</R>" yields one line.
            // Only a root with no children, such as "<R/>", reaches this throw.
            if (collection.Count == 0)
            {
                throw new DesktopResponseNullException("Could not retrieve data from Elsavan Desktop with the given parameters.");
            }

            return collection;
        }

        public string PillowCharacter
        {
            get
            {
                // Elsavan uses '@' as the pillow character and Apollo mode uses '¤'. Only
                // SendTerminalCommand reads this value.
                string result = "@"; // for now, for elsavan
                // Evaluated on every read, so changing ApolloMode between calls changes the
                // substitution.
                if (ApolloMode)
                {
                    result = "¤";
                }
                return result;
            }
        }

        public override BookingFileResponse BookAirSegments(Collection<AirSegment> segments, int numberOfSeats, int? segmentPosition, Collection<int> segmentsToCancel)
        {
            // No call is recorded, so MethodCallsCount("BookAirSegments") stays 0. Only segments
            // reaches the parser; seat count and positions are ignored.
            XmlNode xmlResponse = TryToGetResponse<BookingFileResponse>();
            var response = new BookingFileResponse();

            Fenvato.TravelData.Factory.Elsavan.BookingFileCreationHelper.ParseAirSegmentSellResponse(xmlResponse, segments, response);

            return response;
        }

        public override BookingFileResponse InvoiceRemarkAdd(BookingFileInvoiceRemark invoiceRemark)
        {
            // No call is recorded; the secondary-response parser fills a fresh response.
            XmlNode xmlResponse = TryToGetResponse<BookingFileResponse>();
            var response = new BookingFileResponse();
            
            Fenvato.TravelData.Factory.Elsavan.BookingFileCreationHelper.ParseSecondaryResponse(xmlResponse, response);

            return response;
        }

        public override CarAvailabilityResponse GetCarAvailability(CarAvailabilitySearch availabilitySearch)
        {
            AddMethodCall("GetCarAvailability")
                .WithParameter("availabilitySearch", availabilitySearch);
            // The parser receives the original search and this factory along with the XML.
            XmlNode xmlRequest = TryToGetResponse<CarAvailabilityResponse>();
            var response = CarHelper.ParseAvailabilityResponse(xmlRequest, availabilitySearch, this);

            return response;
        }

        public override SessionInformation GetSessionInformation()
        {
            // No call is recorded; the response is looked up under SessionInformation or the
            // fallback.
            XmlNode xmlResponse = TryToGetResponse<SessionInformation>();
            return GeneralHelper.ParseSessionInfoResponse(xmlResponse);
        }

        public override DateTime GetLocalDateTime(IataLocation location)
        {
            // The call is recorded before the null check, so a null location still adds a record
            // before ArgumentNullException is thrown.
            AddMethodCall("GetLocalDateTime")
                .WithParameter("location", location);
            if (location == null)
            {
                throw new ArgumentNullException("location");
            }
            // Keyed by DateTime, so register WithResponse<DateTime> to give this operation its own
            // XML.
            XmlNode xmlResponse = TryToGetResponse<DateTime>();
            return GeneralHelper.ParseLocalDateTimeResponse(xmlResponse);
        }

        public override HotelResponse GetHotelAvailability(HotelSearch hotelSearch)
        {
            AddMethodCall("GetHotelAvailability")
                .WithParameter("hotelSearch", hotelSearch);
            // Shares the HotelResponse entry with GetHotelList and GetHotelRoomAvailability unless
            // the test re-registers between calls.
            XmlNode xmlResponse = TryToGetResponse<HotelResponse>();

            HotelResponse response = HotelHelper.ParseHotelAvailabilityResponse(xmlResponse, hotelSearch);
            return response;
        }

        public override HotelResponse GetHotelList(HotelSearch hotelSearch)
        {
            AddMethodCall("GetHotelList")
                .WithParameter("hotelSearch", hotelSearch);
            XmlNode xmlResponse = TryToGetResponse<HotelResponse>();

            HotelResponse response = HotelHelper.ParseHotelListResponse(xmlResponse, hotelSearch);
            return response;
        }

        public override HotelProperty GetHotelRoomAvailability(HotelSearch hotelSearch, HotelProperty hotelProperty)
        {
            // Arguments are checked before recording, so a rejected call leaves no record, unlike
            // GetLocalDateTime.
            if (hotelSearch == null)
            {
                throw new ArgumentNullException("hotelSearch");
            }
            if (hotelProperty == null)
            {
                throw new ArgumentNullException("hotelProperty");
            }

            // Two separate records per call: the first holds hotelSearch and the second
            // hotelProperty.
            AddMethodCall("GetHotelRoomAvailability")
                .WithParameter("hotelSearch", hotelSearch);
            AddMethodCall("GetHotelRoomAvailability")
                .WithParameter("hotelProperty", hotelProperty);
            XmlNode xmlResponse = TryToGetResponse<HotelResponse>();

            // The caller's property is mutated: its rooms are replaced by those parsed from the
            // XML, and the same instance is returned.
            hotelProperty.RoomList.Clear();
            HotelHelper.ParseHotelRoomAvailabilityResponse(xmlResponse, hotelProperty);

            return hotelProperty;
        }

        /// <summary>
        /// Not an override and records no call; it reads the TravelScreenSellPreferences entry or
        /// the fallback.
        /// </summary>
        public TravelScreenSellPreferences GetTravelScreenHotelSellPreferences(HotelProperty property)
        {
            TravelScreenHelper.CreateHotelSellPreferencesRetrievalRequest(property, String.Empty);
            XmlNode xmlResponse = TryToGetResponse<TravelScreenSellPreferences>();
            TravelScreenSellPreferences response = TravelScreenHelper.ParseHotelSellPreferencesResponse(xmlResponse);
            return response;
        }


        public override BookingFileResponse BookHotelSegment(HotelRoom hotelRoom, HotelBookingParameters bookingParameters)
        {
            // No call is recorded; the hotel sell parser fills a fresh response.
            XmlNode xmlResponse = TryToGetResponse<BookingFileResponse>();
            var response = new BookingFileResponse();
            Fenvato.TravelData.Factory.Elsavan.BookingFileCreationHelper.ParseHotelSegmentSellResponse(xmlResponse, response);
            return response;
        }

        public override LowCostFareResponse GetLowCostFares(LowCostFareSearch lowCostFareSearch)
        {
            // A request must also be registered under LowCostFareSearch or typeof(object);
            // otherwise TryToGetRequest throws KeyNotFoundException.
            AddMethodCall("GetLowCostFares")
                .WithParameter("lowCostFareSearch", lowCostFareSearch);
            XmlNode xmlRequest = TryToGetRequest<LowCostFareSearch>();
            // The response is keyed by LowCostFareSearch, the search type, so tests register
            // WithResponse<LowCostFareSearch>.
            XmlNode xmlResponse = TryToGetResponse<LowCostFareSearch>();
            LowCostFareResponse response = LowFareHelper.ParseLowFareResponse(xmlResponse, lowCostFareSearch, this.FareQuoteExternalHelper);
            response.FactoryName = Name;
            return response;
        }

        public override HotelDescriptionResponse GetHotelDescriptionCategories(HotelDescriptionRequest hodRequest)
        {
            // The null check runs before recording, so a null request adds no record.
            if (hodRequest == null)
            {
                throw new ArgumentNullException("hotelDescriptionRequest");
            }

            AddMethodCall("GetHotelDescriptionCategories")
                .WithParameter("HotelDescriptionRequest", hodRequest);
            XmlNode xmlResponse = TryToGetResponse<HotelDescriptionResponse>();

            // The parser receives a stub HotelProperty built only from the request's property
            // identifier and check-in date.
            return HotelHelper.ParseHotelDescriptionKeywordResponse(xmlResponse,
                               new HotelProperty()
                                   {
                                       PropertyIdentifier = hodRequest.PropertyIdentifier,
                                       CheckInDate = hodRequest.CheckInDate,
                                       ProviderInfo = new ProviderInfo(
                                           "Fenvato",
                                           "Fenvato",
                                           null)
                                   });
        }
        public override HotelRules GetHotelRoomRules(HotelSearch hotelSearch, HotelRoom hotelRoom)
        {
            // Only hotelSearch is recorded; hotelRoom is neither recorded nor passed to the
            // parser.
            AddMethodCall("GetHotelRoomRules")
                .WithParameter("HotelSearch", hotelSearch);
            XmlNode xmlResponse = TryToGetResponse<HotelRules>();
            return HotelHelper.ParseHotelRulesResponse(xmlResponse);
        }
    }
}
