/*
 * Defines the contract every host adapter fulfils: sessions, terminal and native XML traffic,
 * booking files and queues, and air, reservation, car and hotel operations. All of them are
 * virtual methods whose defaults throw. A subclass overrides only what its host supports, so
 * callers can hold any factory as a CommunicationFactory and find out at call time, through
 * NotSupportedException, what is missing. Traffic can be observed through four events, which
 * subclasses raise by calling the protected On methods. Apart from TransactionSource and
 * Statistics the base keeps no state, so session and paging continuity travel in the tokens and
 * earlier responses passed back in.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.XPath;
using Fenvato.TravelData.Car.Request;
using Fenvato.TravelData.Car.Response;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Search;
using Request = Fenvato.TravelData.Request;
using Response = Fenvato.TravelData.Response;

namespace Fenvato.TravelData.Factory
{
    /// <summary>
    /// Base of every factory that talks to a reservation host or content source and turns its
    /// answers into the travel model. Each factory overrides what its host supports; the rest
    /// throws <see cref="NotSupportedException"/> naming the factory and the operation.
    /// </summary>
    public abstract class CommunicationFactory
    {
        /// <summary>
        /// Name of the factory (the host or source it talks to).
        /// </summary>
        public virtual string Name
        {
            // GetType() is the runtime subclass, so without an override Name is that class's name
            // without its namespace. The same text appears in every NotSupported message.
            get { return GetType().Name; }
        }

        /// <summary>
        /// Characters that end a line in this host's terminal responses.
        /// </summary>
        public virtual string TerminalNewLineCharacter
        {
            // Defaults to Environment.NewLine of the machine running the code, not to anything the
            // host reports.
            get { return Environment.NewLine; }
        }

        /// <summary>
        /// Start-of-message character that opens a terminal response line.
        /// </summary>
        public virtual string TerminalSomCharacter
        {
            // A literal ">" unless overridden; the base class itself never reads it.
            get { return ">"; }
        }

        /// <summary>
        /// Where the request being made comes from (for example AIR_AVAILABILITY_CRYPTIC), set by a
        /// factory for the time of a call.
        /// </summary>
        public string TransactionSource { get; set; }

        /// <summary>
        /// Figures of the latest exchange with the host.
        /// </summary>
        public CommunicationStatistics Statistics { get; protected set; }

        /// <summary>
        /// These events fire only through the On methods below, which the base class never calls.
        /// Whether and when they fire is up to each subclass.
        /// </summary>
        public event EventHandler<SendingXmlRequestEventArgs> SendingXmlRequest;

        public event EventHandler<ReceivedXmlResponseEventArgs> ReceivedXmlResponse;

        public event EventHandler<SendingTerminalCommandEventArgs> SendingTerminalCommand;

        public event EventHandler<ReceivedTerminalResponseEventArgs> ReceivedTerminalResponse;

        /// <summary>
        /// The null-conditional invoke does nothing when there are no subscribers. It reads the
        /// delegate once, so a handler removed between check and call causes no null reference.
        /// Handlers run synchronously on the caller's thread, so an exception thrown by one escapes
        /// into the send that raised it.
        /// </summary>
        protected virtual void OnSendingXmlRequest(SendingXmlRequestEventArgs e)
        {
            SendingXmlRequest?.Invoke(this, e);
        }

        protected virtual void OnReceivedXmlResponse(ReceivedXmlResponseEventArgs e)
        {
            ReceivedXmlResponse?.Invoke(this, e);
        }

        /// <summary>
        /// Virtual so a subclass can act on the command before or instead of notifying subscribers;
        /// calling the base keeps the event firing.
        /// </summary>
        protected virtual void OnSendingTerminalCommand(SendingTerminalCommandEventArgs e)
        {
            SendingTerminalCommand?.Invoke(this, e);
        }

        protected virtual void OnReceivedTerminalResponse(ReceivedTerminalResponseEventArgs e)
        {
            ReceivedTerminalResponse?.Invoke(this, e);
        }

        /// <summary>
        /// The exception for an operation that this factory's host does not offer.
        /// </summary>
        protected NotSupportedException NotSupported(string operation)
        {
            // Returned rather than thrown, so each default can write throw NotSupported(...),
            // which satisfies the compiler in methods that must return a value. For a subclass
            // named HostFactory, GetFares gives "GetFares is not supported by HostFactory."
            return new NotSupportedException(string.Format("{0} is not supported by {1}.", operation, Name));
        }

        #region Sessions

        /// <summary>
        /// Each session member throws until overridden. The base stores no token, so whatever
        /// BeginSession returns must be passed back by the caller; EndSession and the OnSession
        /// overload take it as an argument.
        /// </summary>
        public virtual string BeginSession() { throw NotSupported("BeginSession"); }

        public virtual void EndSession(string sessionToken) { throw NotSupported("EndSession"); }

        public virtual SessionInformation GetSessionInformation() { throw NotSupported("GetSessionInformation"); }

        public virtual string GetCurrentPcc() { throw NotSupported("GetCurrentPcc"); }

        public virtual AgencyInformation GetAgencyInformation() { throw NotSupported("GetAgencyInformation"); }

        /// <summary>
        /// Both GetAgencyInformation overloads report the same operation name, so the message does
        /// not show which overload was called. The same holds for every overloaded operation below.
        /// </summary>
        public virtual AgencyInformation GetAgencyInformation(string identifier) { throw NotSupported("GetAgencyInformation"); }

        public virtual HomeCityInformation GetHomeCityInformation() { throw NotSupported("GetHomeCityInformation"); }

        public virtual IataLocation GetLocalCity() { throw NotSupported("GetLocalCity"); }

        public virtual DateTime GetLocalDateTime(IataLocation location) { throw NotSupported("GetLocalDateTime"); }

        public virtual ReadOnlyCollection<string> GetDirectConnectCarrierSource() { throw NotSupported("GetDirectConnectCarrierSource"); }

        public virtual double GetCurrencyExchangeRate(Currency fromCurrency, Currency toCurrency) { throw NotSupported("GetCurrencyExchangeRate"); }

        #endregion

        #region Terminal and native requests

        /// <summary>
        /// Sends one terminal entry and returns the first page of the answer, on the current
        /// session.
        /// </summary>
        public ReadOnlyCollection<string> SendTerminalCommand(string terminalEntry)
        {
            // Not virtual. It always forwards to the six-argument overload with empty strings and
            // removeDuplicateLines false. Overriding that overload therefore serves both forms,
            // and an empty sessionToken is what it receives from here.
            return SendTerminalCommand(terminalEntry, string.Empty, string.Empty, string.Empty, string.Empty, false);
        }

        /// <summary>
        /// Like every default here, it throws before looking at its arguments, so null or empty
        /// input gives NotSupportedException, not an argument exception.
        /// </summary>
        public virtual ReadOnlyCollection<string> SendTerminalCommand(string terminalEntry, string moveDownCharacters, string stopAtThisValue, string moreIndicator, string sessionToken, bool removeDuplicateLines) { throw NotSupported("SendTerminalCommand"); }

        public virtual string GetTabStopCharacter() { throw NotSupported("GetTabStopCharacter"); }

        /// <summary>
        /// Takes and returns IXPathNavigable, so any XPath-capable document, such as XmlDocument or
        /// XPathDocument, can be passed.
        /// </summary>
        public virtual IXPathNavigable SendNativeXmlRequest(IXPathNavigable request) { throw NotSupported("SendNativeXmlRequest"); }

        public virtual IXPathNavigable SendNativeXmlRequestOnSession(IXPathNavigable request, string sessionToken) { throw NotSupported("SendNativeXmlRequestOnSession"); }

        #endregion

        #region Booking files

        public virtual BookingFileResponse CreateBookingFile(NewBookingFile newBookingFile, string receivedFrom, bool retrieveBookingFile) { throw NotSupported("CreateBookingFile"); }

        /// <summary>
        /// The three FileFare overloads differ by whether fare basis codes, host tokens or brand
        /// metadata are supplied; all three report the operation as FileFare.
        /// </summary>
        public virtual BookingFileResponse FileFare(Collection<int> segmentNumbers, Dictionary<int, string> fareBasisCodes, AirfareSearchCriteria searchCriteria) { throw NotSupported("FileFare"); }

        public virtual BookingFileResponse FileFare(Collection<int> segmentNumbers, Dictionary<int, string> fareBasisCodes, ReadOnlyCollection<HostToken> hostTokens, AirfareSearchCriteria searchCriteria) { throw NotSupported("FileFare"); }

        public virtual BookingFileResponse FileFare(Collection<int> segmentNumbers, AirfareSearchCriteria searchCriteria, List<Air.BrandMetadata> brandMetaData) { throw NotSupported("FileFare"); }

        public virtual BookingFile RetrieveBookingFile(string recordLocator) { throw NotSupported("RetrieveBookingFile"); }

        public virtual BookingFileSearchResultCollection FindBookingFiles(string passengerName, bool nameRelatesToInfant, bool nameRelatesToGroup, DateTime departureDate, bool searchBranches, string branchPcc, Gds host) { throw NotSupported("FindBookingFiles"); }

        public virtual BookingFileSearchResultCollection FindBookingFiles(string passengerName, bool nameRelatesToInfant, bool nameRelatesToGroup, bool searchBranches, string branchPcc) { throw NotSupported("FindBookingFiles"); }

        public virtual BookingFileResponse RebookCancelSegments(Collection<AirSegment> existingItinerary, Collection<AirSegment> airSegments, int numberOfSeats, string rebookSource) { throw NotSupported("RebookCancelSegments"); }

        public virtual BookingFileResponse RebookClassesForSegments(Collection<AirSegment> airSegments) { throw NotSupported("RebookClassesForSegments"); }

        public virtual QueueListResponse ListQueues(string pcc) { throw NotSupported("ListQueues"); }

        public virtual QueueListResponse ListQueues(IEnumerable<QueueSearchItem> searchItems) { throw NotSupported("ListQueues"); }

        /// <summary>
        /// The throwing default need not assign the out flag, because a method that throws never
        /// returns normally; an override must assign it on every normal return. The default of
        /// false for getMore is taken from the type the caller uses, so a call through
        /// CommunicationFactory gets false even if an override declares another default.
        /// </summary>
        public virtual ReadOnlyCollection<QueueBookingFile> ListBookingFilesOnQueue(string pcc, int queueNumber, string queueCategoryCode, int dateRange, out bool areMoreBookingFiles, bool getMore = false) { throw NotSupported("ListBookingFilesOnQueue"); }

        #endregion

        #region Air

        public virtual AirAvailabilityResponse GetAvailability(AirAvailabilitySearch availabilitySearch) { throw NotSupported("GetAvailability"); }

        /// <summary>
        /// The base keeps no paging state between GetAvailability and its follow-ups. A
        /// continuation gets everything through the token and, in the second overload, the original
        /// search.
        /// </summary>
        public virtual AirAvailabilityResponse GetAdditionalAvailability(string moreToken) { throw NotSupported("GetAdditionalAvailability"); }

        public virtual AirAvailabilityResponse GetAdditionalAvailability(string moreToken, AirAvailabilitySearch availabilitySearch) { throw NotSupported("GetAdditionalAvailability"); }

        public virtual void SetSegmentDetails(AirSegment airSegment) { throw NotSupported("SetSegmentDetails"); }

        public virtual AirfareResponse GetFares(AirfareSearch airfareSearch) { throw NotSupported("GetFares"); }

        public virtual LowCostFareResponse GetLowCostFares(LowCostFareSearch lowCostFareSearch) { throw NotSupported("GetLowCostFares"); }

        public virtual AirfareQuote GetLowestItineraryFare(AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments, ClassOfService preferredClass) { throw NotSupported("GetLowestItineraryFare"); }

        public virtual AirfareQuote GetLowestItineraryFareByClass(AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments, ClassOfService preferredClass) { throw NotSupported("GetLowestItineraryFareByClass"); }

        public virtual FareScheduleResponse GetFareScheduleResponse(FareScheduleSearch fareScheduleSearch) { throw NotSupported("GetFareScheduleResponse"); }

        public virtual FareScheduleResponse GetAdditionalFareScheduleResponse(FareScheduleSearch fareScheduleSearch, string moreAvailabilityToken) { throw NotSupported("GetAdditionalFareScheduleResponse"); }

        /// <summary>
        /// The Request and Response prefixes are the namespace aliases declared in the usings, so
        /// these parameter and result types come from those namespaces.
        /// </summary>
        public virtual Response.AirFareRulesResponse GetFareRules(Request.AirFareRulesRequest airFareRuleRequest) { throw NotSupported("GetFareRules"); }

        public virtual Response.AirPriceResponse GetPriceOptions(Request.AirPriceRequest airPriceRequest) { throw NotSupported("GetPriceOptions"); }

        public virtual Response.AncillaryShopResponse GetAncillaryOptions(Request.AncillaryShopRequest ancillaryShopRequest) { throw NotSupported("GetAncillaryOptions"); }

        public virtual Response.SeatMapResponse GetAggregatedSeatMaps(Request.SeatMapRequest seatMapRequest) { throw NotSupported("GetAggregatedSeatMaps"); }

        public virtual Response.BookAncillariesResponse BookAncillaries(Request.BookAncillariesRequest bookAncillariesRequest) { throw NotSupported("BookAncillaries"); }

        public virtual Response.BasicMerchandisingResponse GetBasicMerchandisingInfo(Request.BasicMerchandisingRequest merchandisingRequest) { throw NotSupported("GetBasicMerchandisingInfo"); }

        public virtual Response.DetailedMerchandisingResponse GetDetailedMerchandisingInfo(Request.DetailedMerchandisingRequest merchandisingRequest) { throw NotSupported("GetDetailedMerchandisingInfo"); }

        public virtual Response.OptionalServicesMerchandisingResponse GetOptionServicesMerchandisingInfo(Request.OptionalServicesMerchandisingRequest merchandisingRequest) { throw NotSupported("GetOptionServicesMerchandisingInfo"); }

        #endregion

        #region Reservations

        /// <summary>
        /// Every reservation operation has the same shape, one request object in and one response
        /// object out, so options can be added to the request types without changing these
        /// signatures.
        /// </summary>
        public virtual Response.CreateReservationResponse CreateReservation(Request.CreateReservationRequest createReservationRequest) { throw NotSupported("CreateReservation"); }

        public virtual Response.ModifyReservationResponse ModifyReservation(Request.ModifyReservationRequest modifyReservationRequest) { throw NotSupported("ModifyReservation"); }

        public virtual Response.CancelReservationResponse CancelReservation(Request.CancelReservationRequest cancelReservationRequest) { throw NotSupported("CancelReservation"); }

        public virtual Response.RetrieveReservationsResponse RetrieveReservations(Request.RetrieveReservationsRequest retrieveReservationsRequest) { throw NotSupported("RetrieveReservations"); }

        public virtual Response.RetrieveUniversalRecordReservationsResponse RetrieveUniversalRecordReservations(Request.RetrieveUniversalRecordReservationsRequest retrieveUniversalRecordReservationsRequest) { throw NotSupported("RetrieveUniversalRecordReservations"); }

        #endregion

        #region Car

        public virtual CarAvailabilityResponse GetCarAvailability(CarAvailabilitySearch availabilitySearch) { throw NotSupported("GetCarAvailability"); }

        /// <summary>
        /// Follow-up car calls take the earlier response object itself, since the base holds
        /// nothing between calls.
        /// </summary>
        public virtual CarAvailabilityResponse GetAdditionalCarAvailability(CarAvailabilitySearch carAvailabilitySearch, CarAvailabilityResponse carAvailabilityResponse) { throw NotSupported("GetAdditionalCarAvailability"); }

        public virtual CarIndexResponse GetCarIndex(CarIndexSearch searchCriteria) { throw NotSupported("GetCarIndex"); }

        public virtual CarIndexResponse GetAdditionalCarIndex(CarIndexSearch searchCriteria, CarIndexResponse indexResponse) { throw NotSupported("GetAdditionalCarIndex"); }

        public virtual CarRentalLocationsResponse GetCarRentalLocations(CarRentalLocationsSearch searchCriteria) { throw NotSupported("GetCarRentalLocations"); }

        public virtual CarRentalLocationsResponse GetAdditionalCarRentalLocations(CarRentalLocationsSearch searchCriteria, CarRentalLocationsResponse carListResponse) { throw NotSupported("GetAdditionalCarRentalLocations"); }

        public virtual CarRentalRuleSet GetCarRules(CarRentalSegment segment, string dropOffLocationNumber) { throw NotSupported("GetCarRules"); }

        public virtual ReadOnlyCollection<string> GetCarDescription(CarRentalSegment carRentalSegment, string keyword1, string keyword2, string keyword3) { throw NotSupported("GetCarDescription"); }

        /// <summary>
        /// Because it is internal virtual, only code in this assembly, or in one it grants internal
        /// access to, can call or override it. Subclasses elsewhere cannot supply description
        /// categories.
        /// </summary>
        internal virtual ReadOnlyCollection<Keyword> GetCarDescriptionCategories(CarRentalSegment carRentalSegment) { throw NotSupported("GetCarDescriptionCategories"); }

        #endregion

        #region Hotel

        public virtual HotelResponse GetHotelAvailability(HotelSearch hotelSearch) { throw NotSupported("GetHotelAvailability"); }

        /// <summary>
        /// As with cars, the earlier HotelResponse or HotelProperty is passed back in for the
        /// additional hotel calls.
        /// </summary>
        public virtual HotelResponse GetAdditionalHotelAvailability(HotelSearch hotelSearch, HotelResponse hotelResponse) { throw NotSupported("GetAdditionalHotelAvailability"); }

        public virtual HotelResponse GetAdditionalHotelIndex(HotelSearch hotelSearch, HotelResponse hotelResponse) { throw NotSupported("GetAdditionalHotelIndex"); }

        public virtual HotelResponse GetHotelList(HotelSearch hotelSearch) { throw NotSupported("GetHotelList"); }

        public virtual HotelProperty GetHotelRoomAvailability(HotelSearch hotelSearch, HotelProperty hotelProperty) { throw NotSupported("GetHotelRoomAvailability"); }

        public virtual HotelProperty GetAdditionalHotelRoomAvailability(HotelSearch hotelSearch, HotelProperty hotelProperty) { throw NotSupported("GetAdditionalHotelRoomAvailability"); }

        public virtual HotelRules GetHotelRoomRules(HotelSearch hotelSearch, HotelRoom hotelRoom) { throw NotSupported("GetHotelRoomRules"); }

        public virtual ReadOnlyCollection<Description> GetHotelDescription(HotelProperty hotelProperty, string keyword1) { throw NotSupported("GetHotelDescription"); }

        public virtual ReadOnlyCollection<Description> GetHotelDescription(HotelProperty hotelProperty, string keyword1, string keyword2, string keyword3) { throw NotSupported("GetHotelDescription"); }

        /// <summary>
        /// This overload works without a HotelProperty, taking the identifier, check-in date and
        /// chain code directly.
        /// </summary>
        public virtual ReadOnlyCollection<Description> GetHotelDescription(string propertyIdentifier, DateTime checkInDate, string keyword1, string keyword2, string keyword3, string chaincode) { throw NotSupported("GetHotelDescription"); }

        public virtual HotelDescriptionResponse GetHotelDescriptionCategories(HotelProperty hotelProperty) { throw NotSupported("GetHotelDescriptionCategories"); }

        public virtual HotelDescriptionResponse GetHotelDescriptionCategories(HotelDescriptionRequest hodRequest) { throw NotSupported("GetHotelDescriptionCategories"); }

        public virtual HotelAdvertiserDescription GetHotelAdvertiserDescription(HotelDescriptionRequest hodRequest) { throw NotSupported("GetHotelAdvertiserDescription"); }

        public virtual HotelReferencePointResponse GetHotelReferencePoints(IataLocation location) { throw NotSupported("GetHotelReferencePoints"); }

        public virtual HotelReferencePointResponse GetHotelReferencePoints(IataLocation location, string locationType) { throw NotSupported("GetHotelReferencePoints"); }

        public virtual HotelReferencePointResponse GetHotelReferencePoints(string cityName) { throw NotSupported("GetHotelReferencePoints"); }

        /// <summary>
        /// Continues from the earlier reference-point response alone, with no separate search
        /// object.
        /// </summary>
        public virtual HotelReferencePointResponse GetAdditionalHotelReferencePoints(HotelReferencePointResponse referencePointResponse) { throw NotSupported("GetAdditionalHotelReferencePoints"); }

        #endregion
    }
}
