namespace Fenvato.TravelData.Factory
{
    using global::Fenvato.CommonLibrary.Helpers;
    using global::Fenvato.TravelData.Air;
    using global::Fenvato.TravelData.Domain.Common;
    using global::Fenvato.TravelData.Factory.Elsavan;
    using global::Fenvato.TravelData.Search;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Xml;

    /// <summary>
    /// Subclass of <see cref="SessionedCommunicationFactory"/> for working with a host supporting <see cref="ITransaction"/>, <see cref="IBookingFactory"/> and <see cref="IItineraryFaresSearch"/> functionality in a Elsavan Host.
    /// </summary>
    public abstract partial class ElsavanFactory : SessionedCommunicationFactory, ITransaction, IBookingFactory, IItineraryFaresSearch
    {
        #region EndBookingFile method

        #region Optional parameters

        /// <summary>
        /// Ends a booking file.
        /// </summary>
        /// <param name="receivedFrom">
        /// Name of the person requesting the booking file to be ended,
        /// pass null to use the received from name that was used to create/retrieve the booking file
        /// or <see cref="string.Empty">string.Empty</see> to send no received from name.
        /// </param>
        /// <param name="endTransactEmailAction">
        /// Action to take with regards to email sending.
        /// </param>
        /// <param name="retrieveBookingFile">If updated booking file must be retrieved then pass value as true else false</param>
        /// <returns>Response returned after ending the booking file</returns>
        public override BookingFileResponse EndBookingFile(string receivedFrom, EndTransactEmailAction endTransactEmailAction, bool retrieveBookingFile)
        {
            // An empty PCC is passed when none is given.
            return this.EndBookingFile(receivedFrom, endTransactEmailAction, retrieveBookingFile, string.Empty);
        }

        /// <summary>
        /// Ends a booking file.
        /// </summary>
        /// <param name="receivedFrom">
        /// Name of the person requesting the booking file to be ended,
        /// pass null to use the received from name that was used to create/retrieve the booking file
        /// or <see cref="string.Empty">string.Empty</see> to send no received from name.
        /// </param>
        /// <param name="endTransactEmailAction">
        /// Action to take with regards to email sending.
        /// </param>
        /// <param name="retrieveBookingFile">If updated booking file must be retrieved then pass value as true else false</param>
        /// <param name="pcc">The PCC to which the current agent logged on to (without "S1@" prefix), optional.</param>
        /// <returns>Response returned after ending the booking file</returns>
        public virtual BookingFileResponse EndBookingFile(string receivedFrom, EndTransactEmailAction endTransactEmailAction, bool retrieveBookingFile, string pcc)
        {
            XmlNode endBookingFileRequest = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // The default email action uses the overload without an email setting. Any other
            // action passes it on to the request.
            endBookingFileRequest = (endTransactEmailAction == EndTransactEmailAction.None)
                                        ? BookingFileCreationHelper.CreateEndBookingRequest(receivedFrom, endBookingFileRequest,retrieveBookingFile, pcc)
                                        : BookingFileCreationHelper.CreateEndBookingRequest(receivedFrom, endTransactEmailAction, endBookingFileRequest,retrieveBookingFile, pcc);

            XmlNode endBookingFileResponse = SendSessionedXmlRequest(endBookingFileRequest);
            var response = new BookingFileResponse();
            var recordLocator = BookingFileCreationHelper.ParseBookingEndResponse(endBookingFileResponse, response, TerminalSomCharacter, "·", retrieveBookingFile);

            // The booking file is attached only when retrieval was asked for and the parse
            // produced a non-empty record locator. Both sides are always evaluated.
            if ((recordLocator != null && !string.IsNullOrEmpty(recordLocator.RecordLocator)) & retrieveBookingFile)
            {
                response.BookingFile = recordLocator;
            }

            return response;
        }

        /// <summary>
        /// Ends a booking file.
        /// </summary>
        /// <param name="receivedFrom">Name of the person requesting the booking file to be ended,
        /// pass null to use the received from name that was used to create/retrieve the booking file
        /// or <see cref="string.Empty"/> to send no received from name.</param>
        /// <param name="redisplayBooking">if set to <c>true</c> [redisplay booking].</param>
        /// <param name="queueInfo">The queue information.</param>
        /// <returns>Response of the End Booking File</returns>
        public virtual BookingFileResponse EndBookingFileAndPlaceToQueue(string receivedFrom, bool redisplayBooking, List<QueueInfo> queueInfo)
        {
            XmlNode endBookingFileRequest = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            endBookingFileRequest = BookingFileCreationHelper.CreateEndBookingRequest(receivedFrom, endBookingFileRequest, queueInfo);

            XmlNode endBookingFileResponse = SendSessionedXmlRequest(endBookingFileRequest);
            var response = new BookingFileResponse();
            // No updated booking file is retrieved here, so BookingFile stays unset on this
            // response.
            BookingFileCreationHelper.ParseBookingEndResponse(endBookingFileResponse, response, TerminalSomCharacter, GetTabStopCharacter(), false);
            return response;
        }

        #endregion

        #endregion

        #region BookAirSegments(s) method

