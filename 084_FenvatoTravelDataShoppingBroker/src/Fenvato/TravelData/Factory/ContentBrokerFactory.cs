/*
 * Queries low-cost air fares from a content broker service and turns the replies into
 * LowCostFareResponse objects. The main path, GetLowCostFares, serializes the search, adds agency
 * and session modifiers and calls the shop proxy. It reads the reply first as OTM offers and
 * otherwise as a base64 fare payload, and the quotes are then grouped and merged by
 * CheckMoreLinks, CheckAddSolution and CheckSegmentExist. Two other paths either send a native
 * FareQuoteSuperBB request through an Elsavan factory or parse a local mock file. Both store the
 * search in _searchObject first, because ExternalHelperAggregator reads its passengers during
 * parsing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Fenvato.Contentbroker.OTM.Adapter.Adapters.Shop.Response;
using Fenvato.Contentbroker.OTM.Adapter.Models.OTM;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Enterprise.Model.Helpers;
using Fenvato.Smartpoint.Enterprise.Properties;
using Fenvato.Smartpoint.Enterprise.Utilities.Exceptions;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Car.Request;
using Fenvato.TravelData.Car.Response;
using Fenvato.TravelData.Factory.Elsavan;
using Fenvato.TravelData.Request;
using Fenvato.TravelData.Response;
using Fenvato.TravelData.Search;
using Fenvato.TravelData.ShoppingBroker.Extensions;
using Fenvato.TravelData.ShoppingBroker.Helpers;
using Fenvato.TravelData.ShoppingBroker.Helpers.Serialization;
using Fenvato.TravelData.ShoppingBroker.LccShopService;
using Fenvato.TravelData.ShoppingBroker.Models;
using Fenvato.TravelData.ShoppingBroker.ShoppingBrokerService;
using Debug = System.Diagnostics.Debug;

namespace Fenvato.TravelData.Factory
{
    public class ContentBrokerFactory : CommunicationFactory
    {
        /// <summary>
        /// Appended to the FareQuoteSuperBB_ element names in GetLowCostFares, and passed as the
        /// version to CreateRootNode in the native request path.
        /// </summary>
        const string FareQuoteSuperBestBuyVersion = "20";

        /// <summary>
        /// Set by GetLowCostFares; the parser callback reads _searchObject instead.
        /// </summary>
        private Search.LowCostFareSearch searchObject;
        /// <summary>
        /// Holds the search whose passengers ExternalHelperAggregator reads, so it must be set
        /// before any LowFareHelper parsing call.
        /// </summary>
        private Search.LowCostFareSearch _searchObject;
        internal ProxyHelper ProxyHelper;
        internal SerializerHelper Serializer;
        public string Token { get; set; }

        public Dictionary<int, List<XElement>> Markups { get; internal set; }
        /// <summary>
        /// Times the fare calls. GetLowCostFares resets it first, while the native path only starts
        /// and stops it, so its elapsed time adds up across calls.
        /// </summary>
        System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();

        public ContentBrokerFactory(string token)
        {
            Token = token;
            // The certificate callback set next goes through ServicePointManager, so it applies to
            // every HTTPS connection in the process, not only to this factory's calls.
            ProxyHelper = new ProxyHelper();
            //only certificates that validate fully for the requested host name are accepted
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) =>
                sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// Returns the given response unchanged; no extra hotel index is fetched.
        /// </summary>
        public override HotelResponse GetAdditionalHotelIndex(Search.HotelSearch hotelSearch, HotelResponse hotelResponse)
        {
            return hotelResponse;
        }

        /// <summary>
        /// Always returns an empty response without calling any service.
        /// </summary>
        public override HotelReferencePointResponse GetHotelReferencePoints(IataLocation location, string locationType)
        {
            return new HotelReferencePointResponse();
        }

        /// <summary>
        /// Builds a native FareQuoteSuperBB request from the search plus one FltPssNum element per
        /// flight pass. It sends the request through an Elsavan factory aimed at the
        /// ShoppingBrokerEndpoint address and parses the XML reply, then copies the factory
        /// statistics to Statistics.
        /// </summary>
        public LowCostFareResponse GetLoGetLowCostFares_Customized(LowCostFareSearch lowCostFareSearch, List<string> flightPasses)
        {
            watch.Start();
            LowCostFareResponse output = null;

            _searchObject = lowCostFareSearch;
            var configFilePath = Tools.GetConfigFilePath();
            // Opens the config file at the path given by Tools rather than the application's own
            // config, so the ShoppingBrokerEndpoint must be defined in that file.
            var config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap() { ExeConfigFilename = configFilePath }, ConfigurationUserLevel.None);
            var channel = new ConfigurationChannelFactory<IXmlSelectSoap>("ShoppingBrokerEndpoint", config, null);
            var remoteAddress = channel.Endpoint.Address.ToString();
            var factory = new ElsavanWebServicesFactory(this.Token, new Uri(remoteAddress));
            var requestNode = GeneralHelper.CreateRootNode("FareQuoteSuperBB", FareQuoteSuperBestBuyVersion);
            LowFareHelper.CreateLowFareRequest(requestNode, lowCostFareSearch);
            // An empty flightPasses list still adds an empty FltPssAry node.
            var fltPssList = requestNode.AddNode("FltPssAry");
            foreach (var pass in flightPasses)
            {
                fltPssList.AddNode("FltPssNum", pass);
            }
            var response = factory.SendNativeXmlRequest(requestNode) as XmlNode;
            output = LowFareHelper.ParseLowFareResponse(response, lowCostFareSearch, ExternalHelperAggregator);
            output.FactoryName = factory.Name;
            //this method removes the segment from the solutions that are empty
            output.RemoveEmptySegments();
            Statistics = factory.Statistics;
            watch.Stop();

            return output;
        }

        /// <summary>
        /// Parses FareQuoteSuperBB_Mock.xml from the current working directory instead of calling a
        /// service. The file must exist, or FileStream throws.
        /// </summary>
        public LowCostFareResponse GetLowCostFaresTest(LowCostFareSearch lowCostFareSearch)
        {
            _searchObject = lowCostFareSearch;

            var sr = new System.IO.FileStream("FareQuoteSuperBB_Mock.xml", System.IO.FileMode.Open);
            // Because XmlResolver is null, external DTDs and entities in the file are not
            // resolved.
            var responseDoc = new XmlDocument() { XmlResolver = null };
            responseDoc.Load(sr);
            LowCostFareResponse response = LowFareHelper.ParseLowFareResponse(responseDoc.DocumentElement, lowCostFareSearch, ExternalHelperAggregator);
            response.FactoryName = "Elsavan Web Services";
            sr.Close();

            return response;
        }

        /// <summary>
        /// Passengers are cloned up front and put back on the request before returning, so the
        /// caller gets copies of its passenger list as it stood before the call. The LanguageId and
        /// TokenInfo set here stay on the request.
        /// </summary>
        public override LowCostFareResponse GetLowCostFares(LowCostFareSearch request)
        {
            watch.Reset(); watch.Start();

            System.Diagnostics.Stopwatch swToken = new System.Diagnostics.Stopwatch();
            string currentToken = string.Empty;
            Collection<Person> originalPassengers = new Collection<Person>();
            searchObject = request;
            LowCostFareResponse response = null;

            try
            {
                var client = this.ProxyHelper.GetNonHostContentShopProxyClient();
                foreach (var passenger in request.Passengers)
                {
                    var local = new Person();
                    local = (Person)passenger.Clone();
                    originalPassengers.Add(local);
                }

                swToken.Start();
                // The language comes from the Language setting, or from the installed UI culture
                // when that setting is empty.
                request.LanguageId = GetCultureInfo().TextInfo.CultureName;
                //Retrieve Token from Session or LogOn and Refresh it on Elsavan Session
                ShoppingHelper.RefreshTokenInfo(UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as ElsavanFactory, true);
                var token = Fenvato.TravelData.SharedServices.TokenInfo.Instance;
                request.TokenInfo = token;

                XElement requestNode;
                using (var memoryStreamData = new System.IO.MemoryStream())
                {
                    SerializerHelper.Instance.SerializeToStream(memoryStreamData, request);
                    var requestString = Encoding.UTF8.GetString(memoryStreamData.ToArray());
                    // The serialized request goes in as the text content of a FareQuoteSuperBB_20
                    // element, so XElement escapes its markup instead of nesting it as child
                    // elements.
                    requestNode = new XElement("FareQuoteSuperBB_" + FareQuoteSuperBestBuyVersion, requestString);
                }
                var additionalModifiersAry = new XElement("AdditionalModifiersAry");
                //To Pass Additional Modifier to ContentBrokerService
                additionalModifiersAry.SetElementValue("PCC", UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc.PadLeft(4, '0'));
                additionalModifiersAry.SetElementValue("GDS", UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.TypeString);
                additionalModifiersAry.SetElementValue("Product", NonLocalizableResources.AIR_PRODUCT);
                additionalModifiersAry.SetElementValue("AuthorizationToken", Token);
                additionalModifiersAry.SetElementValue("ContextSharingSessionId", Fenvato.TravelData.SharedServices.TokenInfo.Instance.SessionToken);
                additionalModifiersAry.SetElementValue("ContextSharingToken", Fenvato.TravelData.SharedServices.TokenInfo.Instance.SecurityContextToken);
                additionalModifiersAry.SetElementValue("SerializeOTM", true);
                additionalModifiersAry.SetElementValue("PCCCURRENCY", UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.GetAgencyRelatedTokenInfoParameters().AgencyCurrencyCode);

                swToken.Stop(); swToken.Reset(); swToken.Start();
                // A null reply skips all parsing, and the method then returns null.
                var responseXmlNode = client.AirShop(requestNode, additionalModifiersAry);
                swToken.Stop(); swToken.Reset(); swToken.Start();
                if (responseXmlNode != null)
                {
                    try
                    {
                        // The first attempt reads the reply as OTM Offers and converts it only
                        // when Result is present; any exception leaves response null.
                        Offers serviceResponse = responseXmlNode?.DeSerialize<Offers>();
                        swToken.Stop();
                        var time = swToken.Elapsed;
                        swToken.Start();
                        if (serviceResponse?.Result != null)
                            response = OTMOffersLowCostFareResponseAdapter.PerformConversion(serviceResponse);
                        var errorMessages = response?.ResponseMessages;
                        swToken.Stop(); swToken.Start();
                    }
                    catch (Exception)
                    {
                        response = null;
                    }
                    // If the OTM path gave no response or no ResponseMessages, the method falls
                    // back to the base64 text of the FareQuoteSuperBB_20 child. That text is
                    // decoded as UTF-8 and deserialized, and any failure there leaves response
                    // null.
                    if (response?.ResponseMessages == null)
                    {
                        try
                        {
                            var requestBytes = Convert.FromBase64String(responseXmlNode.Element("FareQuoteSuperBB_" + FareQuoteSuperBestBuyVersion)?.Value);
                            string xmlString = Encoding.UTF8.GetString(requestBytes);
                            response = SerializerHelper.Instance.DeserializeRailFareResponse(xmlString);
                        }
                        catch (Exception)
                        {
                            response = null;
                        }
                    }
                    swToken.Stop(); swToken.Reset(); swToken.Start();
                    // Grouping and merging run only when at least one fare quote exists.
                    if (response != null && response.FareQuotes.Any())
                    {
                        response = GroupingHelper.GroupLowCostFareResponse(response);
                        CheckMoreLinks(response);
                    }
                    swToken.Stop();
                    if (response != null)
                        response.FactoryName = this.ToString();
                }
                watch.Stop();
                request.Passengers = null;
                request.Passengers = originalPassengers;

                return response;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Passes the XML node, the fare and the passengers of _searchObject, as a list, to the
        /// shared extra-data parser.
        /// </summary>
        private object ExternalHelperAggregator(XmlNode input, Airfare fare)
        {
            return ExtraDataContainerParserHelper.ExternalHelperAggregator(input, this._searchObject.Passengers.ToList(), fare);
        }
        private CultureInfo GetCultureInfo()
        {

            return new CultureInfo(string.IsNullOrEmpty(Settings.Default.Language) ? CultureInfo.InstalledUICulture.Name : Settings.Default.Language);
        }

        /// <summary>
        /// Merges fare quotes in order. The first quote is always kept, and each later quote is
        /// folded into the first kept quote that CheckAddSolution accepts, or kept as its own entry
        /// otherwise. For example, if A and B both total 300 with the same shape and C totals 350,
        /// B merges into A and the result is A, C.
        /// </summary>
        private void CheckMoreLinks(LowCostFareResponse responseUAPI)
        {
            var faresQuotes = new List<AirfareQuote>();

            foreach (var fareQuote in responseUAPI.FareQuotes)
            {
                if (responseUAPI.FareQuotes.FirstOrDefault() == fareQuote)
                {
                    faresQuotes.Add(fareQuote);
                }
                else
                {
                    bool addAsNewQuote = true;
                    foreach (var faresQuote in faresQuotes)
                    {
                        if (CheckAddSolution(faresQuote, fareQuote))
                        {
                            for (int i = 0; i < faresQuote.OriginDestinations.Count; i++)
                            {
                                foreach (var solution in fareQuote.OriginDestinations[i].Solutions)
                                {
                                    if (!CheckSegmentExist(faresQuote.OriginDestinations[i].Solutions.ToList(), solution))
                                    {
                                        // Adds only those solutions whose flight numbers are not
                                        // all present yet, placing each in the kept quote's
                                        // origin-destination at the same index.
                                        faresQuote.OriginDestinations[i].SolutionList.Add(solution);
                                    }
                                }
                            }
                            // The merged quote, and every quote it had already absorbed, are
                            // recorded on the ExtraDataContainer of the kept quote's first fare.
                            // Both quotes therefore need a first fare whose container is an
                            // ExtraDataContainer.
                            var extraDataContainer = faresQuote.FareList.FirstOrDefault().ExtraDataContainer as ExtraDataContainer;
                            extraDataContainer.AirFareQuotes.Add(fareQuote);
                            foreach (var item in ((ExtraDataContainer)fareQuote.FareList.FirstOrDefault().ExtraDataContainer).AirFareQuotes)
                            {
                                extraDataContainer.AirFareQuotes.Add(item);
                            }
                            addAsNewQuote = false;
                            // Stops at the first matching kept quote, so each quote is merged only
                            // once.
                            break;
                        }
                    }
                    if (addAsNewQuote)
                    {
                        faresQuotes.Add(fareQuote);
                    }
                }
            }
            // The merged list replaces FareQuotes as a read-only collection.
            responseUAPI.FareQuotes = faresQuotes.AsReadOnly();
        }

        /// <summary>
        /// Returns true when each segment's flight number appears in some segment of any listed
        /// solution, matching on flight number alone. For example, segments 101 and 202 count as
        /// existing if one listed solution has 101 and another has 202. A solution with no segments
        /// also returns true.
        /// </summary>
        private bool CheckSegmentExist(List<AirOriginDestinationSolution> listSolutions, AirOriginDestinationSolution solution)
        {
            return solution.Segments.All(segment => listSolutions.Any(so => so.Segments.Any(se => se.FlightNumber == segment.FlightNumber)));
        }

        /// <summary>
        /// Accepts a merge only when the total fare amounts are equal, the origin-destination
        /// counts match, and the first solutions at each index have the same number of segments.
        /// Every origin-destination must have at least one solution, since Solutions[0] is read.
        /// </summary>
        private bool CheckAddSolution(AirfareQuote airfareQuoteList, AirfareQuote airfareQuote)
        {
            bool canAddSolution = true;
            if (airfareQuoteList.TotalFareAmount == airfareQuote.TotalFareAmount)
            {
                if (airfareQuoteList.OriginDestinations.Count() == airfareQuote.OriginDestinations.Count())
                {
                    for (int i = 0; i < airfareQuoteList.OriginDestinations.Count; i++)
                    {
                        if (airfareQuoteList.OriginDestinations[i].Solutions[0].Segments.Count != airfareQuote.OriginDestinations[i].Solutions[0].Segments.Count)
                        {
                            canAddSolution = false;
                            break;
                        }

                    }
                }
                else
                {
                    canAddSolution = false;
                }
            }
            else
            {
                canAddSolution = false;
            }

            return canAddSolution;
        }
    }
}
