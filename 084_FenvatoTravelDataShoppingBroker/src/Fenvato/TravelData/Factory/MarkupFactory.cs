/*
 * Sends a request document, together with a caller-supplied token, to the markup service and
 * returns the service's reply as an XElement. GetMarkup is the only member that contacts a
 * service. It converts the XElement to an XmlElement for the proxy's GetMarkupRequest, asks the
 * instance's ProxyHelper for a proxy client on every call, and converts the result back to an
 * XElement. The token is set in the constructor and read at call time, so whatever value it holds
 * when GetMarkup runs is the one sent. Of the CommunicationFactory overrides,
 * GetAdditionalHotelIndex and one GetHotelReferencePoints overload return harmless values, and the
 * rest throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using Fenvato.TravelData.ShoppingBroker.Extensions;
using Fenvato.TravelData.ShoppingBroker.Helpers;
using Fenvato.TravelData.ShoppingBroker.MarkupService;
using System.Diagnostics;

namespace Fenvato.TravelData.Factory
{
    /// <summary>
    /// Each instance carries its own token, ProxyHelper and stopwatch, and the constructor is the
    /// only place the ProxyHelper is created.
    /// </summary>
    public class MarkupFactory : CommunicationFactory
    {
        /// <summary>
        /// Internal and not readonly, so code in the same assembly can replace the helper after
        /// construction; GetMarkup reads this field on every call, so a replacement takes effect on
        /// the next request.
        /// </summary>
        internal ProxyHelper _proxyHelper;
        /// <summary>
        /// Read afresh inside GetMarkup rather than captured, so assigning a new token through the
        /// public setter changes what every later request sends.
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// Start resumes rather than restarts, and nothing in this class resets it, so its elapsed
        /// time adds up over all GetMarkup calls made on one instance.
        /// </summary>
        private Stopwatch watch = new Stopwatch();
        /// <summary>
        /// Accepts any string, null or empty included, without checking it; the value is forwarded
        /// unchanged in each markup request.
        /// </summary>
        public MarkupFactory(string token)
        {
            Token = token;
            _proxyHelper = new ProxyHelper();
        }

        /// <summary>
        /// Hands back the very response object it was given, unchanged, without asking any service
        /// for more hotels; a null argument therefore returns null.
        /// </summary>
        public override HotelResponse GetAdditionalHotelIndex(Fenvato.TravelData.Search.HotelSearch hotelSearch, HotelResponse hotelResponse)
        {
            return hotelResponse;
        }

        /// <summary>
        /// Ignores both arguments and returns a newly constructed response on each call, so callers
        /// get an object to inspect rather than an exception.
        /// </summary>
        public override HotelReferencePointResponse GetHotelReferencePoints(IataLocation location, string locationType)
        {
            return new HotelReferencePointResponse();
        }

        #region Method not implemented

        /// <summary>
        /// This override and every other one in this region throw NotImplementedException as soon
        /// as they are called, so code that holds this factory as a CommunicationFactory must not
        /// send booking, availability, fare, hotel, car, queue or session calls to it.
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
        /// The body throws before the out parameter is assigned, which the language allows, so a
        /// caller never receives a value for areMoreBookingFiles from this class.
        /// </summary>
        public override ReadOnlyCollection<QueueBookingFile> ListBookingFilesOnQueue(string pcc, int queueNumber, string queueCategoryCode, int dateRange, out bool areMoreBookingFiles, bool getMore = false)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reading Name throws, so any code that reads the name from this factory gets an exception
        /// instead of a string.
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

        #region GetMarkup
        /// <summary>
        /// Retrieves the markup for the given request from the markup service.
        /// </summary>
        /// <param name="request">Request xml sent to the markup service</param>
        /// <returns>The markup response, or null when no result was returned</returns>
        public XElement GetMarkup(XElement request)
        {
            // Stays null unless the service returns a non-null response carrying a non-null
            // result, so a null return means no markup came back, not that the call failed.
            XElement RetrievedResponse = null;

            // Started before the try, so it is already running even when obtaining the proxy
            // client fails.
            watch.Start();
            try
            {
                // Fetched inside the try, so a failure while creating the client goes through the
                // same catch as a failure in the service call itself.
                IMarkup proxy = _proxyHelper.GetMarkupProxyClient();

                // The proxy contract carries the request as an XmlElement, so the XElement is
                // converted with the GetXmlElement extension; the token is sent exactly as stored,
                // including null.
                GetMarkupRequest req = new GetMarkupRequest(this.Token, request.GetXmlElement());
                // Synchronous call: the method blocks until the service replies, and any error
                // raised by the proxy surfaces here as an exception.
                GetMarkupResponse response = proxy.GetMarkup(req);

                // Both checks are needed because the reply object and its result can each be null;
                // either case leaves the return value at null.
                if (response != null && response.GetMarkupResult != null)
                {
                    // Converted back with the GetXElement extension so callers deal only with LINQ
                    // to XML types.
                    RetrievedResponse = response.GetMarkupResult.GetXElement();
                }

            }
            catch (Exception ex)
            {
                // Every failure is passed on to the caller, so a service error is not confused
                // with having no markup.
                if (ex.Message.StartsWith("ENDVAL 01"))
                {
                    // Messages starting with this prefix take their own branch, but the branch
                    // below rethrows everything else as well, so both paths end with the caller
                    // receiving an exception.
                    throw ex;
                }
                throw;
            }

            // When an exception escapes, this Stop is skipped and the stopwatch keeps
            // running into the next call.
            watch.Stop();
            // Either the converted result or null; no exception path reaches this line.
            return RetrievedResponse;
        }
        #endregion

        #region ApplyMarkupUsingLocalData
        /// <summary>
        /// Applying markup from local data is not supported; always returns null.
        /// </summary>
        /// <param name="request">Request xml with the flights and fares information</param>
        /// <param name="pseudoCityCode">Pseudo city code of the agency</param>
        /// <returns>null</returns>
        public XElement ApplyMarkupUsingLocalData(XElement request, string pseudoCityCode)
        {
            // Both arguments are ignored, so the result is null for any input, the same value
            // GetMarkup uses for a reply without a result.
            return null;
        }
        #endregion

        #region InjectMarkup
        private void InjectMarkupIntoFareInfos(XElement fareInfo)
        {
            return;
        }
        #endregion

        #endregion
        #region Added for IBetaCommunicationFactory

        /// <summary>
        /// Both car index overrides in this region throw NotImplementedException, like the
        /// overrides in the region above.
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

        private static object lockRule = new object();
        private static object lockCabin = new object();
    }
}