        /// <summary>
        /// Sells and Books the specified AirSegments from the shop on the BookingFile
        /// </summary>
        /// <param name="segments">The segments.</param>
        /// <param name="numberOfSeats">The number of seats.</param>
        /// <param name="segmentPosition">The segment position.</param>
        /// <param name="segmentsToCancel">The segments to cancel.</param>
        /// <param name="isSellFromShop">if set to <c>true</c> [is sell from shop].</param>
        /// <param name="airfareSearchCriteria">The air fare search criteria.</param>
        /// <param name="channelID">The channel identifier.</param>
        /// <param name="nsccID">The NSCCID.</param>
        /// <returns>True if successful, false otherwise.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="segments"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="numberOfSeats"/> is less than 1.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="segmentsToCancel"/> is <see langword="null"/>.</exception>
        public override BookingFileResponse BookAirSegments(Collection<AirSegment> segments, int numberOfSeats, int? segmentPosition, Collection<int> segmentsToCancel, bool isSellFromShop, AirfareSearchCriteria airfareSearchCriteria, string channelID, string nsccID)
        {
            // sanity checks
            if (segments == null)
            {
                throw new ArgumentNullException("segments");
            }
            else if (numberOfSeats < 1)
            {
                throw new ArgumentOutOfRangeException("numberOfSeats");
            }
            else if (segmentsToCancel == null)
            {
                throw new ArgumentNullException("segmentsToCancel");
            }

            // create PNRBFManagement request
            XmlNode sellSegmentsRoot = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Without a position, no insert modifier is sent and the host decides where the new
            // segments go.
            if (segmentPosition.HasValue)
            {
                XmlNode insertSegmentInsertPosition = sellSegmentsRoot.AddNode("InsertSegAfterMods");
                insertSegmentInsertPosition.AddNode("SegNum", segmentPosition.Value);
            }

            // add the segments to cancel
            if (segmentsToCancel.Count > 0)
            {
                XmlNode cancelSegmentsRoot = sellSegmentsRoot.AddNode("SegCancelMods");
                XmlNode cancelSegAryNode = cancelSegmentsRoot.AddNode("CancelSegAry");
                foreach (int i in segmentsToCancel)
                {
                    XmlNode cancelSegmentNode = cancelSegAryNode.AddNode("CancelSeg");
                    // The segment number is sent two-digit, zero-padded and culture-invariant. For
                    // example 3 becomes "03", 12 stays "12" and 123 becomes "123". The same value
                    // fills both Tok and SegNum.
                    cancelSegmentNode.AddNode("Tok", i.ToString("00", CultureInfo.InvariantCulture.NumberFormat));
                    cancelSegmentNode.AddNode("SegNum", i.ToString("00", CultureInfo.InvariantCulture.NumberFormat));
                }
            }

            // add the segments to the request
            BookingFileCreationHelper.AppendAirSegmentsRequest(segments, numberOfSeats, sellSegmentsRoot, this.ApolloMode, channelID, nsccID);

            // send the request and parse the response
            XmlNode sellSegmentsResponse = SendSessionedXmlRequest(sellSegmentsRoot);
            BookingFileResponse bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseAirSegmentSellResponse(sellSegmentsResponse, segments, bookingFileResponse);
            // The booking file is re-read after the sell, so segment numbers reflect the host's
            // current order, including inserts and cancellations.
            bookingFileResponse.BookingFile = RetrieveCurrentBookingFile();

            // match segment numbers
            foreach (AirSegment bookingFileSegment in bookingFileResponse.BookingFile.AirSegments)
            {
                foreach (AirSegment bookedSegment in segments)
                {
                    // hopefully these criteria will be enough for uniqueness
                    if ((bookingFileSegment.Carrier.Code == bookedSegment.Carrier.Code)
                            && (bookingFileSegment.FlightNumber == bookedSegment.FlightNumber)
                            && (bookingFileSegment.StartDateTime == bookedSegment.StartDateTime))
                    {
                        bookingFileSegment.SellResponse = bookedSegment.SellResponse;
                        // Segment numbers are written back into the caller's segments, so callers
                        // can read the assigned positions afterwards.
                        bookedSegment.SegmentNumber = bookingFileSegment.SegmentNumber;
                        // Stop at the first match so each booking file segment is paired with at
                        // most one sold segment.
                        break;
                    }
                }
            }

            return bookingFileResponse;
        }

        #endregion
        #region BookAirSegment method
        /// <summary>
        /// Rebooks the specified segment number on the BookingFile.
        /// </summary>
        /// <param name="segmentNumber">The segment number to rebook.</param>
        /// <param name="segmentDate">The segment departdate. is not needed is the date does not change</param>
        /// <param name="newBookingClass">The new booking class. Null if the booking class does not change</param>
        /// <returns>BookingFileResponse with the updated booking file</returns>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="segmentNumber"/> is less than 1.</exception>
        /// <remarks>
        /// <para>This method does not do verification or error checking.</para>
        /// <para>caller is responsible to check the availability</para>
        /// <para>caller is responsible to check the BookingFileResponse for errors and act accordingly</para>
        /// </remarks>
        public override BookingFileResponse RebookSegment(int segmentNumber, DateTime segmentDate, string newBookingClass)
        {
            if (segmentNumber <= 0)
            {
                throw new ArgumentOutOfRangeException("segmentNumber");
            }

            XmlNode entireTransactionRequest = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);
            BookingFileCreationHelper.AppendRebookSegmentRequest(segmentNumber, segmentDate, newBookingClass, entireTransactionRequest);

            // send request
            XmlNode entireTransactionResponse = SendSessionedXmlRequest(entireTransactionRequest);
            BookingFileResponse bookingFileResponse = new BookingFileResponse();
            // Errors are read only from the date and class reply. Any error marks the response
            // unsuccessful, but the booking file is still re-read and returned.
            XmlNodeList dateClassErrNodes = entireTransactionResponse.SelectNodes("//DateClass/ErrText");
            List<string> errorList = new List<string>();
            foreach (XmlNode node in dateClassErrNodes)
            {
                errorList.Add(node.ToString("Text"));
            }

