/*
 * Builds rail search, price, refund, booking and reporting requests, sends them to remote
 * services, and turns the replies into LowCostFareResponse objects, XElements or strings.
 * GetLowCostFares clones the passengers and lets AssignDiscountCardForAllPassengers rewrite the
 * request from a dictionary kept in general storage under commandAsKey. It then serializes the
 * request, adds an AdditionalModifiersAry element of session data and per-segment modifiers, and
 * calls the shop proxy. Price follows the same path but sends a JSON RequestRailPriceModel. Both
 * hand the reply to GetLowCostFareResponseFromResultXElement. The shared watch field is reset at
 * the start of shopping and pricing and stopped once the reply is parsed. The constructor installs
 * a process-wide certificate validation callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using System.Xml.Linq;
using Fenvato.Contentbroker.OTM.Adapter.Adapters.Shop.Response;
using Fenvato.Contentbroker.OTM.Adapter.Models.OTM;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Request.Price;
using Fenvato.TravelData.ContentBroker.Extensions;
using Fenvato.TravelData.ContentBroker.Helpers;
using Fenvato.TravelData.ContentBroker.Helpers.Serialization;
using Fenvato.TravelData.ContentBroker.LccShopService;
using Fenvato.TravelData.ContentBroker.Models;
using Fenvato.TravelData.ContentBroker.Models.Rail;
using Fenvato.TravelData.ContentBroker.Models.Rail.Request;
using Fenvato.TravelData.ContentBroker.Models.Rail.Request.Booking;
using Fenvato.TravelData.ContentBroker.Properties;
using Fenvato.TravelData.Request;
using Fenvato.TravelData.Response;
using Fenvato.TravelData.Search;
using Fenvato.TravelData.SharedServices;
using CatalogOffersModels = CatalogOfferingsResource400.Models;
using RailRequest = Fenvato.TravelData.ContentBroker.Models.Rail.Request;
using RcsRequest = Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Request;
using RailLoyaltyPassenger = Fenvato.TravelData.ShoppingBroker.Models.RailLoyaltyPassenger;
using Settings = Fenvato.Smartpoint.Properties.Settings;
using NonLocalizableResources = Fenvato.TravelData.ContentBroker.Properties.NonLocalizableResources;

namespace Fenvato.TravelData.Factory

{
    public class ContentBrokerFactory : CommunicationFactory
    {
        /// <summary>
        /// Supplies the shop, refund and modify proxy clients and is created in the constructor;
        /// ResendTicket and GetReportingServiceByProviderLocator build their own ProxyHelper
        /// instead of using this one.
        /// </summary>
        internal Fenvato.TravelData.ContentBroker.Helpers.ProxyHelper ProxyHelper;

        internal SerializerHelper Serializer;

        /// <summary>
        /// Set to the incoming request by GetLowCostFares and Price.
        /// </summary>
        private Fenvato.TravelData.Search.LowCostFareSearch searchObject;

        private const string PNRBManagementVersion = "30";

        /// <summary>
        /// Written as the ServiceKey token only when the content type is eLowCostTicket; the refund
        /// calls write an empty ServiceKey for every other type.
        /// </summary>
        private const string NHCRailServiceKey = "NONHOSTCONTENTRAIL";

        private const string EndpointsRailKey = "Rail";

        /// <summary>
        /// Key in the per-command dictionary whose value is the
        /// List&lt;RailLoyaltyPassengerByVendor&gt; holding the passengers' chosen cards.
        /// </summary>
        private const string DiscountCardsKey = "DISCOUNTCARDS";

        /// <summary>
        /// Key in the per-command dictionary whose value is a List&lt;RailModifiersModel&gt;, with
        /// entries matched by position to the routing segments.
        /// </summary>
        private const string StationsKey = "STATIONS";

        /// <summary>
        /// Shared by every call on this instance. The shop, price and rail-data paths reset it
        /// first. The refund and retrieve paths only Start it, so their elapsed time adds to
        /// whatever the watch already holds.
        /// </summary>
        private Stopwatch watch = new Stopwatch();

        /// <summary>
        /// Appended to the element name for the serialized shop request, giving
        /// "FareQuoteSuperBB_20".
        /// </summary>
        private const string FareQuoteSuperBestBuyVersion = "20";

        public ContentBrokerFactory(string token)
        {
            this.Token = token;
            this.ProxyHelper = new ProxyHelper();

            // ServicePointManager.ServerCertificateValidationCallback is static, so this applies
            // to every HTTPS connection in the application domain from now on, and each new
            // factory assigns it again.
            ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
        }

        public string Token { get; set; }

        public List<string> PrePayErrorMessage { get; set; }

        public string ActionReq { get; set; }

        /// <summary>
        /// Accepts a server certificate only when the platform reported no SSL policy errors; a
        /// name mismatch, chain error or missing certificate makes it return false and the
        /// connection fails.
        /// </summary>
        public static bool ValidateServerCertificate(
            object sender,
            X509Certificate certificate,
            X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns null for every token and content type.
        /// </summary>
        public XElement GetGallaDorConfigurationInfo(
            string token,
            eNonHostContentType contentType)
        {
            return null;
        }

        /// <summary>
        /// The one-argument override returns null; rail shopping goes through the overload that
        /// also takes commandAsKey.
        /// </summary>
        public override LowCostFareResponse GetLowCostFares(LowCostFareSearch lowCostFareSearch)
        {
            return null;
        }

        /// <summary>
        /// Shops rail fares. The caller's request is mutated while it is prepared and serialized:
        /// passenger numbers, cards, routing locations, connections and language all change. Its
        /// passengers are put back from clones only once the call has succeeded. commandAsKey
        /// selects both the stored card and station choices and the dictionary read again when
        /// cards are attached to the results.
        /// </summary>
        public LowCostFareResponse GetLowCostFares(LowCostFareSearch request, string commandAsKey)
        {
            this.watch.Reset();
            this.watch.Start();
            Stopwatch stepWatch = new Stopwatch();
            Collection<AdditionalRailModifiersModel> additionalRailModifiersList =
                new Collection<AdditionalRailModifiersModel>();
            string flexibilityCriteria = string.Empty;
            // Deep copies of the passengers are taken before renumbering and card changes. They
            // are assigned back at the end, so on success the caller's request keeps its original
            // passengers while the serialized copy carries the modified ones.
            Collection<Person> originalRequestPassengers = new Collection<Person>();
            this.searchObject = request;
            LowCostFareResponse lowCostFareResponse = null;
            try
            {
                ILCCShopManager shopProxyClient = this.ProxyHelper.GetNonHostContentShopProxyClient();
                foreach (Person passenger in request.Passengers)
                {
                    Person person = new Person();
                    person = (Person)passenger.Clone();
                    originalRequestPassengers.Add(person);
                }

                // Runs before serialization, so the time filter is part of the XML sent to the
                // shop service.
                RailParseHelper.Instance.AddDepartureArrivalTimeFilter(ref request);

                // Fills additionalRailModifiersList with one modifier per routing segment and sets
                // flexibilityCriteria by ref. Both stay empty when no station data is stored under
                // commandAsKey.
                this.AssignDiscountCardForAllPassengers(ref request, commandAsKey, ref additionalRailModifiersList, ref flexibilityCriteria);
                stepWatch.Start();

                request.LanguageId = this.GetCultureInfo().TextInfo.CultureName;
                // The request is serialized to text and stored as the value of the element, not as
                // child nodes, so the service receives it as escaped XML text.
                XElement xelementRequest =
                    SerializeToXElement(request, "FareQuoteSuperBB_" + FareQuoteSuperBestBuyVersion);

                XElement additionalMod = new XElement("AdditionalModifiersAry");

                // The pseudo city code is left-padded with zeros to four characters, so "A1"
                // becomes "00A1", while a code of four or more characters is sent unchanged.
                additionalMod.SetElementValue(
                    "PCC",
                    UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc.PadLeft(4, '0'));

                additionalMod.SetElementValue(
                        "GDS",
                        UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.TypeString);

                additionalMod.SetElementValue("AuthorizationToken", this.Token);
                // Refreshes the shared TokenInfo before its session and security context tokens
                // are copied into the modifiers on the next lines, so the values sent are current.
                ShoppingHelper.RefreshTokenInfo(
                    UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as ElsavanFactory,
                    true);
                additionalMod.SetElementValue("ContextSharingSessionId", TokenInfo.Instance.SessionToken);
                additionalMod.SetElementValue("ContextSharingToken", TokenInfo.Instance.SecurityContextToken);

                object isModifyShopGeneralStorage = null;

                // The storage lookup is wrapped so that any failure leaves the flag null, and the
                // IsModifyShop element is then simply not sent.
                try
                {
                    isModifyShopGeneralStorage = CoreHelper.Instance.GetObjectFromGeneralStorage(NonLocalizableResources.ISMODIFYSHOP);
                }
                catch
                {

                }

                if (isModifyShopGeneralStorage != null)
                {
                    // The stored object is unboxed as bool; a value of another type throws here,
                    // outside the inner try, and the exception propagates out of the search.
                    additionalMod.SetElementValue("IsModifyShop", (bool)isModifyShopGeneralStorage);
                    try
                    {
                        // Removing the entry makes the flag apply to this one shop only; the next
                        // search sees no flag unless it is stored again.
                        CoreHelper.Instance.RemoveGeneralStorageFor(NonLocalizableResources.ISMODIFYSHOP);
                    }
                    catch
                    {

                    }
                }

                additionalMod.SetElementValue("SerializeOTM", true);

                if (additionalRailModifiersList != null && additionalRailModifiersList.Any())
                {
                    // Each modifier is serialized separately and added as its own
                    // AdditionalModifier element holding UTF-8 text, so the service receives them
                    // in routing-segment order.
                    foreach (AdditionalRailModifiersModel requestFilter in additionalRailModifiersList)
                    {
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            SerializerHelper.Instance.SerializeToStream(memoryStream, requestFilter);
                            string addModString = Encoding.UTF8.GetString(memoryStream.ToArray());

                             additionalMod.Add(new XElement("AdditionalModifier", addModString));
                        }
                    }
                }

                List<string> vendorCodes =
                CoreHelper.Instance.GetObjectFromGeneralStorage(NonLocalizableResources.KEY_VENDORCODES) as List<string>;

                // Vendor codes are also consumed once. They are removed from storage as soon as
                // they are read, and each code becomes a VendorCode child under VendorCodes. A
                // stored value that is not a List<string> reads as null and is ignored.
                if (vendorCodes != null)
                {
                    CoreHelper.Instance.RemoveGeneralStorageFor(NonLocalizableResources.KEY_VENDORCODES);

                    XElement xmlVendorCodes = new XElement("VendorCodes");

                    vendorCodes.ForEach(vc => xmlVendorCodes.Add(new XElement("VendorCode", vc)));

                    additionalMod.Add(xmlVendorCodes);
                }

                // The same token goes in both the request's token field and the AuthorizationToken
                // modifier. flexibilityCriteria is an empty string unless a flexibility type was
                // chosen.
                SearchNonHostContentRailFaresNoWrapRequest lccSearchRequest =
                     new SearchNonHostContentRailFaresNoWrapRequest(
                         new SearchNonHostContentRailFaresNoWrap
                         {
                             token = this.Token,
                             request = xelementRequest,
                             additionalModifiers = additionalMod,
                             flexibilityCriteria = flexibilityCriteria

                         });

                stepWatch.Stop();
                stepWatch.Reset();
                stepWatch.Start();

                SearchNonHostContentRailFaresNoWrapResponse response = shopProxyClient.SearchNonHostContentRailFaresNoWrap(lccSearchRequest);

                stepWatch.Stop();
                stepWatch.Reset();
                stepWatch.Start();

                // A null proxy response passes null to the parser, which then returns null without
                // touching the response groups.
                lowCostFareResponse = this.GetLowCostFareResponseFromResultXElement(response?.SearchNonHostContentRailFaresNoWrapResult, commandAsKey);
                
                this.watch.Stop();
                // Puts the cloned originals back in place of the passengers rewritten during
                // preparation. This line is skipped when an exception is thrown above.
                request.Passengers = originalRequestPassengers;
            }
            catch (Exception)
            {
                throw;
            }

            return lowCostFareResponse;
        }

        /// <summary>
        /// Prices a selected shopping option. The vendor's Code serves as both vendor and supplier
        /// code, and its ShortName as the vendor short name. The vendor is read before the try
        /// block, so a null vendor throws a NullReferenceException at once.
        /// </summary>
        public LowCostFareResponse Price(LowCostFareSearch originalRequest, string enterpriseCacheKey, string selectedShoppingOptionId, AirVendor vendor, string originalCommandCryptic)
        {
            this.watch.Reset();
            this.watch.Start();
            Stopwatch stepWatch = new Stopwatch();

            this.searchObject = originalRequest;
            LowCostFareResponse lowCostFareResponse = null;

            string carrierCode = vendor.Code;
            string vendorShortName = vendor.ShortName;

            try
            {
                ILCCShopManager shopProxyClient = this.GetNonHostContentShopProxyClient();
                stepWatch.Start();
                SearchNonHostContentRailPriceNoWrapRequest lccSearchRequest =
                     new SearchNonHostContentRailPriceNoWrapRequest(
                         new SearchNonHostContentRailPriceNoWrap
                         {
                             jsonWebToken = TenantHelper.Instance.RetrieveNewNonHostContentRailJsonWebToken(),
                             lowCostFareSearch = SerializeToXElement(originalRequest, "LowCostFareSearch"),
                             request = this.GetRequestRailPriceModelXElement(originalRequest, carrierCode, vendorShortName, enterpriseCacheKey, selectedShoppingOptionId)
                         });
                stepWatch.Stop();
                stepWatch.Reset();
                stepWatch.Start();

                SearchNonHostContentRailPriceNoWrapResponse response = shopProxyClient.SearchNonHostContentRailPriceNoWrap(lccSearchRequest);

                stepWatch.Stop();
                stepWatch.Reset();
                stepWatch.Start();

                // Passing avoidEncodingTwice makes LowCostTokensToBase64 skip tokens the extension
                // already reports as Base64, so price replies are not encoded a second time.
                lowCostFareResponse = this.GetLowCostFareResponseFromResultXElement(response?.SearchNonHostContentRailPriceNoWrapResult, originalCommandCryptic, avoidEncodingTwice: true);
            }
            catch (Exception)
            {
                throw;
            }

            return lowCostFareResponse;
        }

        private ILCCShopManager GetNonHostContentShopProxyClient()
        {
            return this.ProxyHelper.GetNonHostContentShopProxyClient();
        }

        /// <summary>
        /// Refreshes TokenInfo before reading its tokens. The whole model is then serialized to
        /// JSON with Newtonsoft.Json and stored as the text value of a RequestRailPriceModel
        /// element.
        /// </summary>
        private XElement GetRequestRailPriceModelXElement(LowCostFareSearch originalRequest, string carrierCode, string vendorShortName, string cacheKey, string selectedShoppingOptionID)
        {
            ShoppingHelper.RefreshTokenInfo(UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as ElsavanFactory, true);

            RequestRailPriceModel requestRailPriceModel = new RequestRailPriceModel
            {
                CatalogOfferingsRequest = this.GetCatalogOfferingsRequest(originalRequest, cacheKey, selectedShoppingOptionID),
                GDSPseudoCityCode = originalRequest.PseudoCityCode,
                LanguageID = originalRequest.LanguageId, 
                SecurityContextToken = TokenInfo.Instance.SecurityContextToken,
                SessionToken = TokenInfo.Instance.SessionToken,
                Providers = this.CreateListOfProviders(originalRequest.ProviderCode, carrierCode, vendorShortName)
            };

            return new XElement("RequestRailPriceModel", Newtonsoft.Json.JsonConvert.SerializeObject(requestRailPriceModel));
        }

        /// <summary>
        /// Returns null when the routing is null or empty, so the price model is then serialized
        /// with no catalog request. Otherwise the outward offer id and the rail shop cache key
        /// travel in the extension point.
        /// </summary>
        private CatalogOffersModels.CatalogOfferingsRequestAir GetCatalogOfferingsRequest(LowCostFareSearch originalRequest, string cacheKey, string selectedShoppingOptionId)
        {
            CatalogOffersModels.CatalogOfferingsRequestAir needCatalogOfferingsRequestAir = null;

            if (originalRequest.Routing != null && originalRequest.Routing.Any())
            {
                needCatalogOfferingsRequestAir = new CatalogOffersModels.CatalogOfferingsRequestAir
                {
                    SearchCriteriaFlight = GetSearchCriteriaFlightFromRouting(originalRequest.Routing),
                    ExtensionPoint = new PriceExtensionPoint
                    {
                        OutwardOfferId = selectedShoppingOptionId,
                        RailShopCacheKey = cacheKey
                    }
                };
            }

            return needCatalogOfferingsRequestAir;
        }

        /// <summary>
        /// Builds one search criterion per routing segment, in routing order.
        /// </summary>
        private static List<CatalogOffersModels.SearchCriteriaFlight> GetSearchCriteriaFlightFromRouting(ICollection<AirAvailabilitySearch> routings)
        {
            List<CatalogOffersModels.SearchCriteriaFlight> searchCriteriaFlight = new List<CatalogOffersModels.SearchCriteriaFlight>();
            foreach (AirAvailabilitySearch routing in routings)
            {
                CatalogOffersModels.SearchCriteriaFlight criteria = GetSearchCriteriaFlightFromRouting(routing);
                if (criteria != null)
                {
                    searchCriteriaFlight.Add(criteria);
                }
            }

            return searchCriteriaFlight;
        }

        /// <summary>
        /// For non-IATA locations the supplier code is preferred and the location code is the
        /// fallback. An origin whose SupplierCode is null sends Origin.Code instead. The departure
        /// time is read through .Value and formatted as two-digit hours, minutes and seconds, for
        /// example 09:05:00.
        /// </summary>
        private static CatalogOffersModels.SearchCriteriaFlight GetSearchCriteriaFlightFromRouting(AirAvailabilitySearch routing)
        {
            NonIATALocation originNonIATALocation = routing.Origin as NonIATALocation;
            NonIATALocation destinationNonIATALocation = routing.Destination as NonIATALocation;

            CatalogOffersModels.SearchCriteriaFlight searchCriteriaFlight = new CatalogOffersModels.SearchCriteriaFlight()
            {
                FromProperty = new CatalogOffersModels.FromTo { Value = originNonIATALocation?.SupplierCode ?? routing.Origin.Code },
                To = new CatalogOffersModels.FromTo { Value = destinationNonIATALocation?.SupplierCode ?? routing.Destination.Code },
                DepartureDate = routing.DepartureDate,
                DepartureTime = routing.Time.Value.ToString(@"hh\:mm\:ss"),
            };

            return searchCriteriaFlight;
        }

        /// <summary>
        /// Converts a service reply in two stages. It first tries to read the element as OTM Offers
        /// and convert them. If that gives no ResponseMessages, it decodes the element text as
        /// Base64 UTF-8 and deserializes a rail fare response. Non-empty results then get discount
        /// cards, journeys and grouping applied. The shared watch is stopped even when
        /// serviceResponse is null.
        /// </summary>
        private LowCostFareResponse GetLowCostFareResponseFromResultXElement(XElement serviceResponse, string commandAsKey, bool avoidEncodingTwice = false)
        {
            LowCostFareResponse lowCostFareResponse = null;

            if (serviceResponse != null)
            {
                try
                {
                    // Any exception here, including a failed cast of a fare's ExtraDataContainer
                    // in LowCostTokensToBase64, is caught below and turns the result into null,
                    // which leads to the Base64 fallback.
                    Offers offers = serviceResponse?.DeSerialize<Offers>();
                    if (offers?.Result != null)
                    { 
                        lowCostFareResponse = OTMOffersLowCostFareResponseAdapter.PerformConversion(offers);
                    }

                    if (lowCostFareResponse?.ResponseMessages != null)
                    {
                        LowCostTokensToBase64(lowCostFareResponse, avoidEncodingTwice);
                    }
                }
                catch (Exception)
                {
                    lowCostFareResponse = null;
                }

                // The fallback runs whenever ResponseMessages is missing, including after a
                // successful OTM conversion that produced none. Its result replaces the converted
                // one, or becomes null when the text is not valid Base64 or does not deserialize.
                if (lowCostFareResponse?.ResponseMessages == null)
                {
                    try
                    {
                        byte[] bytes = System.Convert.FromBase64String(serviceResponse.Value);

                        lowCostFareResponse = SerializerHelper.Instance.DeserializeRailFareResponse(Encoding.UTF8.GetString(bytes));
                    }
                    catch (Exception)
                    {
                        lowCostFareResponse = null;
                    }
                }

                // Order matters here: cards are attached before journeys are assigned and fares
                // are grouped, so the grouped response still carries them. A non-null response
                // with a null FareQuotes collection throws at Any().
                if (lowCostFareResponse != null && lowCostFareResponse.FareQuotes.Any())
                {
                    this.AssignDiscountCardsForAllFarequotes(lowCostFareResponse, commandAsKey);

                    lowCostFareResponse = GroupingHelper.AssignRCSJourneyToOffer(lowCostFareResponse);

                    lowCostFareResponse = GroupingHelper.GroupLowCostFareResponse(lowCostFareResponse);
                }

                if (lowCostFareResponse != null)
                {
                    // The factory's ToString output is recorded on every non-null response as its
                    // FactoryName.
                    lowCostFareResponse.FactoryName = this.ToString();
                }
            }

            this.watch.Stop();

            return lowCostFareResponse;
        }

        /// <summary>
        /// Always builds exactly one provider with exactly one vendor, and puts the carrier code in
        /// both VendorCode and SupplierCode.
        /// </summary>
        private List<RcsRequest.Provider> CreateListOfProviders(string providerCode, string carrierCode, string vendorShortName)
        {
            List<RcsRequest.Provider> listProvider = new List<RcsRequest.Provider>()
                {
                    new RcsRequest.Provider
                    {
                        Code = providerCode,
                        Vendors = new List<RcsRequest.Vendor>()
                        {
                            new RcsRequest.Vendor()
                            {
                                VendorCode = carrierCode,
                                SupplierCode = carrierCode,
                                VendorShortName = vendorShortName
                            }
                        }
                    }
                };

            return listProvider;
        }

        /// <summary>
        /// Encodes only tokens with a non-null value whose names start with OfferRCS_, FareRCS_,
        /// JRef_ or JourneyRCS_, as Base64 of their UTF-8 bytes; "abc" becomes "YWJj". Every fare's
        /// ExtraDataContainer must cast to ExtraDataContainer, or the query throws.
        /// </summary>
        private static void LowCostTokensToBase64(LowCostFareResponse lowCostFareResponse, bool avoidEncodingTwice = false)
        {
            foreach (LowCostProviderToken token in lowCostFareResponse.FareQuotes
                                                        .SelectMany(fq => fq.Fares
                                                                            .SelectMany(f => ((ExtraDataContainer)f.ExtraDataContainer).TokenAry.LowCostTokens))
                                                        .Where(t => t.LccTokenValue != null && (t.LccTokenName.StartsWith("OfferRCS_")
                                                                                                                        || t.LccTokenName.StartsWith("FareRCS_")
                                                                                                                        || t.LccTokenName.StartsWith("JRef_")
                                                                                                                        || t.LccTokenName.StartsWith("JourneyRCS_"))))
            {
                // Without avoidEncodingTwice every matching token is encoded. With it, only values
                // the IsBase64Encoded extension rejects are encoded.
                if (!avoidEncodingTwice || !token.LccTokenValue.IsBase64Encoded())
                {
                    token.LccTokenValue = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(token.LccTokenValue));
                }
            }
        }

        /// <summary>
        /// Sends a blocking GET for the first page of up to 100 reporting records. The locators are
        /// appended to the query as given. A non-empty jwt is sent as the raw Authorization header
        /// value. The result is either the response body or an error text in the same string, so
        /// callers must inspect the text to tell them apart.
        /// </summary>
        public string GetReportingWithProviderCode(string reportingEnvironment, string jwt, string providerLocator, string GDSLocator)
        {

            string responseLowCostFares = string.Empty;
            StringBuilder reportingURL = new StringBuilder();
            reportingURL.Append(reportingEnvironment);
            reportingURL.Append("?Page=0&ItemsPerPage=100");
            reportingURL.Append("&ProviderLocator=" + providerLocator);
            reportingURL.Append("&gdsLocator=" + GDSLocator);
          
            using (var client = new HttpClient())
            {
                try
                {
                    if (!string.IsNullOrEmpty(jwt))
                    {
                        client.DefaultRequestHeaders.Add("Authorization", jwt);
                    }

                    HttpResponseMessage reponse = client.GetAsync(reportingURL.ToString()).Result;

                    if (reponse.StatusCode == HttpStatusCode.OK)
                    {
                        responseLowCostFares = reponse.Content.ReadAsStringAsync().Result;
                    }
                    else
                        responseLowCostFares = string.Format("Error Calling Service {0}: Code = {1} Message = {2}",
                            reportingURL, (int)reponse.StatusCode, reponse.ReasonPhrase);
                }
                catch (HttpRequestException httpRequestException)
                {
                    responseLowCostFares = string.Format("Error Calling Service {0}: Message = {1}", reportingURL,
                       httpRequestException.Message);
                }

            }
            return responseLowCostFares;
        }

        /// <summary>
        /// Posts a JSON resend-ticket request to the endpoint from a new ProxyHelper. On success it
        /// returns the reply re-serialized by JToken, which formats it with indentation. A
        /// WebException returns only its message. A reply body that is not JSON makes JToken.Parse
        /// throw, and that exception is not caught here.
        /// </summary>
        public string ResendTicket(string bookingReference, string mail, string providerCode, string carrierCode, string vendorShortName, string jwt)
        {
            RequestResendTicketBooking request = new RequestResendTicketBooking()
            {
                ConfirmationNumber = bookingReference,
                EmailAddress = mail,
                SecurityContextToken = TokenInfo.Instance.SecurityContextToken,
                SessionToken = TokenInfo.Instance.SessionToken,
                LanguageID = this.GetCultureInfo().TextInfo.CultureName,
                Providers = new System.Collections.Generic.List<RailRequest.Provider>()
                {
                    new RailRequest.Provider()
                    {
                        Code = providerCode,
                        Vendors = new System.Collections.Generic.List<RailRequest.Vendor>()
                        {
                            new RailRequest.Vendor()
                            {
                                VendorCode = carrierCode,
                                SupplierCode = carrierCode,
                                VendorShortName = vendorShortName
                            }
                        }
                    }
                }
            };

            string responseLowCostFares;
            string uri = new ProxyHelper().GetRailResendTicketBookingServiceEndPoint();

            string serializedRequest = Newtonsoft.Json.JsonConvert.SerializeObject(request);

            try
            {
                // Create Webclient.
                using (WebClient client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";

                    // jwt is sent as the entire Authorization header value, with no scheme prefix
                    // added.
                    client.Headers[HttpRequestHeader.Authorization] = jwt;

                    // Upload data to specified URI.
                    var response = client.UploadString(uri, serializedRequest);

                    responseLowCostFares = Newtonsoft.Json.Linq.JToken.Parse(response).ToString();
                }
            }
            catch (WebException exception)
            {
                responseLowCostFares = exception.Message;
            }

            return responseLowCostFares;
        }

        /// <summary>
        /// Looks up bookings for a provider locator, asking for at most 10 items, and returns the
        /// mail of the first booking passenger found. It returns null when the reporting service
        /// answers 404 Not Found.
        /// </summary>
        public string GetReportingServiceByProviderLocator(string jwt, string providerLocator)
        {
            RailRequest.Reporting.RequestReporting request = new RailRequest.Reporting.RequestReporting()
            {
                ProviderLocator = providerLocator,
                ItemsPerPage = 10
            };

            string uri = new ProxyHelper().GetReportingServiceEndPoint();

            string reportingServiceResponse = this.GetReportingService(request, jwt, uri);

            if (reportingServiceResponse != null)
            {
                return this.ParseResultReportingService(reportingServiceResponse);
            }

            return null;
        }

        /// <summary>
        /// Returns the reply body, or null for a 404. Any other HTTP status is rethrown. A
        /// WebException that carries no HttpWebResponse, such as a timeout or a name-resolution
        /// failure, is swallowed, and the empty string is returned to the caller, which then tries
        /// to parse it.
        /// </summary>
        private string GetReportingService(RailRequest.Reporting.RequestReporting request, string jwt, string URI)
        {
            string result = string.Empty;

            string url = URI + "?ProviderLocator=" + request.ProviderLocator + "&itemsPerPage=" + request.ItemsPerPage;

            try
            {
                // Create Webclient.
                using (WebClient client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.Authorization] = jwt;

                    // Download data from specified URI.
                    result = client.DownloadString(url);
                }
            }
            catch (WebException ex)
            {
                // There is no records with specified providerLocator
                if (ex.Response is HttpWebResponse)
                {
                    HttpWebResponse httpWebResponse = (HttpWebResponse)ex.Response;
                    var statusCode = httpWebResponse.StatusCode;

                    if (statusCode == HttpStatusCode.NotFound)
                    {
                        result = null;
                    }
                    else
                    {
                        throw ex;
                    }
                }
            }

            return result;
        }

        private string ParseResultReportingService(string resultReportingService)
        {
            try
            {
                // The recursive-descent path $.. finds a bookingPassengers array at any depth and
                // takes its first entry's mail. When nothing matches, SelectToken yields null and
                // ToString throws. That exception, like a parse failure, is written to the console
                // and rethrown.
                return Newtonsoft.Json.Linq.JObject.Parse(resultReportingService.Normalize()).SelectToken(@"$..bookingPassengers[0].mail").ToString();
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e);

                throw;
            }
        }

        /// <summary>
        /// Asks the refund service for a quote. It stamps service key, provider, authorization
        /// token, pseudo city code, connection type and language into the caller's tokenAry, which
        /// is modified in place. Service failures are swallowed, so the caller gets an empty
        /// CancelRailSegment element both on error and when the reply has no inner element.
        /// </summary>
        public XElement QuoteRefundNhCRailSegments(XElement tokenAry, string provider, string agentId, string tcrNumber, string vendor, eNonHostContentType contentType)
        {
            XElement retVal = new XElement("CancelRailSegment");

            this.watch.Start();

            Fenvato.TravelData.ContentBroker.NhcCancelRefundService.INHCRefundManager serviceProxy = this.ProxyHelper.GetCancelRefundProxyClient();

            tokenAry.SetElementValue("ServiceKey", contentType == eNonHostContentType.eLowCostTicket ? NHCRailServiceKey : string.Empty);
            tokenAry.SetElementValue("LCCPROVIDER", provider);
            tokenAry.SetElementValue("AuthorizationToken", this.Token);
            tokenAry.SetElementValue("PCC", UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc.PadLeft(4, '0'));
            tokenAry.SetElementValue("GDS", UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.TypeString);
            tokenAry.SetElementValue("LanguageID", this.GetCultureInfo().TextInfo.CultureName);

            try
            {
                XElement response = serviceProxy.QuoteRefundNhcAirSegments(tokenAry, provider, tcrNumber, vendor, contentType);

                if (response != null && response.GetXElement() != null)
                {
                    retVal = response.GetXElement();
                }
            }
            catch (Exception)
            {
            }

            this.watch.Stop();
            return retVal;
        }

        /// <summary>
        /// Performs the refund with the same token stamping as the quote, except that LCCPROVIDER
        /// is not written. Unlike the quote, exceptions from the service propagate, and the watch
        /// is then left running.
        /// </summary>
        public XElement RefundNhCRailSegments(XElement tokenAry, string provider, string vendor, string bookingId, XElement extraInformation, eNonHostContentType contentType)
        {
            XElement retVal = new XElement("CancelRailSegment");

            this.watch.Start();

            Fenvato.TravelData.ContentBroker.NhcCancelRefundService.INHCRefundManager serviceProxy = this.ProxyHelper.GetCancelRefundProxyClient();

            tokenAry.SetElementValue("ServiceKey", contentType == eNonHostContentType.eLowCostTicket ? NHCRailServiceKey : string.Empty);
            tokenAry.SetElementValue("AuthorizationToken", this.Token);
            tokenAry.SetElementValue("PCC", UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc.PadLeft(4, '0'));
            tokenAry.SetElementValue("GDS", UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.TypeString);
            tokenAry.SetElementValue("LanguageID", this.GetCultureInfo().TextInfo.CultureName);

            XElement response = serviceProxy.RefundNhcAirSegments(tokenAry, provider, bookingId, vendor, extraInformation, contentType);

            if (response != null && response.GetXElement() != null)
            {
                retVal = response.GetXElement();
            }

            this.watch.Stop();
            return retVal;
        }

        /// <summary>
        /// Fills tokenAry with session data and refreshed context-sharing tokens for every content
        /// type. Only eLowCostTicket then calls the modify service. Every other content type
        /// returns null after tokenAry has already been modified.
        /// </summary>
        public XElement RetrieveNonHostContentBooking(string providerLocatorCode, XElement tokenAry, string carrier, eNonHostContentType contentType)
        {
            this.watch.Start();

            XElement retVal = null;

            Fenvato.TravelData.ContentBroker.NhcModifyService.INHCModifyManager serviceProxy = this.ProxyHelper.GetModifyProxyclient();

            tokenAry.SetElementValue("AuthorizationToken", this.Token);
            tokenAry.SetElementValue("PCC", UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc.PadLeft(4, '0'));
            tokenAry.SetElementValue("GDS", UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.TypeString);
            // The enum value is written through SetElementValue, which stores its name as the
            // element text.
            tokenAry.SetElementValue("ContentType", contentType);
            tokenAry.SetElementValue("LanguageID", this.GetCultureInfo().TextInfo.CultureName);

            ShoppingHelper.RefreshTokenInfo(UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as ElsavanFactory, true);

            tokenAry.SetElementValue("ContextSharingSessionId", TokenInfo.Instance.SessionToken);
            tokenAry.SetElementValue("ContextSharingToken", TokenInfo.Instance.SecurityContextToken);

            if (contentType == eNonHostContentType.eLowCostTicket)
            {
                tokenAry.SetElementValue("ServiceKey", NHCRailServiceKey);

                retVal = serviceProxy.RetrieveNonHostContentBooking(tokenAry, carrier, providerLocatorCode);
            }

            this.watch.Stop();

            return retVal;
        }

        /// <summary>
        /// Hotel content is not looked up here; the incoming response is returned as it is.
        /// </summary>
        public override HotelResponse GetAdditionalHotelIndex(HotelSearch hotelSearch, HotelResponse hotelResponse)
        {
            return hotelResponse;
        }

        /// <summary>
        /// Always returns an empty reference point response, whatever the location.
        /// </summary>
        public override HotelReferencePointResponse GetHotelReferencePoints(IataLocation location, string locationType)
        {
            return new HotelReferencePointResponse();
        }

        /// <summary>
        /// Fetches the rail enumerators as an XElement. Most exceptions are swallowed and yield
        /// null. Only an exception whose message starts with "ENDVAL 01" reaches the caller.
        /// </summary>
        public XElement GetRailData()
        {
            this.watch.Reset();
            this.watch.Start();
            XElement response = null;
            try
            {
                ILCCShopManager shopProxyClient = this.ProxyHelper.GetNonHostContentShopProxyClient();
                GetNonHostContentRailEnumeratorsRequest lccSearchRequest =
                    new GetNonHostContentRailEnumeratorsRequest(new GetNonHostContentRailEnumerators { token = this.Token });
                GetNonHostContentRailEnumeratorsResponse getNonHostContentRailEnumeratorsResponse = shopProxyClient.GetNonHostContentRailEnumerators(lccSearchRequest);
                if (getNonHostContentRailEnumeratorsResponse != null && getNonHostContentRailEnumeratorsResponse.GetNonHostContentRailEnumeratorsResult != null)
                {
                    response = getNonHostContentRailEnumeratorsResponse.GetNonHostContentRailEnumeratorsResult.GetXElement();
                }
            }
            catch (Exception exception)
            {
                if (exception.Message.StartsWith("ENDVAL 01"))
                {
                    throw exception;
                }
            }

            this.watch.Stop();
            return response;
        }

        /// <summary>
        /// Applies the choices stored under commandAsKey to the request: passenger numbering,
        /// discount, loyalty and corporate cards, station and via overrides per segment, connection
        /// type, flexibility code and vendor locator. When nothing is stored, only the final
        /// routing loop runs, setting the specific airline and class of service.
        /// </summary>
        private void AssignDiscountCardForAllPassengers(ref LowCostFareSearch request,
                string commandAsKey,
                ref Collection<AdditionalRailModifiersModel> additionalRailModifiersList,
                ref string flexibilityCriteria)
        {
            Dictionary<string, object> dictAP = new Dictionary<string, object>();
            dictAP = CoreHelper.Instance.GetObjectFromGeneralStorage(commandAsKey) as Dictionary<string, object>;
            List<RailLoyaltyPassengerByVendor> passengerAndCardsList = null;
            List<RailModifiersModel> stations = new List<RailModifiersModel>();
            request.Passengers = new Collection<Person>(request.Passengers);
            if (dictAP != null)
            {
                // Passengers are renumbered only when every one of them has number 0 and a blank
                // first name. Three such passengers become 1, 2 and 3, so they can be matched to
                // card entries by Number.
                if (request.Passengers != null
                    && request.Passengers.Any()
                    && request.Passengers.All(p => p.PassengerNumber == 0
                        && string.IsNullOrWhiteSpace(p.FirstName)))
                {
                    int count = 1;
                    foreach (Person person in request.Passengers)
                    {
                        person.PassengerNumber = count;
                        count++;
                    }
                }

                if (dictAP.ContainsKey(DiscountCardsKey))
                {
                    // Only the first vendor entry's PassengerList is used. Card entries whose
                    // Number matches no passenger are ignored.
                    passengerAndCardsList = dictAP[DiscountCardsKey] as List<RailLoyaltyPassengerByVendor>;
                    if (passengerAndCardsList != null)
                    {
                        foreach (RailLoyaltyPassenger paxCardcombination in
                            passengerAndCardsList.FirstOrDefault().PassengerList)
                        {
                            Person pax =
                                request.Passengers.Where(passenger => passenger.PassengerNumber == paxCardcombination.Number).FirstOrDefault();

                            if (pax != null)
                            {
                                SelectedCards cards = paxCardcombination.SelectedCards;

                                // The passenger's discount cards are cleared before the stored
                                // ones are added, so the stored selection replaces earlier
                                // discount cards instead of adding to them. Loyalty cards are not
                                // cleared.
                                this.RemoveDiscountCardsOfPassenger(pax);

                                if (cards.DiscountCard != null)
                                {
                                    cards.DiscountCard.ForEach(discCard =>
                                        this.AddDiscountCardToRequest(pax, discCard));
                                }

                                if (cards.LoyaltyCard != null)
                                {
                                    cards.LoyaltyCard.ForEach(loyaltyCard =>
                                        this.AddLoyaltyCardToRequest(pax, loyaltyCard));
                                }

                                if (cards.CorporateCard != null)
                                {
                                    // Corporate cards are added through the discount-card path, so
                                    // they end up in the passenger's discount cards.
                                    cards.CorporateCard.ForEach(discCard =>
                                        this.AddDiscountCardToRequest(pax, discCard));
                                }
                            }
                        }
                    }
                }

                // The stations list is matched by position: entry i applies to routing segment i,
                // so it needs an entry for each segment. A null entry leaves that segment's
                // locations unchanged but still resets its connection flags.
                stations = dictAP.ContainsKey(StationsKey) ? dictAP[StationsKey] as List<RailModifiersModel> : null;

                if (stations != null)
                {
                    foreach (var segment in request.Routing)
                    {
                        RailModifiersModel selectedStation = stations[request.Routing.IndexOf(segment)];
                        int? connectionType = null;

                        if (selectedStation != null)
                        {
                            segment.Origin = new NonIATALocation(selectedStation.Origin.Code, selectedStation.Origin.Name, LocationType.Airport);
                            segment.Destination = new NonIATALocation(selectedStation.Destination.Code, selectedStation.Destination.Name, LocationType.Airport);
                        }

                        // All connection flags are cleared first. Only a single or double via
                        // selection turns one back on, so a segment without one is searched as
                        // direct only.
                        segment.AllowOneConnection = false;
                        segment.AllowTwoConnections = false;
                        segment.AllowThreeConnectionsAndMore = false;

                        // A single via allows one connection and puts the via station in the first
                        // connection point, which must already exist on the segment.
                        if (selectedStation != null && selectedStation.IsSingle && selectedStation.SingleVia != null && !selectedStation.IsDouble)
                        {
                            segment.AllowOneConnection = true;
                            segment.ConnectionPoints.FirstOrDefault().AllowAsFirstPoint = true;
                            segment.ConnectionPoints.FirstOrDefault().Location = new NonIATALocation(selectedStation.SingleVia.Code, selectedStation.SingleVia.Name, LocationType.Airport);
                        }

                        // A double via needs both via stations set. It allows two connections: the
                        // first connection point gets SingleVia, and every later point gets
                        // DoubleVia and is marked as a second point.
                        if (selectedStation != null
                                && selectedStation.IsDouble
                                && selectedStation.DoubleVia != null
                                && selectedStation.IsSingle
                                && selectedStation.SingleVia != null)
                        {
                            segment.AllowTwoConnections = true;
                            segment.AllowOneConnection = false;

                            bool isFirstpoint = true;
                            foreach (var connectionPoints in segment.ConnectionPoints)
                            {
                                if (isFirstpoint)
                                {
                                    connectionPoints.AllowAsFirstPoint = isFirstpoint;
                                    connectionPoints.Location = new NonIATALocation(selectedStation.SingleVia.Code, selectedStation.SingleVia.Name, LocationType.Airport);
                                }
                                else
                                {
                                    connectionPoints.AllowAsFirstPoint = isFirstpoint;
                                    connectionPoints.AllowAsSecondPoint = true;
                                    connectionPoints.Location = new NonIATALocation(selectedStation.DoubleVia.Code, selectedStation.DoubleVia.Name, LocationType.Airport);
                                }

                                isFirstpoint = false;
                            }
                        }

                        if (selectedStation != null && selectedStation.IsConnectionsSelected)
                        {
                            connectionType = (int)selectedStation.ConnectionType;
                        }

                        // The flexibility code is a single value, so when several segments select
                        // flexibility, the last segment's choice is the one sent. Neither exchange
                        // nor refund gives "3.FLE", exchangeable and refundable "1.FLE", and
                        // exchangeable "2.FLE".
                        if (selectedStation != null && selectedStation.IsFlexibilitySelected)
                        {
                            switch (selectedStation.FlexibilityType)
                            {
                                case FlexibilityType.NotExchangeableAndNotRefundable:
                                    flexibilityCriteria = "3.FLE";
                                    break;
                                case FlexibilityType.ExchangeableAndRefundable:
                                    flexibilityCriteria = "1.FLE";
                                    break;
                                case FlexibilityType.Exchangeable:
                                    flexibilityCriteria = "2.FLE";
                                    break;
                            }
                        }

                        // One modifier is added per segment, even when no station was selected.
                        // connectionType stays null unless connections were chosen for that
                        // segment.
                        AdditionalRailModifiersModel addMod = new AdditionalRailModifiersModel(segment, connectionType);

                        // The same vendor locator string is copied into every segment's modifier.
                        if (dictAP.ContainsKey(NonLocalizableResources.VENDORLOCATOR))
                        {
                            addMod.VendorLocator = dictAP[NonLocalizableResources.VENDORLOCATOR].ToString();
                        }

                        additionalRailModifiersList.Add(addMod);
                    }
                }

                // Passengers typed BBPTwin are converted to the type derived from their specific
                // passenger type code before the request is serialized.
                foreach (Person pn in request.Passengers)
                {
                    if (pn.PassengerType == PassengerType.BBPTwin) 
                    {
                        pn.PassengerType = pn.SpecificPassengerTypeCode.GetPassengerTypeUsingSpecificPassengerTypeCode();
                    }
                }
            }

            // Runs whether or not anything is stored. The first carrier of the first carrier
            // search item becomes the specific airline, or null when it is not an AirVendor, and
            // every segment takes the request's preferred class of service.
            foreach (AirAvailabilitySearch airAvailabilitySearch in request.Routing)
            {
                if (airAvailabilitySearch.CarrierSearchItems.Any())
                {
                    airAvailabilitySearch.SpecificAirline = airAvailabilitySearch.CarrierSearchItems.FirstOrDefault().Carriers.FirstOrDefault() as AirVendor;
                }

                airAvailabilitySearch.ClassOfService = request.PreferredClassOfService;
            }
        }

        /// <summary>
        /// Cards with a blank code are skipped, and a null or empty reference number is sent as an
        /// empty string.
        /// </summary>
        private void AddDiscountCardToRequest(Person pax, DiscountLoyaltyCardModel dCard)
        {
            if (!string.IsNullOrWhiteSpace(dCard.DiscountCode))
            {
                pax.AddDiscountCard(new Domain.Common.DiscountCard(dCard.DiscountCode, string.IsNullOrEmpty(dCard.ReferenceNumber) ? string.Empty : dCard.ReferenceNumber, dCard.DiscountCode, dCard.DiscountCode));
            }
        }

        private void AddLoyaltyCardToRequest(Person pax, DiscountLoyaltyCardModel loyaltyCard)
        {
            if (!string.IsNullOrWhiteSpace(loyaltyCard.DiscountCode))
            {
                pax.AddLoyaltyCard(new Domain.Common.LoyaltyCard(loyaltyCard.DiscountCode, string.IsNullOrEmpty(loyaltyCard.ReferenceNumber) ? string.Empty : loyaltyCard.ReferenceNumber));
            }
        }

        /// <summary>
        /// Reaches into Person's non-public field _underlyingDiscountCards by reflection and clears
        /// that list. If the field is renamed or removed, GetField returns null and this throws at
        /// run time.
        /// </summary>
        private void RemoveDiscountCardsOfPassenger(Person pax)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Static |
                     BindingFlags.Public | BindingFlags.NonPublic;

            object value = pax.GetType().GetField("_underlyingDiscountCards", flags).GetValue(pax);

            List<Domain.Common.DiscountCard> discountsCards = value as List<Domain.Common.DiscountCard>;

            if (discountsCards != null)
            {
                discountsCards.Clear();
            }
        }

        /// <summary>
        /// Re-reads the stored card selections under commandAsKey and attaches the whole list to
        /// the first fare with an ExtraDataContainer in each fare quote. Every such quote gets the
        /// same list instance, and quotes whose fares all lack a container are skipped.
        /// </summary>
        private void AssignDiscountCardsForAllFarequotes(LowCostFareResponse response, string commandAsKey)
        {
            Dictionary<string, object> dictAP = CoreHelper.Instance.GetObjectFromGeneralStorage(commandAsKey) as Dictionary<string, object>;

            if (response.FareQuotes != null && response.FareQuotes.Any()
                && dictAP != null
                && dictAP.ContainsKey(DiscountCardsKey)
                && dictAP[DiscountCardsKey] != null
                && dictAP[DiscountCardsKey] is List<RailLoyaltyPassengerByVendor>)
            {
                List<RailLoyaltyPassengerByVendor> passengerAndCardsList = (List<RailLoyaltyPassengerByVendor>)dictAP[DiscountCardsKey];

                foreach (var fq in response.FareQuotes.Where(fq => fq.Fares != null && fq.Fares.Any(fare => fare.ExtraDataContainer != null)))
                {
                    ((ExtraDataContainer)fq.Fares.First(f => f.ExtraDataContainer != null).ExtraDataContainer).PassengerAndCardsList = passengerAndCardsList;
                }
            }
        }

        /// <summary>
        /// The configured language wins when it is set; otherwise the current thread's culture name
        /// is used. An unrecognized configured name makes the CultureInfo constructor throw.
        /// </summary>
        private CultureInfo GetCultureInfo()
        {
            return new CultureInfo(string.IsNullOrEmpty(Settings.Default.Language) ? Thread.CurrentThread.CurrentCulture.Name : Settings.Default.Language);
        }

        /// <summary>
        /// The helper's serialized output is decoded as UTF-8 and stored as the element's text, so
        /// the element holds escaped serialized data under the given name instead of nested nodes.
        /// </summary>
        private static XElement SerializeToXElement(LowCostFareSearch request, string xElementNodeName)
        {
            XElement xElement;
            using (var memoryStream = new MemoryStream())
            {
                SerializerHelper.Instance.SerializeToStream(memoryStream, request);
                string serializedRequest = Encoding.UTF8.GetString(memoryStream.ToArray());

                xElement = new XElement(xElementNodeName, serializedRequest);
            }

            return xElement;
        }
    }
}
