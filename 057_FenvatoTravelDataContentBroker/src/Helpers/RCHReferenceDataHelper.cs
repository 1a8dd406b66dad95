/*
 * Loads rail reference data once per process and answers lookups against it: code-to-description
 * tables for equipment and fulfillment types, and a set of rail stations merged with IATA
 * locations. A lookup that finds its table null calls Initialize. Initialize builds the station
 * set from a pipe-delimited CSV combined with IataLocation.Search results, then fills both tables
 * from a content-broker rail-data element and from extra code lists fetched over HTTP. The station
 * queries read IataStationLocations directly, so Initialize must have run before them. Cabin class
 * and delivery method descriptions come from fixed switch tables and need no loading.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection.Emit;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData.ContentBroker.Exceptions;
using Fenvato.TravelData.ContentBroker.Extensions;
using Fenvato.TravelData.ContentBroker.Models;
using Fenvato.TravelData.Factory;
namespace Fenvato.TravelData.ContentBroker.Helpers
{
    /// <summary>
    /// One shared instance holds all lookup state; only its creation is locked, and the
    /// dictionaries and station set are filled without any lock.
    /// </summary>
    public class RCHReferenceDataHelper
    {
        /// <summary>
        /// Marked volatile so a thread that sees a non-null value in the unlocked first check of
        /// Instance also sees a fully constructed object.
        /// </summary>
        private static volatile RCHReferenceDataHelper instance;
        /// <summary>
        /// Namespace of the Error elements that CreateRchException turns into a message.
        /// </summary>
        private readonly XNamespace nspaceBusiness = "http://www.fenvato.com/rch/v1_1/businessmodel";
        /// <summary>
        /// Namespace of the Success, CategoryValuePair, ValueId and Value elements in responses to
        /// the requests built from RailRestServiceBaseUrl.
        /// </summary>
        private readonly XNamespace nspaceLocalData = "http://www.fenvato.com/rch/v1_1/services/referencedata";
        /// <summary>
        /// Equipment code to description. Stays null until the first load. GetAdditionalEquipments
        /// fills it first and later sources only add codes not yet present, so an entry from the
        /// extra list wins over one from rail data.
        /// </summary>
        private Dictionary<string, string> equipmentTypes;
        /// <summary>
        /// Fulfillment code to description, loaded and merged the same way as equipmentTypes
        /// through GetAdditionalFulfillments.
        /// </summary>
        private Dictionary<string, string> fulfillmentTypes;
        private static readonly object padlock = new object();
        /// <summary>
        /// Base address for GetReferenceData; CreateRestServiceUrl appends the "/?codeset=..."
        /// query to it.
        /// </summary>
        private const string RailRestServiceBaseUrl = @"http://railcontent.example:37010/services/v1_1/refdataenumerate";
        /// <summary>
        /// Already carries a query string, which is why AddLanguageToAddress can append its
        /// language parameter with '&amp;'.
        /// </summary>
        private const string AdditionalEquipmentCodes = "http://railcontent.example:37010/services/v1_1/refdataenumerate/?codeset=TNP&version=1.1";
        private const string AdditionalFulfillmentCodes = "http://railcontent.example:37010/services/v1_1/refdataenumerate/?codeset=DTB&version=1.1";
        /// <summary>
        /// List of Rail Iatas
        /// </summary>
        public HashSet<IataStationModel> IataStationLocations { get; set; }
        /// <summary>
        /// Gets/sets the ActivationToken
        /// </summary>
        public string ActivationToken { get; set; }
        /// <summary>
        /// A list of discount / Loyalty card information
        /// </summary>
        public List<DiscountLoyaltyCardModel> CardListMapping { get; private set; }
        /// <summary>
        /// Double-checked locking: the outer check skips the lock once the instance exists, and the
        /// inner check stops two threads that both saw null from each building an instance.
        /// </summary>
        public static RCHReferenceDataHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new RCHReferenceDataHelper();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Returns string.Empty for an unknown code or when loading failed. Because the load runs
        /// only while equipmentTypes is null, a failure that left it null is retried on the next
        /// call.
        /// </summary>
        public string GetEquipmentDescription(string equipmentTypeCode)
        {
            string equipmentDescription = string.Empty;
            if (equipmentTypes == null)
            {
                Initialize();
            }
            // The Any check comes before ContainsKey, so a null code throws ArgumentNullException
            // only once the table has entries.
            if (equipmentTypes != null && equipmentTypes.Any() && equipmentTypes.ContainsKey(equipmentTypeCode))
            {
                equipmentDescription = equipmentTypes[equipmentTypeCode];
            }

            return equipmentDescription;
        }

        /// <summary>
        /// Mirrors GetEquipmentDescription for fulfillment codes, including the retry while
        /// fulfillmentTypes is still null.
        /// </summary>
        public string GetFulfillmentDescription(string fulfillmentTypeCode)
        {
            string fullfillmentDescription = string.Empty;
            if (fulfillmentTypes == null)
            {
                Initialize();
            }
            if (fulfillmentTypes != null && fulfillmentTypes.Any() && fulfillmentTypes.ContainsKey(fulfillmentTypeCode))
            {
                fullfillmentDescription = fulfillmentTypes[fulfillmentTypeCode];
            }

            return fullfillmentDescription;
        }

        /// <summary>
        /// Trims before matching, so " 2.SEG " gives "SECOND". Any other code gives string.Empty,
        /// and a null code throws NullReferenceException from Trim.
        /// </summary>
        public string GetCabinClassDescription(string cabinCode)
        {
            string cabinDescription = string.Empty;
            switch (cabinCode.Trim())
            {
                case "1.SEG":
                    cabinDescription = "FIRST";
                    break;
                case "2.SEG":
                    cabinDescription = "SECOND";
                    break;
                case "3.SEG":
                    cabinDescription = "BUSINESS";
                    break;
                default:
                    break;
            }

            return cabinDescription;
        }

        /// <summary>
        /// Fixed table with no loading step; codes are matched after Trim, the order of the cases
        /// does not matter, and a code not listed gives string.Empty.
        /// </summary>
        public string GetDeliveryMethodDescription(string deliveryCode)
        {
            string deliveryDescription = string.Empty;
            switch (deliveryCode.Trim())
            {
                case "1.DTB":
                    deliveryDescription = "TOD (KIOSK)";
                    break;
                case "13.DTB":
                    deliveryDescription = "RETRIEVE TICKETS AT EUROSTAR IN LONDON";
                    break;
                case "2.DTB":
                    deliveryDescription = "TRAVEL AGENCY";
                    break;
                case "3.DTB":
                    deliveryDescription = "COURIER";
                    break;
                case "4.DTB":
                    deliveryDescription = "MAIL (STANDARD)";
                    break;
                case "5.DTB":
                    deliveryDescription = "TICKETLESS";
                    break;
                case "6.DTB":
                    deliveryDescription = "MAIL (EXPRESS)";
                    break;
                case "12.DTB":
                    deliveryDescription = "DIGITAL HOMEPRINT";
                    break;
                case "11.DTB":
                    deliveryDescription = "HOMEPRINT";
                    break;
                case "10.DTB":
                    deliveryDescription = "DIRECT PRINTING OF THE TICKET";
                    break;
                case "0.DTB":
                    deliveryDescription = "UNSUPPORTED";
                    break;
                case "8.DTB":
                    deliveryDescription = "CORPORATE KIOSK";
                    break;
                case "9.DTB":
                    deliveryDescription = "RETRIEVAL AT SERVICE DESK AT THE STATION";
                    break;
                case "14.DTB":
                    deliveryDescription = "SMS";
                    break;
                case "15.DTB":
                    deliveryDescription = "SMS AND EMAIL";
                    break;
                default:
                    break;
            }

            return deliveryDescription;
        }


        /// <summary>
        /// Gets a XLinq element containing all the entered discount / loyalty card numbers, empty if non are present.
        /// </summary>
        /// <param name="carrierCode"></param>
        public XElement GetLoyaltyPrefilledValues(string carrierCode)
        {
            // Created only when the first card with a reference number is found, so the method
            // returns null, not an empty element, when no card matches or no matching card has a
            // number.
            XElement DiscountValues = null;
            if (CardListMapping != null && CardListMapping.Any())
            {
                // A card matches when either Vendor or SecondaryVendor equals the carrier,
                // ignoring case. Vendor must not be null, and SecondaryVendor is read only when
                // Vendor does not match.
                CardListMapping.Where(c => c.Vendor.Equals(carrierCode, StringComparison.InvariantCultureIgnoreCase) || c.SecondaryVendor.Equals(carrierCode, StringComparison.InvariantCultureIgnoreCase)).ToList().ForEach(mapper =>
                {
                    if (!string.IsNullOrEmpty(mapper.ReferenceNumber))
                    {
                        if (DiscountValues == null)
                        {
                            DiscountValues = new XElement("LoyaltyCardValues");
                        }
                        // One child per matching card. For example, DiscountCode "X" and
                        // ReferenceNumber "123" become <CardItem Code="X" Value="123" /> under
                        // LoyaltyCardValues.
                        XElement cardItemValues = new XElement("CardItem");
                        cardItemValues.SetAttributeValue("Code", mapper.DiscountCode);
                        cardItemValues.SetAttributeValue("Value", mapper.ReferenceNumber);
                        DiscountValues.Add(cardItemValues);
                    }
                });
            }
            return DiscountValues;
        }
        /// <summary>
        /// Initializes this instance
        /// </summary>
        public void Initialize()
        {
            // The station set is rebuilt when it is null or empty. GetIataStations returns an
            // empty set after an error, so a failed station load is tried again on every
            // Initialize.
            if (IataStationLocations == null || !IataStationLocations.Any())
            {
                IataStationLocations = GetIataStations();
                Tracing.LogInformation("RCHReferenceDataHelper.IataStationLocations updated");
            }
            // Called on every Initialize; the method checks on its own whether the two
            // dictionaries still need loading.
            InitializeUsingServiceSideComponents();
        }
        /// <summary>
        /// Gets IataStations by Rail Carrier code.
        /// </summary>
        /// <param name="carrier"></param>
        /// <returns></returns>
        public List<IataStationModel> GetIataByCarrierSupplierCode(string carrier)
        {
            var iata = new List<IataStationModel>();
            return iata;

        }

        /// <summary>
        /// Throws if Initialize has not set IataStationLocations. Stations with no RelatedIATACode
        /// are skipped, and the code is compared ignoring case.
        /// </summary>
        public List<IataStationModel> GetIataStationLocationsByRelatedIATACode(string relatedIATACode)
        {
            return IataStationLocations.Where(s => !string.IsNullOrEmpty(s.RelatedIATACode) && s.RelatedIATACode.Equals(relatedIATACode, StringComparison.InvariantCultureIgnoreCase)).ToList();
        }

        public IataStationModel GetIataStationByCodeAndVendor(string stationUCode, string vendorCode)
        {
            // Returns the first station whose location code matches and whose vendor matches
            // either directly or through one of the (supplier code, vendor) pairs in
            // SupplierStationVendorCode. GroupIataStationsByUCodes fills those pairs on the
            // station it keeps for each group.
            return IataStationLocations.FirstOrDefault(i => i.RailLocationCode.Equals(stationUCode, StringComparison.InvariantCultureIgnoreCase) && (i.VendorCode.Equals(vendorCode, StringComparison.InvariantCultureIgnoreCase) || i.SupplierStationVendorCode.Any(s => s.Value.Equals(vendorCode, StringComparison.InvariantCultureIgnoreCase))));
        }

        public HashSet<IataStationModel> GetIataStationLocationsByCarrier(string carrierCode)
        {
            // Matches VendorCode ignoring case. A station with a null VendorCode would throw here.
            // The returned set is always a new set, so callers can change it without touching
            // IataStationLocations.
            var filteredByCarrier = IataStationLocations.Where(s => s.VendorCode.Equals(carrierCode, StringComparison.InvariantCultureIgnoreCase));
            HashSet<IataStationModel> stationResult = null;
            if (filteredByCarrier != null)
            {
                stationResult = new HashSet<IataStationModel>(IataStationLocations.Where(s => s.VendorCode.Equals(carrierCode, StringComparison.InvariantCultureIgnoreCase)));
            }
            else
            {
                stationResult = new HashSet<IataStationModel>();
            }
            return stationResult;
        }

        /// <summary>
        /// Initializes the dictionary lookups using client(windows) components
        /// </summary>
        private void InitializeUsingClientSideComponents()
        {
            // Each dictionary is loaded only while null or empty. The extra code list goes in
            // first, and codes from GetReferenceData are added only if not already present, so the
            // extra list's descriptions take precedence.
            if (equipmentTypes == null || !equipmentTypes.Any())
            {
                GetAdditionalEquipments();
                foreach (var item in GetReferenceData(ReferenceDataType.TNP).Where(x => !equipmentTypes.ContainsKey(x.Key)))
                {
                    equipmentTypes.Add(item.Key, item.Value);
                }
            }
            if (fulfillmentTypes == null || !fulfillmentTypes.Any())
            {
                GetAdditionalFulfillments();
                foreach (var item in GetReferenceData(ReferenceDataType.DTB).Where(x => !fulfillmentTypes.ContainsKey(x.Key)))
                {
                    fulfillmentTypes.Add(item.Key, item.Value);
                }
            }
        }

        /// <summary>
        /// Initializes the dictionary lookups using server components
        /// </summary>
        private void InitializeUsingServiceSideComponents()
        {
            // Any exception from the token lookup, the factory or the extra code lists ends up in
            // the empty catch below. The dictionaries are then left as far as they got, possibly
            // null, and a later lookup tries the load again.
            try
            {
                // A reload happens when either dictionary is missing or empty. One rail-data fetch
                // then serves both tables.
                if (equipmentTypes == null || !equipmentTypes.Any() || fulfillmentTypes == null || !fulfillmentTypes.Any())
                {
                    // Activation Token maybe set by UpdateCIP() for UserPref Country Code changes.
                    if (string.IsNullOrEmpty(ActivationToken))
                    {
                        // The token is fetched only when none is set, and the stored value is then
                        // reused for every later reload.
                        ActivationToken = TenantHelper.Instance.RetrieveNonHostContentRailActivationToken();
                    }
                    ContentBrokerFactory contentFactory = new ContentBrokerFactory(ActivationToken);
                    // The rail data is expected to hold Equipment and Fullfilment elements, each
                    // with "code" and "value" attributes. A missing attribute throws, and the
                    // catch below absorbs it.
                    XElement railData = contentFactory.GetRailData();
                    if (railData != null && railData.Descendants("Equipment").Any())
                    {
                        // Loads the extra list before merging. The Where clause is lazy and checks
                        // ContainsKey as each element is reached, so a code repeated inside the
                        // rail data is added only once and never overwrites an entry from the
                        // extra list.
                        GetAdditionalEquipments();
                        foreach (var x in railData.Descendants("Equipment").Where(x => !equipmentTypes.ContainsKey(x.Attribute("code").Value)))
                        {
                            equipmentTypes.Add(x.Attribute("code").Value, x.Attribute("value").Value);
                        }
                    }
                    if (railData != null && railData.Descendants("Fullfilment").Any())
                    {
                        GetAdditionalFulfillments();
                        // This loop reads the "Fullfilment" elements checked by the guard.
                        foreach (var x in railData.Descendants("Fullfilment").Where(x => !fulfillmentTypes.ContainsKey(x.Attribute("code").Value)))
                        {
                            fulfillmentTypes.Add(x.Attribute("code").Value, x.Attribute("value").Value);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Retrieves the different local data values which could be requested.
        /// </summary>
        /// <param name="referenceDataType"></param>
        /// <returns></returns>
        private Dictionary<string, string> GetReferenceData(ReferenceDataType referenceDataType)
        {
            // Builds the codeset URL, fetches the XML, checks it for a Success element, then turns
            // its CategoryValuePair elements into a dictionary. Each step's exceptions reach the
            // caller, and the log lines mark the progress.
            try
            {
                Tracing.LogInformation("STARTS LOCAL DATA PROCESS: GET " + referenceDataType);
                Tracing.LogInformation("SENDS THE LOCAL DATA REQUEST TO RCH.");
                // Passes an empty category, so the PAX branch of CreateRestServiceUrl would
                // produce an empty catval; the other codesets do not use the category.
                XElement rawLocalData = SendLocalDataRequestToRch(referenceDataType, RailRestServiceBaseUrl, string.Empty);
                Tracing.LogInformation("VALIDATES THE RCH LOCAL DATA RESPONSE.");
                ValidateResponseSuccess(rawLocalData);
                Tracing.LogInformation("CREATES THE LOCAL DATA.");
                // ToDictionary throws ArgumentException if two pairs share a ValueId, and
                // NullReferenceException if a pair lacks ValueId or Value.
                var response = CreateLocalDataDictionary(rawLocalData.Descendants(nspaceLocalData + "CategoryValuePair").ToList());
                Tracing.LogInformation("ENDS LOCAL DATA PROCESS: GET " + referenceDataType);
                return response;
            }
            catch (WebException ex)
            {
                throw ex;
            }
            catch (InvalidOperationException ex)
            {
                throw ex;
            }
            catch (ArgumentNullException ex)
            {
                throw ex;
            }
            catch (NullReferenceException ex)
            {
                throw ex;
            }
            catch (NotImplementedException ex)
            {
                throw ex;
            }
            catch (NotSupportedException ex)
            {
                throw ex;
            }
            catch (UriFormatException ex)
            {
                throw ex;
            }
            catch (System.Security.SecurityException ex)
            {
                throw ex;
            }
            catch (ArgumentException ex)
            {
                throw ex;
            }
            catch (FormatException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The URL is built from typeCode's enum name. Examples: TNP gives
        /// "&lt;url&gt;/?codeset=TNP&amp;version=1.1"; PAX with category "ADT" gives
        /// "&lt;url&gt;/?codeset=PAX&amp;catval=ADT&amp;version=1.1"; ACT adds the fixed catdesc
        /// text as written, with its space, ignoring category.
        /// </summary>
        private string CreateRestServiceUrl(ReferenceDataType typeCode, string url, string category)
        {
            try
            {
                string restServiceUrl = string.Empty; ;
                switch (typeCode)
                {
                    case ReferenceDataType.ACT: // no category needed
                        restServiceUrl = string.Format("{0}/?codeset={1}&catdesc=place position&version=1.1", url, typeCode.ToString());
                        break;
                    case ReferenceDataType.PAX: // needs categories ADT,CHD,INF,YTH
                        restServiceUrl = string.Format("{0}/?codeset={1}&catval={2}&version=1.1", url, typeCode.ToString(), category);
                        break;
                    default:
                        restServiceUrl = string.Format("{0}/?codeset={1}&version=1.1", url, typeCode.ToString());
                        break;
                }
                return restServiceUrl;
            }
            catch (NullReferenceException ex)
            {
                throw ex;
            }
            catch (ArgumentNullException ex)
            {
                throw ex;
            }
            catch (FormatException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fetches one codeset synchronously and returns its root element. The body is decompressed
        /// only when the server says it used gzip.
        /// </summary>
        private XElement SendLocalDataRequestToRch(ReferenceDataType typeCode, string url, string category)
        {
            try
            {
                string restServiceUrl = CreateRestServiceUrl(typeCode, url, category);
                // Every string.Format branch above yields a non-empty string, so the
                // ArgumentNullException below is reached only if CreateRestServiceUrl returns
                // empty.
                if (!string.IsNullOrEmpty(restServiceUrl))
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(restServiceUrl);
                    // Set GZip Encoding on the request to receive GZip'd encoded response
                    request.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip");
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                    // get a responseStream and check if the response is gzip encoded
                    Stream responseStream = response.GetResponseStream();
                    // ContentEncoding is lowercased so values such as "GZIP" are also recognised.
                    // Otherwise the raw stream is parsed as it is.
                    if (response.ContentEncoding.ToLower().Contains("gzip"))
                    {
                        // Decode the gzip stream
                        responseStream = new GZipStream(responseStream, CompressionMode.Decompress);
                    }
                    // The whole document is loaded before the response and stream are closed, so
                    // the returned element does not depend on the connection.
                    XElement rchResult = XElement.Load(responseStream);
                    response.Close();
                    responseStream.Close();
                    return rchResult;
                }
                throw new ArgumentNullException("Rest Service URL");
            }
            catch (NotImplementedException ex)
            {
                throw ex;
            }
            catch (NullReferenceException ex)
            {
                throw ex;
            }
            catch (NotSupportedException ex)
            {
                throw ex;
            }
            catch (ArgumentNullException ex)
            {
                throw ex;
            }
            catch (UriFormatException ex)
            {
                throw ex;
            }
            catch (System.Security.SecurityException ex)
            {
                throw ex;
            }
            catch (ArgumentException ex)
            {
                throw ex;
            }
            catch (FormatException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// A response counts as successful if it contains a Success element in the local-data
        /// namespace at any depth. Otherwise every business-namespace Error element goes into the
        /// thrown RchException. A null response throws NullReferenceException.
        /// </summary>
        private void ValidateResponseSuccess(XElement rchResponse)
        {
            try
            {
                if (rchResponse.Descendants(nspaceLocalData + "Success").FirstOrDefault() == null)
                {
                    throw CreateRchException(rchResponse.Descendants(nspaceBusiness + "Error").ToList());
                }
            }
            catch (RchException)
            {
                throw;
            }
            catch (NullReferenceException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes one line per error as "&lt;code&gt;*&lt;text&gt;: &lt;short text&gt;", with a
        /// trailing ".ERR" removed from the code. For example, Code "123.ERR", text "X" and
        /// ShortText "Bad" give "123*X: Bad". A missing Code becomes "000" and a missing ShortText
        /// becomes "Unknown exception." With no errors the message is empty.
        /// </summary>
        private RchException CreateRchException(List<XElement> errors)
        {
            try
            {
                StringBuilder errorMessages = new StringBuilder();
                errors.ForEach(e =>
                    errorMessages.AppendLine(
                        (e.Attribute("Code") != null ? e.Attribute("Code").Value.Replace(".ERR", string.Empty) : "000") +
                        "*" + e.Value +
                        ": " + (e.Attribute("ShortText") != null ? e.Attribute("ShortText").Value : "Unknown exception.")));
                return new RchException(errorMessages.ToString());
            }
            catch (NullReferenceException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Keys are the ValueId texts and values are the Value texts of each CategoryValuePair,
        /// both looked up in the local-data namespace.
        /// </summary>
        private Dictionary<string, string> CreateLocalDataDictionary(List<XElement> localDataRaw)
        {
            try
            {
                var rchResponse = localDataRaw.ToDictionary(v => v.Element(nspaceLocalData + "ValueId").Value, v => v.Element(nspaceLocalData + "Value").Value);
                return rchResponse;
            }
            catch (InvalidOperationException ex)
            {
                throw ex;
            }
            catch (ArgumentNullException ex)
            {
                throw ex;
            }
            catch (NullReferenceException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>Gets the additional fulfillments.</summary>
        /// <exception cref="Exception"></exception>
        private void GetAdditionalFulfillments()
        {
            var watch = Stopwatch.StartNew();
            try
            {
                watch.Start();

                // The dictionary is created only if null; otherwise new codes are added to what is
                // already there. A code already present, or repeated in the response, makes Add
                // throw, and the catch below wraps that.
                if (fulfillmentTypes == null)
                {
                    fulfillmentTypes = new Dictionary<string, string>();
                }
                // Elements are matched by local name only, so any namespace prefix in the response
                // is ignored. The text is Unicode-normalized before parsing, and GetStringFromURI
                // appends the language parameter.
                var responseDoc = XDocument.Parse(GetStringFromURI(AdditionalFulfillmentCodes).Normalize()).Descendants().Where(x => x.Name.LocalName.Equals("CategoryValuePair"));
                foreach (var item in responseDoc)
                {

                    // Local names must equal "ValueId" and "Value" exactly, so the ValueId element
                    // never matches the "Value" search. First throws if either is missing from a
                    // pair.
                    var code = item.Descendants().Where(x => x.Name.LocalName.Equals("ValueId")).First().Value;
                    var desc = item.Descendants().Where(x => x.Name.LocalName.Equals("Value")).First().Value;

                    fulfillmentTypes.Add(code.ToString(), desc.ToString());
                }
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, "An error occurred in method GetAdditionalFulfillments.");
                // The original error is kept as the inner exception.
                // InitializeUsingServiceSideComponents swallows this wrapped exception.
                throw new Exception("Error trying to get From RESTSERVICE ", ex);
            }
            finally
            {
                watch.Stop();

            }
        }


        /// <summary>Gets the additional equipments.</summary>
        /// <exception cref="Exception"></exception>
        private void GetAdditionalEquipments()
        {
            var watch = Stopwatch.StartNew();
            try
            {
                watch.Start();

                if (equipmentTypes == null)
                {
                    equipmentTypes = new Dictionary<string, string>();
                }
                // Here each RailEnumerateAPIRSData element, not each CategoryValuePair, becomes
                // one entry, using the first ValueId and the first Value found beneath it.
                var responseDoc = XDocument.Parse(GetStringFromURI(AdditionalEquipmentCodes).Normalize()).Descendants().Where(x => x.Name.LocalName.Equals("RailEnumerateAPIRSData"));
                foreach (var item in responseDoc)
                {

                    var code = item.Descendants().Where(x => x.Name.LocalName.Equals("ValueId")).First().Value;
                    var desc = item.Descendants().Where(x => x.Name.LocalName.Equals("Value")).First().Value;

                    equipmentTypes.Add(code.ToString(), desc.ToString());
                }
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, "An error occurred in method GetAdditionalFulfillments.");
                throw new Exception("Error trying to get From RESTSERVICE ", ex);
            }
            finally
            {
                watch.Stop();
            }
        }

        /// <summary>
        /// Takes every BN station out, relabels those same objects as NS, puts them back, then adds
        /// a copy of each with vendor BS. One BN station therefore ends up as one NS station and
        /// one BS station, so the list grows by the number of BN stations. GetVendorCode later
        /// shows both NS and BS as BN again.
        /// </summary>
        private List<IataStationModel> ConvertBNtoNS_SNCB(List<IataStationModel> railStations)
        {
            var bnStations = railStations.Where(s => s.VendorCode.Equals("BN")).ToList();

            Tracing.LogWarning("Conversion starting...");
            Tracing.LogWarning("bnStations: " + bnStations.Count().ToString());

            var removed = railStations.RemoveAll(s => s.VendorCode.Equals("BN"));
            Tracing.LogWarning("Stations removed: " + removed.ToString());
            bnStations.ForEach(s =>
                {
                    s.VendorCode = "NS";
                }
            );
            railStations.AddRange(bnStations);
            Tracing.LogWarning("Stations added: " + bnStations.Count().ToString());
            foreach (IataStationModel station in bnStations)
            {
                // The copy is built from the station's already relabelled fields with "BS" as the
                // vendor, so the NS and BS entries differ only in vendor code and are separate
                // objects.
                railStations.Add(new IataStationModel(station.CountryCode, station.RailLocationCode, station.RailLocationName,
                                                            station.RailLocationLatitudeText, station.RailLocationLongitudeText,
                                                            station.SupplierStationCode, station.CodeTypeForAutocomplete, station.IsAirPort, station.CityCode,
                                                            station.CodeType, station.IsRailStation, station.CodeContext, "BS")); //BS string passed in vendor code//
            }
            Tracing.LogWarning("Returning stations: " + railStations.Count().ToString());

            int nsStationCount = 0;
            int bsStationCount = 0;
            int twoCStationCount = 0;
            foreach (IataStationModel station in railStations)
            {
                if (station.VendorCode.Equals("NS"))
                    nsStationCount++;
                if (station.VendorCode.Equals("BS"))
                    bsStationCount++;
                if (station.VendorCode.Equals("2C"))
                    twoCStationCount++;
            }
            return railStations;
        }


        /// <summary>Gets the iata stations.</summary>
        /// <returns></returns>
        private HashSet<IataStationModel> GetIataStations()
        {
            // Starts empty and is returned as it is if any step throws, so Initialize sees an
            // empty set and retries next time.
            var iataStationModelList = new HashSet<IataStationModel>();
            var watch = Stopwatch.StartNew();
            try
            {
                watch.Start();
                // Each CSV line is split on '|' and must have at least 16 fields. Fields used: 3
                // vendor, 4 supplier station code, 5 rail location code, 6 name, 7 city, 9 code
                // type, 10 code context (trimmed), 13 country, 14 latitude, 15 longitude. A short
                // line throws IndexOutOfRangeException and empties the whole result. The relative
                // path is resolved against the current working directory.
                List<IataStationModel> railStations = File.ReadAllLines(@"ConfigurationFiles\RailConfigurationFiles\RCSGeoStations.csv")
                          .Select(s => new { stationRow = s, stationRowSplitted = s.Split('|') })
                          .Select(a => new IataStationModel(
                            countryCode: a.stationRowSplitted[13],
                            railLocationCode: a.stationRowSplitted[5], railLocationName: a.stationRowSplitted[6],
                            railLocationLatitudeText: a.stationRowSplitted[14], railLocationLongitudeText: a.stationRowSplitted[15],
                            supplierStationCode: a.stationRowSplitted[4],
                            codeTypeForAutocomplete: CodeTypesForAutocomplete.RAILCODE,
                            isAirPort: false,
                            cityCode: a.stationRowSplitted[7],
                            codeType: a.stationRowSplitted[9],
                            isRailStation: true,
                            codeContext: a.stationRowSplitted[10].Trim(),
                            vendorCode:a.stationRowSplitted[3]
                            )).ToList();
                // Only stations with an empty vendor or vendor BN or 2C are kept. After the
                // conversion below, vendors are empty, NS, BS or 2C.
                railStations = railStations.Where(r => string.IsNullOrEmpty(r.VendorCode) || r.VendorCode.Equals("BN") || r.VendorCode.Equals("2C")).ToList();
                Tracing.LogWarning("First load: " + railStations.Count().ToString());
                railStations = ConvertBNtoNS_SNCB(railStations);

                // Limits the IATA locations to countries that have at least one kept rail station.
                List<string> currentCountryCodes = railStations.Select(r => r.Country.IsoCodeAlpha2).Distinct().ToList();
                // An IATA code that any station with CodeContext "Y" (any case) points to is
                // excluded. A station with "N" (exact case) adds its related code only if no "Y"
                // station shares it. For example, a "Y" station and an "N" station both related to
                // the same code leave that code out of railStationsFiltered.
                List<IataStationModel> railStationsFilteredToExclude = railStations.Where(x => !string.IsNullOrEmpty(x.RelatedIATACode) && x.CodeContext.Equals("Y", StringComparison.InvariantCultureIgnoreCase)).ToList();
                List<IataStationModel> railStationsFiltered = railStations.Where(x => !string.IsNullOrEmpty(x.RelatedIATACode) && x.CodeContext.Equals("N") && !railStationsFilteredToExclude.Where(m => m.RelatedIATACode == x.RelatedIATACode).Any()).ToList();
                // Each IATA location gets an empty rail location code and is flagged as a rail
                // station only if railStationsFiltered contains its code. The query is deferred,
                // so it is evaluated again each time it is enumerated.
                IEnumerable<IataStationModel> iataLocations =
                IataLocation.Search(LocationType.All)
                .Where(x => currentCountryCodes.Contains(x.CountryCode))
                .Select(o => new IataStationModel(
                    o.CountryCode,
                    string.Empty, o.Name, o.Latitude.ToString(CultureInfo.InvariantCulture),
                    o.Longitude.ToString(CultureInfo.InvariantCulture),
                    o.Code, CodeTypesForAutocomplete.IATACODE, false, "", "",
                    railStationsFiltered.Any(y => y.RelatedIATACode.Equals(o.Code, StringComparison.InvariantCultureIgnoreCase)), string.Empty, string.Empty
                    ));


                // IATA entries all have an empty location code, so they fall into the empty-key
                // group and are kept one by one, while rail stations are merged per location code.
                iataStationModelList = GroupIataStationsByUCodes(railStations, iataLocations);
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, "An error occurred in method GetIataStations.");
            }
            finally
            {
                watch.Stop();
            }
            return iataStationModelList;
        }

        /// <summary>
        /// A null vendor is logged with the station's identifying fields and becomes string.Empty.
        /// NS and BS, ignoring case, both become BN, and other codes pass through. For example,
        /// "bs" gives "BN" and "2C" stays "2C".
        /// </summary>
        private string GetVendorCode(string vendorCode, IataStationModel iata)
        {
            string rvendorCode = vendorCode;
            if (rvendorCode == null)
            {
                if(iata != null)
                Tracing.LogWarning("Vendor null: " + iata.RailLocationCode + "; " + iata.RelatedIATACode + "; " + iata.SupplierStationCode + "; " + iata.RailLocationName);
                else
                Tracing.LogWarning("IATA null.");
                return string.Empty;
            }
            if (rvendorCode.Equals("NS", StringComparison.InvariantCultureIgnoreCase) || rvendorCode.Equals("BS", StringComparison.InvariantCultureIgnoreCase))
            {
                rvendorCode = "BN";
            }
            return rvendorCode;
        }


        /// <summary>
        /// Groups rail stations and IATA entries by rail location code. Members of the empty-code
        /// group are each kept with their own display text. Each other group keeps only its first
        /// member, which carries a display text and a vendor list built from every member of the
        /// group.
        /// </summary>
        private HashSet<IataStationModel> GroupIataStationsByUCodes(List<IataStationModel> railStations, IEnumerable<IataStationModel> iataLocations)
        {
            HashSet<IataStationModel> iataStationModelList = new HashSet<IataStationModel>();
            Tracing.LogWarning("railStations: " + railStations.Count());
            Tracing.LogWarning("iataLocations: " + iataLocations.Count());

            // The grouping is keyed on the exact RailLocationCode, so codes that differ only in
            // case form separate groups.
            var railStationsGrouping = railStations.Concat(iataLocations).GroupBy(b => b.RailLocationCode);
            Tracing.LogWarning("railStationsGrouping: " + railStationsGrouping.Count());


            foreach (var assocStationGroup in railStationsGrouping) //Group by LocationCode
            {
                string supplierStationCodeDisplay = "";
                List<KeyValuePair<string, string>> supplierDetails = new List<KeyValuePair<string, string>>();
                if (assocStationGroup.Count() > 0)
                {
                   
                    foreach (IataStationModel iata in assocStationGroup)
                    {
                        if (string.IsNullOrEmpty(assocStationGroup.Key))
                        {
                            // Empty-key members get "(code, vendor)", or "(code)" when there is no
                            // vendor. Their vendor codes are shown raw, without GetVendorCode's
                            // mapping.
                            iata.SupplierStationCodeDisplay = !string.IsNullOrEmpty(iata.VendorCode) ? "(" + iata.SupplierStationCode.Trim() + ", " + iata.VendorCode + ")" : "(" + iata.SupplierStationCode.Trim() + ")";
                            iataStationModelList.Add(iata);
                        }
                        else
                        {
                            // Only groups of more than two members use the bracketed list form,
                            // opened here once before the first entry.
                            if (assocStationGroup.Count() > 2 && string.IsNullOrEmpty(supplierStationCodeDisplay))
                            { supplierStationCodeDisplay = "["; }//Add for only contents which has more than two
                            // For groups of one or two members, each member overwrites the text,
                            // so the last member's "(code, vendor)" is what remains. For example,
                            // members A/NS then B/BS give "(B, BN)".
                            if (assocStationGroup.Count() == 1 || (assocStationGroup.Count() == 2))
                            {
                                string code = GetVendorCode(iata.VendorCode, iata);
                                supplierStationCodeDisplay = !string.IsNullOrEmpty(code) ? "(" + iata.SupplierStationCode.Trim() + ", " + code + ")" : "(" + iata.SupplierStationCode.Trim() + ")";
                            }
                            else
                            {

                                string vendor = GetVendorCode(iata.VendorCode, iata);
                                // Larger groups collect "code(vendor)," entries, skipping exact
                                // repeats. Members A/NS, B/BS and C/2C give "[A(BN),B(BN),C(2C)"
                                // before the closing step below.
                                string supCode = iata.SupplierStationCode + "(" + vendor + "),";
                                if (!supplierStationCodeDisplay.Contains(supCode)) { supplierStationCodeDisplay += supCode; }
                            }

                            // Records one (supplier code, raw vendor) pair per distinct vendor,
                            // ignoring case, with the first member of each vendor winning.
                            // GetIataStationByCodeAndVendor searches these pairs.
                            if (!supplierDetails.Any(s => s.Value != null && s.Value.Equals(iata.VendorCode, StringComparison.InvariantCultureIgnoreCase)))
                            {
                                supplierDetails.Add(new KeyValuePair<string, string>(iata.SupplierStationCode.Trim(), iata.VendorCode));
                            }

                        }

                    }
                    // Removes the trailing comma the list form leaves. The single-entry forms end
                    // in ')' and are unaffected.
                    if (supplierStationCodeDisplay.Length > 2)
                    {
                        supplierStationCodeDisplay = supplierStationCodeDisplay.Trim().TrimEnd(',');
                    }
                    // Closes the bracket opened for larger groups, turning the example above into
                    // "[A(BN),B(BN),C(2C)]".
                    if (assocStationGroup.Count() > 2)
                    {
                        supplierStationCodeDisplay = supplierStationCodeDisplay + "]";
                    }
                }

                if (!string.IsNullOrEmpty(assocStationGroup.Key) && !string.IsNullOrEmpty(supplierStationCodeDisplay))
                {
                    assocStationGroup.FirstOrDefault().SupplierStationCodeDisplay = supplierStationCodeDisplay;
                }
                // Set on every group's first member, including the empty-key group, where the list
                // stays empty because those members never reach the else branch.
                assocStationGroup.FirstOrDefault().SupplierStationVendorCode = supplierDetails;

                if (!string.IsNullOrEmpty(assocStationGroup.Key))
                {
                    // Only the first member stands for a non-empty-key group, so other stations
                    // sharing its location code are dropped. The HashSet uses IataStationModel's
                    // own equality when adding.
                    iataStationModelList.Add(assocStationGroup.FirstOrDefault());
                }
            }
            return iataStationModelList;
        }

        /// <summary>
        /// Builds an upper-cased key "NAME (CODE) - COUNTRY" for each 2C or BN station, sorts the
        /// keys, and marks any key equal to the one before it as duplicated. Every key contains "
        /// (" and " - ", so it can never equal the starting sentinel. For each duplicated key,
        /// stations with an empty or BN vendor are removed and 2C stations become "2C BN".
        /// </summary>
        private void RemoveDuplicateStationsWithDistinctVendorsAndFixVendorCodes(List<IataStationModel> railStations)
        {
            string prevName = "INNITIALIZED";
            var stationsToUpdateVendor = new List<string>();
            foreach (string station in railStations.Where(x => (x.VendorCode ?? string.Empty) == "2C" || (x.VendorCode ?? string.Empty) == "BN").Select(x => string.Format("{0} ({1}) - {2}", x.RailLocationName, x.SupplierStationCode, x.Country.Name).ToUpperInvariant()).OrderBy(x => x).ToList())
            {
                if (station == prevName)
                {
                    stationsToUpdateVendor.Add(station);
                }
                prevName = station;
            }

            if (stationsToUpdateVendor.Any())
            {
                railStations.RemoveAll(x => stationsToUpdateVendor.Contains(string.Format("{0} ({1}) - {2}", x.RailLocationName, x.SupplierStationCode, x.Country.Name).ToUpperInvariant()) && (string.IsNullOrEmpty(x.VendorCode) || x.VendorCode == "BN"));
                foreach (var res in railStations.Where(x => stationsToUpdateVendor.Contains(string.Format("{0} ({1}) - {2}", x.RailLocationName, x.SupplierStationCode, x.Country.Name).ToUpperInvariant()) && x.VendorCode == "2C").ToList())
                {
                    res.VendorCode = "2C BN";
                }
            }
        }

        /// <summary>
        /// Gets the first IATA location whose name contains the given name.
        /// </summary>
        /// <param name="iataName"></param>
        /// <param name="iataLocations"></param>
        /// <returns></returns>
        private IataLocation GetIataLocation(string iataName, HashSet<IataLocation> iataLocations)
        {
            // Returns null for a null or empty name or when nothing matches. The match is a
            // case-insensitive substring test, and "first" follows the HashSet's enumeration
            // order.
            IataLocation retValue = null;
            if (!string.IsNullOrEmpty(iataName))
            {
                retValue = iataLocations.Where(iata => Extensions.Extensions.Contains(iata.Name, iataName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
            }
            return retValue;
        }
        /// <summary>
        ///  gets the xml.
        /// </summary>
        /// <param name="uri"></param>
        private string GetStringFromURI(string uri)
        {
            string xml = string.Empty;
            // The language parameter is appended before the request is created. For an http
            // address WebRequest.Create returns an HttpWebRequest; a null cast leaves
            // string.Empty, which the XML parsing callers then fail on.
            HttpWebRequest httpRequest = WebRequest.Create(AddLanguageToAddress(uri)) as HttpWebRequest;
            if (httpRequest != null)
            {
                using (StreamReader reader = new StreamReader(httpRequest.GetResponse().GetResponseStream()))
                {
                    // Reads the body as text with no gzip handling, unlike
                    // SendLocalDataRequestToRch, since this request does not ask for compression.
                    xml = reader.ReadToEnd();
                    reader.Close();
                }
            }
            return xml;
        }

        /// <summary>Adds the language to the address.</summary>
        /// <param name="endpoint">The address.</param>
        /// <returns></returns>
        private string AddLanguageToAddress(string endpoint)
        {
            // A non-empty Settings.Default.Language is used as it is. Otherwise the part of the
            // current thread culture name before the first '-' is used, so "fr-BE" gives "fr" and
            // the result is "...&lang=fr".
            string lang = string.IsNullOrEmpty(Settings.Default.Language) ? Thread.CurrentThread.CurrentCulture.Name.Split('-').First() : Settings.Default.Language;
            return endpoint + "&lang=" + lang;
        }
    }
}