            bookingFileResponse.ErrorMessageList.AddRange(errorList);

            if (bookingFileResponse.ErrorMessages.Count > 0)
            {
                bookingFileResponse.Successful = false;
            }

            // The booking file is retrieved even after errors, so callers see the host's actual
            // state.
            bookingFileResponse.BookingFile = this.RetrieveCurrentBookingFile();
            return bookingFileResponse;
        }

        #endregion

        #region UpdateAirSegmentInPnr
        /// <summary>
        /// Updates the air segment in PNR.
        /// </summary>
        /// <param name="segment">The segment.</param>
        /// <param name="newSegmentDepartureDate">The new segment departure date.</param>
        /// <param name="newBookingClass">The new booking class.</param>
        /// <param name="newSegmentStatusCode">The new segment status code.</param>
        /// <param name="isApollo">determine elsavan format in case of Apollo update format !2CX</param>
        /// <returns>
        /// List of error messages.
        /// </returns>
        public override List<string> UpdateAirSegmentInPnrApolloElsavan (AirSegment segment, DateTime newSegmentDepartureDate, string newBookingClass, string newSegmentStatusCode = null, bool isApollo = false)
        {
            var errorList = new List<string>();

            if (segment == null)
            {
                errorList.Add(Properties.Resources.SEGMENT_NOT_SPECIFIED);
                return errorList;
            }

            int segmentNumber = segment.SegmentNumber;
            if (segmentNumber <= 0)
            {
                // This check sits outside the try block. A non-positive segment number is thrown
                // to the caller, not added to the error list.
                throw new ArgumentOutOfRangeException("segmentNumber");
            }

            try
            {
                // The date, class and status are changed in this order, each with its own host
                // request. A failed step adds its message and the next step still runs. An
                // exception stops the remaining steps, and its message is returned instead of
                // being thrown.
                SetDepartureDateInSegment(segment, newSegmentDepartureDate, segmentNumber, errorList);

                SetBookingClassInSegment(segment, newBookingClass, errorList);

                SetStatusCodeInSegmentApoGal(newSegmentStatusCode, segmentNumber, errorList, isApollo);

                return errorList;
            }
            catch (Exception e)
            {
                errorList.Add(e.Message);
                return errorList;
            }

        }

        /// <summary>
        /// Updates the air segment in PNR.
        /// </summary>
        /// <param name="segment">The segment.</param>
        /// <param name="newSegmentDepartureDate">The new segment departure date.</param>
        /// <param name="newBookingClass">The new booking class.</param>
        /// <param name="newSegmentStatusCode">The new segment status code.</param>
        /// <returns>
        /// List of error messages.
        /// </returns>
        public override List<string> UpdateAirSegmentInPnr(AirSegment segment, DateTime newSegmentDepartureDate, string newBookingClass, string newSegmentStatusCode = null)
        {
            var errorList = new List<string>();

            if (segment == null)
            {
                errorList.Add(Properties.Resources.SEGMENT_NOT_SPECIFIED);
                return errorList;
            }

            int segmentNumber = segment.SegmentNumber;
            if (segmentNumber <= 0)
            {
                throw new ArgumentOutOfRangeException("segmentNumber");
            }

            try
            {
                // Same sequence as the Apollo/Elsavan overload, but the status is changed through
                // an AirChangeSegmentStatus request rather than a terminal entry.
                SetDepartureDateInSegment(segment, newSegmentDepartureDate, segmentNumber, errorList);

                SetBookingClassInSegment(segment, newBookingClass, errorList);

                SetStatusCodeInSegment(newSegmentStatusCode, segmentNumber, errorList);

                return errorList;
            }
            catch (Exception e)
            {
                errorList.Add(e.Message);
                return errorList;
            }

        }

