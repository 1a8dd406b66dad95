/*
 * Sends low-cost air and rail requests to the non-host content services and turns the replies into
 * application models or raw XElements. The requests cover shopping, pricing, booking, reporting,
 * prepay, refund, retrieve and modify. Most calls follow one pattern: stamp a TokenAry with the
 * factory's Token, the current PCC padded to four characters, the GDS type and often the language
 * and service key, then call a proxy client from ProxyHelper and unwrap its result.
 * GetLowCostFares is the main path. It reads UI rail modifiers from general storage, rewrites
 * passengers and routes, serializes the search into XML and calls the shop service. It then
 * decodes the reply through the OTM adapter, or through a Base64 fallback, before grouping it.
 * Token, ActionReq, PrePayErrorMessage, the last search and one stopwatch are instance state, so
 * values set during one call can affect later calls on the same instance.
 */
#region using

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Fenvato.Contentbroker.OTM.Adapter.Adapters.Shop.Response;
using Fenvato.Contentbroker.OTM.Adapter.Models.OTM;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData.Request;
using Fenvato.TravelData.Response;
using Fenvato.TravelData.Search;
using Fenvato.TravelData.SharedServices;
using Fenvato.TravelData.ShoppingBroker.Extensions;
using Fenvato.TravelData.ShoppingBroker.Helpers;
using Fenvato.TravelData.ContentBroker.Helpers.Serialization;
using Fenvato.TravelData.ShoppingBroker.LccPriceBookService;
using Fenvato.TravelData.ShoppingBroker.LccPrePayService;
using Fenvato.TravelData.ShoppingBroker.LccReportingService;
using Fenvato.TravelData.ShoppingBroker.LccShopService;
using Fenvato.TravelData.ShoppingBroker.Models;
using Fenvato.TravelData.ShoppingBroker.Models.Rail;
using Fenvato.TravelData.ContentBroker.Models.Rail.Request.Booking;
using Fenvato.TravelData.ContentBroker.Models.Rail.Request.Reporting;
using Fenvato.TravelData.ShoppingBroker.NhcCancelRefundService;
using Fenvato.TravelData.ShoppingBroker.NhcModifyService;
using Fenvato.TravelData.ShoppingBroker.Properties;
using eNonHostContentType = Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent.eNonHostContentType;
using AdditionalRailModifiersModel = Fenvato.TravelData.ContentBroker.Models.Rail.AdditionalRailModifiersModel;
using DiscountLoyaltyCardModel = Fenvato.TravelData.ContentBroker.Models.DiscountLoyaltyCardModel;
using OperationModel = Fenvato.TravelData.ContentBroker.Models.OperationModel;
using OperationType = Fenvato.TravelData.ContentBroker.Models.OperationType;
using RailLoyaltyPassengerByVendor = Fenvato.TravelData.ContentBroker.Models.RailLoyaltyPassengerByVendor;
using SelectedCards = Fenvato.TravelData.ContentBroker.Models.SelectedCards;
using RequestReportingLowcostBookings = Fenvato.TravelData.ContentBroker.Models.Rail.Request.Reporting.RequestReporting;
using BaseRequest = Fenvato.TravelData.Request.BaseRequest;
using LowCostProviderToken = Fenvato.TravelData.ContentBroker.Models.LowCostProviderToken;
using NonIATALocation = Fenvato.TravelData.ContentBroker.Models.Rail.NonIATALocation;
using RailModifiersModel = Fenvato.TravelData.ContentBroker.Models.Rail.RailModifiersModel;
using ExtraDataContainerParserHelper = Fenvato.TravelData.ContentBroker.Helpers.ExtraDataContainerParserHelper;
using GroupingHelper = Fenvato.TravelData.ContentBroker.Helpers.GroupingHelper;
using ShoppingHelper = Fenvato.TravelData.ContentBroker.Helpers.ShoppingHelper;
using FlexibilityType = Fenvato.Smartpanel.Enumerations.FlexibilityType;

#endregion

namespace Fenvato.TravelData.Factory
{
    /// <summary>
    /// Derives from CommunicationFactory and adds the non-host content operations. Each instance is
    /// bound to the authorization Token passed to its constructor, which the shop, price-book,
    /// refund and modify calls send with their requests.
    /// </summary>
    public class LowcostFactory : CommunicationFactory
    {
        #region Fields

        /// <summary>
        /// Supplies every proxy client used by the service calls below; it is created once in the
        /// constructor and reused. ResendTicket and GetLowcostBookingsByProviderLocator instead
        /// create a fresh ProxyHelper just to read an endpoint address.
        /// </summary>
        internal ProxyHelper ProxyHelper;
        internal SerializerHelper Serializer;
        private const string PNRBManagementVersion = "30";
        /// <summary>
        /// Written into the ServiceKey element of TokenAry: the air key for AIR content, the rail
        /// key for everything else.
        /// </summary>
        private const string NHCAirServiceKey = "LOWCOST";
        private const string NHCRailServiceKey = "NONHOSTCONTENTRAIL";
        /// <summary>
        /// Internal labels that GetVendorSpecificData sets from the content type name to choose its
        /// air or rail branch; they are never sent to a service.
        /// </summary>
        private const string EndpointsRailKey = "Rail";
        private const string EndpointsAirKey = "Air";
        /// <summary>
        /// Keys into the rail modifier dictionary kept in general storage under commandAsKey.
        /// DISCOUNTCARDS holds a List&lt;RailLoyaltyPassengerByVendor&gt;, and STATIONS holds a
        /// List&lt;RailModifiersModel&gt; with one entry per route, matched by position.
        /// </summary>
        private const string DiscountCardsKey = "DISCOUNTCARDS";
        private const string StationsKey = "STATIONS";
        private const string FareQuoteSuperBestBuyVersion = "20";
        /// <summary>
        /// The request last passed to GetLowCostFares. ExternalHelperAggregator reads its
        /// passengers, so the field is null until a fare search has run on this instance.
        /// </summary>
        private LowCostFareSearch searchObject;

        /// <summary>
        /// One stopwatch shared by every call on the instance. Most methods Start and Stop it
        /// without a Reset, so its elapsed time adds up across calls. GetLowCostFares and
        /// GetRailData reset it first.
        /// </summary>
        private Stopwatch watch = new Stopwatch();

        #endregion

        #region ctor

        /// <summary>
        /// Stores the token and creates the proxy helper. ActionReq, PrePayErrorMessage and the
        /// stored search start unset.
        /// </summary>
        public LowcostFactory(string token)
        {
            Token = token;
            ProxyHelper = new ProxyHelper();
        }

        #endregion ctor

        #region Properties

        /// <summary>
        /// Sent as AuthorizationToken inside TokenAry, or as the token field of shop requests.
        /// Because it is settable, a new value applies to every later call on this instance.
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Filled by GetPrePayData just before it throws PREPAYERROR, so callers that catch that
        /// exception read the user messages here. Each error replaces the list with a new one, and
        /// a successful call leaves the previous list untouched.
        /// </summary>
        public List<string> PrePayErrorMessage { get; set; }

        /// <summary>
        /// When not empty, this value is sent as the booking action by BookLcc in place of
        /// CHECK_BOOK or START_BOOK.
        /// </summary>
        public string ActionReq { get; set; }

        #endregion

        #region Abstracts implemented

        public override string Name
        {
            get { throw new NotImplementedException(); }
        }

        #endregion

        #region Getter Methods

        public XElement GetGallaDorConfigurationInfo(string token, eNonHostContentType contentType)
        {
            watch.Start();
            XElement retPriceLCCResult = null;

            return retPriceLCCResult;
        }

        #endregion

        public override LowCostFareResponse GetLowCostFares(LowCostFareSearch lowCostFareSearch)
        {
            return null;
        }

