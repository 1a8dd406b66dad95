/*
 * Acts as a client of the rules service: GetRule converts a request XElement to an XmlElement,
 * sends it with the instance's token through a proxy obtained from ProxyHelper, and returns the
 * reply as an XElement or null. PreviewLowCostFares only builds a low cost fare request node
 * locally from a search object and sends nothing. The token set in the constructor is read at call
 * time, and GetRule retries once after a security negotiation failure before giving up. Of the
 * CommunicationFactory overrides, GetAdditionalHotelIndex and one GetHotelReferencePoints overload
 * return harmless values, and the rest throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.ServiceModel;
using Fenvato.TravelData.ShoppingBroker.Extensions;

using Fenvato.TravelData.ShoppingBroker.Helpers;
using Fenvato.TravelData.Response;
using Fenvato.TravelData.Factory.Elsavan;
using System.Diagnostics;
using RulesService = Fenvato.TravelData.ShoppingBroker.RulesService;

namespace Fenvato.TravelData.Factory
{
    /// <summary>
    /// Each instance is bound to one token, and the constructor is the only place its ProxyHelper
    /// is created.
    /// </summary>
    public class RulesFactory : CommunicationFactory
    {
        #region Constants
        private const string PNRBManagementVersion = "30";
        /// <summary>
        /// Passed with the root element name to GeneralHelper.CreateRootNode when
        /// PreviewLowCostFares builds its request.
        /// </summary>
        private const string FareQuoteSuperBestBuyVersion = "20";

        #endregion
        #region Private Variables
        /// <summary>
        /// Internal and not readonly, so code in the same assembly can swap the helper after
        /// construction; GetRule asks it for a proxy client on every call.
        /// </summary>
        internal ProxyHelper _proxyHelper;
        /// <summary>
        /// Read inside GetRule at call time, so assigning a new value through the public setter
        /// changes the token sent by every later request.
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// Start resumes rather than restarts and nothing here resets it, so its elapsed time adds
        /// up across all GetRule calls on one instance.
        /// </summary>
        private Stopwatch watch = new Stopwatch();
        #endregion

        /// <summary>
        /// Accepts any string, null or empty included, without checking it; the value is forwarded
        /// unchanged in each rules request.
        /// </summary>
        public RulesFactory(string token)
        {
            Token = token;
            _proxyHelper = new ProxyHelper();
        }

        /// <summary>
        /// Returns the same response object it received, unchanged and without any further search;
        /// a null argument returns null.
        /// </summary>
        public override HotelResponse GetAdditionalHotelIndex(Fenvato.TravelData.Search.HotelSearch hotelSearch, HotelResponse hotelResponse)
        {
            return hotelResponse;
        }

        /// <summary>
        /// Ignores both arguments and returns a newly constructed response on each call instead of
        /// throwing.
        /// </summary>
        public override HotelReferencePointResponse GetHotelReferencePoints(IataLocation location, string locationType)
        {
            return new HotelReferencePointResponse();
        }

        #region Method not implemented
        /// <summary>
        /// This override and every other one in this region throw NotImplementedException on call,
        /// so callers using this class through CommunicationFactory must route those operations to
        /// another factory.
        /// </summary>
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

        public override AirAvailabilityResponse GetAdditionalAvailability(string moreToken, Fenvato.TravelData.Search.AirAvailabilitySearch availabilitySearch)
        {
            throw new NotImplementedException();
        }

        public override AirAvailabilityResponse GetAdditionalAvailability(string moreToken)
        {
            throw new NotImplementedException();
        }

        public override CarAvailabilityResponse GetAdditionalCarAvailability(Fenvato.TravelData.Search.CarAvailabilitySearch carAvailabilitySearch, CarAvailabilityResponse carAvailabilityResponse)
        {
            throw new NotImplementedException();
        }

        public override CarRentalLocationsResponse GetAdditionalCarRentalLocations(Fenvato.TravelData.Search.CarRentalLocationsSearch searchCriteria, CarRentalLocationsResponse carListResponse)
        {
            throw new NotImplementedException();
        }

        public override HotelResponse GetAdditionalHotelAvailability(Fenvato.TravelData.Search.HotelSearch hotelSearch, HotelResponse hotelResponse)
        {
            throw new NotImplementedException();
        }

        public override HotelReferencePointResponse GetAdditionalHotelReferencePoints(HotelReferencePointResponse referencePointResponse)
        {
            throw new NotImplementedException();
        }

        public override HotelProperty GetAdditionalHotelRoomAvailability(Fenvato.TravelData.Search.HotelSearch hotelSearch, HotelProperty hotelProperty)
        {
            throw new NotImplementedException();
        }

        public override AirAvailabilityResponse GetAvailability(Fenvato.TravelData.Search.AirAvailabilitySearch availabilitySearch)
        {
            throw new NotImplementedException();
        }

        public override CarAvailabilityResponse GetCarAvailability(Fenvato.TravelData.Search.CarAvailabilitySearch availabilitySearch)
        {
            throw new NotImplementedException();
        }

        public override ReadOnlyCollection<string> GetCarDescription(CarRentalSegment carRentalSegment, string keyword1, string keyword2, string keyword3)
        {
            throw new NotImplementedException();
        }

        public override CarRentalLocationsResponse GetCarRentalLocations(Fenvato.TravelData.Search.CarRentalLocationsSearch searchCriteria)
        {
            throw new NotImplementedException();
        }

        public override CarRentalRuleSet GetCarRules(CarRentalSegment segment, string dropOffLocationNumber)
        {
            throw new NotImplementedException();
        }

        public override double GetCurrencyExchangeRate(Currency fromCurrency, Currency toCurrency)
        {
            throw new NotImplementedException();
        }

        public override string GetCurrentPcc()
        {
            throw new NotImplementedException();
        }

        public override AirfareResponse GetFares(Fenvato.TravelData.Search.AirfareSearch airfareSearch)
        {
            throw new NotImplementedException();
        }

        public override HotelResponse GetHotelAvailability(Fenvato.TravelData.Search.HotelSearch hotelSearch)
        {
            throw new NotImplementedException();
        }

        public override ReadOnlyCollection<Description> GetHotelDescription(string propertyIdentifier, DateTime checkInDate, string keyword1, string keyword2, string keyword3, string chaincode)
        {
            throw new NotImplementedException();
        }

        public override HotelDescriptionResponse GetHotelDescriptionCategories(HotelProperty hotelProperty)
        {
            throw new NotImplementedException();
        }

        public override HotelDescriptionResponse GetHotelDescriptionCategories(Fenvato.TravelData.Search.HotelDescriptionRequest hodRequest)
        {
            throw new NotImplementedException();
        }

        public override HotelResponse GetHotelList(Fenvato.TravelData.Search.HotelSearch hotelSearch)
        {
            throw new NotImplementedException();
        }

        public override HotelReferencePointResponse GetHotelReferencePoints(IataLocation location)
        {
            throw new NotImplementedException();
        }

        public override HotelProperty GetHotelRoomAvailability(Fenvato.TravelData.Search.HotelSearch hotelSearch, HotelProperty hotelProperty)
        {
            throw new NotImplementedException();
        }

        public override HotelRules GetHotelRoomRules(Fenvato.TravelData.Search.HotelSearch hotelSearch, HotelRoom hotelRoom)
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

        public override QueueListResponse ListQueues(IEnumerable<Fenvato.TravelData.Search.QueueSearchItem> searchItems)
        {
            throw new NotImplementedException();
        }

        public override LowCostFareResponse GetLowCostFares(Fenvato.TravelData.Search.LowCostFareSearch lowCostFareSearch)
        {
            throw new NotImplementedException();
        }

        public override AirfareQuote GetLowestItineraryFare(Fenvato.TravelData.Search.AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments, ClassOfService preferredClass)
        {
            throw new NotImplementedException();
        }

        public override AirfareQuote GetLowestItineraryFareByClass(Fenvato.TravelData.Search.AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments, ClassOfService preferredClass)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The body throws before the out parameter is assigned, which the language allows, so
        /// callers never receive a value for areMoreBookingFiles here.
        /// </summary>
        public override ReadOnlyCollection<QueueBookingFile> ListBookingFilesOnQueue(string pcc, int queueNumber, string queueCategoryCode, int dateRange, out bool areMoreBookingFiles, bool getMore = false)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reading Name throws, so any code that reads the name from this factory receives an
        /// exception instead of a string.
        /// </summary>
        public override string Name
        {
            get { throw new NotImplementedException(); }
        }

        public override BookingFile RetrieveBookingFile(string recordLocator)
        {
            throw new NotImplementedException();
        }

        public override ReadOnlyCollection<string> SendTerminalCommand(string terminalEntry, string moveDownCharacters, string stopAtThisValue, string moreIndicator, string sessionToken, bool removeDuplicateLines)
        {
            throw new NotImplementedException();
        }

        public override Response.AirFareRulesResponse GetFareRules(Request.AirFareRulesRequest airFareRuleRequest)
        {
            throw new NotImplementedException();
        }

        public override Response.AirPriceResponse GetPriceOptions(Request.AirPriceRequest airPriceRequest)
        {
            throw new NotImplementedException();
        }

        public override Response.AncillaryShopResponse GetAncillaryOptions(Request.AncillaryShopRequest ancillaryShopRequest)
        {
            throw new NotImplementedException();
        }

        public override Response.SeatMapResponse GetAggregatedSeatMaps(Request.SeatMapRequest seatMapRequest)
        {
            throw new NotImplementedException();
        }

        public override Response.BookAncillariesResponse BookAncillaries(Request.BookAncillariesRequest bookAncillariesRequest)
        {
            throw new NotImplementedException();
        }

        public override Response.CancelReservationResponse CancelReservation(Request.CancelReservationRequest cancelReservationRequest)
        {
            throw new NotImplementedException();
        }

        public override Response.CreateReservationResponse CreateReservation(Request.CreateReservationRequest createReservationRequest)
        {
            throw new NotImplementedException();
        }

        public override Response.ModifyReservationResponse ModifyReservation(Request.ModifyReservationRequest modifyReservationRequest)
        {
            throw new NotImplementedException();
        }

        public override Response.RetrieveReservationsResponse RetrieveReservations(Request.RetrieveReservationsRequest retrieveReservationsRequest)
        {
            throw new NotImplementedException();
        }

        public override Response.RetrieveUniversalRecordReservationsResponse RetrieveUniversalRecordReservations(Request.RetrieveUniversalRecordReservationsRequest retrieveUniversalRecordReservationsRequest)
        {
            throw new NotImplementedException();
        }

        public override Response.BasicMerchandisingResponse GetBasicMerchandisingInfo(Request.BasicMerchandisingRequest merchandisingRequest)
        {
            throw new NotImplementedException();
        }

        public override Response.DetailedMerchandisingResponse GetDetailedMerchandisingInfo(Request.DetailedMerchandisingRequest merchandisingRequest)
        {
            throw new NotImplementedException();
        }

        public override Response.OptionalServicesMerchandisingResponse GetOptionServicesMerchandisingInfo(Request.OptionalServicesMerchandisingRequest merchandisingRequest)
        {
            throw new NotImplementedException();
        }

        public override void SetSegmentDetails(AirSegment airSegment)
        {
            throw new NotImplementedException();
        }

        public override FareScheduleResponse GetAdditionalFareScheduleResponse(Fenvato.TravelData.Search.FareScheduleSearch fareScheduleSearch, string moreAvailabilityToken)
        {
            throw new NotImplementedException();
        }

        public override FareScheduleResponse GetFareScheduleResponse(Fenvato.TravelData.Search.FareScheduleSearch fareScheduleSearch)
        {
            throw new NotImplementedException();
        }

        public override HotelAdvertiserDescription GetHotelAdvertiserDescription(Fenvato.TravelData.Search.HotelDescriptionRequest hodRequest)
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

        public override ReadOnlyCollection<string> GetDirectConnectCarrierSource()
        {
            throw new NotImplementedException();
        }

        public override HotelReferencePointResponse GetHotelReferencePoints(string cityName)
        {
            throw new NotImplementedException();
        }


        #endregion

        #region Shopping Broker Methods
        #region GetLowCostFares


        /// <summary>
        /// Builds the low cost fare quote request
        /// </summary>
        /// <param name="lowCostFareSearch">Low cost fare search request details</param>
        /// <returns>Returns the request node for low cost fares</returns>
        public XmlNode PreviewLowCostFares(Search.LowCostFareSearch lowCostFareSearch)
        {
            // The root node has to exist before LowFareHelper can add to it, so creation comes
            // first; the node returned is the one created here, carrying whatever
            // CreateLowFareRequest added.
            XmlNode request = GeneralHelper.CreateRootNode("FareQuoteSuperBB", FareQuoteSuperBestBuyVersion);
            // Nothing in this method catches exceptions, so a failure inside the helper reaches
            // the caller directly, and no service is contacted either way.
            LowFareHelper.CreateLowFareRequest(request, lowCostFareSearch);
            return request;
        }

        #endregion

        #region GetRule

        /// <summary>
        /// Retrieves the rules for the given request from the rules service.
        /// </summary>
        /// <param name="request">Request xml which contains the fare and segment details</param>
        /// <returns>The rules response, or null when no result was returned</returns>
        public XElement GetRule(XElement request)
        {
            // Stays null unless a non-null reply with a non-null result arrives; it is also what
            // the caller gets when an exception is dropped by the catch-all below.
            XElement Response = null;

            // Started before the proxy is obtained, so it is already running if that step fails.
            watch.Start();
            // Obtained outside the try, so an exception while creating the client skips every
            // handler below and reaches the caller as thrown, before the stopwatch is stopped.
            RulesService.IShoppingBrokerRules proxy = _proxyHelper.GetRulesProxyClient();

            try
            {
                // Conversion of the request by GetXmlElement happens inside the try, so a failure
                // here falls under the catch-all below rather than reaching the caller.
                RulesService.getRuleRequest req = new RulesService.getRuleRequest(this.Token, request.GetXmlElement());
                RulesService.getRuleResponse response = null;
                // A SecurityNegotiationException triggers exactly one retry with the same request
                // on the same proxy; a second failure falls through to the outer handlers and is
                // rethrown there as a communication error.
                try
                {
                    response = proxy.getRule(req);
                }
                catch (System.ServiceModel.Security.SecurityNegotiationException)
                {
                    response = proxy.getRule(req);
                }

                // The reply and its result can each be null, and either case leaves the return
                // value at null.
                if (response != null && response.getRuleResult != null)
                {
                    // Converted back with the GetXElement extension so callers work only with LINQ
                    // to XML types.
                    Response = response.getRuleResult.GetXElement();
                }
            }
            catch (System.ServiceModel.FaultException fExp)
            {
                // FaultException derives from CommunicationException, so the general handler below
                // would rethrow it too; this handler catches it first and rethrows it directly.
                throw fExp;
            }
            catch (Exception ex)
            {
                // Only exceptions whose message starts with this prefix, TimeoutException and
                // CommunicationException types, which include FaultException and
                // SecurityNegotiationException, are rethrown. Any other exception, for example one
                // raised while converting the request or the reply, is dropped: control goes on to
                // stop the stopwatch and return null, which the caller cannot tell apart from a
                // reply that had no result.
                if (ex.Message.StartsWith("ENDVAL 01") || ex is TimeoutException || ex is CommunicationException)
                {
                    throw ex;
                }
            }

            // Reached after success and after a dropped exception; every rethrown exception skips
            // it.
            watch.Stop();

            // Either the converted rules result or null; null covers an empty reply as well as a
            // dropped exception.
            return Response;
        }
        #endregion

        #region Added for IBetaCommunicationFactory

        /// <summary>
        /// Both car index overrides in this region throw NotImplementedException, like the
        /// overrides in the earlier region.
        /// </summary>
        public override Car.Response.CarIndexResponse GetCarIndex(Car.Request.CarIndexSearch searchCriteria)
        {
            throw new NotImplementedException();
        }

        public override Car.Response.CarIndexResponse GetAdditionalCarIndex(Car.Request.CarIndexSearch searchCriteria, Car.Response.CarIndexResponse indexResponse)
        {
            throw new NotImplementedException();
        }

        #endregion
        #endregion
    }
}