        /// <summary>
        /// Sets the departure date in segment.
        /// </summary>
        /// <param name="segment">The segment.</param>
        /// <param name="newSegmentDepartureDate">The new segment departure date.</param>
        /// <param name="segmentNumber">The segment number.</param>
        /// <param name="errorList">The error list.</param>
        private void SetDepartureDateInSegment(AirSegment segment, DateTime newSegmentDepartureDate, int segmentNumber, List<string> errorList)
        {
            // The date rebook is sent only when the new value differs from StartDateTime,
            // including the time part. A date that differs only in time still triggers a request.
            if (!newSegmentDepartureDate.Equals(segment.StartDateTime))
            {
                XmlNode entireTransactionRequest = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);
                // A null class asks the host to change only the date. The booking class is handled
                // by its own request afterwards.
                BookingFileCreationHelper.AppendRebookSegmentRequest(segmentNumber, newSegmentDepartureDate, null, entireTransactionRequest);
                XmlNode entireTransactionResponse = SendSessionedXmlRequest(entireTransactionRequest);

                var departDateResponse = GetBookingFileResponseForDateClassModsRequest(entireTransactionResponse, Properties.Resources.CHECK_SEGMENT_DEPARTDATE);

                if (!departDateResponse.Successful)
                {
                    errorList.Add(Properties.Resources.CHECK_SEGMENT_DEPARTDATE);
                }
            }
        }

        /// <summary>
        /// Sets the booking class in segment.
        /// </summary>
        /// <param name="segment">The segment.</param>
        /// <param name="newBookingClass">The new booking class.</param>
        /// <param name="errorList">The error list.</param>
        private void SetBookingClassInSegment(AirSegment segment, string newBookingClass, List<string> errorList)
        {
            // The class request is sent only when a class is given and it differs from the current
            // one. A null or equal value skips the host call entirely.
            if (newBookingClass != null && !newBookingClass.Equals(segment.BookingClass))
            {
                var entireTransactionRequest = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);
                var segments = new Collection<AirSegment>() { segment };
                // The list wraps the caller's own segment object. Its BookingClass is changed
                // before the host replies, and it stays changed even if the rebook fails.
                segments.First().BookingClass = newBookingClass;

                BookingFileCreationHelper.AppendRebookClassesForSegmentsRequest(new Collection<AirSegment>(segments), entireTransactionRequest);
                var newBookingClassResponse = SendSessionedXmlRequest(entireTransactionRequest);

                var bookingClassResponse = GetBookingFileResponseForDateClassModsRequest(newBookingClassResponse, Properties.Resources.CHECK_SEGMENT_BOOKINGCODE);

                if (!bookingClassResponse.Successful)
                {
                    errorList.Add(Properties.Resources.CHECK_SEGMENT_BOOKINGCODE);
                }
            }
        }

        private void SetStatusCodeInSegmentApoGal(string newSegmentStatusCode, int segmentNumber, List<string> errorList, bool isAppolo)
        {
            if (!string.IsNullOrEmpty(newSegmentStatusCode))
            {
                string segmentModifiersElsavan = string.Empty;

                if (isAppolo)
                {
                    // In Apollo mode the entry is a period, the segment number and the status
                    // code. Segment 2 with code HK gives ".2HK".
                    segmentModifiersElsavan = "." + segmentNumber.ToString() + newSegmentStatusCode;
                }
                else
                {
                    // In Elsavan mode the entry is "@", the segment number and the status code.
                    // Segment 2 with code HK gives "@2HK".
                    segmentModifiersElsavan = "@" + segmentNumber.ToString() + newSegmentStatusCode;
                }

                // Every line the terminal returns is added to the error list. A reply that only
                // confirms the change is therefore reported here as a message too.
                errorList.AddRange(SendTerminalCommand(segmentModifiersElsavan).ToList());
            }
        }

        /// <summary>
        /// Sets the status code in segment.
        /// </summary>
        /// <param name="newSegmentStatusCode">The new segment status code.</param>
        /// <param name="segmentNumber">The segment number.</param>
        /// <param name="errorList">The error list.</param>
        private void SetStatusCodeInSegment(string newSegmentStatusCode, int segmentNumber, List<string> errorList)
        {
            if (!string.IsNullOrEmpty(newSegmentStatusCode))
            {
                var entireTransactionChangeStatusRequest = GeneralHelper.CreateRootNode("AirChangeSegmentStatus", "3");
                BookingFileCreationHelper.UpdateAirSegmentStatus(segmentNumber, newSegmentStatusCode, entireTransactionChangeStatusRequest);
                var entireTransactionChangeStatusResponse = SendSessionedXmlRequest(entireTransactionChangeStatusRequest);

                var changeStatusResponse = GetBookingFileResponseForSegmentDetailModsRequest(entireTransactionChangeStatusResponse, Properties.Resources.CHECK_SEGMENT_STATUS);

                if (!changeStatusResponse.Successful)
                {
                    errorList.Add(Properties.Resources.CHECK_SEGMENT_STATUS);
                }
            }
        }

        #endregion

        #region ReorderSegments
        /// <summary>
        /// Reorders the segments.
        /// </summary>
        /// <param name="segmentsPosition">List of segment position. Order by which you would like to see the segment IN SDK_SEGNUM.</param>
        /// <param name="initialSegmentNumber">The initial segment number to mark the point from where the reorder should happen.. If not passed or 0, then assume the begining of passenger segments.</param>
        /// <returns>BookingFileResponse as a response.</returns>
        /// <exception cref="ArgumentNullException">The <see cref="segmentsPosition" /> is null.</exception>
        /// <exception cref="ArgumentException">  Cannot resolve the error list.</exception>
        public BookingFileResponse ReorderSegments(Collection<int> segmentsPosition, int initialSegmentNumber)
        {
            if (segmentsPosition == null)
            {
                throw new ArgumentNullException("segmentsPosition");
            }

            // An empty list is rejected before any request is built, so no reorder is sent without
            // positions.
            if (!segmentsPosition.Any())
            {
                throw new ArgumentException("No segments numbers received.", "segmentsPosition");
            }

            XmlNode entireTransactionRequest = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);
            BookingFileCreationHelper.ReorderItinerary(segmentsPosition, initialSegmentNumber, entireTransactionRequest);

            // send request
            XmlNode entireTransactionResponse = SendSessionedXmlRequest(entireTransactionRequest);

            BookingFileResponse bookingFileResponse = new BookingFileResponse();
            // Only ReorderItinerary errors are collected. Each error text is read from its "Err"
            // child, where rebooking reads "Text".
            XmlNodeList dateClassErrNodes = entireTransactionResponse.SelectNodes("//ReorderItinerary/ErrText");
            List<string> errorList = new List<string>();
            foreach (XmlNode node in dateClassErrNodes)
            {
                errorList.Add(node.ToString("Err"));
            }

            bookingFileResponse.ErrorMessageList.AddRange(errorList);

            if (bookingFileResponse.ErrorMessages.Count > 0)
            {
                bookingFileResponse.Successful = false;
            }

            bookingFileResponse.BookingFile = this.RetrieveCurrentBookingFile();
            return bookingFileResponse;
        }

        #endregion

        #region Cancel Segments

        /// <summary>
        /// Cancels the air segments.
        /// </summary>
        /// <param name="segments">The segments.</param>
        /// <returns>The cancellation response</returns>
        public override BookingFileResponse CancelSegments(Collection<Segment> segments)
        {
            XmlNode cancelSegmentsRequest = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);
            BookingFileCreationHelper.AppendCancelSegmentsRequest(segments, cancelSegmentsRequest);

            // send request
            XmlNode cancelSegmentsResponse = SendSessionedXmlRequest(cancelSegmentsRequest);

            BookingFileResponse bookingFileResponse = new BookingFileResponse();
            // A segment whose status is anything other than "XX" counts as not cancelled. One such
            // segment fails the whole response.
            XmlNodeList errorSegments = cancelSegmentsResponse.SelectNodes("//SegCancel/SegCancelAry/SegCancelInfo[Status!='XX']");
            if (errorSegments != null && errorSegments.Count > 0)
            {
                bookingFileResponse.Successful = false;
                bookingFileResponse.SegmentCancellationSucceeded = false;
            }
            else
            {
                // With no non-"XX" entries, including an empty reply, the cancellation is reported
                // as succeeded.
                bookingFileResponse.SegmentCancellationSucceeded = true;
            }

            bookingFileResponse.BookingFile = this.RetrieveCurrentBookingFile();
            return bookingFileResponse;
        }

        #endregion

        #region CorporateIDAdd method
        /// <summary>
        /// Adds the CorporateID.
        /// </summary>
        /// <param name="corporateId">The CorporateID.</param>
        /// <returns>BookingFileResponse as a response.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="corporateId"/> is <see langword="null"/>.</exception>
        public override BookingFileResponse CorporateIdAdd(CorporateIdentification corporateId)
        {
            if (corporateId == null)
            {
                throw new ArgumentNullException("corporateId");
            }

            // add the corporate id
            XmlNode entireTransactionRequest = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);
            // Each identifier change is wrapped in a secondary node and closed with the end node.
            // The end node must follow the change inside the same wrapper.
            XmlNode corporateIdAddNode = BookingFileCreationHelper.AddSecondaryNode(entireTransactionRequest);
            BookingFileCreationHelper.AppendCorporateId(corporateId, corporateIdAddNode);
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(corporateIdAddNode, false);

            // send request
            XmlNode entireTransactionResponse = SendSessionedXmlRequest(entireTransactionRequest);
            BookingFileResponse bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(entireTransactionResponse, bookingFileResponse);

            return bookingFileResponse;
        }
        #endregion
        #region CorporateIDDelete method
        /// <summary>
        /// Deletes the CorporateID.
        /// </summary>
        /// <param name="corporateId">The CorporateID.</param>
        /// <returns>BookingFileResponse as a response.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="corporateId"/> is <see langword="null"/>.</exception>
        public override BookingFileResponse CorporateIdDelete(CorporateIdentification corporateId)
        {
            if (corporateId == null)
            {
                throw new ArgumentNullException("corporateId");
            }

            // delete the corporate id
            XmlNode entireTransactionRequest = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);
            XmlNode corporateIdDeleteNode = BookingFileCreationHelper.AddSecondaryNode(entireTransactionRequest);
            BookingFileCreationHelper.DeleteCorporateId(corporateId, corporateIdDeleteNode);
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(corporateIdDeleteNode, false);

            // send request
            XmlNode entireTransactionResponse = SendSessionedXmlRequest(entireTransactionRequest);
            BookingFileResponse bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(entireTransactionResponse, bookingFileResponse);

            return bookingFileResponse;
        }
        #endregion
        #region CorporateIDModify method
        /// <summary>
        /// Modifies the CorporateID.
        /// </summary>
        /// <param name="corporateId">The CorporateID.</param>
        /// <returns>BookingFileResponse as a response.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="corporateId"/> is <see langword="null"/>.</exception>
        public override BookingFileResponse CorporateIdModify(CorporateIdentification corporateId)
        {
            if (corporateId == null)
            {
                throw new ArgumentNullException("corporateId");
            }

            // modify the corporate id
            XmlNode entireTransactionRequest = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            XmlNode corporateIdModifyNode = BookingFileCreationHelper.AddSecondaryNode(entireTransactionRequest);
            BookingFileCreationHelper.ModifyCorporateId(corporateId, corporateIdModifyNode);
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(corporateIdModifyNode, false);

            // send request
            XmlNode entireTransactionResponse = SendSessionedXmlRequest(entireTransactionRequest);
            BookingFileResponse bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(entireTransactionResponse, bookingFileResponse);

            return bookingFileResponse;
        }
        #endregion
        #region CustomerIDAdd method
        /// <summary>
        /// Adds the CustomerID.
        /// </summary>
        /// <param name="customerId">The CustomerID.</param>
        /// <returns>BookingFileResponse as a response.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="customerId"/> is <see langword="null"/>.</exception>
        public override BookingFileResponse CustomerIdAdd(CustomerId customerId)
        {
            if (customerId == null)
            {
                throw new ArgumentNullException("customerId");
            }

            // add the customer id
            XmlNode entireTransactionRequest = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);
            XmlNode customerIdAddNode = BookingFileCreationHelper.AddSecondaryNode(entireTransactionRequest);
            BookingFileCreationHelper.AppendCustomerId(customerId, customerIdAddNode);
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(customerIdAddNode, false);

            // send request
            XmlNode entireTransactionResponse = SendSessionedXmlRequest(entireTransactionRequest);
            BookingFileResponse bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(entireTransactionResponse, bookingFileResponse);

            return bookingFileResponse;
        }
        #endregion
        #region CustomerIDModify method
        /// <summary>
        /// Modifies the CustomerID.
        /// </summary>
        /// <param name="customerId">The CustomerID.</param>
        /// <returns>BookingFileResponse as a response.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="customerId"/> is <see langword="null"/>.</exception>
        public override BookingFileResponse CustomerIdModify(CustomerId customerId)
        {
            if (customerId == null)
            {
                throw new ArgumentNullException("customerId");
            }

            // modify the customer id
            XmlNode entireTransactionRequest = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            XmlNode customerIdModifyNode = BookingFileCreationHelper.AddSecondaryNode(entireTransactionRequest);
            BookingFileCreationHelper.ModifyCustomerId(customerId, customerIdModifyNode);
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(customerIdModifyNode, false);

            // send request
            XmlNode entireTransactionResponse = SendSessionedXmlRequest(entireTransactionRequest);
            BookingFileResponse bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(entireTransactionResponse, bookingFileResponse);

            return bookingFileResponse;
        }
        #endregion
        #region CustomerIDelete method
        /// <summary>
        /// Deletes the CustomerID.
        /// </summary>
        /// <param name="customerId">The CustomerID.</param>
        /// <returns>BookingFileResponse as a response.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="customerId"/> is <see langword="null"/>.</exception>
        public override BookingFileResponse CustomerIDelete(CustomerId customerId)
        {
            if (customerId == null)
            {
                throw new ArgumentNullException("customerId");
            }

            // delete the customer id
            XmlNode entireTransactionRequest = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);
            XmlNode customerIdDeleteNode = BookingFileCreationHelper.AddSecondaryNode(entireTransactionRequest);
            // Only the wrapper node is passed, so the customerId argument is checked for null but
            // its contents are not sent.
            BookingFileCreationHelper.DeleteCustomerId(customerIdDeleteNode);
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(customerIdDeleteNode, false);

            // send request
            XmlNode entireTransactionResponse = SendSessionedXmlRequest(entireTransactionRequest);
            BookingFileResponse bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(entireTransactionResponse, bookingFileResponse);

            return bookingFileResponse;
        }
        #endregion
        #region SetSegmentDetails method
        /// <summary>
        /// Populates the specified AirSegment with availability details.
        /// </summary>
        /// <param name="airSegment">The air segment to get availability details for.</param>
        public override void SetSegmentDetails(AirSegment airSegment)
        {
            XmlNode flightServiceRequest = AvailabilityHelper.CreateFlightServiceRequest(airSegment, "6_0");

            // This request is sent outside the session, so it does not touch the open booking
            // file.
            XmlNode availabilityResponse = this.SendXmlRequest(flightServiceRequest);
            AvailabilityHelper.ParseFlightServiceRequest(airSegment, availabilityResponse);
        }
        #endregion
        #region FareManipulation method
        /// <summary>
        /// Adds obtained an air fare by providing fare details.
        /// </summary>
        /// <param name="airFareManipulation">The air fare informrmation.</param>
        /// <returns>A collection of fare sequnece numbers.</returns>
        /// <remarks>The fare has to be concluded by calling the <see cref="BookingFileFactory.EndBookingFile()"/> method.</remarks>
        [Obsolete("This method turned obsolete. Please use the method 'CreateManualFare'.")]
        public override Collection<int> FareManipulation(AirFareManipulation airFareManipulation)
        {
            XmlNode manualFareRequest = FaresHelper.CreateFareManipulationRequest(airFareManipulation, this.ApolloMode, FareManipulationDisplayVersion);
            XmlNode manualFareResponse = this.SendSessionedXmlRequest(manualFareRequest);

            Collection<int> fareSequenceNumbers = FaresHelper.ParseFareManipulation(manualFareResponse);

            return fareSequenceNumbers;
        }

        /// <summary>
        /// Creates the fare.
        /// </summary>
        /// <param name="airFareManipulation">The air fare manipulation.</param>
        /// <returns>AirFareManipulationResponse.</returns>
        public override AirFareManipulationResponse CreateManualFare(AirFareManipulation airFareManipulation)
        {
            var manualFareRequest = FaresHelper.CreateFareManipulationRequest(airFareManipulation, this.ApolloMode, FareManipulationDisplayVersion);
            var manualFareResponse = this.SendSessionedXmlRequest(manualFareRequest);

            Collection<int> fareSequenceNumbers = FaresHelper.ParseFareManipulation(manualFareResponse);
            var response = new AirFareManipulationResponse();
            var errorNodes = manualFareResponse.SelectNodes("//ManualFareUpdate/ErrText");
            var errorList = new List<string>();

            // Host application error texts are collected only in ticket number mode.
            if (airFareManipulation.IsTicketNumbersMods)
            {
                response.ETickets = FaresHelper.ParseTicketNumberData(manualFareResponse);
                errorNodes = manualFareResponse.SelectNodes("//TicketNumberData/ErrText");

                var hostError = manualFareResponse.SelectNodes("//HostApplicationError/Text");
                if (hostError != null)
                {
                    errorList.AddRange(hostError.Cast<XmlNode>().Select(hostErrorNode => hostErrorNode.InnerText));
                }
            }

            if (airFareManipulation.IsCancelStoredFareMods)
            {
                response.Successful = manualFareResponse.SelectSingleNode(@"//CancelStoredFare/DPOK") != null;
                errorNodes = manualFareResponse.SelectNodes(@"//CancelStoredFare/ErrText");
            }

            if (airFareManipulation.IsTicketingMods)
            {
                var ticketSuccessResponse = 0;
                var ticketingControlResponse = manualFareResponse.SelectNodes("//Ticketing/TicketingControl/TransType");
                if (ticketingControlResponse != null)
                {
                    foreach (XmlNode controlResponse in ticketingControlResponse)
                    {
                        if (controlResponse?.InnerText == "OK")
                        {
                            ticketSuccessResponse++;
                        }
                    }
                }
                var ticketingRecLocResponse = manualFareResponse.SelectNodes("//Ticketing/RecordLocator/RecLoc");
                if (ticketingRecLocResponse != null && ticketingRecLocResponse.Count > 0)
                {
                    ticketSuccessResponse++;
                }

                // Success is set here first, and any error message collected below still turns it
                // back to false.
                response.Successful = true;
                // The count needs exactly two hits to succeed. For example, one "OK" TransType
                // plus a record locator gives 2. Each "OK" node adds one, so two "OK" nodes with
                // no record locator also reach 2. Three "OK" nodes plus a record locator give 4
                // and are treated as a failure.
                if (ticketSuccessResponse != 2)
                {
                    errorNodes = manualFareResponse.SelectNodes("//Ticketing/ErrText");
                    response.Successful = false;
                }
            }

            if (airFareManipulation.IsFiledFareDetailsMods)
            {
                response.AirFiledFare = FaresHelper.SetFiledFareDetails(manualFareResponse);
                errorNodes = manualFareResponse.SelectNodes("//DocProdDisplayStoredQuote/ErrText");
            }
            
            // A transaction error domain is reported as an error in every mode.
            var regionalSaleInvalid = manualFareResponse.SelectSingleNode("//TransactionErrorCode/Domain");
            if (regionalSaleInvalid != null)
            {
                errorList.Add(regionalSaleInvalid.InnerText);
            }
            
            // errorNodes holds only the node list from the last matching mode block above. Ticket
            // numbers, then cancel, then ticketing, then filed fare details each replace it, so
            // filed fare details wins when several flags are set. Host application errors and the
            // transaction error domain are collected separately and are always kept.
            foreach (XmlNode errorNode in errorNodes)
            {
                errorList.Add(errorNode.ToString("Text"));
            }

            response.ErrorMessageList.AddRange(errorList);

            // Errors from any mode override a Successful value set by the mode blocks.
            if (response.ErrorMessages.Count > 0)
            {
                response.Successful = false;
            }

            // Fare sequence numbers are added even when the response is marked unsuccessful.
            if (fareSequenceNumbers != null && fareSequenceNumbers.Any())
            {
                response.FiledFaresList.AddRange(fareSequenceNumbers);
            }

            return response;
        }
        #endregion
        #region FareQuoteComponentList method
        /// <summary>
        /// Retreives the list of currently priced itinerary fares.
        /// </summary>
        /// <returns>A list of priced itinerary fares.</returns>
        /// <remarks>
        /// Run this method twice to get the amounts expressed in both fare and sales currency.
        /// </remarks>
        public override ReadOnlyCollection<string> FareQuoteComponentList()
        {
            XmlNode fareQuoteComponentRequest = FaresHelper.CreateFareQuoteComponentListRequest(FareQuoteMultipleDisplayVersion);
            XmlNode fareQuoteComponentResponse = this.SendSessionedXmlRequest(fareQuoteComponentRequest);
            ReadOnlyCollection<string> fareQuoteComponents = FaresHelper.ParseFareQuoteSegmentList(fareQuoteComponentResponse).AsReadOnly();

            return fareQuoteComponents;
        }
        #endregion
        #region FareQuoteRules method

        /// <summary>
        /// Retreives the rules for a quoted fare.
        /// </summary>
        /// <param name="componentNumber">The segment in FareComponent node</param>
        /// <param name="categoryNumber">The CategoryNumber node in FareComponent FareBasisInfo</param>
        /// <returns>A list of strings with the EQ fare rules.</returns>
        public override ReadOnlyCollection<string> FareQuoteRules(int componentNumber, int categoryNumber)
        {
            XmlNode fareQuoteRulesRequest = FaresHelper.CreateFareQuoteRulesRequest(ElsavanFactory.FareQuoteMultipleDisplayVersion, componentNumber, categoryNumber, false);
            XmlNode fareQuoteRulesResponse = SendSessionedXmlRequest(fareQuoteRulesRequest);
            ReadOnlyCollection<string> rulesList = FaresHelper.ParseFareQuoteRules(fareQuoteRulesResponse).AsReadOnly();

            return rulesList;
        }

        /// <summary>
        /// Retreives the summary rules for a quoted fare.
        /// </summary>
        ///<param name="componentNumber">The segment in FareComponent node</param>
        /// <returns>A list of strings with The VI fare summary rules.</returns>
        public override ReadOnlyCollection<string> FareQuoteSummaryRules(int componentNumber)
        {
            // Category 0 together with the summary flag requests the summary rules instead of a
            // single category.
            XmlNode fareQuoteRulesRequest = FaresHelper.CreateFareQuoteRulesRequest(ElsavanFactory.FareQuoteMultipleDisplayVersion, componentNumber, 0, true);
            XmlNode fareQuoteRulesResponse = SendSessionedXmlRequest(fareQuoteRulesRequest);
            ReadOnlyCollection<string> rulesList = FaresHelper.ParseFareQuoteRules(fareQuoteRulesResponse).AsReadOnly();

            return rulesList;
        }
        #endregion

        #region FileFare method
        /// <summary>
        /// Files the specified fare.
        /// </summary>
        /// <param name="segmentNumbers">The segment numbers.</param>
        /// <param name="searchCriteria">The air fare search criteria</param>
        /// <returns>A collection of filed fare numbers.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="searchCriteria"/> is <see langword="null"/>.</exception>
        /// <remarks>Filed fares will not be priced according to the fare. To price the itinerary follow the call with a call to the <see cref="BookingFileFactory.PriceItinerary()"/> method.</remarks>
        public override BookingFileResponse FileFare(Collection<int> segmentNumbers, AirfareSearchCriteria searchCriteria)
        {
            // A null fare basis map lets the host choose the fare basis codes.
            Dictionary<int, string> fareBasisCodes = null;
            return this.FileFare(segmentNumbers, fareBasisCodes, searchCriteria);
        }

        /// <summary>
        /// Files the specified fare.
        /// </summary>
        /// <param name="segmentNumbers">The segment numbers.</param>
        /// <param name="fareBasisCodes">The fare basis codes to use.</param>
        /// <param name="searchCriteria">The air fare search criteria</param>
        /// <returns>A collection of filed fare numbers.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="searchCriteria"/> is <see langword="null"/>.</exception>
        /// <remarks>Filed fares will not be priced according to the fare. To price the itinerary follow the call with a call to the <see cref="BookingFileFactory.PriceItinerary()"/> method.</remarks>
        [Obsolete("This method  is deprecated, please use FileFare with Brand tiers instead. This method will be removed in future version", false)]
        public override BookingFileResponse FileFare(Collection<int> segmentNumbers, Dictionary<int, string> fareBasisCodes, AirfareSearchCriteria searchCriteria)
        {
            return this.FileFare(segmentNumbers, fareBasisCodes, null, searchCriteria);
        }

        /// <summary>
        /// Files the specified fare. The <paramref name="hostTokens"/> parameter must contain
        /// <see cref="HostToken"/>s for O (private), I (industry) and/or E (unspecified)
        /// in order to file non public fares -- specify the fare basis codes
        /// and host tokens if the fares were retrieved with <see cref="BookingFileFactory.BookAirItinerariesAndPrices()"/>
        /// and use same <see cref="System.String"/> for both the fare basis code and association number.
        /// </summary>
        /// <param name="segmentNumbers">The segment numbers.</param>
        /// <param name="fareBasisCodes">The fare basis codes to use.</param>
        /// <param name="hostTokens">The host tokens to use.</param>
        /// <param name="searchCriteria">The air fare search criteria</param>
        /// <returns>A collection of filed fare numbers.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="searchCriteria"/> is <see langword="null"/>.</exception>
        /// <remarks>Filed fares will not be priced according to the fare. To price the itinerary follow the call with a call to the <see cref="BookingFileFactory.PriceItinerary()"/> method.</remarks>
        [Obsolete("This method  is deprecated, please use FileFare with Brand tiers instead. This method will be removed in future version", false)]
        public override BookingFileResponse FileFare(Collection<int> segmentNumbers, Dictionary<int, string> fareBasisCodes, ReadOnlyCollection<HostToken> hostTokens, AirfareSearchCriteria searchCriteria)
        {
            if (searchCriteria == null)
            {
                throw new ArgumentNullException("searchCriteria");
            }

            XmlNode priceFareRequest = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);
            // A missing currency is sent as null, so the request carries no currency code.
            string currencyCode = searchCriteria.Currency == null ? null : searchCriteria.Currency.Code;
            BookingFileCreationHelper.AppendStorePriceRequest(segmentNumbers, searchCriteria.Passengers, fareBasisCodes, hostTokens, searchCriteria.IncludeAgencyPrivateFares, searchCriteria.IncludeAirlinePrivateFares, searchCriteria.PrivateFarePcc, searchCriteria.PrivateFareAccountCode, searchCriteria.PrivateFareContractCode, searchCriteria.IncludePublishedFares, searchCriteria.IncludeOnlyFaresWithAccountCodeMatch, searchCriteria.ExemptAllTaxes, searchCriteria.ExemptTaxCodes, searchCriteria.ExemptTaxCountryCodes, searchCriteria.Gds, priceFareRequest, currencyCode, searchCriteria.IncludeNetFaresOnly,searchCriteria);
            XmlNode priceFareResponse = this.SendSessionedXmlRequest(priceFareRequest);
            BookingFileResponse bookingFileResponse = new BookingFileResponse();
            // Filing results are parsed before the store-price modifiers, and both write into the
            // same response.
            BookingFileCreationHelper.ParseFareFiling(priceFareResponse, bookingFileResponse);
            BookingFileCreationHelper.ParseStorePriceMods(priceFareResponse, bookingFileResponse);
            // The booking file is re-read after storing, so it shows the filed fares.
            bookingFileResponse.BookingFile = RetrieveCurrentBookingFile();

            return bookingFileResponse;
        }


        #endregion
    }
}