        /// <summary>
        /// Runs a shop search. commandAsKey names the general-storage entry holding the UI's rail
        /// modifiers. It is read twice: before the call, to rewrite passengers and routes, and
        /// after it, to attach discount cards to fares. Returns null when the service gives no
        /// result or when neither decoding succeeds. Before returning, only Passengers is put back,
        /// as the clones taken at entry. The routing, language id and time filters set along the
        /// way stay on the caller's request.
        /// </summary>
        public LowCostFareResponse GetLowCostFares(LowCostFareSearch request, string commandAsKey)
        {
            // Resetting here drops any time other calls added to the shared stopwatch, so it times
            // this search from the start.
            watch.Reset();
            watch.Start();
            var stopWatchPreProcess = new Stopwatch();
            // Filled by AssignDiscountCardForAllPassengers with one entry per route when STATIONS
            // modifiers exist; otherwise it stays empty and no AdditionalModifier elements are
            // sent.
            Collection<AdditionalRailModifiersModel> additionalRailModifiersList = new Collection<AdditionalRailModifiersModel>();
            // Stays empty unless a route's modifier selects a flexibility type. When several
            // routes do, the last matching route's code wins, because every route writes the same
            // variable.
            string flexibilityCriteria = string.Empty;
            Collection<Person> requestPersons = new Collection<Person>();
            // Kept so ExternalHelperAggregator can later read this search's passengers.
            this.searchObject = request;
            LowCostFareResponse response = null;
            try
            {
                ILCCShopManager proxyClientShop = ProxyHelper.GetNonHostContentShopProxyClient();
                // Clones every passenger before the request is rewritten, so the caller's
                // passenger data can be put back afterwards. The explicit cast throws
                // InvalidCastException if the request is not an AirfareSearchCriteria.
                foreach (Person person in ((AirfareSearchCriteria)request).Passengers)
                {
                    Person referencPass = new Person();
                    referencPass = (Person)person.Clone();
                    requestPersons.Add(referencPass);
                }

                // Both calls change the request in place and run before serialization below, so
                // their changes are part of the XML the service receives.
                RailParseHelper.Instance.AddDepartureArrivalTimeFilter(ref request);
                // Returns the per-route modifiers and the flexibility code through ref. It also
                // edits the passengers' cards and numbers, which is why the clones taken above are
                // restored at the end.
                this.AssignDiscountCardForAllPassengers(ref request, commandAsKey, ref additionalRailModifiersList, ref flexibilityCriteria);

                stopWatchPreProcess.Start();

                ((BaseRequest)request).LanguageId = this.GetCultureInfo().TextInfo.CultureName;

                // The whole search is serialized to UTF-8 text and stored as the string value of a
                // single FareQuoteSuperBB_20 element. The XML therefore travels as escaped text
                // inside that element, not as child nodes.
                XElement requestXElement;
                using (var stream = new MemoryStream())
                {
                    SerializerHelper.Instance.SerializeToStream(stream, request);
                    string defaultRQ = Encoding.UTF8.GetString(stream.ToArray());
                    requestXElement = new XElement("FareQuoteSuperBB_20", defaultRQ);
                }

                // Side values sent beside the search. The PCC is padded with leading zeros to four
                // characters, so "7AB" becomes "07AB", while a PCC of four or more characters is
                // left as it is.
                XElement additionalModifiersAry = new XElement("AdditionalModifiersAry");
                additionalModifiersAry.SetElementValue("PCC", UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc.PadLeft(4, '0'));
                additionalModifiersAry.SetElementValue("GDS", UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.TypeString);
                additionalModifiersAry.SetElementValue("AuthorizationToken", Token);
                ElsavanFactory factory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as ElsavanFactory;
                // The context-sharing session and security tokens are refreshed before they are
                // read from TokenInfo, so the shop call carries the current host session. If the
                // connection's factory is not a ElsavanFactory, null is passed to
                // RefreshTokenInfo.
                ShoppingHelper.RefreshTokenInfo(factory, true);
                additionalModifiersAry.SetElementValue("ContextSharingSessionId", TokenInfo.Instance.SessionToken);
                additionalModifiersAry.SetElementValue("ContextSharingToken", TokenInfo.Instance.SecurityContextToken);
                // The ISMODIFYSHOP flag is single-use: it is read, sent as IsModifyShop and then
                // removed from general storage, so the next search does not inherit it. If the
                // read fails, the flag is left out. If only the removal fails, that error is
                // ignored after the flag has already been added.
                object isModifyShop = null;
                try
                {
                    isModifyShop = CoreHelper.Instance.GetObjectFromGeneralStorage(NonLocalizableResources.ISMODIFYSHOP);
                }
                catch
                {
                }

                if (isModifyShop != null)
                {
                    additionalModifiersAry.SetElementValue("IsModifyShop", (bool)isModifyShop);
                    try
                    {
                        CoreHelper.Instance.RemoveGeneralStorageFor(NonLocalizableResources.ISMODIFYSHOP);
                    }
                    catch
                    {
                    }
                }

                // Sent on every search. The reply handling below first tries to read OTM Offers
                // and falls back to Base64 text.
                additionalModifiersAry.SetElementValue("SerializeOTM", true);

                // Each route modifier is serialized like the search itself and added as escaped
                // text. With three routes in STATIONS, three AdditionalModifier elements follow
                // the fixed values.
                foreach (AdditionalRailModifiersModel modifier in additionalRailModifiersList)
                {
                    using (var stream = new MemoryStream())
                    {
                        SerializerHelper.Instance.SerializeToStream(stream, modifier);
                        string modifierAsString = Encoding.UTF8.GetString(stream.ToArray());
                        // Each route adds its own "AdditionalModifier" child, so every route's
                        // serialized modifier is sent.
                        additionalModifiersAry.Add(new XElement("AdditionalModifier", modifierAsString));
                    }
                }

                // Vendor codes are also consumed once: they are removed as soon as they are read,
                // then each code becomes a VendorCode child of VendorCodes. If the stored object
                // is not a List<string>, the as cast gives null and the entry stays in storage.
                // Errors here are not caught and reach the caller.
                List<string> vendorCodes = CoreHelper.Instance.GetObjectFromGeneralStorage(NonLocalizableResources.KEY_VENDORCODES) as List<string>;

                if (vendorCodes != null)
                {
                    CoreHelper.Instance.RemoveGeneralStorageFor(NonLocalizableResources.KEY_VENDORCODES);

                    var xmlVendorCodes = new XElement("VendorCodes");

                    vendorCodes.ForEach(vc => xmlVendorCodes.Add(new XElement("VendorCode", vc)));

                    additionalModifiersAry.Add(xmlVendorCodes);
                }

                // flexibilityCriteria travels as its own field rather than inside
                // additionalModifiers. It is an empty string when no route chose a flexibility
                // type.
                SearchNonHostContentRailFaresNoWrapRequest requestShop = new SearchNonHostContentRailFaresNoWrapRequest(
                    new SearchNonHostContentRailFaresNoWrap()
                    {
                        token = Token,
                        request = requestXElement,
                        additionalModifiers = additionalModifiersAry,
                        flexibilityCriteria = flexibilityCriteria
                    });

                stopWatchPreProcess.Stop();
                stopWatchPreProcess.Reset();
                stopWatchPreProcess.Start();
                // The only remote call of the search. Any exception it raises passes through the
                // outer catch to the caller unchanged.
                SearchNonHostContentRailFaresNoWrapResponse responseShop = proxyClientShop.SearchNonHostContentRailFaresNoWrap(requestShop);
                stopWatchPreProcess.Stop();
                stopWatchPreProcess.Reset();
                stopWatchPreProcess.Start();
                // A null response or result skips all decoding, so the method returns null.
                if (responseShop?.SearchNonHostContentRailFaresNoWrapResult != null)
                {
                    // First decoding attempt: read the result element as OTM Offers and convert
                    // them. Any exception in this block, including one from the adapter or from
                    // token encoding, resets response to null so the fallback below runs.
                    try
                    {
                        XElement fareQuoteResult = responseShop.SearchNonHostContentRailFaresNoWrapResult;
                        Offers offers = fareQuoteResult?.DeSerialize<Offers>();

                        if (offers?.Result != null)
                        {
                            // Conversion happens only when offers has a Result; otherwise response
                            // stays null and the Base64 path is tried.
                            response = OTMOffersLowCostFareResponseAdapter.PerformConversion(offers);
                        }

                        if (response?.ResponseMessages != null)
                        {
                            // Runs only on the OTM path. Replies decoded by the Base64 fallback
                            // keep their token values exactly as received.
                            LowCostTokensToBase64(response);
                        }
                    }
                    catch (Exception)
                    {
                        response = null;
                    }
                    stopWatchPreProcess.Stop();
                    stopWatchPreProcess.Reset();
                    stopWatchPreProcess.Start();
                    // Fallback decoding. It also runs when the OTM conversion produced a response
                    // without ResponseMessages, and it replaces that response. The element's text
                    // is read as Base64, turned back into a UTF-8 string and deserialized as a
                    // rail fare response. A failure at any step gives null.
                    if (response?.ResponseMessages == null)
                    {
                        try
                        {
                            // Example: element text "PEE+" decodes to the three bytes of "<A>"
                            // before deserialization.
                            byte[] fareQuoteResultToStringAsBytes = Convert.FromBase64String(responseShop.SearchNonHostContentRailFaresNoWrapResult.Value);
                            response = SerializerHelper.Instance.DeserializeRailFareResponse(Encoding.UTF8.GetString(fareQuoteResultToStringAsBytes));
                        }
                        catch (Exception)
                        {
                            response = null;
                        }
                    }

                    // Later steps run only when at least one fare quote exists. FareQuotes is used
                    // directly with Any(), so a non-null response must carry a non-null FareQuotes
                    // collection here.
                    if (response != null && response.FareQuotes.Any())
                    {
                        // Cards are attached first. AssignRCSJourneyToOffer and
                        // GroupLowCostFareResponse then each return the response that the next
                        // step works on, and the result of the last one is what the caller
                        // receives.
                        this.AssignDiscountCardsForAllFarequotes(response, commandAsKey);

                        response = GroupingHelper.AssignRCSJourneyToOffer(response);

                        response = GroupingHelper.GroupLowCostFareResponse(response);
                    }
                    stopWatchPreProcess.Stop();
                    if (response != null)
                    {
                        response.FactoryName = this.ToString();
                    }
                }

                // After the timer stops, the request's Passengers is set back to the clones taken
                // at entry. The Person objects edited by the discount-card step are dropped from
                // the request.
                watch.Stop();
                ((AirfareSearchCriteria)request).Passengers = requestPersons;
            }
            catch (Exception)
            {
                throw;
            }
            return response;
        }

        /// <summary>
        /// Replaces each matching token value in place with the Base64 form of its UTF-8 bytes; for
        /// example "AB" becomes "QUI=". A second call on the same response would encode the values
        /// again, and GetLowCostFares calls it once per response.
        /// </summary>
        private static void LowCostTokensToBase64(LowCostFareResponse lowCostFareResponse)
        {
            // Only tokens whose names start with OfferRCS_, FareRCS_, JRef_ or JourneyRCS_ and
            // whose value is not null are re-encoded. Every other token keeps its raw value. The
            // cast assumes every fare's ExtraDataContainer is the content broker model type with a
            // TokenAry.
            foreach (LowCostProviderToken token in lowCostFareResponse.FareQuotes.SelectMany(fq => fq.Fares.SelectMany(f => ((Fenvato.TravelData.ContentBroker.Models.ExtraDataContainer)f.ExtraDataContainer).TokenAry.LowCostTokens)).Where(t => (t.LccTokenValue != null && (t.LccTokenName.StartsWith("OfferRCS_") || t.LccTokenName.StartsWith("FareRCS_") || t.LccTokenName.StartsWith("JRef_") || t.LccTokenName.StartsWith("JourneyRCS_")))))
            {
                token.LccTokenValue = Convert.ToBase64String(UTF8Encoding.UTF8.GetBytes(token.LccTokenValue));
            }
        }

