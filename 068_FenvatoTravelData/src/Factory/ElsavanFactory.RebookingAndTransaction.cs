namespace Fenvato.TravelData.Factory
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Xml;
    using Fenvato.TravelData.Domain.Seating;
    using Fenvato.TravelData.Factory.Elsavan;

    /// <summary>
    /// Elsavan Factory class.
    /// </summary>
    public abstract partial class ElsavanFactory : SessionedCommunicationFactory, ITransaction, IBookingFactory, IItineraryFaresSearch
    {
        /// <summary>
        /// Change the booking class for one or more segments creating a PNRBF.
        /// </summary>
        /// <param name="airSegments">Collection of air segments to have the booking code changed.</param>
        /// <returns>BookingFileResponse containing the PNR and booking code for each of the changed air segments.</returns>
        public override BookingFileResponse RebookClassesForSegments(Collection<AirSegment> airSegments)
        {
            if (airSegments == null)
            {
                throw new ArgumentOutOfRangeException("airSegments");
            }

            XmlNode transactionRequest = GeneralHelper.CreateRootNode("PNRBFManagement", "59");
            
            // Aggregate air segments that has consecutive bookings
            var segmentGroups = new List<Collection<AirSegment>>();
            // Segments are gathered into one group until a segment with no ConnectingToSegment
            // closes it. For segments A->B->C, D, the groups are {A,B,C} and {D}. The rule assumes
            // each connecting chain arrives in order, ending with its last segment.
            var segmentGroup = new Collection<AirSegment>();
            var response = new BookingFileResponse();
            foreach (AirSegment segment in airSegments)
            {
                segmentGroup.Add(segment);

                // Connecting flights must be placed in the same request
                if (segment.ConnectingToSegment == null)
                {
                    segmentGroups.Add(segmentGroup);
                    segmentGroup = new Collection<AirSegment>();
                }
            }

            // A trailing chain whose last segment still points to a connection is kept as a group
            // of its own rather than dropped.
            if (segmentGroup.Count > 0)
            {
                segmentGroups.Add(segmentGroup);
            }

            foreach (Collection<AirSegment> g in segmentGroups)
            {
                // Check if all the segments in group has the same booking code. If it is, uses the specific method for rebooking 
                // the segments.
                if (g.Select(s => s.BookingClass).Distinct().Count() == 1)
                {
                    BookingFileCreationHelper.AppendRebookClassesForSegmentsRequest(g, transactionRequest);
                    continue;
                }

                // If they have different booking codes, send one command for each airsegment in the group.
                foreach (var airSegment in g)
                {
                    var singleSegment = new Collection<AirSegment> { airSegment };
                    BookingFileCreationHelper.AppendRebookClassesForSegmentsRequest(singleSegment, transactionRequest);
                }
            }

            // Every command built above goes to the host in one request, and there is only one
            // reply.
            XmlNode responseXmlNode = SendSessionedXmlRequest(transactionRequest);

            // Check the date mods response and if ok a second message should be sent to find out if booking class was changed
            string airSegmentNumbers = airSegments.Count > 0 ? string.Join(",", airSegments.Select(segment => segment.SegmentNumber)) : string.Empty;
            if (!string.IsNullOrEmpty(airSegmentNumbers))
            {
                // The segment numbers are sent as a comma-separated list, e.g. "2,3,5", so a
                // second check can confirm that each booking class actually changed. If the list
                // is empty, the response stays empty and the host reply is ignored.
                response = this.GetBookingFileResponseForDateClassModsRequest(responseXmlNode, string.Format(Properties.Resources.CHECK_BOOKINGCODE_FOR_SEGMENTS, airSegmentNumbers));
            }

            return response;
        }

        /// <summary>
        /// Sends a date change for multiple air segments mod request and return the booking file response.
        /// </summary>
        /// <param name="airSegments">The air segments for change date.</param>
        /// <param name="newDepartureTime">The new departure time.</param>
        /// <returns>The booking file response.</returns>
        /// <exception cref="ArgumentOutOfRangeException">The air segments is null.</exception>
        public override BookingFileResponse RebookDepartureDateForMultipleSegments(Collection<AirSegment> airSegments, DateTime newDepartureTime)
        {
            if (airSegments == null)
            {
                throw new ArgumentOutOfRangeException("airSegments");
            }

            XmlNode transactionRequest = GeneralHelper.CreateRootNode("PNRBFManagement", "59");
            BookingFileResponse response = new BookingFileResponse();
            BookingFileCreationHelper.AppendRebookDepartureDateForSegmentsRequest(airSegments, newDepartureTime, transactionRequest);
            XmlNode responseXmlNode = this.SendSessionedXmlRequest(transactionRequest);

            // Check the date mods response and if ok a second message should be sent to find out if departure time was changed
            string airSegmentNumbers = airSegments.Count > 0 ? string.Join(",", airSegments.Select(segment => segment.SegmentNumber)) : string.Empty;
            if (!string.IsNullOrEmpty(airSegmentNumbers))
            {
                // The same second check confirms the departure time for the listed segments. If no
                // segments are given, an empty response is returned even though the request was
                // sent.
                response = this.GetBookingFileResponseForDateClassModsRequest(responseXmlNode, string.Format(Properties.Resources.CHECK_DEPARTTIME_FOR_SEGMENTS, airSegmentNumbers));
            }

            return response;
        }

        /// <summary>
        /// Cancel a itinerary segment
        /// </summary>
        /// <param name="existingItinerary">The current itinerary for the booking</param>
        /// <param name="airSegments">Segments that will be cancelled</param>
        /// <param name="numberOfSeats">Number of seats for the itinerary</param>
        /// <param name="rebookSource">A code indicating the source of a rebooking system (Optional).</param>
        /// <returns>A booking file response containing the PNR and the canceled itinerary segment</returns>
        /// <exception cref="ArgumentOutOfRangeException">airSegments is null.</exception>
        public override BookingFileResponse RebookCancelSegments(Collection<AirSegment> existingItinerary, Collection<AirSegment> airSegments, int numberOfSeats, string rebookSource)
        {
            if (airSegments == null)
            {
                throw new ArgumentOutOfRangeException("airSegments");
            }

            XmlNode transactionRequest = GeneralHelper.CreateRootNode("PNRBFManagement", "59");
            BookingFileResponse response = new BookingFileResponse();
            // The two trailing empty strings fill optional helper arguments that this overload
            // never supplies.
            BookingFileCreationHelper.AppendRebookCancelSegmentsRequest(existingItinerary, airSegments, transactionRequest, numberOfSeats, rebookSource, string.Empty, string.Empty);
            XmlNode responseXmlNode = this.SendSessionedXmlRequest(transactionRequest);

            string airSegmentNumbers = airSegments.Count > 0 ? string.Join(",", airSegments.Select(segment => segment.SegmentNumber)) : string.Empty;
            if (!string.IsNullOrEmpty(airSegmentNumbers))
            {
                BookingFileCreationHelper.ParseRebookCancelResponse(responseXmlNode, airSegments, response);

                // set segment's data
                response.BookingFile = RetrieveCurrentBookingFile();
                foreach (var airSegment in response.BookingFile.AirSegments)
                {
                    foreach (var segment in airSegments)
                    {
                        // Segments are matched on carrier, flight number and departure time, not
                        // on segment number, because the numbers may have shifted. The first match
                        // wins, and segments with no match keep their old numbers.
                        if (airSegment.Carrier.Code == segment.Carrier.Code && airSegment.FlightNumber == segment.FlightNumber && airSegment.StartDateTime == segment.StartDateTime)
                        {
                            airSegment.SellResponse = segment.SellResponse;
                            // This writes the new segment number back into the caller's
                            // collection, so the caller sees the renumbering as a side effect.
                            segment.SegmentNumber = airSegment.SegmentNumber;
                            break;
                        }
                    }
                }
            }

            return response;
        }

        /// <summary>
        /// Retrieve the business client file for a PCC and type.
        /// </summary>
        /// <param name="gdsIsApollo">Is the gds receiving the messages Apollo/Elsavan.</param>
        /// <param name="pcc">PCC of the agency.</param>
        /// <param name="businessTitle">Title of the client file.  <c>ALL</c> will return all client files for the agency.</param>
        /// <param name="includeAgencyFile">Should the agency client file be returned? If <c>businessTitle</c> = <c>ALL</c> the agency file will be returned too.</param>
        /// <returns>ClientFileResponse containing the business client files for the PCC/requestType.</returns>
        public virtual ClientFileResponse RetrieveBusinessClientFiles(bool gdsIsApollo, string pcc, string businessTitle, bool includeAgencyFile)
        {
            XmlDocument request = ClientFileHelper.CreateClientFileRequest(gdsIsApollo, pcc, businessTitle, string.Empty, includeAgencyFile, ClientFileVersion);
            XmlNode response = this.SendXmlRequest(request.DocumentElement);
            return ClientFileHelper.ParseClientFileResponse(response);
        }

        /// <summary>
        /// Retrieve the personal client file for a PCC and a agency/owner PCC user sine/title.
        /// </summary>
        /// <param name="gdsIsApollo">Is the gds receiving the messages Apollo/Elsavan.</param>
        /// <param name="pcc">PCC of the agency.</param>
        /// <param name="businessTitle">Business sign/title of the client file. If not specified returns all individuals client files.</param>
        /// <param name="personalTitle">Title of the client file.  <c>ALL</c> will return all client files for the agency+personalTitle.</param>
        /// <param name="includeOtherFiles">Should the agencyPCC and businessCode client files be returned?</param>
        /// <returns>ClientFileResponse containing the personal client files for the PCC/agencyPCC/personalTitle.</returns>
        public virtual ClientFileResponse RetrievePersonalClientFiles(bool gdsIsApollo, string pcc, string businessTitle, string personalTitle, bool includeOtherFiles)
        {
            XmlDocument request = ClientFileHelper.CreateClientFileRequest(gdsIsApollo, pcc, businessTitle, personalTitle, includeOtherFiles, ClientFileVersion);
            XmlNode response = this.SendXmlRequest(request.DocumentElement);
            return ClientFileHelper.ParseClientFileResponse(response);
        }

        /// <summary>
        /// Gets the hotel sell preferences for a Travel Screen
        /// </summary>
        /// <param name="property">Hotel property. Must include the mnemonic code.</param>
        /// <returns>TravelScreenSellPreferences object</returns>
        public TravelScreenSellPreferences GetTravelScreenHotelSellPreferences(HotelProperty property)
        {
            XmlNode request = TravelScreenHelper.CreateHotelSellPreferencesRetrievalRequest(property, "6");
            XmlNode response = this.SendXmlRequest(request);
            TravelScreenSellPreferences result = TravelScreenHelper.ParseHotelSellPreferencesResponse(response);
            return result;
        }

        /// <summary>
        /// Gets the car sell preferences for a Travel Screen
        /// </summary>
        /// <param name="vendor">Requested car rental vendor</param>
        /// <param name="location">Location for the car. Must include the IATA location code.</param>
        /// <returns>TravelScreenSellPreferences object</returns>
        public TravelScreenSellPreferences GetTravelScreenCarSellPreferences(CarRentalVendor vendor, IataLocation location)
        {
            XmlNode request = TravelScreenHelper.CreateCarSellPreferencesRetrievalRequest(vendor, location, "6");
            XmlNode response = this.SendXmlRequest(request);
            TravelScreenSellPreferences result = TravelScreenHelper.ParseCarSellPreferencesResponse(response);
            return result;
        }

       /// <summary>
        /// Gets the seat map for the trains per Coach
        /// </summary>
        /// <param name="seatMapRequest">Seat map retrieval request</param>
        /// <returns>SeatMapResponse</returns>
        public virtual Response.SeatMapResponse GetAggregatedRailSeatMaps(Request.SeatMapRequest seatMapRequest)
        {
            Response.SeatMapResponse finalResponse = new Response.SeatMapResponse(ClassOfService.Unknown);

            // Get coaches available as a List of int
            List<int> coaches = this.GetAvailableCoaches(seatMapRequest);
            if (seatMapRequest != null && seatMapRequest.AirSegments != null && seatMapRequest.AirSegments.Any())
            {
                finalResponse.AddPassenger(seatMapRequest.Passengers);

                // Get Segment Number for further use in the resulr XML
                int segmentNumberInResult = seatMapRequest.AirSegments[0].SegmentNumber;
                foreach (var segmentNumber in coaches)
                {
                    XmlNode request = SeatMapHelper.CreateRailSeatMapRequest(seatMapRequest, segmentNumber, "7");
                    if (request != null)
                    {
                        XmlNode node = this.SendXmlRequest(request);
                        // A coach whose reply contains an ErrText node is skipped without failing
                        // the call, so the response may hold fewer seat maps than coaches, or none
                        // at all.
                        if (node.SelectSingleNode("SeatMap/ErrText") == null)
                        {
                            SeatMap seatMap;
                            // Only the first error-free reply supplies segment details, so the
                            // response holds at most one air segment however many coaches are
                            // fetched.
                            if (finalResponse.AirSegments != null && !finalResponse.AirSegments.Any())
                            {
                                /* This part is used for solving the bug in Garrino GetSeatMaps (which can't retrive the start
                                 * and end date-times when working with trains. Values are taken from the sent request.
                                * */
                                AirSegment airSegment = SeatMapHelper.ParseSegmentDetails(node.SelectSingleNode("SeatMap/SegDetails"), segmentNumberInResult);
                                // The start and end times are copied from the request because the
                                // seat map reply for trains does not carry them.
                                airSegment.StartDateTime = seatMapRequest.AirSegments[0].StartDateTime;
                                airSegment.EndDateTime = seatMapRequest.AirSegments[0].EndDateTime;
                                finalResponse.AddAirSegment(airSegment);
                            }

                            seatMap = SeatMapHelper.ParseRailSeatMapResponse(node, segmentNumberInResult);
                            finalResponse.AddSeatMap(seatMap);
                        }
                    }
                }
            }

            return finalResponse;
        }

        /// <summary>
        /// Gets the coaches of the train for a segment
        /// </summary>
        /// <param name="seatMapRequest">Seat map retrieval request</param>
        /// <returns>List of the coaches of the train</returns>
        private List<int> GetAvailableCoaches(Request.SeatMapRequest seatMapRequest)
        {
            XmlNode request = SeatMapHelper.CreateSeatMapRequest(seatMapRequest, "7");

            /* We need an Asc listing of int of the Trains Coaches
             */
            List<int> resultList = null;

            if (request != null)
            {
                XmlNode node = this.SendXmlRequest(request);
                resultList = SeatMapHelper.ParseCoachesList(node);
            }

            return resultList;
        }

        /// <summary>
        /// Send a ticket revalidation request.
        /// </summary>
        /// <param name="ticket">The ticket that will be used to revalidate</param>
        /// <param name="hostResponse">The Message response from host</param>
        /// <returns>True if ticket is valid, false otherwise</returns>
        /// <exception cref="ArgumentException">ticket is null.</exception>
        public bool RevalidateTicket(Ticket ticket, out string hostResponse)
        {
            bool ticketRevalidationResponse = false;
            hostResponse = string.Empty;

            // Verify Ticket info
            if (ticket == null || (ticket != null && string.IsNullOrEmpty(ticket.TicketNumber) || (ticket.SegmentInfo == null || (ticket.SegmentInfo != null && ticket.SegmentInfo.SegmentNumber == 0))))
            {
                throw new ArgumentException("ticket");
            }

            XmlNode request = GeneralHelper.CreateTicketRevalidationRequest(ticket, "2");
            XmlNode response = this.SendSessionedXmlRequest(request);
            // The host's message comes back through hostResponse whether revalidation succeeds or
            // fails. If the argument check throws, it is left empty.
            ticketRevalidationResponse = GeneralHelper.TicketRevalidationStatus(response, out hostResponse);
            return ticketRevalidationResponse;
        }

        /// <summary>
        /// Send the ETK retrieval MODS request for the PNR already loaded
        /// </summary>
        /// <param name="ticketRequest">Request object</param>
        /// <returns>ETK retrieval destrictor information</returns>
        public Air.Response.ETicketRetrievalResponse GetETicketRetrievalMods(Air.Request.ETicketRetrievalRequest ticketRequest)
        {
            XmlNode request = GeneralHelper.CreateEticketRetrievalModsRequest(ticketRequest, "17");
            XmlNode response = this.SendSessionedXmlRequest(request);
            Air.Response.ETicketRetrievalResponse result = GeneralHelper.ParseEticketRetrievalMods(response);
            return result;
        }

        /// <summary>
        /// Send the get valid document for the person.
        /// </summary>
        /// <param name="person">The corresponding Person whose documents will be retrieved.</param>
        /// <param name="ticketType">The type of ticket.</param>
        /// <returns>
        /// Collection of Travel documents valid
        /// </returns>
        public Air.TicketInfo GetValidTicketInfoMods(Person person, string ticketType)
        {
            XmlNode request = GeneralHelper.CreateValidTicketInfoRequest(person, ticketType, TicketInfoDisplayVersion);
            XmlNode response = this.SendSessionedXmlRequest(request);
            Air.TicketInfo validDocumentResponse = GeneralHelper.ParseValidTicketInfoResponse(response, person);
            return validDocumentResponse;
        }

        #region ITransaction Members

        /// <summary>
        /// Adds the particular node to Elsavan Transaction
        /// </summary>
        /// <param name="transactionObject">Transaction object to be added</param>
        /// <param name="action">Transaction action to be done</param>
        /// <typeparam name="T">Type of the added object</typeparam>
        public void AddNodeToTransaction<T>(T transactionObject, TransactionAction action)
        {
            // Actions other than Add, Delete and Modify fall through without queuing anything.
            switch (action)
            {
                case TransactionAction.Add:
                    this.Add<T>(transactionObject);
                    break;
                case TransactionAction.Delete:
                    this.Delete<T>(transactionObject);
                    break;
                case TransactionAction.Modify:
                    this.Modify<T>(transactionObject);
                    break;
            }
        }

        /// <summary>
        /// Add Node to Transaction
        /// </summary>
        /// <param name="previousTransactionObject">Previous object for comparison</param>
        /// <param name="transactionObject">Current transaction object</param>
        /// <param name="action">Transaction action to be done</param>
        /// <typeparam name="T">Transaction object type</typeparam>
        public void AddNodeToTransaction<T>(T previousTransactionObject,T transactionObject, TransactionAction action)
        {
            // The previous object is not compared. Behaviour is the same as the overload without
            // it.
            switch (action)
            {
                case TransactionAction.Add:
                    this.Add<T>(transactionObject);
                    break;
                case TransactionAction.Delete:
                    this.Delete<T>(transactionObject);
                    break;
                case TransactionAction.Modify:
                    this.Modify<T>(transactionObject);
                    break;
            }
        }

        /// <summary>
        /// Adds the node to transaction.
        /// </summary>
        /// <typeparam name="T">Type of the transaction object</typeparam>
        /// <param name="transactionObject">The transaction object.</param>
        /// <param name="action">The action.</param>
        public void AddNodeToTransaction<T>(Collection<T> transactionObject, TransactionAction action)
        {
            switch (action)
            {
                case TransactionAction.Add:
                    this.Add<T>(transactionObject);
                    break;
                case TransactionAction.Delete:
                    this.Delete<T>(transactionObject);
                    break;
                case TransactionAction.Modify:
                    this.Modify<T>(transactionObject);
                    break;
            }
        }

        /// <summary>
        /// Adds the node to transaction.
        /// </summary>
        /// <param name="transactionObject">The transaction object.</param>
        /// <param name="lastEmailNumber">The last email number.</param>
        public void AddNodeToTransaction(Collection<Person> transactionObject, int lastEmailNumber)
        {
            this.Add(transactionObject, lastEmailNumber);
        }

        /// <summary>
        /// Adds the node to transaction.
        /// </summary>
        /// <param name="transactionObject">The transaction object.</param>
        /// <param name="action">The action.</param>
        /// <param name="modifyNameRemark">Indicates if name remarks should be deleted/modified.</param>
        /// <param name="onlyForRestrictedCarrierNameChange">Indicates if the change is only for a restricted carrier name change.</param>
        public void AddNodeToTransaction(Person transactionObject, TransactionAction action, bool modifyNameRemark, bool onlyForRestrictedCarrierNameChange = false)
        {
            // With modifyNameRemark set, only name remarks are written to the primary section, and
            // any action other than Delete or Modify adds nothing. Without it, the action is
            // ignored and the person is always modified.
            if (modifyNameRemark)
            {
                this.CreatePrimaryRequest();

                Collection<Person> persons = new Collection<Person>() { transactionObject };

                switch (action)
                {
                    case TransactionAction.Delete:
                        BookingFileCreationHelper.DeleteCustomerNameRemark(persons, this.primaryItemArrayNode);
                        break;
                    case TransactionAction.Modify:
                        BookingFileCreationHelper.ModifyPassengersNameRemarks(persons, this.primaryItemArrayNode, this.ApolloMode);
                        break;
                }
            }
            else
            {
                this.Modify<Person>(transactionObject, onlyForRestrictedCarrierNameChange);
            }
        }

        /// <summary>
        /// Adds the node to transaction.
        /// </summary>
        /// <param name="previousTransactionObject">Previous object for comparison</param>
        /// <param name="transactionObject">The transaction object.</param>
        /// <param name="action">The action.</param>
        /// <param name="modifyNameRemark">Indicates if name remarks should be deleted/modified.</param>
        public void AddNodeToTransaction(Person previousTransactionObject, Person transactionObject, TransactionAction action, bool modifyNameRemark)
        {
            // The previous person is not used. This only forwards to the overload above.
            this.AddNodeToTransaction(transactionObject, action, modifyNameRemark, false);
        }

        /// <summary>
        /// Adds the node to transaction.
        /// </summary>
        /// <param name="transactionObject">The transaction object.</param>
        /// <param name="lastEmailNumber">The last email number.</param>
        public void AddNodeToTransaction(Person transactionObject, int lastEmailNumber)
        {
            this.Add(transactionObject, lastEmailNumber);
        }

        /// <summary>
        /// Adds the node to transaction.
        /// </summary>
        /// <param name="transactionObject">The transaction object.</param>
        /// <param name="lastEmailNumber">The last email number.</param>
        public void AddNodeToTransaction(Collection<BookingFileEmailAddress> transactionObject, int lastEmailNumber)
        {
            this.Add(transactionObject, lastEmailNumber);
        }

        /// <summary>
        /// Adds the node to transaction.
        /// </summary>
        /// <typeparam name="T">Type of the transaction object</typeparam>
        /// <param name="transactionObject">The transaction object.</param>
        /// <param name="action">The action.</param>
        /// <param name="segment">Associated segment to transaction object</param>
        public void AddNodeToTransaction<T>(T transactionObject, Segment segment, TransactionAction action)
        {
            switch (action)
            {
                case TransactionAction.Add:
                    this.Add<T>(transactionObject, segment);
                    break;
                case TransactionAction.Delete:
                    this.Delete<T>(transactionObject, segment);
                    break;
                case TransactionAction.Modify:
                    this.Modify<T>(transactionObject, segment);
                    break;
            }
        }

        /// <summary>
        /// Adds the node to transaction.
        /// </summary>
        /// <param name="passenger">Passenger associated to the frequent flyers</param>
        /// <param name="frequentFlyers">Collection of frequent flyers.</param>
        /// <param name="action">The action.</param>
        public void AddNodeToTransaction(Person passenger, Collection<FrequentFlyer> frequentFlyers, TransactionAction action)
        {
            switch (action)
            {
                case TransactionAction.Add:
                    this.Add(passenger, frequentFlyers);
                    break;
                case TransactionAction.Delete:
                    this.Delete(passenger, frequentFlyers);
                    break;
                case TransactionAction.Modify:
                    this.Modify(passenger, frequentFlyers);
                    break;
            }
        }

        /// <summary>
        /// Sends the MODS request.
        /// </summary>
        /// <returns>Hold the host response for the MODS</returns>
        public BookingFileResponse SendTransactionRequest()
        {
            if (this.primaryItemArrayNode != null)
            {
                // Pass true for having retrieved to finish the request
                BookingFileCreationHelper.AppendEndPrimarySecondaryNode(this.primaryItemArrayNode, true);
            }

            if (this.secondaryItemArrayNode != null)
            {
                // Pass false for !retrieved to finish the request
                BookingFileCreationHelper.AppendEndPrimarySecondaryNode(this.secondaryItemArrayNode, false);
            }

            BookingFileResponse response = new BookingFileResponse();

            // Nothing goes to the host unless at least one item was queued. The informational
            // message tells the caller that an empty batch was not sent.
            if (this.primaryItemArrayNode != null || this.secondaryItemArrayNode != null)
            {
                // Send transaction request
                XmlNode modsResponse = this.SendSessionedXmlRequest(this.transactionRequest);

                BookingFileCreationHelper.ParsePrimaryAndSecondaryResponse(modsResponse, response);
                return response;
            }
            else
            {
                // if Nothing to send
                response.ErrorInformationMessages.Add(new ErrorInformation(ErrorType.Information, string.Empty, "No data to mount the request"));                
                return response;
            }
        }

        /// <summary>
        /// Clears the transaction.
        /// </summary>
        public void ClearTransaction()
        {
            this.transactionRequest = null;
            this.primaryItemArrayNode = null;
            this.secondaryItemArrayNode = null;
        }

        /// <summary>
        /// Sends a sessioned XML request.
        /// </summary>
        /// <param name="request">Xml request</param>
        /// <returns>Xml Node response.</returns>
        protected virtual XmlNode SendSessionedXmlRequest(XmlNode request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            return this.SendXmlRequest(request);
        }

        #endregion

        #region Request Nodes management

        /// <summary>
        /// Creates the primary request when it does not exist.
        /// </summary>
        private void CreatePrimaryRequest()
        {
            // Cria o primary se for nulo o mesmo.
            if (this.transactionRequest != null && this.primaryItemArrayNode != null)
            {
                return;
            }

            if (this.transactionRequest == null)
            {
                this.transactionRequest = GeneralHelper.CreateRootNode("PNRBFManagement", "59");
            }

            if (this.primaryItemArrayNode == null)
            {
                this.primaryItemArrayNode = BookingFileCreationHelper.AddPrimaryNode(this.transactionRequest);
            }
        }

        /// <summary>
        /// Creates the secondary request when it does not exist.
        /// </summary>
        private void CreateSecondaryRequest()
        {
            // Cria o secondary se for nulo o mesmo.
            if (this.transactionRequest != null && this.secondaryItemArrayNode != null)
            {
                return;
            }

            if (this.transactionRequest == null)
            {
                this.transactionRequest = GeneralHelper.CreateRootNode("PNRBFManagement", "59");
            }

            if (this.secondaryItemArrayNode == null)
            {
                this.secondaryItemArrayNode = BookingFileCreationHelper.AddSecondaryNode(this.transactionRequest);
            }
        }

        #endregion

        #region variations of each method

        /// <summary>
        /// Adds the specified transaction object.
        /// </summary>
        /// <typeparam name="T">Type of the transaction object</typeparam>
        /// <param name="transactionObject">Object to be added</param>
        private void Add<T>(T transactionObject)
        {
            // Dispatch uses the simple type name only, so a subclass or an unlisted type throws
            // instead of being routed by its base type. T must be exactly one of the listed types.
            string type = typeof(T).Name;
            switch (type)
            {
                case "Address":
                    this.AddAddress(transactionObject as Address);
                    break;
                case "BookingFileEmailAddress":
                    this.AddEmail(transactionObject as BookingFileEmailAddress);
                    break;
                case "BookingFileRemark":
                    this.AddBookingFileRemark(transactionObject as BookingFileRemark);
                    break;
                case "BookingFileReminder":
                    this.AddBookingFileReminder(transactionObject as BookingFileReminder);
                    break;
                case "BookingFileInvoiceRemark":
                    this.AddBookingFileInvoiceRemark(transactionObject as BookingFileInvoiceRemark);
                    break;
                case "BookingFileProgrammaticSsr":
                    this.AddBookingFileProgrammaticSsr(transactionObject as BookingFileProgrammaticSsr);
                    break;
                case "BookingFileOtherSupplementaryInformation":
                    this.AddBookingFileOtherSupplementaryInformation(transactionObject as BookingFileOtherSupplementaryInformation);
                    break;
                case "CorporateIdentification":
                    this.AddCorporateIdentification(transactionObject as CorporateIdentification);
                    break;
                case "FormOfPayment":
                    this.AddFormOfPayment(transactionObject as FormOfPayment);
                    break;
                case "Person":
                    this.AddPerson(transactionObject as Person);
                    break;
                case "BookingFilePhone":
                    this.AddPhone(transactionObject as BookingFilePhone);
                    break;
                case "CustomerId":
                    this.AddCustomerId(transactionObject as CustomerId);
                    break;
                case "TicketingMessage":
                    this.AddTicketingMessage(transactionObject as TicketingMessage);
                    break;
                default:
                    // An unsupported type fails before anything is appended, leaving the batch
                    // unchanged.
                    throw new ArgumentException(TypeNotFoundForTransaction);
            }
        }

        /// <summary>
        /// Adds the specified transaction object and associates it to a segment.
        /// </summary>
        /// <typeparam name="T">Type of the transaction object</typeparam>
        /// <param name="transactionObject">Object to be added</param>
        /// <param name="segment">Associated segment</param>
        private void Add<T>(T transactionObject, Segment segment)
        {
            string type = typeof(T).Name;
            switch (type)
            {
                case "BookingFileRemark":
                    this.AddBookingFileRemark(transactionObject as BookingFileRemark, segment);
                    break;
                default:
                    throw new ArgumentException(TypeNotFoundForTransaction);
            }
        }

        /// <summary>
        /// Adds the specified transaction object.
        /// </summary>
        /// <typeparam name="T">Type of the transaction object</typeparam>
        /// <param name="transactionObject">The transaction object.</param>
        private void Add<T>(Collection<T> transactionObject)
        {
            string type = typeof(T).Name;
            switch (type)
            {
                case "BookingFileEmailAddress":
                    this.AddEmails(transactionObject as Collection<BookingFileEmailAddress>);
                    break;
                case "Person":
                    this.AddPersons(transactionObject as Collection<Person>);
                    break;
                case "BookingFilePhone":
                    this.AddPhones(transactionObject as Collection<BookingFilePhone>);
                    break;
                default:
                    throw new ArgumentException(TypeNotFoundForTransaction);
            }
        }

        /// <summary>
        /// Adds the passengers.
        /// </summary>
        /// <param name="transactionObject">The transaction object.</param>
        /// <param name="lastNameNumber">Last passenger name number.</param>
        private void Add(Collection<Person> transactionObject, int lastNameNumber)
        {
            this.AddPersons(transactionObject, lastNameNumber);
        }

        /// <summary>
        /// Adds the passenger.
        /// </summary>
        /// <param name="transactionObject">The transaction object.</param>
        /// <param name="lastNameNumber">Last passenger name number.</param>
        private void Add(Person transactionObject, int lastNameNumber)
        {
            this.AddPerson(transactionObject, lastNameNumber);
        }

        /// <summary>
        /// Adds the emails.
        /// </summary>
        /// <param name="transactionObject">The transaction object.</param>
        /// <param name="lastNameNumber">Last passenger name number.</param>
        private void Add(Collection<BookingFileEmailAddress> transactionObject, int lastNameNumber)
        {
            this.AddEmails(transactionObject, lastNameNumber);
        }

        /// <summary>
        /// Adds the frequent flyers.
        /// </summary>
        /// <param name="passenger">Passenger associated to the frequent flyers</param>
        /// <param name="frequentFlyers">Collection of frequent flyers.</param>
        private void Add(Person passenger, Collection<FrequentFlyer> frequentFlyers)
        {
            this.AddFrequentFlyers(passenger, frequentFlyers);
        }

        /// <summary>
        /// Deletes the specified transaction object.
        /// </summary>
        /// <typeparam name="T">Type of the transaction object</typeparam>
        /// <param name="transactionObject">The transaction object.</param>
        private void Delete<T>(T transactionObject)
        {
            string type = typeof(T).Name;
            switch (type)
            {
                case "Address":
                    this.DeleteAddress(transactionObject as Address);
                    break;
                case "BookingFileEmailAddress":
                    this.DeleteEmail(transactionObject as BookingFileEmailAddress);
                    break;
                case "BookingFileRemark":
                    this.DeleteBookingFileRemark(transactionObject as BookingFileRemark);
                    break;
                case "BookingFileReminder":
                    this.DeleteBookingFileReminder(transactionObject as BookingFileReminder);
                    break;
                case "BookingFileInvoiceRemark":
                    this.DeleteBookingFileInvoiceRemark(transactionObject as BookingFileInvoiceRemark);
                    break;
                case "BookingFileProgrammaticSsr":
                    this.DeleteBookingFileProgrammaticSsr(transactionObject as BookingFileProgrammaticSsr);
                    break;
                case "BookingFileManualSsr":
                    // Manual SSRs are removed through the programmatic SSR path.
                    this.DeleteBookingFileProgrammaticSsr(transactionObject as BookingFileManualSsr);
                    break;
                case "BookingFileOtherSupplementaryInformation":
                    this.DeleteBookingFileOtherSupplementaryInformation(transactionObject as BookingFileOtherSupplementaryInformation);
                    break;
                case "CorporateIdentification":
                    this.DeleteCorporateIdentification(transactionObject as CorporateIdentification);
                    break;
                case "FormOfPayment":
                    this.DeleteFormOfPayment(transactionObject as FormOfPayment);
                    break;
                case "Person":
                    this.DeletePerson(transactionObject as Person);
                    break;
                case "BookingFilePhone":
                    this.DeletePhone(transactionObject as BookingFilePhone);
                    break;
                case "CustomerId":
                    // The object's contents are not used. Deleting removes the customer id as a
                    // whole.
                    this.DeleteCustomerId();
                    break;
                case "TicketingMessage":
                    // Ticket info is modified (blank message)
                    this.ModifyTicketing(transactionObject as TicketingMessage);
                    break;
                default:
                    throw new ArgumentException(TypeNotFoundForTransaction);
            }
        }

        /// <summary>
        /// Deletes the specified transaction object.
        /// </summary>
        /// <typeparam name="T">Type of the transaction object</typeparam>
        /// <param name="transactionObject">The transaction object.</param>
        /// <param name="segment">Associated segment to transaction object</param>
        private void Delete<T>(T transactionObject, Segment segment)
        {
            string type = typeof(T).Name;
            switch (type)
            {
                case "BookingFileRemark":
                    this.DeleteBookingFileRemark(transactionObject as BookingFileRemark, segment);
                    break;
                default:
                    throw new ArgumentException(TypeNotFoundForTransaction);
            }
        }

        /// <summary>
        /// Deletes the specified transaction object.
        /// </summary>
        /// <typeparam name="T">Type of the transaction object</typeparam>
        /// <param name="transactionObject">The transaction object.</param>
        private void Delete<T>(Collection<T> transactionObject)
        {
            string type = typeof(T).Name;
            switch (type)
            {
                case "BookingFileEmailAddress":
                    this.DeleteEmails(transactionObject as Collection<BookingFileEmailAddress>);
                    break;
                case "Person":
                    this.DeletePersons(transactionObject as Collection<Person>);
                    break;
                case "BookingFilePhone":
                    this.DeletePhones(transactionObject as Collection<BookingFilePhone>);
                    break;
                case "BookingFileOtherSupplementaryInformation":
                    this.DeleteBookingFileOtherSupplementaryInformation(transactionObject as Collection<BookingFileOtherSupplementaryInformation>);
                    break;
                default:
                    throw new ArgumentException(TypeNotFoundForTransaction);
            }
        }

        /// <summary>
        /// Deletes the frequent flyers.
        /// </summary>
        /// <param name="passenger">Passenger associated to the frequent flyers</param>
        /// <param name="frequentFlyers">Collection of frequent flyers.</param>
        private void Delete(Person passenger, Collection<FrequentFlyer> frequentFlyers)
        {
            this.DeleteFrequentFlyers(passenger, frequentFlyers);
        }

        /// <summary>
        /// Modifies the specified transaction object.
        /// </summary>
        /// <typeparam name="T">Type of the transaction object</typeparam>
        /// <param name="transactionObject">The transaction object.</param>
        /// <param name="onlyForRestrictedCarrierNameChange">Indicates if the change is only for a restricted carrier name change.</param>
        private void Modify<T>(T transactionObject, bool onlyForRestrictedCarrierNameChange = false)
        {
            string type = typeof(T).Name;
            switch (type)
            {
                case "Address":
                    this.ModifyAddress(transactionObject as Address);
                    break;
                case "BookingFileEmailAddress":
                    this.ModifyEmail(transactionObject as BookingFileEmailAddress);
                    break;
                case "BookingFileRemark":
                    this.ModifyBookingFileRemark(transactionObject as BookingFileRemark);
                    break;
                case "BookingFileReminder":
                    this.ModifyBookingFileReminder(transactionObject as BookingFileReminder);
                    break;
                case "BookingFileInvoiceRemark":
                    this.ModifyBookingFileInvoiceRemark(transactionObject as BookingFileInvoiceRemark);
                    break;
                case "BookingFileOtherSupplementaryInformation":
                    this.ModifyBookingFileOtherSupplementaryInformation(transactionObject as BookingFileOtherSupplementaryInformation);
                    break;
                case "BookingFilePhone":
                    this.ModifyPhone(transactionObject as BookingFilePhone);
                    break;
                case "CustomerId":
                    this.ModifyCustomerId(transactionObject as CustomerId);
                    break;
                case "CorporateIdentification":
                    this.ModifyCorporateIdentification(transactionObject as CorporateIdentification);
                    break;
                case "FormOfPayment":
                    this.ModifyFormOfPayment(transactionObject as FormOfPayment);
                    break;
                case "Person":
                    this.ModifyPerson(transactionObject as Person, onlyForRestrictedCarrierNameChange);
                    break;
                case "TicketingMessage":
                    this.ModifyTicketing(transactionObject as TicketingMessage);
                    break;
                default:
                    throw new ArgumentException(TypeNotFoundForTransaction);
            }
        }

        /// <summary>
        /// Modifies the specified transaction object.
        /// </summary>
        /// <typeparam name="T">Type of the transaction object</typeparam>
        /// <param name="transactionObject">The transaction object.</param>
        /// <param name="segment">Associated segment to transaction object</param>
        private void Modify<T>(T transactionObject, Segment segment)
        {
            string type = typeof(T).Name;
            switch (type)
            {
                case "BookingFileRemark":
                    this.ModifyBookingFileRemark(transactionObject as BookingFileRemark, segment);
                    break;
                default:
                    throw new ArgumentException(TypeNotFoundForTransaction);
            }
        }

        /// <summary>
        /// Modifies the specified transaction object.
        /// </summary>
        /// <typeparam name="T">Type of the transaction object</typeparam>
        /// <param name="transactionObject">The transaction object.</param>
        private void Modify<T>(Collection<T> transactionObject)
        {
            string type = typeof(T).Name;
            switch (type)
            {
                case "BookingFileEmailAddress":
                    this.ModifyEmails(transactionObject as Collection<BookingFileEmailAddress>);
                    break;
                case "Person":
                    // Collections of persons are always modified as full changes, never as
                    // restricted carrier name changes.
                    this.ModifyPersons(transactionObject as Collection<Person>, false);
                    break;
                case "BookingFilePhone":
                    this.ModifyPhones(transactionObject as Collection<BookingFilePhone>);
                    break;
                default:
                    throw new ArgumentException(TypeNotFoundForTransaction);
            }
        }

        /// <summary>
        /// Modifies the frequent flyers.
        /// </summary>
        /// <param name="passenger">Passenger associated to the frequent flyers</param>
        /// <param name="frequentFlyers">Collection of frequent flyers.</param>
        private void Modify(Person passenger, Collection<FrequentFlyer> frequentFlyers)
        {
            this.ModifyFrequentFlyers(passenger, frequentFlyers);
        }

        /// <summary>
        /// Adds the address.
        /// </summary>
        /// <param name="address">The address.</param>
        private void AddAddress(Address address)
        {
            // Delivery addresses go to the secondary section and every other address type goes to
            // the primary section. A null address throws here.
            if (!address.TypeOfAddress.Equals(AddressType.Delivery))
            {
                this.CreatePrimaryRequest();
                BookingFileCreationHelper.AppendCustomerAddress(address, this.primaryItemArrayNode, this.ApolloMode);
            }
            else
            {
                this.CreateSecondaryRequest();
                BookingFileCreationHelper.AppendCustomerDeliveryAddress(address, this.secondaryItemArrayNode, this.ApolloMode);
            }
        }

        /// <summary>
        /// Adds the booking file other supplementary information.
        /// </summary>
        /// <param name="bookingFileOtherSupplementaryInformation">Booking file other supplementary information being added.</param>
        private void AddBookingFileOtherSupplementaryInformation(BookingFileOtherSupplementaryInformation bookingFileOtherSupplementaryInformation)
        {
            this.CreateSecondaryRequest();
            BookingFileCreationHelper.AppendOsiRemark(bookingFileOtherSupplementaryInformation, this.secondaryItemArrayNode);
        }

        /// <summary>
        /// Adds a booking file programmatic SSR.
        /// </summary>
        /// <param name="bookingFileProgrammaticSsr">Booking file programmatic SSR being added.</param>
        private void AddBookingFileProgrammaticSsr(BookingFileProgrammaticSsr bookingFileProgrammaticSsr)
        {
            this.CreateSecondaryRequest();
            BookingFileCreationHelper.AppendSsr(bookingFileProgrammaticSsr, this.secondaryItemArrayNode, this.ApolloMode);
        }

        /// <summary>
        /// Adds the booking file invoice remark.
        /// </summary>
        /// <param name="bookingFileInvoiceRemark">Booking file invoice remark being added.</param>
        private void AddBookingFileInvoiceRemark(BookingFileInvoiceRemark bookingFileInvoiceRemark)
        {
            this.CreateSecondaryRequest();
            BookingFileCreationHelper.AppendBookingFileInvoiceRemark(bookingFileInvoiceRemark, this.secondaryItemArrayNode);
        }

        /// <summary>
        /// Adds the booking file reminder.
        /// </summary>
        /// <param name="bookingFileReminder">Booking file reminder being added.</param>
        private void AddBookingFileReminder(BookingFileReminder bookingFileReminder)
        {
            this.CreateSecondaryRequest();
            BookingFileCreationHelper.AppendBookingFileReminder(bookingFileReminder, this.secondaryItemArrayNode);
        }

        /// <summary>
        /// Adds the booking file remark.
        /// </summary>
        /// <param name="bookingFileRemark">Booking file remark being added.</param>
        private void AddBookingFileRemark(BookingFileRemark bookingFileRemark)
        {
            // General remarks go to the notepad and unassociated remarks go to the unassociated
            // list. Any other type, or a missing type, is written as an invoice remark.
            if (bookingFileRemark.RemarkType.HasValue)
            {
                if (bookingFileRemark.RemarkType.Value.Equals(RemarkType.General))
                {
                    this.CreateSecondaryRequest();
                    BookingFileCreationHelper.AppendNotepadRemark(bookingFileRemark, this.secondaryItemArrayNode);
                    return;
                }
            }

            if (bookingFileRemark.RemarkType.HasValue)
            {
                if (bookingFileRemark.RemarkType.Value.Equals(RemarkType.Unassociate))
                {
                    this.CreateSecondaryRequest();
                    BookingFileCreationHelper.AppendUnassociatedRemark(bookingFileRemark, this.secondaryItemArrayNode);
                    return;
                }
            }

            // The secondary section is created only when a remark is actually appended, so an
            // empty section is never sent.
            this.CreateSecondaryRequest();
            BookingFileCreationHelper.AppendBookingFileInvoiceRemark(bookingFileRemark, this.secondaryItemArrayNode, this.ApolloMode);
        }

        /// <summary>
        /// Adds the booking file remark.
        /// </summary>
        /// <param name="bookingFileRemark">Booking file remark being added.</param>
        /// <param name="segment">Associated segment to transaction object</param>
        private void AddBookingFileRemark(BookingFileRemark bookingFileRemark, Segment segment)
        {
            // When the remark has no segment number or no segment is given, nothing is queued and
            // no error is raised.
            if (bookingFileRemark.SegmentNumber.HasValue && segment != null)
            {
                this.CreateSecondaryRequest();

                BookingFileCreationHelper.AppendAssociatedRemark(bookingFileRemark, segment, this.secondaryItemArrayNode);
                return;
            }
        }

        /// <summary>
        /// Adds the corporate identification.
        /// </summary>
        /// <param name="corporateIdentification">Corporate identification being added.</param>
        private void AddCorporateIdentification(CorporateIdentification corporateIdentification)
        {
            this.CreateSecondaryRequest();
            BookingFileCreationHelper.AppendCorporateId(corporateIdentification, this.secondaryItemArrayNode);
        }

        /// <summary>
        /// Adds the customer id.
        /// </summary>
        /// <param name="customerId">Customer identification being added.</param>
        private void AddCustomerId(CustomerId customerId)
        {
            this.CreateSecondaryRequest();
            BookingFileCreationHelper.AppendCustomerId(customerId, this.secondaryItemArrayNode);
        }

        #endregion
    }
}
