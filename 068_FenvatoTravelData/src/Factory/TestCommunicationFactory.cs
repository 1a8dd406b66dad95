using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;

using Fenvato.TravelData.Factory.Elsavan;


namespace Fenvato.TravelData.Factory
{
    /// <summary>
    /// This class loads Xml files as nodes, as well as doing any basic processing that doesn't depend
    /// on data sent to the Gateway. It is helpful to do unit testing.
    /// </summary>
    public sealed class TestCommunicationFactory: ElsavanFactory
    {
        /// <summary>
        /// gets the Factory Name
        /// </summary>
        public override string Name
        {
            get
            {
                // Name is copied into FactoryName on low cost fare responses.
                return "Test Communication Factory - Local only";
            }
        }

        /// <summary>
        /// Loads a booking file from an embedded Xml file for unit testing purposes. 
        /// </summary>
        /// <param name="fileName">Filename for the booking file xml file.</param>
        /// <param name="apolloMode">True is in apollo mode grouping air journeys.</param>
        /// <returns>An instance of <see cref="BookingFile"/> Class.</returns>
        public static BookingFile RetrieveBookingFileFromXml(string fileName, bool apolloMode)
        {
            // fileName is only the transaction part of the resource name. The namespace prefix and
            // the ".xml" ending are added when it is loaded.
            XmlNode Bookingfile = LoadXmlFromResources(fileName);
            // When apolloMode is true, the parser groups air journeys.
            return BookingFileRetrievalHelper.ParseBookingFileResponse(Bookingfile, apolloMode);
        }

        /// <summary>
        /// This is a test method that emulates a none-presence of a record locator in Retrieve booking file
        /// </summary>
        /// <param name="bookingFileContainsNoData">bookingFileContainsNoData boolean</param>
        /// <param name="recordLocator">record Locator</param>
        /// <param name="passengerList">Passenger List</param>
        /// <returns>An instance of a BookingFile</returns>
        public static BookingFile RetrieveBookingFileWithParams(bool bookingFileContainsNoData, string recordLocator, Collection<Person> passengerList)
        {
            // This booking file is built in memory and no resource is read. passengerList must not
            // be null, because ToList is called on it.
            BookingFile bookingFile = new BookingFile
            {
                BookingFileContainsNoData = bookingFileContainsNoData,
                RecordLocator = recordLocator,
                PassengerList = passengerList.ToList()
            };
            return bookingFile;
        }

        /// <summary>
        /// This is a test method that emulates the retrievel of a booking file containeng remarks.
        /// Is used for test booking file 
        /// </summary>
        /// <param name="bookingFileContainsNoData">bookingFileContainsNoData</param>
        /// <param name="recordLocator">recordLocator</param>
        /// <param name="passengerList">passengerList</param>
        /// <param name="category">category</param>
        /// <param name="textRemarks">textRemarks</param>
        /// <returns>An instance of BookingFile</returns>
        public static BookingFile RetrieveBookingFileWithParamsAndRemarks(bool bookingFileContainsNoData, string recordLocator, List<Person> passengerList, string category, string textRemarks)
        {
            // A single general remark is always created, numbered 1 and tied to segment 1.
            List<BookingFileRemark> bookingFileRemarks = new List<BookingFileRemark>
                                                      {
                                                          new BookingFileRemark(category, textRemarks) { Number = 1, RemarkType = RemarkType.General, SegmentNumber = 1 }
                                                      };
            // The passenger list is assigned as given, not copied, so later changes to it show in
            // the booking file.
            BookingFile bookingFile = new BookingFile
                                   {
                                       BookingFileContainsNoData = bookingFileContainsNoData,
                                       RecordLocator = recordLocator,
                                       PassengerList = passengerList,
                                       Remarks = bookingFileRemarks.AsReadOnly()
                                   };
            return bookingFile;
        }