        /// <summary>
        /// Fetches vendor-specific data for a fare. The air or rail branch is chosen by comparing
        /// the content type's enum name, ignoring case, with AIR and RAIL. Any other type sends no
        /// request and returns null, though tokenAry has already been stamped by then. currentBf
        /// and tokenAry are converted with GetXmlElement for the call, and a null result gives
        /// null.
        /// </summary>
        public XElement GetVendorSpecificData(XElement currentBf, XElement tokenAry, string provider, string vendor, string currency, double creditCardFee, string carrier, eNonHostContentType contentType)
        {
            watch.Start();
            XElement retPriceLCCResult = null;
            string service = string.Empty;
            if (contentType.ToString().Equals("AIR", StringComparison.InvariantCultureIgnoreCase))
            {
                service = EndpointsAirKey;
            }
            else if (contentType.ToString().Equals("RAIL", StringComparison.InvariantCultureIgnoreCase))
            {
                service = EndpointsRailKey;
            }

            ILCCPriceBookManager proxyClientPriceBook = ProxyHelper.GetPriceBookProxyClient();
            // These writes change the caller's tokenAry element itself, so the stamped values
            // remain if the caller reuses that element.
            tokenAry.SetElementValue("AuthorizationToken", Token);
            tokenAry.SetElementValue("PCC", UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc.PadLeft(4, '0'));
            tokenAry.SetElementValue("GDS", UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.TypeString);
            // The two branches differ only in ServiceKey and in the content type enum sent to the
            // price-book service.
            if (service == EndpointsAirKey)
            {
                tokenAry.SetElementValue("ServiceKey", NHCAirServiceKey);
                GetVendorSpecificDataRequest request = new GetVendorSpecificDataRequest(vendor, tokenAry.GetXmlElement(), provider, currentBf.GetXmlElement(), currency, creditCardFee, carrier, Fenvato.TravelData.ShoppingBroker.LccPriceBookService.eNonHostContentType.AIR);
                GetVendorSpecificDataResponse response = proxyClientPriceBook.GetVendorSpecificData(request);

                if (response.GetVendorSpecificDataResult != null)
                {
                    retPriceLCCResult = response.GetVendorSpecificDataResult.GetXElement();
                }
            }
            else if (service == EndpointsRailKey)
            {
                tokenAry.SetElementValue("ServiceKey", NHCRailServiceKey);
                GetVendorSpecificDataRequest request = new GetVendorSpecificDataRequest(vendor, tokenAry.GetXmlElement(), provider, currentBf.GetXmlElement(), currency, creditCardFee, carrier, Fenvato.TravelData.ShoppingBroker.LccPriceBookService.eNonHostContentType.RAIL);
                GetVendorSpecificDataResponse response = proxyClientPriceBook.GetVendorSpecificData(request);

                if (response.GetVendorSpecificDataResult != null)
                {
                    retPriceLCCResult = response.GetVendorSpecificDataResult.GetXElement();
                }
            }

            watch.Stop();
            return retPriceLCCResult;
        }

        /// <summary>
        /// Prices an offer. Unlike GetVendorSpecificData, it also adds LanguageID and maps the
        /// content type through GetServiceNHCType. That mapping throws for anything but AIR or
        /// RAIL, before tokenAry gets its ServiceKey and before any request is sent. Returns null
        /// when the service gives no PriceLCCResult.
        /// </summary>
        public XElement PriceLcc(XElement priceLccRequest, XElement tokenAry, string provider, XElement extraInformation, string carrier, eNonHostContentType contentType)
        {
            watch.Start();
            XElement retPriceLCCResult = null;

            ILCCPriceBookManager proxyClientPriceBook = ProxyHelper.GetPriceBookProxyClient();
            tokenAry.SetElementValue("AuthorizationToken", Token);
            tokenAry.SetElementValue("PCC", UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc.PadLeft(4, '0'));
            tokenAry.SetElementValue("GDS", UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.TypeString);
            // The language is the culture name from GetCultureInfo; for example, a saved setting
            // of fr-FR is sent as fr-FR.
            tokenAry.SetElementValue("LanguageID",this.GetCultureInfo().TextInfo.CultureName);
            XElement requestResult = null;
            Fenvato.TravelData.ShoppingBroker.LccPriceBookService.eNonHostContentType ent = GetServiceNHCType(contentType);

            tokenAry.SetElementValue("ServiceKey", contentType == eNonHostContentType.AIR ? NHCAirServiceKey : NHCRailServiceKey);
            var request = new PriceLCCRequest(priceLccRequest.GetXmlElement(), tokenAry.GetXmlElement(), provider, extraInformation.GetXmlElement(), carrier, ent);
            PriceLCCResponse response = proxyClientPriceBook.PriceLCC(request);

            if (null != response.PriceLCCResult)
            {
                requestResult = response.PriceLCCResult.GetXElement();
            }

            if (requestResult != null)
            {
                retPriceLCCResult = requestResult.GetXElement();
            }

            watch.Stop();
            return retPriceLCCResult;
        }

        /// <summary>
        /// A Modify operation sets ActionReq for the delegated call only, so the booking is sent as
        /// MODIFY_BOOK. Other operations leave any earlier ActionReq in place.
        /// </summary>
        public XElement BookLcc(XElement bookRequest, XElement tokenAry, string provider, bool isPaymentVerified, XElement extraInformation, string carrierCode, bool bookOnHold, bool storeFare, eNonHostContentType contentType, OperationModel currentOperation)
        {
            // Saved so the finally block can restore it even when the booking throws. Example:
            // with ActionReq null and a Modify operation, the booking is sent with MODIFY_BOOK and
            // ActionReq is null again afterwards.
            string previousActionReq = ActionReq;
            // A null operation counts as a non-modify one, so ActionReq is left unchanged.
            if (currentOperation != null && currentOperation.Type == OperationType.Modify)
            {
                ActionReq = "MODIFY_BOOK";
            }

            try
            {
                return BookLcc(bookRequest, tokenAry, provider, isPaymentVerified, extraInformation, carrierCode, bookOnHold, storeFare, contentType);
            }
            finally
            {
                ActionReq = previousActionReq;
            }
        }

        /// <summary>
        /// Books an offer. The action is CHECK_BOOK when payment is verified and START_BOOK
        /// otherwise, unless a non-empty ActionReq replaces both. For example, isPaymentVerified
        /// false with ActionReq "MODIFY_BOOK" sends MODIFY_BOOK. Returns null when the service
        /// gives no BookLCCResult.
        /// </summary>
        public XElement BookLcc(XElement bookRequest, XElement tokenAry, string provider, bool isPaymentVerified, XElement extraInformation, string carrierCode, bool bookOnHold, bool storeFare, eNonHostContentType contentType)
        {
            watch.Start();
            XElement retPriceLCCResult = null;
            string action = isPaymentVerified ? "CHECK_BOOK" : "START_BOOK";

            // ActionReq is instance state. A value set through the property applies to every
            // later booking on this factory until it is changed.
            if(!string.IsNullOrEmpty(ActionReq))
            {
                action = ActionReq;
            }

            ILCCPriceBookManager proxyClientPriceBook = ProxyHelper.GetPriceBookProxyClient();
            tokenAry.SetElementValue("AuthorizationToken", Token);
            tokenAry.SetElementValue("PCC", UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc.PadLeft(4, '0'));
            tokenAry.SetElementValue("GDS", UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.TypeString);
            tokenAry.SetElementValue("LanguageID", this.GetCultureInfo().TextInfo.CultureName);
            XElement requestResult = null;
            // AIR goes out with the air service key. Every other content type is sent as RAIL with
            // the rail key.
            if (contentType == eNonHostContentType.AIR)
            {
                tokenAry.SetElementValue("ServiceKey", NHCAirServiceKey);
                BookLCCRequest request = new BookLCCRequest(bookRequest.GetXmlElement(), tokenAry.GetXmlElement(), provider, action, extraInformation.GetXmlElement(), carrierCode, bookOnHold, storeFare, Fenvato.TravelData.ShoppingBroker.LccPriceBookService.eNonHostContentType.AIR);
                BookLCCResponse response = proxyClientPriceBook.BookLCC(request);
                if (response.BookLCCResult != null)
                {
                    requestResult = response.BookLCCResult.GetXElement();
                }
            }
            else
            {
                if(!string.IsNullOrEmpty(ActionReq))
                {
                    action = ActionReq;
                }

                tokenAry.SetElementValue("ServiceKey", NHCRailServiceKey);
                BookLCCRequest request = new BookLCCRequest(bookRequest.GetXmlElement(), tokenAry.GetXmlElement(), provider, action, extraInformation.GetXmlElement(), carrierCode, bookOnHold, storeFare, Fenvato.TravelData.ShoppingBroker.LccPriceBookService.eNonHostContentType.RAIL);
                BookLCCResponse response = proxyClientPriceBook.BookLCC(request);
                if (response.BookLCCResult != null)
                {
                    requestResult = response.BookLCCResult.GetXElement();
                }
            }

            if (requestResult != null)
            {
                retPriceLCCResult = requestResult.GetXElement();
            }

            watch.Stop();
            return retPriceLCCResult;
        }

        /// <summary>
        /// Registers a booking with the reporting service. It uses the token argument rather than
        /// the factory's Token and sends no TokenAry. Returns true when the proxy returns null, and
        /// otherwise the service's own flag. Content types other than AIR are reported as RAIL.
        /// </summary>
        public bool AddLowCostBookingToReportService(string token, string elsavanLocator, string providerLocator, string providerName, string vendorLocator, XElement details, eNonHostContentType contentType)
        {
            watch.Start();
            bool retPriceLCCResult = true;

            ILCCReportingManager proxyClientReporting = ProxyHelper.GetReportingProxyClient();
            AddLowCostBookingsRequest request = null;

            if (contentType == eNonHostContentType.AIR)
            {
                request = new AddLowCostBookingsRequest(token, elsavanLocator, providerLocator, providerName, vendorLocator, details.GetXmlElement(), Fenvato.TravelData.ShoppingBroker.LccReportingService.eNonHostContentType.AIR);
            }
            else
            {
                request = new AddLowCostBookingsRequest(token, elsavanLocator, providerLocator, providerName, vendorLocator, details.GetXmlElement(), Fenvato.TravelData.ShoppingBroker.LccReportingService.eNonHostContentType.RAIL);
            }

            // The result keeps its default of true when the proxy returns no response object.
            AddLowCostBookingsResponse response = proxyClientReporting.AddLowCostBookings(request);
            if (response != null)
            {
                retPriceLCCResult = response.AddLowCostBookingsResult;
            }

            watch.Stop();
            return retPriceLCCResult;
        }

        /// <summary>
        /// Calls AttachToPNR on the reporting service with the two locators and the provider name;
        /// no token is sent. As with the call above, a null response yields true and any non-AIR
        /// type is sent as RAIL.
        /// </summary>
        public bool AttachBookingToReportService(string elsavanLocator, string providerLocator, string providerName, eNonHostContentType contentType)
        {
            watch.Start();
            bool retPriceLCCResult = true;

            ILCCReportingManager proxyClientReporting = ProxyHelper.GetReportingProxyClient();
            AttachToPNRRequest request = null;

            if (contentType == eNonHostContentType.AIR)
            {
                request = new AttachToPNRRequest(elsavanLocator, providerLocator, providerName, Fenvato.TravelData.ShoppingBroker.LccReportingService.eNonHostContentType.AIR);
            }
            else
            {
                request = new AttachToPNRRequest(elsavanLocator, providerLocator, providerName, Fenvato.TravelData.ShoppingBroker.LccReportingService.eNonHostContentType.RAIL);
            }
            AttachToPNRResponse response = proxyClientReporting.AttachToPNR(request);
            if (response != null)
            {
                retPriceLCCResult = response.AttachToPNRResult;
            }

            watch.Stop();
            return retPriceLCCResult;
        }

