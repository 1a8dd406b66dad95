namespace Fenvato.TravelData.Factory
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Xml;
    using Fenvato.TravelData.Factory.Worldspan;
    using Fenvato.TravelData.Search;
    using Fenvato.TravelData.Helpers;
    using Fenvato.CommonLibrary.Helpers;
    using System.Globalization;

    /// <summary>
    /// Class for creating Worldspan XML pro communication factory
    /// </summary>
    public sealed class WorldspanXmlProFactory : CommunicationFactory
    {
        private string password = string.Empty;
        /// <summary>
        /// Holds the token from the last terminal transaction; BeginSession returns it, and later
        /// commands reuse it unless a caller supplies another.
        /// </summary>
        private string lastSessionToken = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="WorldspanXmlProFactory" /> class.
        /// </summary>
        /// <param name="userName">The user name.</param>
        /// <param name="password">The password.</param>
        /// <param name="pcc">The Personal city code.</param>
        /// <param name="session">The session.</param>
        /// <param name="serviceUri">The service URI.</param>
        public WorldspanXmlProFactory(string userName, string password, string pcc, string session, Uri serviceUri)
        {
            this.UserName = userName;
            this.password = password;
            this.Pcc = pcc;
            this.Session = session;
            this.ServiceUri = serviceUri;
        }

        /// <summary>
        /// Gets the user name.
        /// </summary>
        public string UserName
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the personal city code.
        /// </summary>
        public string Pcc
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the session.
        /// </summary>
        public string Session
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the service URI.
        /// </summary>
        public Uri ServiceUri
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the name of the communication implementation.
        /// </summary>
        public override string Name
        {
            get
            {
                return "Worldspan XmlPro";
            }
        }

        /// <summary>
        /// Create a new booking file
        /// </summary>
        /// <param name="newBookingFile">New booking file</param>
        /// <param name="receivedFrom">Received from</param>
        /// <param name="retrieveBookingFile">Retrieve the booking file after creation if true</param>
        /// <returns>The record locator for the newly created booking file</returns>
        public override BookingFileResponse CreateBookingFile(NewBookingFile newBookingFile, string receivedFrom, bool retrieveBookingFile)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Retrieves the booking file.
        /// </summary>
        /// <param name="recordLocator">The record locator.</param>
        /// <returns>Booking file</returns>
        public override BookingFile RetrieveBookingFile(string recordLocator)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Find booking files.
        /// </summary>
        /// <param name="passengerName">Passenger last name.</param>
        /// <param name="nameRelatesToInfant">If name relates to an infant.</param>
        /// <param name="nameRelatesToGroup">If name relates to a group.</param>
        /// <param name="departureDate">Date booking file was updated.</param>
        /// <param name="searchBranches">If true, searches the branch locations.</param>
        /// <param name="branchPcc">Branch pcc to search.</param>
        /// <param name="host">The GDS host.</param>
        /// <returns>
        /// Booking files found
        /// </returns>
        public override BookingFileSearchResultCollection FindBookingFiles(string passengerName, bool nameRelatesToInfant, bool nameRelatesToGroup, DateTime departureDate, bool searchBranches, string branchPcc, Gds host)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the air availability.
        /// </summary>
        /// <param name="availabilitySearch">The availability search.</param>
        /// <returns>Air availability response.</returns>
        public override AirAvailabilityResponse GetAvailability(AirAvailabilitySearch availabilitySearch)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the current pcc.
        /// </summary>
        /// <returns>Returns pcc associated with the active session</returns>
        public override string GetCurrentPcc()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the low cost fares.
        /// </summary>
        /// <param name="lowCostFareSearch">The low cost fare search.</param>
        /// <returns>LowCostFareResponse object.</returns>
        public override LowCostFareResponse GetLowCostFares(LowCostFareSearch lowCostFareSearch)
        {
            // Builds the PSC5 request, sends it and maps the reply; any parse failure in the reply
            // propagates to the caller.
            var request = this.BuildLowFareSearch(lowCostFareSearch);
            var response = this.SendXmlRequest(request);
            return BuildLowFareResponse(response);
        }

        /// <summary>
        /// Gets the air fares.
        /// </summary>
        /// <param name="airfareSearch">The air fares search.</param>
        /// <returns>AirfareResponse object.</returns>
        public override AirfareResponse GetFares(AirfareSearch airfareSearch)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the session information from the provider.
        /// </summary>
        /// <returns>Session information.</returns>
        public override SessionInformation GetSessionInformation()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the fare schedule response.
        /// </summary>
        /// <param name="fareScheduleSearch">The search object.</param>
        /// <returns>
        /// A fare schedule response object.
        /// </returns>
        public override FareScheduleResponse GetFareScheduleResponse(FareScheduleSearch fareScheduleSearch)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the additional fare schedule response.
        /// </summary>
        /// <param name="fareScheduleSearch">The fare schedule search.</param>
        /// <param name="moreAvailabilityToken">The more availability token.</param>
        /// <returns>An fare schedule response.</returns>
        public override FareScheduleResponse GetAdditionalFareScheduleResponse(FareScheduleSearch fareScheduleSearch, string moreAvailabilityToken)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Begins the session.
        /// </summary>
        /// <returns>Session token</returns>
        public override string BeginSession()
        {
            // The session token is set as a side effect of the terminal call, which writes back
            // into lastSessionToken by reference.
            this.SendTerminalCommand("A");
            // If the terminal call returns no new token, whatever token was stored before is
            // returned unchanged.
            return this.lastSessionToken;
        }

        /// <summary>
        /// Gets additional hotel availability.
        /// </summary>
        /// <param name="hotelSearch">The hotel search.</param>
        /// <param name="hotelResponse">The initial hotel search.</param>
        /// <returns>
        /// Hotel response containing additional properties.
        /// </returns>
        public override HotelResponse GetAdditionalHotelAvailability(HotelSearch hotelSearch, HotelResponse hotelResponse)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the additional hotel room availability.
        /// </summary>
        /// <param name="hotelSearch">The hotel search.</param>
        /// <param name="hotelProperty">The hotel property.</param>
        /// <returns>More hotel room availability</returns>
        public override HotelProperty GetAdditionalHotelRoomAvailability(HotelSearch hotelSearch, HotelProperty hotelProperty)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the additional car rental locations.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <param name="carListResponse">The car list response.</param>
        /// <returns>
        /// Additional car rental locations
        /// </returns>
        public override CarRentalLocationsResponse GetAdditionalCarRentalLocations(CarRentalLocationsSearch searchCriteria, CarRentalLocationsResponse carListResponse)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Searches for hotel room rules.
        /// </summary>
        /// <param name="hotelSearch">The hotel search.</param>
        /// <param name="hotelRoom">The hotel room.</param>
        /// <returns>Hotel room rules.</returns>
        public override HotelRules GetHotelRoomRules(HotelSearch hotelSearch, HotelRoom hotelRoom)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sends the terminal command.
        /// </summary>
        /// <param name="terminalEntry">The terminal entry.</param>
        /// <param name="moveDownCharacters">Move down characters used to retrieve all pages.</param>
        /// <param name="stopAtThisValue">The stop value</param>
        /// <param name="moreIndicator">More indicator</param>
        /// <param name="sessionToken">The session token.</param>
        /// <param name="removeDuplicateLines">if set to <c>true</c> remove duplicate lines.</param>
        /// <returns>A collection of strings containing the results of the terminal command.</returns>
        public override ReadOnlyCollection<string> SendTerminalCommand(string terminalEntry, string moveDownCharacters, string stopAtThisValue, string moreIndicator, string sessionToken, bool removeDuplicateLines)
        {
            // A new client is created on every call, so no connection state is kept between
            // commands apart from lastSessionToken.
            var webServiceClient = new XmlProNet(this.ServiceUri.ToString(), this.UserName, this.password, this.Pcc, this.Session);

            // A null or empty token keeps the stored one, so callers can omit it to carry on the
            // current session.
            if (!string.IsNullOrEmpty(sessionToken))
            {
                this.lastSessionToken = sessionToken;
            }

            // The token is passed by reference so the reply can replace it with the token for the
            // next call.
            var returnValue = webServiceClient.SubmitTerminalTransaction(terminalEntry, ref this.lastSessionToken);
            return returnValue.AsReadOnly();
        }

        /// <summary>
        /// Gets the car rental locations.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <returns>
        /// A car rental locations response
        /// </returns>
        public override CarRentalLocationsResponse GetCarRentalLocations(CarRentalLocationsSearch searchCriteria)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the local date time.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <returns>The local date and time at this location</returns>
        public override DateTime GetLocalDateTime(IataLocation location)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets additional air availability.
        /// </summary>
        /// <param name="moreToken">The more token.</param>
        /// <returns>Additional air availability response</returns>
        public override AirAvailabilityResponse GetAdditionalAvailability(string moreToken)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets additional air availability.
        /// </summary>
        /// <param name="moreToken">The more token.</param>
        /// <param name="availabilitySearch">The availability search.</param>
        /// <returns>Additional air availability response</returns>
        public override AirAvailabilityResponse GetAdditionalAvailability(string moreToken, AirAvailabilitySearch availabilitySearch)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the hotel availability.
        /// </summary>
        /// <param name="hotelSearch">The hotel search.</param>
        /// <returns>Hotel availability</returns>
        public override HotelResponse GetHotelAvailability(HotelSearch hotelSearch)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the hotel list.
        /// </summary>
        /// <param name="hotelSearch">The hotel search.</param>
        /// <returns>Hotel list</returns>
        public override HotelResponse GetHotelList(HotelSearch hotelSearch)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets hotel room availability
        /// </summary>
        /// <param name="hotelSearch">The hotel search.</param>
        /// <param name="hotelProperty">The hotel property.</param>
        /// <returns>Hotel Property</returns>
        public override HotelProperty GetHotelRoomAvailability(HotelSearch hotelSearch, HotelProperty hotelProperty)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the hotel description categories.
        /// </summary>
        /// <param name="hodRequest">The hotel description request.</param>
        /// <returns>Hotel description</returns>
        public override HotelDescriptionResponse GetHotelDescriptionCategories(HotelDescriptionRequest hodRequest)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the hotel advertiser description.
        /// </summary>
        /// <param name="hodRequest">The hud request.</param>
        /// <returns>Hotel advertiser description</returns>
        public override HotelAdvertiserDescription GetHotelAdvertiserDescription(HotelDescriptionRequest hodRequest)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the hotel description categories.
        /// </summary>
        /// <param name="hotelProperty">The hotel search.</param>
        /// <returns>A collection of keywords related to hotel description categories</returns>
        public override HotelDescriptionResponse GetHotelDescriptionCategories(HotelProperty hotelProperty)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the hotel description.
        /// </summary>
        /// <param name="propertyIdentifier">The property identifier.</param>
        /// <param name="checkInDate">The check in date.</param>
        /// <param name="keyword1">The keyword1.</param>
        /// <param name="keyword2">The keyword2.</param>
        /// <param name="keyword3">The keyword3.</param>
        /// <param name="chaincode">The chaincode.</param>
        /// <returns>Description returned</returns>
        public override ReadOnlyCollection<Description> GetHotelDescription(string propertyIdentifier, DateTime checkInDate, string keyword1, string keyword2, string keyword3, string chaincode)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the car availability.
        /// </summary>
        /// <param name="availabilitySearch">The car availability search.</param>
        /// <returns>Car availability response</returns>
        public override CarAvailabilityResponse GetCarAvailability(CarAvailabilitySearch availabilitySearch)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the car rules.
        /// </summary>
        /// <param name="segment">The segment.</param>
        /// <param name="dropOffLocationNumber">The drop off location number.</param>
        /// <returns>A set of car rental rules</returns>
        public override CarRentalRuleSet GetCarRules(CarRentalSegment segment, string dropOffLocationNumber)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the car description.
        /// </summary>
        /// <param name="carRentalSegment">The car rental segment.</param>
        /// <param name="keyword1">The keyword1.</param>
        /// <param name="keyword2">The keyword2.</param>
        /// <param name="keyword3">The keyword3.</param>
        /// <returns>
        /// Collection of strings describing the car and its features.
        /// </returns>
        public override ReadOnlyCollection<string> GetCarDescription(CarRentalSegment carRentalSegment, string keyword1, string keyword2, string keyword3)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets the segment details.
        /// </summary>
        /// <param name="airSegment">The air segment.</param>
        public override void SetSegmentDetails(AirSegment airSegment)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the car description categories.
        /// </summary>
        /// <param name="carRentalSegment">The car rental segment.</param>
        /// <returns>Collection of keywords pertaining to car description</returns>
        internal override System.Collections.ObjectModel.ReadOnlyCollection<Keyword> GetCarDescriptionCategories(CarRentalSegment carRentalSegment)
        {
            throw new NotImplementedException();
        }

        private static LowCostFareResponse BuildLowFareResponse(XmlNode responseNode)
        {
            var quoteList = new List<AirfareQuote>();
            var faresResponse = new LowCostFareResponse();

            // Each ALT_INF under PSW5 becomes one quote with a single origin/destination and a
            // single solution holding all its flight segments.
            var fareQuoteNodeList = responseNode.SelectNodes("//PSW5/ALT_INF");
            foreach (XmlNode fareQuoteNode in fareQuoteNodeList)
            {
                var fareQuote = new AirfareQuote();
                var currencyCode = fareQuoteNode.ToString("ISO_CUR_COD");
                var lastTicketDateText = fareQuoteNode.ToString("LAS_TIC_DAT");
                // A missing or unreadable deadline yields DateTime.MinValue, which is then set on
                // every fare of this quote.
                var lastTicketingDate = GetLastTicketingDate(lastTicketDateText);

                fareQuote.FareList = BuildFares(fareQuoteNode, lastTicketingDate, currencyCode);

                var originDestination = new AirOriginDestination(1);
                var solution = new AirOriginDestinationSolution();
                solution.SegmentList = BuildSegments(fareQuoteNode);

                originDestination.SolutionList.Add(solution);
                fareQuote.OriginDestinationList.Add(originDestination);
                quoteList.Add(fareQuote);
            }

            faresResponse.FareQuotes = quoteList.AsReadOnly();
            return faresResponse;
        }

        private static DateTime GetLastTicketingDate(string lastTicketDateText)
        {
            try
            {
                var lastTicketDate = DateTime.MinValue;
                // The date is taken from the ten characters right after the first slash; the text
                // must hold at least ten characters past that slash, or MinValue is returned.
                var dateIndex = lastTicketDateText.IndexOf("/", StringComparison.OrdinalIgnoreCase);
                // A slash at index 0 is rejected as well as no slash at all.
                if (dateIndex > 0 && lastTicketDateText.Length >= dateIndex + 11)
                {
                    var dateText = lastTicketDateText.Substring(dateIndex + 1, 10);
                    if (!DateTime.TryParse(dateText, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out lastTicketDate))
                    {
                        lastTicketDate = DateTime.MinValue;
                    }

                    // This second parse overrides the TryParse result; if it fails, the catch
                    // below returns MinValue.
                    lastTicketDate = DateTime.Parse(dateText, DateTimeFormatInfo.InvariantInfo);
                }

                return lastTicketDate;
            }
            catch
            {
                // Any failure, including a null text from a missing LAS_TIC_DAT node, gives
                // MinValue instead of stopping the whole response.
                return DateTime.MinValue;
            }
        }

        private static List<AirSegment> BuildSegments(XmlNode fareQuoteNode)
        {
            var segments = new List<AirSegment>();

            var fareInfoNodeList = fareQuoteNode.SelectNodes("FLI_INF");
            foreach (XmlNode fareInfoNode in fareInfoNodeList)
            {
                var segment = new AirSegment();
                segment.Carrier = new AirVendor(fareInfoNode.ToString("ARL_COD"));
                segment.FlightNumber = fareInfoNode.ToInt("FLI_NUM");
                segment.BookingClass = fareInfoNode.ToString("FAR_CLA");
                segment.Origin = new IataLocation(fareInfoNode.ToString("DEP_ARP"), LocationType.AirportOrCityAirportPreferred);
                segment.Destination = new IataLocation(fareInfoNode.ToString("ARR_ARP"), LocationType.AirportOrCityAirportPreferred);
                // Dates in the reply carry no year, so the year is inferred; see ToDateTime.
                segment.StartDateTime = fareInfoNode.ToDateTime("FLI_DAT", "DEP_TIM");
                // The arrival is built from the departure date plus the day-change count, so an
                // overnight arrival lands on the next day.
                segment.EndDateTime = fareInfoNode.ToDateTime("FLI_DAT", "ARR_TIM", "DEP_ARR_DAT_DIF");

                var equipmentType = fareInfoNode.ToString("EQP_TYP");
                if (!string.IsNullOrEmpty(equipmentType))
                {
                    segment.EquipmentType = new AirEquipment(equipmentType);
                }

                var eTicketEligibility = fareInfoNode.ToString("E_TIC_ELI");
                // Only the value "E" marks a segment as e-ticket eligible; anything else leaves
                // the default.
                if (!string.IsNullOrEmpty(eTicketEligibility) && eTicketEligibility.Equals("E", StringComparison.OrdinalIgnoreCase))
                {
                    segment.IsETicketEligible = true;
                }

                segments.Add(segment);
            }

            return segments;
        }

        private static List<Airfare> BuildFares(XmlNode fareQuoteNode, DateTime lastTicketingDate, string currencyCode)
        {
            var fareList = new List<Airfare>();

            var fareInfoNodeList = fareQuoteNode.SelectNodes("PTC_FAR_INF");
            foreach (XmlNode fareInfoNode in fareInfoNodeList)
            {
                var fare = new Airfare();
                // A missing or non-numeric amount throws FormatException, which fails the whole
                // low-fare response.
                fare.BaseAmount = fareInfoNode.ToDouble("BAS_FAR");
                fare.BaseAmountCurrency = currencyCode;
                fare.TotalAmount = fareInfoNode.ToDouble("TTL_FAR");
                fare.TotalAmountCurrency = currencyCode;
                fare.LastDateToTicket = lastTicketingDate;
                // NUM_PAX gives the number of identical passengers created for this fare; a
                // missing value means zero passengers.
                fare.PassengerList = BuildPassengers(fareInfoNode.ToString("PTC"), fareInfoNode.ToInt("NUM_PAX"));

                fareList.Add(fare);
            }

            return fareList;
        }

        private static List<Person> BuildPassengers(string passengerTypeCode, int numberOfPassengers)
        {
            var passengerList = new List<Person>();

            for (var i = 0; i < numberOfPassengers; i++)
            {
                var passenger = new Person();
                // A missing PTC element gives a null code here, which throws once at least one
                // passenger is requested.
                if (passengerTypeCode.Equals("ADT", StringComparison.OrdinalIgnoreCase))
                {
                    passenger.PassengerType = PassengerType.Adult;
                }
                else if (passengerTypeCode.Equals("CNN", StringComparison.OrdinalIgnoreCase))
                {
                    passenger.PassengerType = PassengerType.Child;
                }
                else if (passengerTypeCode.Equals("INF", StringComparison.OrdinalIgnoreCase))
                {
                    passenger.PassengerType = PassengerType.Infant;
                }
                else
                {
                    // Codes other than ADT, CNN and INF are kept verbatim as a specific type code.
                    passenger.PassengerType = PassengerType.PassengerTypeCode;
                    passenger.SpecificPassengerTypeCode = passengerTypeCode;
                }

                passengerList.Add(passenger);
            }

            return passengerList;
        }

        private XmlDocument BuildLowFareSearch(LowCostFareSearch lowCostFareSearch)
        {
            var xmlDocument = new XmlDocument();
            var xmlRootNode = xmlDocument.CreateElement("PSC5");
            xmlDocument.AppendChild(xmlRootNode);
            var origin = xmlRootNode.AddNode("POI_ORI");
            // The trip starts at the origin of the first routing leg; an empty routing list throws
            // here.
            origin.AddNode("CIT", lowCostFareSearch.Routing[0].Origin.Code);

            var passengerTypeCodes = new Dictionary<string, int>();

            SetPassengerTypeCodes(passengerTypeCodes, lowCostFareSearch);

            var passengerTypeCodeKeys = passengerTypeCodes.Keys;
            // One PTC_INF element is written per distinct code, with the count of passengers of
            // that type, e.g. two adults and a child give ADT=2 and CNN=1.
            foreach (var passengerTypeCode in passengerTypeCodeKeys)
            {
                var passengerNode = xmlRootNode.AddNode("PTC_INF");
                passengerNode.AddNode("NUM_PAX", passengerTypeCodes[passengerTypeCode].ToString(NumberFormatInfo.InvariantInfo));
                passengerNode.AddNode("PTC", passengerTypeCode);
            }

            // Each routing leg adds its own DES_INF, in routing order; only the first leg's origin
            // is sent.
            foreach (var airAvailability in lowCostFareSearch.Routing)
            {
                var destination = xmlRootNode.AddNode("DES_INF");
                // The date is sent as day and month only, e.g. 05MAR, with no year.
                destination.AddNode("DEP_DAT", airAvailability.DepartureDate.ToWebServiceDateString());
                var market = destination.AddNode("POI_DES");
                market.AddNode("CIT", airAvailability.Destination.Code);
            }

            return xmlDocument;
        }

        private static void SetPassengerTypeCodes(Dictionary<string, int> passengerCodes, AirfareSearchCriteria searchCriteria)
        {
            foreach (var passenger in searchCriteria.Passengers)
            {
                switch (passenger.PassengerType)
                {
                    // An Unknown passenger type is priced as an adult.
                    case PassengerType.Unknown:
                    case PassengerType.Adult:
                        AddPassengerTypeCode(passengerCodes, "ADT");
                        break;
                    case PassengerType.Child:
                        AddPassengerTypeCode(passengerCodes, "CNN");
                        break;
                    case PassengerType.Infant:
                        AddPassengerTypeCode(passengerCodes, "INF");
                        break;
                    case PassengerType.PassengerTypeCode:
                        // A null specific code throws here, because dictionary keys cannot be
                        // null.
                        AddPassengerTypeCode(passengerCodes, passenger.SpecificPassengerTypeCode);
                        break;
                }
            }
        }

        private static void AddPassengerTypeCode(Dictionary<string, int> passengerCodes, string passengerTypeCode)
        {
            if (passengerCodes.ContainsKey(passengerTypeCode))
            {
                // Repeated codes add to the count, so each distinct code produces one entry.
                passengerCodes[passengerTypeCode] += 1;
            }
            else
            {
                passengerCodes[passengerTypeCode] = 1;
            }
        }

        private XmlNode SendXmlRequest(XmlDocument requestDocument)
        {
            var webServiceClient = new XmlProNet(this.ServiceUri.ToString(), this.UserName, this.password, this.Pcc, this.Session);

            // Listeners see the request before it is sent, so they get it even if the call then
            // throws.
            this.OnSendingXmlRequest(new SendingXmlRequestEventArgs(this.ServiceUri, requestDocument));
            // The time measured covers only the SubmitXml call, not building the client or the
            // request.
            var requestStartTime = DateTime.Now;
            var responseNode = webServiceClient.SubmitXml(requestDocument.DocumentElement);
            var responseEndTime = DateTime.Now;

            // Statistics are replaced on every request, so they describe only the latest exchange;
            // if the call throws, they keep the previous values.
            this.Statistics = new CommunicationStatistics();
            this.Statistics.CommunicationType = CommunicationType.StructuredData;
            this.Statistics.RequestDocument = requestDocument;
            this.Statistics.ResponseElement = responseNode;
            this.Statistics.ResponseTime = responseEndTime - requestStartTime;
            this.Statistics.Gds = Gds.Worldspan;
            this.Statistics.CommunicationFactoryName = this.Name;
            this.OnReceivedXmlResponse(new ReceivedXmlResponseEventArgs(this.ServiceUri, requestDocument, responseNode));
            return responseNode;
        }

        /// <summary>
        /// Gets additional car availability.
        /// </summary>
        /// <param name="carAvailabilitySearch">The car availability search.</param>
        /// <param name="carAvailabilityResponse">The car availability response.</param>
        /// <returns>Additional car availability</returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public override CarAvailabilityResponse GetAdditionalCarAvailability(Search.CarAvailabilitySearch carAvailabilitySearch, CarAvailabilityResponse carAvailabilityResponse)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the additional hotel reference points.
        /// </summary>
        /// <param name="referencePointResponse">The reference point response.</param>
        /// <returns>
        /// Additional hotel reference points
        /// </returns>
        public override HotelReferencePointResponse GetAdditionalHotelReferencePoints(HotelReferencePointResponse referencePointResponse)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the currency exchange rate.
        /// </summary>
        /// <param name="fromCurrency">From currency.</param>
        /// <param name="toCurrency">To currency.</param>
        /// <returns>Exchange rate</returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public override double GetCurrencyExchangeRate(Currency fromCurrency, Currency toCurrency)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the hotel reference points.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <returns>Reference point response to locate a property</returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public override HotelReferencePointResponse GetHotelReferencePoints(IataLocation location)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the lowest itinerary fare.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <param name="segments">The segments.</param>
        /// <param name="preferredClass">The preferred class.</param>
        /// <returns>Airfare or null</returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public override AirfareQuote GetLowestItineraryFare(AirfareSearchCriteria searchCriteria, System.Collections.ObjectModel.Collection<AirSegment> segments, ClassOfService preferredClass)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the lowest itinerary fare by class.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <param name="segments">The segments.</param>
        /// <param name="preferredClass">The preferred class.</param>
        /// <returns>Low fare for preferred class</returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public override AirfareQuote GetLowestItineraryFareByClass(AirfareSearchCriteria searchCriteria, System.Collections.ObjectModel.Collection<AirSegment> segments, ClassOfService preferredClass)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Lists the queues.
        /// </summary>
        /// <param name="pcc">The PCC.</param>
        /// <returns>Queue numbers</returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public override QueueListResponse ListQueues(string pcc)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Lists the queues.
        /// </summary>
        /// <param name="searchItems">The queue search items.</param>
        /// <returns>Queue numbers</returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public override QueueListResponse ListQueues(IEnumerable<QueueSearchItem> searchItems)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// List booking files on queue.
        /// </summary>
        /// <param name="pcc">The pcc.</param>
        /// <param name="queueNumber">The queue number.</param>
        /// <param name="queueCategoryCode">The queue category code.</param>
        /// <param name="dateRange">The date range.</param>
        /// <param name="areMoreBookingFiles">if set to <c>true</c> [are more booking files].</param>
        /// <param name="getMore">if set to <c>true</c> [GetMore].</param>
        /// <returns>
        /// A collection of booking file records.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public override ReadOnlyCollection<QueueBookingFile> ListBookingFilesOnQueue(string pcc, int queueNumber, string queueCategoryCode, int dateRange, out bool areMoreBookingFiles, bool getMore = false)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Searches for bundled ancillaries associated with air itinerary.
        /// </summary>
        /// <param name="bookAncillariesRequest">
        /// The book bundled ancillaries request.
        /// </param>
        /// <returns>
        /// Collection of bundled offers.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public override Response.BookAncillariesResponse BookAncillaries(Request.BookAncillariesRequest bookAncillariesRequest)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Cancel Reservation Request
        /// </summary>
        /// <param name="cancelReservationRequest">
        /// Cancel Reservation Request
        /// </param>
        /// <returns>
        /// Cancel Reservation Response
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public override Response.CancelReservationResponse CancelReservation(Request.CancelReservationRequest cancelReservationRequest)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Create Reservation Request
        /// </summary>
        /// <param name="createReservationRequest">
        /// Create Reservation Request
        /// </param>
        /// <returns>
        /// Create Reservation Response
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public override Response.CreateReservationResponse CreateReservation(Request.CreateReservationRequest createReservationRequest)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Modify Reservation Request
        /// </summary>
        /// <param name="modifyReservationRequest">
        /// Modify Reservation Request
        /// </param>
        /// <returns>
        /// Modify Reservation Response
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public override Response.ModifyReservationResponse ModifyReservation(Request.ModifyReservationRequest modifyReservationRequest)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// RetrieveReservations Request
        /// </summary>
        /// <param name="retrieveReservationsRequest">
        /// RetrieveReservations Request
        /// </param>
        /// <returns>
        /// RetrieveReservations Response
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public override Response.RetrieveReservationsResponse RetrieveReservations(Request.RetrieveReservationsRequest retrieveReservationsRequest)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// RetrieveUniversalRecordReservations Request
        /// </summary>
        /// <param name="retrieveUniversalRecordReservationsRequest">
        /// RetrieveUniversalRecordReservations Request
        /// </param>
        /// <returns>
        /// RetrieveUniversalRecordReservations Response
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public override Response.RetrieveUniversalRecordReservationsResponse RetrieveUniversalRecordReservations(Request.RetrieveUniversalRecordReservationsRequest retrieveUniversalRecordReservationsRequest)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Ancillary Shop (Fare) request
        /// </summary>
        /// <param name="ancillaryShopRequest">
        /// The ancillary shop request.
        /// </param>
        /// <returns>
        /// Collection of Ancillary Shop (Fare) information.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public override Response.AncillaryShopResponse GetAncillaryOptions(Request.AncillaryShopRequest ancillaryShopRequest)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the aggregated seat maps.
        /// </summary>
        /// <param name="seatMapRequest">
        /// The seat map request.
        /// </param>
        /// <returns>
        /// Seat Map
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public override Response.SeatMapResponse GetAggregatedSeatMaps(Request.SeatMapRequest seatMapRequest)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Merchandising Content Request using ShopMethod - Merchandising.
        /// </summary>
        /// <param name="merchandisingRequest">
        /// The merchandising request with shop method Merchandising.
        /// </param>
        /// <returns>
        /// Basic Merchandising content information.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public override Response.BasicMerchandisingResponse GetBasicMerchandisingInfo(Request.BasicMerchandisingRequest merchandisingRequest)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Merchandising Detail Request using ShopMethod - MerchandisingDetail.
        /// </summary>
        /// <param name="merchandisingRequest">
        /// The merchandising request with shop method MerchandisingDetail.
        /// </param>
        /// <returns>
        /// Detailed Optional Service information.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public override Response.DetailedMerchandisingResponse GetDetailedMerchandisingInfo(Request.DetailedMerchandisingRequest merchandisingRequest)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Retrieve Optional Services.
        /// </summary>
        /// <param name="merchandisingRequest">
        /// The merchandising request with shop method OptionalServices.
        /// </param>
        /// <returns>
        /// Optional Service information.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public override Response.OptionalServicesMerchandisingResponse GetOptionServicesMerchandisingInfo(Request.OptionalServicesMerchandisingRequest merchandisingRequest)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Air Price Request.
        /// </summary>
        /// <param name="airPriceRequest">
        /// The Air Price Request.
        /// </param>
        /// <returns>
        /// AirPrice Options
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public override Response.AirPriceResponse GetPriceOptions(Request.AirPriceRequest airPriceRequest)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Get air Fare rules
        /// </summary>
        /// <param name="airFareRuleRequest">The request object</param>
        /// <returns>
        /// Air Fare rules
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public override Response.AirFareRulesResponse GetFareRules(Request.AirFareRulesRequest airFareRuleRequest)
        {
            throw new NotImplementedException();
        }
    }
}