        /// <summary>
        ///  This a method to test a air segment and there related information.
        /// </summary>
        /// <param name="startDate">The Date Time start</param>
        /// <param name="endDate">The end Date Time end</param>
        /// <param name="segmentNumber">The segment number</param>
        /// <param name="segmentType">Segment type</param>
        /// <param name="destination">destination IATA value</param>
        /// <param name="numSeats">Number of seats</param>
        /// <returns></returns>
        public static AirSegment RetrieveAirSegmentWithParams(DateTime startDate, DateTime endDate,
                                                              int segmentNumber, SegmentType segmentType,
                                                              string destination, int numSeats)
        {
            // The carrier is always set to "IB" and the destination is always an airport, whatever
            // the caller passes.
            AirSegment segment = new AirSegment
                                     {
                                         EndDateTime = endDate,
                                         SegmentNumber = segmentNumber,
                                         StartDateTime = startDate,
                                         Destination = new IataLocation(destination, LocationType.Airport),
                                         NumberOfSeats = numSeats,
                                         Carrier = new AirVendor("IB")
                                     };
            return segment;
        }


        /// <summary>
        /// Get current PCC or IATA
        /// </summary>
        /// <returns>The current PCC or IATA</returns>
        public override string GetCurrentPcc()
        {
            // This fixed value stands in for the current PCC or IATA.
            return "TEST";
        }
     
        public override HotelDescriptionResponse GetHotelDescriptionCategories(Fenvato.TravelData.Search.HotelDescriptionRequest hodRequest)
        {
            // The keyword response is fixed. Only the property identifier and check-in date come
            // from the request, and they are copied onto the property the parser receives.
            XmlNode hotelDescription = LoadXmlFromResources("HotelDescription_5_0.keyword");
            // The provider info is built here so the parsed description has a provider without any
            // host lookup.
            return Fenvato.TravelData.Factory.Elsavan.HotelHelper.ParseHotelDescriptionKeywordResponse(hotelDescription,
                new HotelProperty() {
                    PropertyIdentifier = hodRequest.PropertyIdentifier, 
                    CheckInDate = hodRequest.CheckInDate,
                    ProviderInfo = new ProviderInfo("Fenvato", "Fenvato", null)
                });

        }
        /// <summary>
        /// Get Low CostFares.
        /// </summary>
        /// <param name="lowCostFareSearch">lowCostFareSearch</param>
        /// <returns>LowCostFareResponse</returns>
        public override LowCostFareResponse GetLowCostFares(Fenvato.TravelData.Search.LowCostFareSearch lowCostFareSearch)
        {
            // The lowCostFareSearch argument is not read, so every search returns the same fares.
            XmlNode requirementsXML = LoadXmlFromResources("FareQuoteSuperBB_20");
            Fenvato.TravelData.Search.AirfareSearchCriteria criteria = new Fenvato.TravelData.Search.AirfareSearchCriteria();
            // An empty passenger collection is given so the parser has criteria with no
            // passengers.
            criteria.Passengers = new Collection<Person>();
            // The third argument to the parser is null.
            LowCostFareResponse response = LowFareHelper.ParseLowFareResponse(requirementsXML, criteria, null);
            // Only this override stamps FactoryName. The parameterless overload and the shopping
            // broker variants leave it unset.
            response.FactoryName = this.Name;
            return response;
        }

        /// <summary>
        /// Get Low CostFares Test
        /// </summary>
        /// <returns>lowCostFareResponse</returns>
        public LowCostFareResponse GetLowCostFares()
        {
            // This overload ignores any search and reads a fixed Madrid to Tokyo fare file. It is
            // not the override called through the base type.
            XmlNode requirementsXML = LoadXmlFromResources("FareQuoteSuperBB_20_MAD_TYO");
            Fenvato.TravelData.Search.AirfareSearchCriteria criteria = new Fenvato.TravelData.Search.AirfareSearchCriteria();
            criteria.Passengers = new Collection<Person>(); 
            LowCostFareResponse response = LowFareHelper.ParseLowFareResponse(requirementsXML, criteria, null);
            return response;
        }
        /// <summary>
        /// A new method that is called when responding to Shoppingfare transaction.
        /// </summary>
        /// <param name="lowCostFareSearch">low cost search criteria</param>
        /// <returns>The AirfareResponse xml from the files</returns>
        public LowCostFareResponse GetLowCostFaresForShoppingBroker(Fenvato.TravelData.Search.LowCostFareSearch lowCostFareSearch)
        {
            //Get the response xml from the embedded resources
            lowCostFareSearch = null;
            // The search argument is cleared and never read, so the answer depends only on this
            // resource.
            XmlNode requirementsXML = LoadXmlFromResources("FareQuoteSuperBB_20_ShoopingBroker");
            Fenvato.TravelData.Search.AirfareSearchCriteria criteria = new Fenvato.TravelData.Search.AirfareSearchCriteria();
            criteria.Passengers = new Collection<Person>();
            LowCostFareResponse response = LowFareHelper.ParseLowFareResponse(requirementsXML, criteria, null);
            return response;
        }