        /// <summary>
        /// Queries reporting for bookings by locator and an optional date range. The TokenAry is
        /// built fresh from the token argument, with the context-sharing values refreshed first,
        /// and is sent as XML text rather than as an element. Always returns a collection, which is
        /// empty when the service returns nothing. Parsing happens after the stopwatch stops, so it
        /// is not timed.
        /// </summary>
        public ObservableCollection<LowcostBooking> GetLowcostBookings(string token, string elsavanLocator, string providerLocator, DateTime? fromDate, DateTime? toDate, eNonHostContentType contentType)
        {
            ObservableCollection<LowcostBooking> bookings = new ObservableCollection<LowcostBooking>();

            watch.Start();
            XElement retPriceLCCResult = null;

            ILCCReportingManager proxyClientReporting = ProxyHelper.GetReportingProxyClient();
            var tokenAry = new XElement("TokenAry");
            tokenAry.SetElementValue("AuthorizationToken", token);
            tokenAry.SetElementValue("PCC", UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc.PadLeft(4, '0'));
            tokenAry.SetElementValue("GDS", UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.TypeString);

            ElsavanFactory factory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as ElsavanFactory;
            ShoppingHelper.RefreshTokenInfo(factory, true);
            tokenAry.SetElementValue("ContextSharingSessionId", TokenInfo.Instance.SessionToken);
            tokenAry.SetElementValue("ContextSharingToken", TokenInfo.Instance.SecurityContextToken);

            GetLowCostBookingsRequest request;
            // XElement.ToString() gives the element's formatted XML text, which is what the
            // reporting contract receives.
            var tokenAryAsString = tokenAry.ToString();
            if (contentType == eNonHostContentType.AIR)
            {
                request = new GetLowCostBookingsRequest(tokenAryAsString, elsavanLocator, providerLocator, fromDate, toDate, Fenvato.TravelData.ShoppingBroker.LccReportingService.eNonHostContentType.AIR);
            }
            else
            {
                request = new GetLowCostBookingsRequest(tokenAryAsString, elsavanLocator, providerLocator, fromDate, toDate, Fenvato.TravelData.ShoppingBroker.LccReportingService.eNonHostContentType.RAIL);
            }

            GetLowCostBookingsResponse response = proxyClientReporting.GetLowCostBookings(request);
            if (response != null)
            {
                if (null != response.GetLowCostBookingsResult)
                {
                    retPriceLCCResult = response.GetLowCostBookingsResult.GetXElement();
                }
            }

            watch.Stop();

            if (retPriceLCCResult != null)
            {
                // Parsed bookings are copied one by one into the ObservableCollection that is
                // returned.
                retPriceLCCResult.ParseLowcostBookingResponse().ForEach(a => bookings.Add(a));
            }

            return bookings;
        }

        /// <summary>
        /// Reads reporting data with a plain HTTP GET. It returns the response body on 200 OK. On
        /// any other status it returns an error text naming the request URL instead of throwing, so
        /// callers must tell data from error text by its content.
        /// </summary>
        public string GetReportingWithProviderCode(string reportingEnvironment, string jwt, string providerLocator, string GDSLocator)
        {
            string resultLowcostBookingWithProvider = string.Empty;

            var path = reportingEnvironment;

            // Always asks for page 0 with 100 items. Example: base "R", locator "ABC123" and GDS
            // locator "XYZ789" give
            // "R?Page=0&ItemsPerPage=100&ProviderLocator=ABC123&gdsLocator=XYZ789".
            string request = path
               + "?Page=0&ItemsPerPage=100"
               + "&ProviderLocator=" + providerLocator
               + "&gdsLocator=" + GDSLocator;

            using (HttpClient client = new HttpClient())
            {
                try
                {
                    if (!string.IsNullOrEmpty(jwt))
                    {
                        client.DefaultRequestHeaders.Add("Authorization", jwt);
                    }
                    // .Result blocks the calling thread until the response arrives. The jwt goes
                    // into the Authorization header unchanged and only when it is not empty.
                    HttpResponseMessage response = client.GetAsync(request.ToString()).Result;
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        resultLowcostBookingWithProvider = response.Content.ReadAsStringAsync().Result;
                    }
                    else
                    {
                        // For a 404 this gives "Error Calling Service <url>: Code = 404 Message =
                        // " followed by the server's reason phrase.
                        resultLowcostBookingWithProvider = string.Format("Error Calling Service {0}: Code = {1} Message = {2}", request, (int)response.StatusCode, response.ReasonPhrase);
                    }
                }
                catch (HttpRequestException ex)
                {
                    resultLowcostBookingWithProvider = string.Format("Error Calling Service {0}: Message = {1}", request, ex.Message);
                }
            }

            return resultLowcostBookingWithProvider;
        }

        /// <summary>
        /// Posts a ticket-resend request as JSON to the rail resend endpoint. The carrier code
        /// fills both VendorCode and SupplierCode. The reply is parsed and returned as formatted
        /// JSON, or as the exception message when a WebException occurs.
        /// </summary>
        public string ResendTicket(string bookingReference, string mail, string providerCode, string carrierCode, string vendorShortName, string jwt)
        {
            RequestResendTicketBooking request = new RequestResendTicketBooking();
            request.ConfirmationNumber = bookingReference;
            request.EmailAddress = mail;
            // Session and security tokens are taken from TokenInfo as they stand; no
            // RefreshTokenInfo call is made before this read.
            request.SecurityContextToken = TokenInfo.Instance.SecurityContextToken;
            request.SessionToken = TokenInfo.Instance.SessionToken;
            request.Providers = new List<Fenvato.TravelData.ContentBroker.Models.Rail.Request.Provider>()
            {
                 new Fenvato.TravelData.ContentBroker.Models.Rail.Request.Provider()
                 {
                     Code = providerCode,
                     Vendors = new List<Fenvato.TravelData.ContentBroker.Models.Rail.Request.Vendor>()
                     {
                         new Fenvato.TravelData.ContentBroker.Models.Rail.Request.Vendor()
                         {
                             VendorCode= carrierCode,
                             SupplierCode = carrierCode,
                             VendorShortName = vendorShortName
                         }
                     }
                 }
            };


            string result;
            // A new ProxyHelper is created here only to look up the endpoint address.
            string url = new ProxyHelper().GetRailResendTicketBookingServiceEndPoint();
            string eticketJSON = JsonConvert.SerializeObject(request);
            try
            {
                string resultLowcostBookingWithProvider;
                using (WebClient wb = new WebClient())
                {
                    wb.Headers[HttpRequestHeader.ContentType] = "application/json";
                    // The jwt is used as the whole Authorization value, so any scheme prefix must
                    // already be part of it.
                    wb.Headers[HttpRequestHeader.Authorization] = jwt;
                    resultLowcostBookingWithProvider = wb.UploadString(url, eticketJSON);
                }
                // Parsing and ToString re-format the reply as indented JSON. Text that is not JSON
                // makes JToken.Parse throw JsonReaderException to the caller, because only
                // WebException is caught.
                JToken parsedBooking = JToken.Parse(resultLowcostBookingWithProvider);

                result = parsedBooking.ToString();
            }
            catch (WebException webException)
            {
                result = webException.Message;
            }

            return result;
        }

        /// <summary>
        /// Looks up to 10 bookings by provider locator and returns a passenger mail address from
        /// the JSON reply. Returns null when the service answers 404. Other HTTP errors propagate,
        /// and a reply without the mail field makes the parse step throw.
        /// </summary>
        public string GetLowcostBookingsByProviderLocator(string jwt, string providerLocator)
        {
            RequestReportingLowcostBookings request = new RequestReportingLowcostBookings()
            {
                ProviderLocator = providerLocator,
                ItemsPerPage = 10
            };
            string url = new ProxyHelper().GetRailReportingServiceEndPoint();

            string result = GetLowcostBookings(request, jwt, url);
            if (result != null)
            {
                // A null from the download, meaning HTTP 404, skips parsing. An empty string from
                // a failure with no HTTP response is still parsed, and JObject.Parse rejects it.
                return ParseReportingLowcostBookings(result);
            }

            return null;
        }