        /// <summary>
        /// A new method that is called when responding to Shoppingfare transaction. The xml contains errors.
        /// </summary>
        /// <param name="lowCostFareSearch">low cost search criteria</param>
        /// <returns>The AirfareResponse xml from the files</returns>
        public LowCostFareResponse GetLowCostFaresErrorsForShoppingBroker(Fenvato.TravelData.Search.LowCostFareSearch lowCostFareSearch)
        {
            //Get the response xml from the embedded resources
            lowCostFareSearch = null;
            // This resource holds a response with errors, so the result shows how the parser
            // reports host errors.
            XmlNode requirementsXML = LoadXmlFromResources("FareQuoteSuperBB_20_ShoopingBroker_Errors");
            Fenvato.TravelData.Search.AirfareSearchCriteria criteria = new Fenvato.TravelData.Search.AirfareSearchCriteria();
            criteria.Passengers = new Collection<Person>();
            LowCostFareResponse response = LowFareHelper.ParseLowFareResponse(requirementsXML, criteria, null);
            return response;
        }

        public override CarRentalLocationsResponse GetCarRentalLocations(Fenvato.TravelData.Search.CarRentalLocationsSearch searchCriteria)
        {
            XmlNode carRentalLocations = LoadXmlFromResources("CarRenatlLocations_7_0");
            // The search criteria are not read, so every location search returns the same list.
            return Fenvato.TravelData.Factory.Elsavan.CarHelper.ParseCarListResponse(carRentalLocations);

        }

        public override HotelReferencePointResponse GetHotelReferencePoints(IataLocation location)
        {
            // The location is not used to pick the file. It is only passed to the parser.
            XmlNode hrp_Req = LoadXmlFromResources("HotelReferencePoint_5_0");

            return Fenvato.TravelData.Factory.Elsavan.HotelHelper.ParseReferencePointResponse(hrp_Req, location);
        }

        public override HotelReferencePointResponse GetHotelReferencePoints(string cityName)
        {
            throw new NotImplementedException();
        }

        public override HotelReferencePointResponse GetHotelReferencePoints(IataLocation location, string locationType)
        {
            throw new NotImplementedException();
        }


        /// <summary>
        /// Not Implemented
        /// </summary>
        /// <param name="terminalEntry">command to send to the terminal</param>
        /// <param name="moveDownCharacters">Movedown characters</param>
        /// <param name="stopAtThisValue">Stop value</param>
        /// <param name="moreIndicator">More indicator</param>
        /// <param name="sessionToken">Session token</param>
        /// <param name="removeDuplicateLines">Remove duplicate lines</param>
        /// <returns>Terminal Response</returns>
        public override ReadOnlyCollection<string> SendTerminalCommand(
            string terminalEntry, string moveDownCharacters,
            string stopAtThisValue, string moreIndicator,
            string sessionToken, bool removeDuplicateLines)
        {
            throw new NotImplementedException();
        }

        public QueueListResponse ListQueues() 
        {

            XmlNode requirementsXML = LoadXmlFromResources("QueueProcessing_1_0_1");
            // The queue list is always the same, whatever queues exist.
            QueueListResponse response = QueueHelper.ParseListQueuesResponse(requirementsXML);
            return response;

        }


        public override HotelProperty GetHotelRoomAvailability(Fenvato.TravelData.Search.HotelSearch hotelSearch, HotelProperty hotelProperty)
        {
            

            XmlNode requirementsXML = LoadXmlFromResources("HotelCompleteAvailability_12");
            // The parser fills the passed hotelProperty in place, and the same instance is
            // returned. The hotelSearch argument is not used.
            HotelHelper.ParseHotelRoomAvailabilityResponse(requirementsXML, hotelProperty);

            return hotelProperty;
        }
        public BookingFileResponse BookHotelSegment(string roomSellResponseFileName, string PNRResponseFileName)
        {
            // The sell parser writes into this response object. The booking file is then attached
            // from a second resource, so the result pairs the sell response with a separately
            // stored PNR.
            BookingFileResponse notUsedResponse = new BookingFileResponse();

            XmlNode requirementsXML = LoadXmlFromResources(roomSellResponseFileName);
            // The sell response is parsed before the booking file is assigned, so the BookingFile
            // set below is the one the caller sees.
            BookingFileCreationHelper.ParseHotelSegmentSellResponse(requirementsXML, notUsedResponse);

            // The PNR is always parsed with apolloMode false.
            BookingFile bookingFile = RetrieveBookingFileFromXml(PNRResponseFileName, false);
            notUsedResponse.BookingFile = bookingFile;
            return notUsedResponse;
        }


        public BookingFileResponse BookCarSegment(string sellResponseFileName, string PNRResponseFileName)
        {
            BookingFileResponse notUsedResponse = new BookingFileResponse();

            XmlNode requirementsXML = LoadXmlFromResources(sellResponseFileName);
            BookingFileCreationHelper.ParseCarSegmentSellResponse(requirementsXML, notUsedResponse);

            BookingFile bookingFile = RetrieveBookingFileFromXml(PNRResponseFileName, false);
            notUsedResponse.BookingFile = bookingFile;
            return notUsedResponse;
        }





        public BookingFileResponse BookAirSegment(string airSellResponseFileName, string PNRResponseFileName, Collection<AirSegment> airSegments)
        {
            BookingFileResponse notUsedResponse = new BookingFileResponse();

            XmlNode requirementsXML = LoadXmlFromResources(airSellResponseFileName);
            // The airSegments collection is handed to the sell parser together with the sell
            // response.
            BookingFileCreationHelper.ParseAirSegmentSellResponse(requirementsXML, airSegments, notUsedResponse);

            BookingFile bookingFile = RetrieveBookingFileFromXml(PNRResponseFileName, false);
            notUsedResponse.BookingFile = bookingFile;
            return notUsedResponse;
        }


        /// <summary>
        /// A new method that is called when responding to air availability transaction.
        /// </summary>
        /// <param name="responseFileName">The response file name</param>
        /// <returns>The AirAvailabilityResponse xml from the files</returns>
        public AirAvailabilityResponse GetAirSegments(string responseFileName)
        {
            //Get the response xml from the embedded resources
            XmlNode airAvail = LoadXmlFromResources(responseFileName);


            AirAvailabilityResponse response = Fenvato.TravelData.Factory.Elsavan.AvailabilityHelper.
               ParseAvailabilityResponse(airAvail.SelectSingleNode("//AirAvail"), null);

            return response;
        }

        public CarAvailabilityResponse GetCarAvailability(Fenvato.TravelData.Search.CarAvailabilitySearch availabilitySearch, string roomSearchResponseFileName)
        {
            XmlNode carAvail = LoadXmlFromResources(roomSearchResponseFileName);

            // This factory is passed as the parser's factory argument.
            CarAvailabilityResponse response = Fenvato.TravelData.Factory.Elsavan.CarHelper.ParseAvailabilityResponse(carAvail, availabilitySearch, this);

            return response;
        }

        /// <summary>
        /// A method that is called when responding to fares transaction.
        /// </summary>
        /// <param name="airfareSearch">The air Search Criteria</param>
        /// <param name="responseName">The response file name</param>
        /// <returns>The AirfareResponse xml from the files</returns>
        public AirfareResponse GetFares(Fenvato.TravelData.Search.AirfareSearch airfareSearch, string responseName)
        {
            //Get the response xml from the embedded resources
            XmlNode fares = LoadXmlFromResources(responseName);
            // The search argument is not read. Only responseName chooses the fares.
            AirfareResponse response = FaresHelper.ParseAirFareResponse(fares);
            return response;
        }