        /// <summary>
        /// Appends ProviderLocator and itemsPerPage to the URI and downloads the reply text, with
        /// the jwt as the Authorization header. Returns null only for a 404. A WebException
        /// carrying another HTTP status is rethrown. One with no HTTP response, such as a timeout,
        /// falls through and returns the empty string.
        /// </summary>
        private string GetLowcostBookings(RequestReportingLowcostBookings request, string jwt, string URI)
        {
            string result = string.Empty;
            string pathWithQueryString = URI
               + "?ProviderLocator=" + request.ProviderLocator
               + "&itemsPerPage=" + request.ItemsPerPage;

            try
            {
                using (WebClient wb = new WebClient())
                {
                    wb.Headers[HttpRequestHeader.Authorization] = jwt;
                    result = wb.DownloadString(pathWithQueryString);
                }
            }
            catch (WebException webException)
            {
                // Only HTTP-level failures carry an HttpWebResponse; all other WebExceptions skip
                // this block.
                if (webException.Response is HttpWebResponse)
                {
                    HttpStatusCode statusCode = ((HttpWebResponse)webException.Response).StatusCode;
                    if (statusCode == HttpStatusCode.NotFound)
                    {
                        result = null;
                    }
                    else
                    {
                        throw webException;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Normalize applies Unicode normalization form C before parsing. Any failure, including a
        /// reply where the path finds nothing so that ToString is called on null, is written to the
        /// console and rethrown.
        /// </summary>
        private string ParseReportingLowcostBookings(string resultLowcostBooking)
        {
            string response;

            try
            {
                var obj = JObject.Parse(resultLowcostBooking.Normalize());

                // The $.. step searches at any depth for a bookingPassengers array and takes the
                // mail field of its first element.
                response = obj.SelectToken("$..bookingPassengers[0].mail").ToString();
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
                throw;
            }

            return response;
        }

        /// <summary>
        /// Searches reporting for bookings by first and last name. TokenAry is built as in
        /// GetLowcostBookings: a fresh element from the token argument, refreshed context-sharing
        /// values, sent as text. Returns an empty collection when the service gives no result,
        /// otherwise the parsed collection.
        /// </summary>
        public BookingFileResultSearchCollectionLcc GetLowCostBookingsPerName(string token, string firstName, string lastName, eNonHostContentType contentType)
        {
            BookingFileResultSearchCollectionLcc retValue = new BookingFileResultSearchCollectionLcc();
            watch.Start();
            XElement retPriceLCCResult = null;

            var tokenAry = new XElement("TokenAry");
            tokenAry.SetElementValue("AuthorizationToken", token);
            tokenAry.SetElementValue("PCC", UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc.PadLeft(4, '0'));
            tokenAry.SetElementValue("GDS", UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.TypeString);
            ElsavanFactory factory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as ElsavanFactory;
            ShoppingHelper.RefreshTokenInfo(factory, true);
            tokenAry.SetElementValue("ContextSharingSessionId", TokenInfo.Instance.SessionToken);
            tokenAry.SetElementValue("ContextSharingToken", TokenInfo.Instance.SecurityContextToken);

            var tokenAryAsString = tokenAry.ToString();

            ILCCReportingManager proxyClientReporting = ProxyHelper.GetReportingProxyClient();

            GetLowCostBookingsPerNameRequest request;

            if (contentType == eNonHostContentType.AIR)
            {
                request = new GetLowCostBookingsPerNameRequest(tokenAryAsString, firstName, lastName, Fenvato.TravelData.ShoppingBroker.LccReportingService.eNonHostContentType.AIR);
            }
            else
            {
                request = new GetLowCostBookingsPerNameRequest(tokenAryAsString, firstName, lastName, Fenvato.TravelData.ShoppingBroker.LccReportingService.eNonHostContentType.RAIL);
            }
            GetLowCostBookingsPerNameResponse response = proxyClientReporting.GetLowCostBookingsPerName(request);
            if (response != null)
            {
                if (null != response.GetLowCostBookingsPerNameResult)
                {
                    retPriceLCCResult = response.GetLowCostBookingsPerNameResult.GetXElement();
                }
            }

            watch.Stop();

            if (retPriceLCCResult != null)
            {
                retValue = retPriceLCCResult.ParseBookingFilesSearchResponse();
            }

            return retValue;
        }

        /// <summary>
        /// Returns the provider names from the prepay service as a new list. The list is empty when
        /// the response or its result is null.
        /// </summary>
        public List<string> GetPrePayProviders()
        {
            this.watch.Start();

            List<string> prepayProvidersresult = new List<string>();
            ILCCPrePayManager proxyPrePayClient = this.ProxyHelper.GetPrePayProxyClient();
            GetPrePayProvidersResponse result = proxyPrePayClient.GetPrePayProviders(new GetPrePayProvidersRequest());

            if (result != null && result.GetPrePayProvidersResult != null)
            {
                prepayProvidersresult = result.GetPrePayProvidersResult.ToList();
            }

            this.watch.Stop();

            return prepayProvidersresult;
        }

        /// <summary>
        /// Looks up prepay accounts for one traveler and card. Returns null, not an empty list,
        /// when the service gives no result. When the reply holds error messages, GetPrePayData
        /// fills PrePayErrorMessage and throws PREPAYERROR, which reaches the caller.
        /// </summary>
        public List<PrePayModel> GetPrePayNumber(string travelerName, string loyaltyCard, string prePayCard, string providerName)
        {
            this.watch.Start();
            List<PrePayModel> rsult = null;
            ILCCPrePayManager proxyPrePayClient = this.ProxyHelper.GetPrePayProxyClient();
            GetPrePayNumberRequest request = new GetPrePayNumberRequest(travelerName, loyaltyCard, prePayCard, providerName);
            GetPrePayNumberResponse responsetValue = proxyPrePayClient.GetPrePayNumber(request);

            if (responsetValue != null && responsetValue.GetPrePayNumberResult != null)
            {
                rsult = this.GetPrePayData(responsetValue.GetPrePayNumberResult.GetXElement());
            }

            this.watch.Stop();

            return rsult;
        }

        /// <summary>
        /// Looks up prepay data for several cards at once. The list is copied to an array for the
        /// service contract, so a null list throws before any call. Result and error handling match
        /// GetPrePayNumber.
        /// </summary>
        public List<PrePayModel> GetPrePayNumberMultiPrePayCard(List<string> prePayCards, string providerName)
        {
            this.watch.Start();
            List<PrePayModel> rsult = null;

            string[] prePayCardArray = new string[prePayCards.Count];
            prePayCards.CopyTo(prePayCardArray);

            ILCCPrePayManager proxyPrePayClient = this.ProxyHelper.GetPrePayProxyClient();

            GetPrePayNumberMultiPrePayCardsRequest request = new GetPrePayNumberMultiPrePayCardsRequest(prePayCardArray, providerName);
            GetPrePayNumberMultiPrePayCardsResponse response = proxyPrePayClient.GetPrePayNumberMultiPrePayCards(request);

            if (response != null && response.GetPrePayNumberMultiPrePayCardsResult != null)
            {
                rsult = this.GetPrePayData(response.GetPrePayNumberMultiPrePayCardsResult.GetXElement());
            }

            this.watch.Stop();

            return rsult;
        }

        /// <summary>
        /// Asks the refund service for a quote. tokenAry is stamped with ServiceKey, LCCPROVIDER,
        /// token, PCC, GDS and language. Returns an empty CancelAirSegment element when the service
        /// returns null or when the call throws, because every exception from the call is
        /// swallowed.
        /// </summary>
        public XElement QuoteRefundNhCAirSegments(XElement tokenAry, string provider, string agentId, string tcrNumber, string vendor, eNonHostContentType contentType)
        {
            XElement retValue = new XElement("CancelAirSegment");

            this.watch.Start();

            INHCRefundManager proxyCancelRefundClient = this.ProxyHelper.GetCancelRefundProxyClient();

            tokenAry.SetElementValue("ServiceKey", contentType == eNonHostContentType.AIR ? NHCAirServiceKey : NHCRailServiceKey);
            tokenAry.SetElementValue("LCCPROVIDER", provider);

            tokenAry.SetElementValue("AuthorizationToken", Token);
            tokenAry.SetElementValue("PCC", UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc.PadLeft(4, '0'));
            tokenAry.SetElementValue("GDS", UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.TypeString);
            tokenAry.SetElementValue("LanguageID", this.GetCultureInfo().TextInfo.CultureName);
            // Only the service call sits inside the try. Failures while stamping tokenAry above
            // still reach the caller.
            try
            {
                XElement response = proxyCancelRefundClient.QuoteRefundNhcAirSegments(tokenAry, provider, tcrNumber, vendor, contentType);

                if (response != null && response.GetXElement() != null)
                {
                    retValue = response.GetXElement();
                }
            }
            catch (Exception)
            {
            }

            this.watch.Stop();
            return retValue;
        }

        /// <summary>
        /// Performs an air refund. Unlike the quote, exceptions from the service reach the caller,
        /// and LCCPROVIDER is not set. A constant string is passed where RefundNhCRailSegments
        /// passes bookingId. Returns an empty CancelAirSegment element when the service returns
        /// null.
        /// </summary>
        public XElement RefundNhCAirSegments(XElement tokenAry, string provider, string vendor, XElement extraInformation, eNonHostContentType contentType)
        {
            XElement retValue = new XElement("CancelAirSegment");

            this.watch.Start();

            INHCRefundManager proxyCancelRefundClient = this.ProxyHelper.GetCancelRefundProxyClient();
            tokenAry.SetElementValue("ServiceKey", contentType == eNonHostContentType.AIR ? NHCAirServiceKey : NHCRailServiceKey);

            tokenAry.SetElementValue("AuthorizationToken", Token);
            tokenAry.SetElementValue("PCC", UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc.PadLeft(4, '0'));
            tokenAry.SetElementValue("GDS", UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.TypeString);
            tokenAry.SetElementValue("LanguageID", this.GetCultureInfo().TextInfo.CultureName);


            XElement response = proxyCancelRefundClient.RefundNhcAirSegments(tokenAry, provider, "STRATA", vendor, extraInformation, contentType);

            if (response != null && response.GetXElement() != null)
            {
                retValue = response.GetXElement();
            }

            this.watch.Stop();
            return retValue;
        }

        /// <summary>
        /// Refunds a rail booking through the same RefundNhcAirSegments service call as the air
        /// refund, but passes the caller's bookingId. Returns an empty CancelAirSegment element
        /// when the service returns null.
        /// </summary>
        public XElement RefundNhCRailSegments(XElement tokenAry, string provider, string vendor, string bookingId, XElement extraInformation, eNonHostContentType contentType)
        {
            XElement retValue = new XElement("CancelAirSegment");

            this.watch.Start();

            INHCRefundManager proxyCancelRefundClient = this.ProxyHelper.GetCancelRefundProxyClient();


            // ServiceKey still follows contentType, so a rail refund must be called with a non-AIR
            // type to be sent with the rail key.
            tokenAry.SetElementValue("ServiceKey", contentType == eNonHostContentType.AIR ? NHCAirServiceKey : NHCRailServiceKey);

            tokenAry.SetElementValue("AuthorizationToken", Token);
            tokenAry.SetElementValue("PCC", UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc.PadLeft(4, '0'));
            tokenAry.SetElementValue("GDS", UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.TypeString);
            tokenAry.SetElementValue("LanguageID", this.GetCultureInfo().TextInfo.CultureName);

            XElement response = proxyCancelRefundClient.RefundNhcAirSegments(tokenAry, provider, bookingId, vendor, extraInformation, contentType);

            if (response != null && response.GetXElement() != null)
            {
                retValue = response.GetXElement();
            }

            this.watch.Stop();
            return retValue;
        }

        /// <summary>
        /// Retrieves a booking by provider locator through the modify service. The service's
        /// element is returned as is, so the result can be null.
        /// </summary>
        public XElement RetrieveNonHostContentBooking(string providerLocatorCode, XElement tokenAry, string carrier, eNonHostContentType contentType)
        {
            watch.Start();
            XElement resultValue = null;

            INHCModifyManager proxyCancelRefundClient = this.ProxyHelper.GetModifyProxyclient();

            tokenAry.SetElementValue("AuthorizationToken", Token);
            tokenAry.SetElementValue("PCC", UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc.PadLeft(4, '0'));
            tokenAry.SetElementValue("GDS", UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.TypeString);
            // SetElementValue stores the enum as its name, so the element reads AIR or RAIL.
            tokenAry.SetElementValue("ContentType", contentType);
            tokenAry.SetElementValue("LanguageID", this.GetCultureInfo().TextInfo.CultureName);
            ElsavanFactory factory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as ElsavanFactory;
            ShoppingHelper.RefreshTokenInfo(factory, true);
            tokenAry.SetElementValue("ContextSharingSessionId", TokenInfo.Instance.SessionToken);
            tokenAry.SetElementValue("ContextSharingToken", TokenInfo.Instance.SecurityContextToken);

            // Both branches make the same call and differ only in the ServiceKey they write first.
            if (contentType == eNonHostContentType.AIR)
            {
                tokenAry.SetElementValue("ServiceKey", NHCAirServiceKey);
                resultValue = proxyCancelRefundClient.RetrieveNonHostContentBooking(tokenAry, carrier, providerLocatorCode);
            }
            else
            {
                tokenAry.SetElementValue("ServiceKey", NHCRailServiceKey);
                resultValue = proxyCancelRefundClient.RetrieveNonHostContentBooking(tokenAry, carrier, providerLocatorCode);
            }

            watch.Stop();
            return resultValue;
        }

        /// <summary>
        /// Sends a booking change through the modify service. tokenAry receives only the token, the
        /// service key and the language; no PCC, GDS or context-sharing values are added here.
        /// Returns null when the service returns null.
        /// </summary>
        public XElement ModifyNonHostContentBooking(XElement modifyLccRequest, XElement tokenAry, string carrier)
        {
            watch.Start();
            XElement resultValue = null;

            INHCModifyManager proxyCancelRefundClient = this.ProxyHelper.GetModifyProxyclient();

            tokenAry.SetElementValue("AuthorizationToken", Token);
            // ServiceKey is the air key whatever the booking's content type, since this method
            // takes no content type.
            tokenAry.SetElementValue("ServiceKey", NHCAirServiceKey);
            tokenAry.SetElementValue("LanguageID", this.GetCultureInfo().TextInfo.CultureName);

            XElement response = proxyCancelRefundClient.ModifyNonHostContentBooking(tokenAry, carrier, modifyLccRequest);

            if (response != null)
            {
                resultValue = response.GetXElement();
            }

            watch.Stop();
            return resultValue;
        }

        public override HotelResponse GetAdditionalHotelIndex(Search.HotelSearch hotelSearch, HotelResponse hotelResponse)
        {
            return hotelResponse;
        }

        public override HotelReferencePointResponse GetHotelReferencePoints(IataLocation location, string locationType)
        {
            return new HotelReferencePointResponse();
        }

        public override BookingFileResponse CreateBookingFile(NewBookingFile newBookingFile, string receivedFrom, bool retrieveBookingFile)
        {
            throw new NotImplementedException();
        }

        public override BookingFileSearchResultCollection FindBookingFiles(string passengerName, bool nameRelatesToInfant, bool nameRelatesToGroup, DateTime departureDate, bool searchBranches, string branchPcc, Gds host)
        {
            throw new NotImplementedException();
        }

        public override BookingFileSearchResultCollection FindBookingFiles(string passengerName, bool nameRelatesToInfant, bool nameRelatesToGroup, bool searchBranches, string branchPcc)
        {
            throw new NotImplementedException();
        }

        public override AirAvailabilityResponse GetAdditionalAvailability(string moreToken, Search.AirAvailabilitySearch availabilitySearch)
        {
            throw new NotImplementedException();
        }

        public override AirAvailabilityResponse GetAdditionalAvailability(string moreToken)
        {
            throw new NotImplementedException();
        }

        public override CarAvailabilityResponse GetAdditionalCarAvailability(Search.CarAvailabilitySearch carAvailabilitySearch, CarAvailabilityResponse carAvailabilityResponse)
        {
            throw new NotImplementedException();
        }

        public override CarRentalLocationsResponse GetAdditionalCarRentalLocations(Search.CarRentalLocationsSearch searchCriteria, CarRentalLocationsResponse carListResponse)
        {
            throw new NotImplementedException();
        }

        public override HotelResponse GetAdditionalHotelAvailability(Search.HotelSearch hotelSearch, HotelResponse hotelResponse)
        {
            throw new NotImplementedException();
        }

        public override HotelReferencePointResponse GetAdditionalHotelReferencePoints(HotelReferencePointResponse referencePointResponse)
        {
            throw new NotImplementedException();
        }

        public override HotelProperty GetAdditionalHotelRoomAvailability(Search.HotelSearch hotelSearch, HotelProperty hotelProperty)
        {
            throw new NotImplementedException();
        }

        public override AirAvailabilityResponse GetAvailability(Search.AirAvailabilitySearch availabilitySearch)
        {
            throw new NotImplementedException();
        }

        public override CarAvailabilityResponse GetCarAvailability(Search.CarAvailabilitySearch availabilitySearch)
        {
            throw new NotImplementedException();
        }

        public override System.Collections.ObjectModel.ReadOnlyCollection<string> GetCarDescription(CarRentalSegment carRentalSegment, string keyword1, string keyword2, string keyword3)
        {
            throw new NotImplementedException();
        }

        public override CarRentalLocationsResponse GetCarRentalLocations(Search.CarRentalLocationsSearch searchCriteria)
        {
            throw new NotImplementedException();
        }

        public override CarRentalRuleSet GetCarRules(CarRentalSegment segment, string dropOffLocationNumber)
        {
            throw new NotImplementedException();
        }

        public override string GetCurrentPcc()
        {
            throw new NotImplementedException();
        }

        public override AirfareResponse GetFares(Search.AirfareSearch airfareSearch)
        {
            throw new NotImplementedException();
        }

        public override HotelResponse GetHotelAvailability(Search.HotelSearch hotelSearch)
        {
            throw new NotImplementedException();
        }

        public override System.Collections.ObjectModel.ReadOnlyCollection<Description> GetHotelDescription(string propertyIdentifier, DateTime checkInDate, string keyword1, string keyword2, string keyword3, string chaincode)
        {
            throw new NotImplementedException();
        }

        public override HotelResponse GetHotelList(Search.HotelSearch hotelSearch)
        {
            throw new NotImplementedException();
        }

        public override HotelReferencePointResponse GetHotelReferencePoints(IataLocation location)
        {
            throw new NotImplementedException();
        }

        public override HotelProperty GetHotelRoomAvailability(Search.HotelSearch hotelSearch, HotelProperty hotelProperty)
        {
            throw new NotImplementedException();
        }

        public override HotelRules GetHotelRoomRules(Search.HotelSearch hotelSearch, HotelRoom hotelRoom)
        {
            throw new NotImplementedException();
        }

        public override DateTime GetLocalDateTime(IataLocation location)
        {
            throw new NotImplementedException();
        }

        public override SessionInformation GetSessionInformation()
        {
            throw new NotImplementedException();
        }

        public override QueueListResponse ListQueues(string pcc)
        {
            throw new NotImplementedException();
        }

        public override QueueListResponse ListQueues(IEnumerable<Search.QueueSearchItem> searchItems)
        {
            throw new NotImplementedException();
        }

        public override AirfareQuote GetLowestItineraryFare(Search.AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments, ClassOfService preferredClass)
        {
            throw new NotImplementedException();
        }

        public override AirfareQuote GetLowestItineraryFareByClass(Search.AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments, ClassOfService preferredClass)
        {
            throw new NotImplementedException();
        }

        public override System.Collections.ObjectModel.ReadOnlyCollection<QueueBookingFile> ListBookingFilesOnQueue(string pcc, int queueNumber, string queueCategoryCode, int dateRange, out bool areMoreBookingFiles, bool getMore = false)
        {
            throw new NotImplementedException();
        }

        public override BookingFile RetrieveBookingFile(string recordLocator)
        {
            throw new NotImplementedException();
        }

        public override System.Collections.ObjectModel.ReadOnlyCollection<string> SendTerminalCommand(string terminalEntry, string moveDownCharacters, string stopAtThisValue, string moreIndicator, string sessionToken, bool removeDuplicateLines)
        {
            throw new NotImplementedException();
        }

        public override AirFareRulesResponse GetFareRules(AirFareRulesRequest airFareRuleRequest)
        {
            throw new NotImplementedException();
        }

        public override AirPriceResponse GetPriceOptions(AirPriceRequest airPriceRequest)
        {
            throw new NotImplementedException();
        }

        public override AncillaryShopResponse GetAncillaryOptions(AncillaryShopRequest ancillaryShopRequest)
        {
            throw new NotImplementedException();
        }

        public override Response.SeatMapResponse GetAggregatedSeatMaps(SeatMapRequest seatMapRequest)
        {
            throw new NotImplementedException();
        }

        public override BookAncillariesResponse BookAncillaries(BookAncillariesRequest bookAncillariesRequest)
        {
            throw new NotImplementedException();
        }

        public override CancelReservationResponse CancelReservation(CancelReservationRequest cancelReservationRequest)
        {
            throw new NotImplementedException();
        }

        public override CreateReservationResponse CreateReservation(CreateReservationRequest createReservationRequest)
        {
            throw new NotImplementedException();
        }

        public override ModifyReservationResponse ModifyReservation(ModifyReservationRequest modifyReservationRequest)
        {
            throw new NotImplementedException();
        }

        public override RetrieveReservationsResponse RetrieveReservations(RetrieveReservationsRequest retrieveReservationsRequest)
        {
            throw new NotImplementedException();
        }

        public override RetrieveUniversalRecordReservationsResponse RetrieveUniversalRecordReservations(RetrieveUniversalRecordReservationsRequest retrieveUniversalRecordReservationsRequest)
        {
            throw new NotImplementedException();
        }

        public override BasicMerchandisingResponse GetBasicMerchandisingInfo(BasicMerchandisingRequest merchandisingRequest)
        {
            throw new NotImplementedException();
        }

        public override DetailedMerchandisingResponse GetDetailedMerchandisingInfo(DetailedMerchandisingRequest merchandisingRequest)
        {
            throw new NotImplementedException();
        }

        public override OptionalServicesMerchandisingResponse GetOptionServicesMerchandisingInfo(OptionalServicesMerchandisingRequest merchandisingRequest)
        {
            throw new NotImplementedException();
        }

        public override void SetSegmentDetails(AirSegment airSegment)
        {
            throw new NotImplementedException();
        }

        public override HotelDescriptionResponse GetHotelDescriptionCategories(Search.HotelDescriptionRequest hodRequest)
        {
            throw new NotImplementedException();
        }

        public override HotelDescriptionResponse GetHotelDescriptionCategories(HotelProperty hotelProperty)
        {
            throw new NotImplementedException();
        }

        public override FareScheduleResponse GetAdditionalFareScheduleResponse(Search.FareScheduleSearch fareScheduleSearch, string moreAvailabilityToken)
        {
            throw new NotImplementedException();
        }

        public override FareScheduleResponse GetFareScheduleResponse(Search.FareScheduleSearch fareScheduleSearch)
        {
            throw new NotImplementedException();
        }

        public override HotelAdvertiserDescription GetHotelAdvertiserDescription(Search.HotelDescriptionRequest hodRequest)
        {
            throw new NotImplementedException();
        }

        public override HomeCityInformation GetHomeCityInformation()
        {
            throw new NotImplementedException();
        }

        public override IataLocation GetLocalCity()
        {
            throw new NotImplementedException();
        }

        public override System.Collections.ObjectModel.ReadOnlyCollection<string> GetDirectConnectCarrierSource()
        {
            throw new NotImplementedException();
        }

        public override HotelReferencePointResponse GetHotelReferencePoints(string cityName)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Loads the rail enumerators from the shop service using the factory's Token, after
        /// resetting the shared stopwatch. Errors whose message starts with "ENDVAL 01" are
        /// rethrown. Every other exception is swallowed and null is returned, as happens when the
        /// service gives no result.
        /// </summary>
        public XElement GetRailData()
        {
            watch.Reset();
            watch.Start();

            XElement retPriceLCCResult = null;
            try
            {
                ILCCShopManager proxyClientPriceBook = ProxyHelper.GetNonHostContentShopProxyClient();
                var request = new GetNonHostContentRailEnumeratorsRequest(new GetNonHostContentRailEnumerators()
                {
                    token = Token
                });

                GetNonHostContentRailEnumeratorsResponse response = proxyClientPriceBook.GetNonHostContentRailEnumerators(request);

                if (response != null)
                {
                    if (null != response.GetNonHostContentRailEnumeratorsResult)
                    {
                        retPriceLCCResult = response.GetNonHostContentRailEnumeratorsResult.GetXElement();
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.StartsWith("ENDVAL 01"))
                {
                    throw ex;
                }
            }

            watch.Stop();
            return retPriceLCCResult;
        }

        /// <summary>
        /// Turns a prepay reply into PrePayModel items. The XML is first scanned for ErrorMessage
        /// elements, either inside MessageAry or anywhere under PrePayNumberResponse. If any exist,
        /// the method rebuilds PrePayErrorMessage and throws Exception("PREPAYERROR") instead of
        /// returning data.
        /// </summary>
        private List<PrePayModel> GetPrePayData(XElement prePayData)
        {
            XDocument xml = XDocument.Parse(prePayData.ToString());

            if (xml.Descendants("PrePayNumberResponse").Descendants("MessageAry").Descendants("ErrorMessage").Any() || xml.Descendants("PrePayNumberResponse").Descendants("ErrorMessage").Any())
            {
                this.PrePayErrorMessage = new List<string>();

                // One user message is added per MessageAry. A text containing 2400 or 939 becomes
                // "No results found for your request", and anything else becomes "No results
                // found". An ErrorMessage that sits directly under PrePayNumberResponse still
                // triggers the throw but adds no message, because only MessageAry elements are
                // walked.
                xml.Descendants("PrePayNumberResponse").Descendants("MessageAry").ToList().ForEach(messageAry =>
                {
                    if (messageAry.Element("ErrorMessage").Value.ToString().Contains("2400"))
                    {
                        this.PrePayErrorMessage.Add("No results found for your request");
                    }
                    else if (messageAry.Element("ErrorMessage").Value.ToString().Contains("939"))
                    {
                        this.PrePayErrorMessage.Add("No results found for your request");
                    }
                    else
                    {
                        this.PrePayErrorMessage.Add("No results found");
                    }
                });

                throw new Exception("PREPAYERROR");
            }

            // Without errors, the original element is deserialized with XmlSerializer as
            // PrePayNumberResponse, and each PrePayNumber becomes one model in reply order.
            System.Xml.XmlReader reader = prePayData.CreateReader();
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(PrePayNumberResponse));
            var nonEmptyInput = (PrePayNumberResponse)serializer.Deserialize(reader);

            List<PrePayModel> returnData = new List<PrePayModel>();
            foreach (PrePayNumberResponsePrePayNumber item in nonEmptyInput.PrePayNumber)
            {
                PrePayModel temp = new PrePayModel();
                temp.Id = item.Id;
                temp.Type = item.Type;
                temp.CustomerPrefix = item.Customer.Prefix;
                temp.CustomerName = item.Customer.First;
                temp.CustomerLastName = item.Customer.Last;
                // Derived display fields, with Prefix "Mr", First "Ann", Last "Lee", Id "7",
                // Description "Gold", CurrentBalance 40 and InitialCredit 100: the full name is
                // "Mr Ann Lee", CombinedValue "7: Gold" and RemainingCredit "40 of 100". A null
                // prefix leaves a leading space: " Ann Lee".
                temp.CustomerFullNameWithPrefix = item.Customer.Prefix + " " + item.Customer.First + " " + item.Customer.Last;
                temp.AccountProgramName = item.Account.Description;
                temp.AccountInitialCredit = item.Account.InitialCredit;
                temp.AccountCurrentBalance = item.Account.CurrentBalance;
                temp.AccountCardNumber = item.Account.CardNumber;
                temp.StatusCode = item.Status;
                temp.CombinedValue = item.Id + ": " + item.Account.Description;
                temp.RemainingCredit = item.Account.CurrentBalance + " of " + item.Account.InitialCredit;
                // RelateTravelers stays null, not empty, when the reply has no traveler profiles.
                if (item.TravelerProfile != null)
                {
                    temp.RelateTravelers = new List<RelatedTraveler>();
                    foreach (PrePayNumberResponsePrePayNumberTravelerProfile traveler in item.TravelerProfile)
                    {
                        RelatedTraveler tempTraveler = new RelatedTraveler();
                        tempTraveler.FirstName = traveler.First;
                        tempTraveler.LastName = traveler.Last;
                        tempTraveler.LoyaltyCardNumber = traveler.LoyaltyCard;
                        tempTraveler.Prefix = traveler.Prefix;
                        tempTraveler.Relation = traveler.Relation;
                        temp.RelateTravelers.Add(tempTraveler);
                    }
                }

                returnData.Add(temp);
            }

            return returnData;
        }

        /// <summary>
        /// Passes the passengers of the request last given to GetLowCostFares to the shared helper.
        /// By the end of that search they are the clones restored at its end. Before any search,
        /// searchObject is null and reading Passengers throws.
        /// </summary>
        private object ExternalHelperAggregator(System.Xml.XmlNode input, Airfare fare)
        {
            return ExtraDataContainerParserHelper.ExternalHelperAggregator(input, ((AirfareSearchCriteria)searchObject).Passengers.ToList(), fare);
        }

        /// <summary>
        /// Maps the application's content-type enum to the price-book service's enum: AIR to AIR
        /// and RAIL to RAIL. Any other value throws, which stops PriceLcc before it sends a
        /// request.
        /// </summary>
        private Fenvato.TravelData.ShoppingBroker.LccPriceBookService.eNonHostContentType GetServiceNHCType(Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent.eNonHostContentType nhcType)
        {
            if (nhcType == Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent.eNonHostContentType.AIR)
            {
                return Fenvato.TravelData.ShoppingBroker.LccPriceBookService.eNonHostContentType.AIR;
            }
            if (nhcType == Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent.eNonHostContentType.RAIL)
            {
                return Fenvato.TravelData.ShoppingBroker.LccPriceBookService.eNonHostContentType.RAIL;
            }
            throw new Exception("Unknow value in Utilities.Enums.NonHostContent.eNonHostContentType enum.");

        }

        /// <summary>
        /// Applies the UI rail modifiers stored under commandAsKey to the search before it is
        /// serialized. When nothing is stored, only the routing step at the end runs. Otherwise it
        /// numbers anonymous passengers, replaces their cards with the first vendor's selection,
        /// and rewrites each route from STATIONS into an AdditionalRailModifiersModel. It also sets
        /// flexibilityCriteria and maps passenger types from their specific codes.
        /// </summary>
        private void AssignDiscountCardForAllPassengers(ref LowCostFareSearch request, string commandAsKey, ref Collection<AdditionalRailModifiersModel> additionalRailModifiersList, ref string flexibilityCriteria)
        {
            Dictionary<string, object> railModifierUIInformation = new Dictionary<string, object>();
            railModifierUIInformation = CoreHelper.Instance.GetObjectFromGeneralStorage(commandAsKey) as Dictionary<string, object>;
            List<RailLoyaltyPassengerByVendor> discCardComboPerVendorList = null;
            var stationOutOfSequenceModifier = new List<RailModifiersModel>();

            ((AirfareSearchCriteria)request).Passengers = new Collection<Person>(((AirfareSearchCriteria)request).Passengers);

            // The Collection created just above wraps the existing passenger list, so the Person
            // objects edited below are the caller's own. GetLowCostFares puts clones back for that
            // reason.
            if (railModifierUIInformation != null)
            {
                #region passenger number
                if (((AirfareSearchCriteria)request).Passengers != null && ((AirfareSearchCriteria)request).Passengers.Any())
                {
                    // Passengers are numbered 1, 2, 3 and so on only when every one has number 0
                    // and no first name; three anonymous passengers become 1, 2 and 3. The card
                    // selections below find passengers by that number.
                    if (((AirfareSearchCriteria)request).Passengers.All(p => p.PassengerNumber == 0 && string.IsNullOrWhiteSpace(p.FirstName)))
                    {
                        int idx = 1;
                        foreach (Person pax in ((AirfareSearchCriteria)request).Passengers)
                        {
                            pax.PassengerNumber = idx;
                            idx++;
                        }
                    }
                }
                #endregion

                if (railModifierUIInformation.ContainsKey(DiscountCardsKey))
                {
                    // The as cast gives null for any other stored type, which skips all card
                    // handling.
                    discCardComboPerVendorList = railModifierUIInformation[DiscountCardsKey] as List<RailLoyaltyPassengerByVendor>;

                    if (discCardComboPerVendorList != null)
                    {
                        // Only the first vendor entry's passenger list is applied to the request.
                        foreach (RailLoyaltyPassenger paxCardcombination in discCardComboPerVendorList.FirstOrDefault().PassengerList)
                        {
                            // A selection whose Number matches no passenger is skipped.
                            Person pax = ((AirfareSearchCriteria)request).Passengers.Where(passenger => passenger.PassengerNumber == paxCardcombination.Number).FirstOrDefault();

                            if (pax != null)
                            {
                                SelectedCards selectedCards = paxCardcombination.SelectedCards;

                                // Existing discount cards are cleared first, so the UI selection
                                // replaces them instead of adding to them. Loyalty cards are not
                                // cleared here.
                                RemoveDiscountCardsOfPassenger(pax);

                                if (selectedCards.DiscountCard != null)
                                {
                                    selectedCards.DiscountCard.ForEach(discCard =>
                                    {
                                        AddDiscountCardToRequest(pax, discCard);
                                    });
                                }

                                if (selectedCards.LoyaltyCard != null)
                                {
                                    selectedCards.LoyaltyCard.ForEach(loyaltyCard =>
                                    {
                                        AddLoyaltyCardToRequest(pax, loyaltyCard);
                                    });
                                }

                                if (selectedCards.CorporateCard != null)
                                {
                                    //Corp cards is added as discount cards
                                    selectedCards.CorporateCard.ForEach(discCard =>
                                    {
                                        AddDiscountCardToRequest(pax, discCard);
                                    });
                                }
                            }
                        }
                    }
                }

                // A dictionary without the STATIONS key leaves the routes as they are.
                stationOutOfSequenceModifier = railModifierUIInformation.ContainsKey(StationsKey) ? railModifierUIInformation[StationsKey] as List<RailModifiersModel> : null;

                if (stationOutOfSequenceModifier != null)
                {
                    // STATIONS is matched to routes by position, so it needs at least as many
                    // entries as Routing. A null entry still resets the route's connection flags
                    // and still adds a model with no connection count.
                    foreach (AirAvailabilitySearch route in request.Routing)
                    {
                        RailModifiersModel modifier = stationOutOfSequenceModifier[request.Routing.IndexOf(route)];
                        int? connectionPoints = null;

                        if (modifier != null)
                        {
                            // Origin and destination are replaced with non-IATA city locations
                            // built from the modifier's code and name.
                            route.Origin = new NonIATALocation(modifier.Origin.Code, modifier.Origin.Name, Fenvato.TravelData.LocationType.City);
                            route.Destination = new NonIATALocation(modifier.Destination.Code, modifier.Destination.Name, Fenvato.TravelData.LocationType.City);
                        }

                        // All connection flags are switched off first, so a route allows only the
                        // connections its modifier turns back on.
                        route.AllowOneConnection = false;
                        route.AllowTwoConnections = false;
                        route.AllowThreeConnectionsAndMore = false;

                        // Single via only: one connection through SingleVia, set on the route's
                        // first existing connection point, which must therefore exist.
                        if (modifier != null && modifier.IsSingle && modifier.SingleVia != null && !modifier.IsDouble)
                        {
                            route.AllowOneConnection = true;
                            route.ConnectionPoints.FirstOrDefault().AllowAsFirstPoint = true;
                            route.ConnectionPoints.FirstOrDefault().Location = new NonIATALocation(modifier.SingleVia.Code, modifier.SingleVia.Name, Fenvato.TravelData.LocationType.City);
                        }

                        // Both vias: two connections. The first connection point gets SingleVia,
                        // and every later point gets DoubleVia with AllowAsSecondPoint. With
                        // points P1 and P2, P1 is SingleVia and P2 is DoubleVia.
                        if (modifier != null && modifier.IsDouble && modifier.DoubleVia != null && modifier.IsSingle && modifier.SingleVia != null)
                        {
                            route.AllowTwoConnections = true;
                            route.AllowOneConnection = false;
                            bool isFirstPoint = true;

                            foreach (var connectionPoint in route.ConnectionPoints)
                            {
                                if (isFirstPoint)
                                {
                                    connectionPoint.AllowAsFirstPoint = isFirstPoint;
                                    connectionPoint.Location = new NonIATALocation(modifier.SingleVia.Code, modifier.SingleVia.Name, Fenvato.TravelData.LocationType.City);
                                }
                                else
                                {
                                    connectionPoint.AllowAsFirstPoint = isFirstPoint;
                                    connectionPoint.AllowAsSecondPoint = true;
                                    connectionPoint.Location = new NonIATALocation(modifier.DoubleVia.Code, modifier.DoubleVia.Name, Fenvato.TravelData.LocationType.City);
                                }

                                isFirstPoint = false;
                            }
                        }

                        if (modifier != null && modifier.IsConnectionsSelected)
                        {
                            // The numeric value of ConnectionType becomes the connection count
                            // passed with this route's model.
                            connectionPoints = (int)modifier.ConnectionType;
                        }

                        if (modifier != null && modifier.IsFlexibilitySelected)
                        {
                            // Mapping: NotExchangeableAndNotRefundable gives "3.FLE",
                            // ExchangeableAndRefundable gives "1.FLE" and Exchangeable gives
                            // "2.FLE". Any other type leaves the earlier value in place.
                            switch (modifier.FlexibilityType)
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
                                default:
                                    break;
                            }
                        }

                        // One model per route, built from the route as rewritten above, together
                        // with its connection count or null.
                        AdditionalRailModifiersModel additionalModifiers = new AdditionalRailModifiersModel(route, connectionPoints);

                        additionalRailModifiersList.Add(additionalModifiers);
                    }
                }

                foreach (Person pax in ((AirfareSearchCriteria)request).Passengers)
                {
                    // Passengers whose type is PassengerTypeCode get the type returned for their
                    // SpecificPassengerTypeCode.
                    if (pax.PassengerType == PassengerType.PassengerTypeCode)
                    {
                        pax.PassengerType = pax.SpecificPassengerTypeCode.GetPassengerTypeUsingSpecificPassengerTypeCode();
                    }
                }
            }

            // Runs whether or not modifiers were stored. The first carrier of a route's first
            // carrier item becomes SpecificAirline, and every route takes the search's preferred
            // class.
            foreach (AirAvailabilitySearch item in request.Routing)
            {
                if (item.CarrierSearchItems.Any())
                {
                    item.SpecificAirline = item.CarrierSearchItems.FirstOrDefault().Carriers.FirstOrDefault();
                }

                item.ClassOfService = request.PreferredClassOfService;
            }
        }

        /// <summary>
        /// Cards with a blank code are skipped. The code fills three of the card's arguments, and a
        /// null or empty reference becomes an empty string. For example, code "YC" with no
        /// reference gives DiscountCard("YC", "", "YC", "YC").
        /// </summary>
        private void AddDiscountCardToRequest(Person pax, DiscountLoyaltyCardModel dCard)
        {
            if (!string.IsNullOrWhiteSpace(dCard.DiscountCode))
            {
                pax.AddDiscountCard(new Fenvato.TravelData.Domain.Common.DiscountCard(dCard.DiscountCode, string.IsNullOrEmpty(dCard.ReferenceNumber) ? string.Empty : dCard.ReferenceNumber, dCard.DiscountCode, dCard.DiscountCode));
            }
        }

        /// <summary>
        /// Same rule for loyalty cards: blank codes are skipped, and a missing reference number is
        /// sent as an empty string.
        /// </summary>
        private void AddLoyaltyCardToRequest(Person pax, DiscountLoyaltyCardModel loyaltyCard)
        {
            if (!string.IsNullOrWhiteSpace(loyaltyCard.DiscountCode))
            {
                pax.AddLoyaltyCard(new Fenvato.TravelData.Domain.Common.LoyaltyCard(loyaltyCard.DiscountCode, string.IsNullOrEmpty(loyaltyCard.ReferenceNumber) ? string.Empty : loyaltyCard.ReferenceNumber));
            }
        }

        /// <summary>
        /// Empties the Person's private _underlyingDiscountCards list through reflection, so Person
        /// must keep a field with exactly that name. If GetField finds none, it returns null and
        /// the GetValue call throws. If the field has another type, the as cast gives null and
        /// nothing is cleared.
        /// </summary>
        private void RemoveDiscountCardsOfPassenger(Person pax)
        {
            var bindingFlags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

            List<Fenvato.TravelData.Domain.Common.DiscountCard> underlayingList = pax.GetType().GetField("_underlyingDiscountCards", bindingFlags).GetValue(pax) as List<Fenvato.TravelData.Domain.Common.DiscountCard>;
            if (underlayingList != null)
            {
                underlayingList.Clear();
            }
        }

        /// <summary>
        /// Reads the same general-storage entry again after the search and attaches the full vendor
        /// card list to each fare quote. Nothing happens unless DISCOUNTCARDS holds a
        /// List&lt;RailLoyaltyPassengerByVendor&gt;.
        /// </summary>
        private void AssignDiscountCardsForAllFarequotes(LowCostFareResponse response, string commandAsKey)
        {
            Dictionary<string, object> railModifierUIInformation = CoreHelper.Instance.GetObjectFromGeneralStorage(commandAsKey) as Dictionary<string, object>;

            if (response.FareQuotes != null && response.FareQuotes.Any() && railModifierUIInformation != null && railModifierUIInformation.ContainsKey(DiscountCardsKey) && railModifierUIInformation[DiscountCardsKey] != null && railModifierUIInformation[DiscountCardsKey] is List<RailLoyaltyPassengerByVendor>)
            {
                var discCardComboPerVendorList = (List<RailLoyaltyPassengerByVendor>)railModifierUIInformation[DiscountCardsKey];

                // Only quotes with at least one fare carrying an ExtraDataContainer are handled,
                // and only their first such fare receives the list. The cast requires that
                // container to be the content broker's ExtraDataContainer type.
                foreach (AirfareQuote fq in response.FareQuotes.Where(fq => fq.Fares != null && fq.Fares.Any(fare => fare.ExtraDataContainer != null)))
                {
                    ((Fenvato.TravelData.ContentBroker.Models.ExtraDataContainer)fq.Fares.First(f => f.ExtraDataContainer != null).ExtraDataContainer).PassengerAndCardsList = discCardComboPerVendorList;
                }
            }
        }

        /// <summary>
        /// Uses the saved Language setting, or the current thread's culture name when that setting
        /// is empty. An unknown name makes the CultureInfo constructor throw
        /// CultureNotFoundException, which stops any request that sets a language.
        /// </summary>
        private CultureInfo GetCultureInfo()
        {
            return new CultureInfo(string.IsNullOrEmpty(Fenvato.Smartpoint.Properties.Settings.Default.Language) ? System.Threading.Thread.CurrentThread.CurrentCulture.Name : Fenvato.Smartpoint.Properties.Settings.Default.Language);
        }


        public override double GetCurrencyExchangeRate(Currency fromCurrency, Currency toCurrency)
        {
            throw new NotImplementedException();
        }

        public override Car.Response.CarIndexResponse GetCarIndex(Car.Request.CarIndexSearch searchCriteria)
        {
            throw new NotImplementedException();
        }

        public override Car.Response.CarIndexResponse GetAdditionalCarIndex(Car.Request.CarIndexSearch searchCriteria, Car.Response.CarIndexResponse indexResponse)
        {
            throw new NotImplementedException();
        }
    }
}