        /// <summary>
        /// Not Implemented
        /// </summary>
        /// <param name="segments">List of Segmnets</param>
        /// <param name="airfareQuote">List of Fare Quotes</param>
        /// <param name="dispLocn">Display Location</param>
        /// <param name="platingAirV">Plating Airvendor</param>
        /// <returns>IDictionary of List of Segments and Obfees</returns>
        public override IDictionary<string, object> GetObFeesdetails(Collection<AirSegment> segments, AirfareQuote airfareQuote,
            IataLocation dispLocn, AirVendor platingAirV)
        {
            throw new NotImplementedException();
        }


        /// <summary>
        /// Not Implemented GetObFeesdetails
        /// </summary>
        /// <param name="segments">List of Segmnets</param>
        /// <param name="airfiledfareQuote">List of Air Filed Fare Quote</param>
        /// <param name="dispLocn">Display Location</param>
        /// <returns>IDictionary of List of Segments and Obfees</returns>
        public override IDictionary<string, object> GetObFeesdetails(Collection<AirSegment> segments, AirFiledFareQuote airfiledfareQuote, IataLocation dispLocn)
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

        /// <summary>
        /// Not Implemented
        /// </summary>
        /// <param name="ancillaryShopRequest">Fenvato.TravelData.Request.AncillaryShopRequest</param>
        /// <returns>Fenvato.TravelData.Response.AncillaryShopResponse</returns>
        public override Fenvato.TravelData.Response.AncillaryShopResponse GetAncillaryOptions(Fenvato.TravelData.Request.AncillaryShopRequest ancillaryShopRequest)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not Implemented
        /// </summary>
        /// <param name="seatMapRequest">SeatMapRequest</param>
        /// <returns>SeatMapResponse</returns>
        public override Fenvato.TravelData.Response.SeatMapResponse GetAggregatedSeatMaps(Fenvato.TravelData.Request.SeatMapRequest seatMapRequest)
        {
            throw new NotImplementedException();
        }


        #region Data Request Functions
        /// <summary>
        /// It does not send the request to the host. Loads the result xml from an embedded resource and returns it.
        /// </summary>
        /// <param name="request">XmlNode</param>
        /// <returns>Response</returns>
        protected override XmlNode SendXmlRequest(XmlNode request)
        {
            // A null request fails here with a clear argument error rather than a null reference
            // on request.Name.
            if (request == null)
                throw new ArgumentNullException("request");

            // The root element name of the outgoing request picks the canned response, so any
            // request whose root is named "X" is answered by the resource X.xml. The content of
            // the request is never looked at, so every request of the same type gets the same
            // answer.
            return LoadXmlFromResources(request.Name);
        }
        #endregion

        private static XmlNode LoadXmlFromResources(string transactionName)
        {
            // Resource names are the default namespace plus folder, then the transaction name,
            // then ".xml". For example, "HotelCompleteAvailability_12" becomes
            // "Fenvato.TravelData.Factory.Test.HotelCompleteAvailability_12.xml". The file must
            // be compiled as an embedded resource under that exact name, and the lookup is
            // case-sensitive.
            string xmlFileName = "Fenvato.TravelData.Factory.Test." + transactionName + ".xml";
            

            // GetExecutingAssembly is this factory's assembly, so the XML files must be embedded
            // here and not in the calling test assembly.
            System.IO.Stream resource = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName); 
            if (resource != null)
            {
                XmlDocument result = new XmlDocument();
                // With no resolver, a DTD or external entity named in a test file is not fetched,
                // so loading never reaches the file system or network.
                result.XmlResolver = null;
                result.Load(resource);
                
                // Callers get the root element, not the document, so XPath such as "//AirAvail"
                // still searches the whole document through the element's owner.
                return result.DocumentElement;
            }
            // A missing resource is reported as NotImplementedException, the same exception the
            // unsupported overrides throw. A test can therefore not tell a misspelled or
            // unembedded file from a transaction this factory does not answer.
            throw new NotImplementedException("This transaction is not implemented by the test communication factory.");
        }
    }
}
