using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.Logging;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Search;
using Fenvato.TravelData.Air;
using Fenvato.TravelData.Factory.Elsavan;
using System.Linq;

namespace Fenvato.TravelData.Factory
{
    /// <summary>
    /// An implementation of CommunicationFactory for non-standalone mode (i.e. communication occurs within a session with Garrino or when using the Fenvato Mh.NET Api). 
    /// </summary>
    public abstract class SessionedCommunicationFactory : CommunicationFactory
    {
        #region Booking File ...........................................................................
        /// <summary>
        /// Adds "associated" remarks to a Booking File.
        /// </summary>
        /// <param name="associatedRemark">The associated remark.</param>
        /// <param name="segment">The segment to which the remark is to be associated.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse AssociatedRemarkAdd(BookingFileRemark associatedRemark, Segment segment);

        /// <summary>
        /// Deletes associated remarks from a Booking File.
        /// </summary>
        /// <param name="associatedRemark">The associated remark.</param>
        /// <param name="segment">The segment to which the remark is associated.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse AssociatedRemarkDelete(BookingFileRemark associatedRemark, Segment segment);

        /// <summary>
        /// Modifies an associated remark.
        /// </summary>
        /// <param name="associatedRemark">The remark to modify.</param>
        /// <param name="segment">The segment to which the remark is associated.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse AssociatedRemarkModify(BookingFileRemark associatedRemark, Segment segment);

        /// <summary>
        /// Books the air segments.
        /// </summary>
        /// <param name="segments">The segments.</param>
        /// <param name="numberOfSeats">The number of seats.</param>
        /// <returns>The Booking File response.</returns>
        public virtual BookingFileResponse BookAirSegments(Collection<AirSegment> segments, int numberOfSeats)
        {
            // An empty collection, not null, is passed for segments to cancel, so the full
            // overload can iterate it without a null check; null for the position means append to
            // the end of the itinerary.
            return BookAirSegments(segments, numberOfSeats, null, new Collection<int>());
        }

        /// <summary>
        /// Books the air segments.
        /// </summary>
        /// <param name="segments">The segments.</param>
        /// <param name="numberOfSeats">The number of seats.</param>
        /// <param name="segmentPosition">The position of the segment in the Itinerary. Null if the segment should be appended to the end of the Itinerary.</param>
        /// <param name="segmentsToCancel">A list of segment numbers that should be cancelled as part of the booking (i.e. a re-book).</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse BookAirSegments(Collection<AirSegment> segments, int numberOfSeats, int? segmentPosition, Collection<int> segmentsToCancel);

        /// <summary>
        /// Book Air Segments for Elsavan and Apollo that was bought from the Apollo/Elsavan Shop screens
        /// </summary>
        /// <param name="segments">List of air segments to book</param>
        /// <param name="numberOfSeats">The number of seats to book</param>
        /// <param name="segmentPosition">The position within the booking file to book the segment, null if last</param>
        /// <param name="segmentsToCancel">Array of segment index of itinerary to be deleted if rebooking</param>
        /// <param name="isSellFromShop">If the value is true, the sell is done from Apollo/Elsavan Shopping screens, otherwise it is partner specific sell</param>
        /// <param name="airfareSearchCriteria">The criteria to be used for pricing if SellFromShop is false, can be null otherwise.</param>
        /// <param name="channelID">The ChannelId to be used for pricing if SellFromShop is false.</param>
        /// <param name="nsccID">The NSCC based ID to be used for pricing if SellFromShop is false.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse BookAirSegments(Collection<AirSegment> segments, int numberOfSeats, int? segmentPosition, Collection<int> segmentsToCancel, bool isSellFromShop, AirfareSearchCriteria airfareSearchCriteria, string channelID, string nsccID);
        /// <summary>
        /// Books the car segment.
        /// </summary>
        /// <param name="carRentalSegment">The car rental segment.</param>
        /// <returns>The Booking File response.</returns>
        public virtual BookingFileResponse BookCarSegment(CarRentalSegment carRentalSegment)
        {
            // Null booking parameters are forwarded unchanged; whatever defaults apply are decided
            // by the overload that finally handles the booking.
            return BookCarSegment(carRentalSegment, null);
        }

        /// <summary>
        /// Books the car segment.
        /// </summary>
        /// <param name="carRentalSegment">The car rental segment.</param>
        /// <param name="bookingParameters">The booking parameters.</param>
        /// <returns>The Booking File response.</returns>
        public virtual BookingFileResponse BookCarSegment(CarRentalSegment carRentalSegment, CarBookingParameters bookingParameters)
        {
            // Int32.MinValue is the sentinel for "append to the end of the itinerary", not a real
            // position, so callers that mean a position must pass a value of one or more.
            return BookCarSegment(carRentalSegment, bookingParameters, Int32.MinValue);
        }

        /// <summary>
        /// Books the car segment.
        /// </summary>
        /// <param name="carRentalSegment">The car rental segment.</param>
        /// <param name="bookingParameters">The booking parameters.</param>
        /// <param name="segmentPosition">The position of the segment in the Itinerary. int.MinValue if the segment should be appended to the end of the Itinerary.</param>
        /// <returns>The Booking File response.</returns>
        public virtual BookingFileResponse BookCarSegment(CarRentalSegment carRentalSegment, CarBookingParameters bookingParameters, int segmentPosition)
        {
            // This chain always books an active segment; a passive car booking is reached only by
            // calling the four-argument overload with isPassive set to true.
            return BookCarSegment(carRentalSegment, bookingParameters, segmentPosition, false);
        }
        /// <summary>
        /// Book a car segment
        /// </summary>
        /// <param name="carRentalSegment">Car Segment</param>
        /// <param name="bookingParameters">Booking Parameters</param>
        /// <param name="segmentPosition">Position</param>
        /// <param name="isPassive">IsPassive</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse BookCarSegment(CarRentalSegment carRentalSegment, CarBookingParameters bookingParameters, int segmentPosition, bool isPassive);

        /// <summary>
        /// Adds a reminder to a Booking File.
        /// </summary>
        /// <param name="reminder">The reminder.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse BookingFileReminderAdd(BookingFileReminder reminder);

        /// <summary>
        /// Deletes a reminder from a Booking File.
        /// </summary>
        /// <param name="reminder">The reminder.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse BookingFileReminderDelete(BookingFileReminder reminder);

        /// <summary>
        /// Modifies a reminder in a Booking File.
        /// </summary>
        /// <param name="reminder">The reminder.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse BookingFileReminderModify(BookingFileReminder reminder);

        /// <summary>
        /// Books the hotel.
        /// </summary>
        /// <param name="hotelRoom">The hotel.</param>
        /// <param name="creditCardForGuarantee">The credit card to be used for guarantee.</param>
        /// <returns>The hotel booking.</returns>
        public virtual BookingFileResponse BookHotelSegment(HotelRoom hotelRoom, CreditCard creditCardForGuarantee)
        {
            // Both arguments are checked here because this overload builds the parameters object
            // itself; the overload taking HotelBookingParameters does no such check in this class.
            if (hotelRoom == null)
            {
                throw new ArgumentNullException("hotelRoom");
            }

            if (creditCardForGuarantee == null)
            {
                throw new ArgumentNullException("creditCardForGuarantee");
            }

            // The convenience overload always books exactly one room with the given card as
            // guarantee; to book more rooms, build HotelBookingParameters and call the other
            // overload.
            HotelBookingParameters parameters = new HotelBookingParameters();
            parameters.CreditCardForGuarantee = creditCardForGuarantee;
            parameters.NumberOfRooms = 1;

            return BookHotelSegment(hotelRoom, parameters);
        }

        /// <summary>
        /// Books the hotel.
        /// </summary>
        /// <param name="hotelRoom">The hotel.</param>
        /// <param name="bookingParameters">The booking parameters.</param>
        /// <returns>The hotel booking.</returns>
        public virtual BookingFileResponse BookHotelSegment(HotelRoom hotelRoom, HotelBookingParameters bookingParameters)
        {
            // Int32.MinValue appends to the end of the itinerary; false makes the booking active,
            // and null leaves the Apollo or Elsavan mode undecided for the implementing class.
            return BookHotelSegment(hotelRoom, bookingParameters, Int32.MinValue, false, null);
        }

        /// <summary>
        /// Books the hotel
        /// </summary>
        /// <param name="hotelRoom">The hotel.</param>
        /// <param name="bookingParameters">The booking parameters.</param>
        /// <param name="isApolloMode">If the value is true, the sell is done from Apollo, otherwise it is Elsavan specific sell.</param>
        /// <returns>The hotel booking.</returns>
        public virtual BookingFileResponse BookPassiveHotelSegment(HotelRoom hotelRoom, HotelBookingParameters bookingParameters, bool? isApolloMode)
        {
            // Same as the active booking except isPassive is true, so the passive segment path is
            // used; the segment is still appended to the end of the itinerary.
            return BookHotelSegment(hotelRoom, bookingParameters, Int32.MinValue, true, isApolloMode);
        }

        /// <summary>
        /// Books the hotel.
        /// </summary>
        /// <param name="hotelRoom">The hotel.</param>
        /// <param name="bookingParameters">The booking parameters.</param>
        /// <param name="segmentPosition">The position of the segment in the Itinerary. int.MinValue if the segment should be appended to the end of the Itinerary.</param>
        /// <param name="isPassive">If the value is true, the booking will use Passive Segment terminal.</param>
        /// <returns>The hotel booking.</returns>
        public abstract BookingFileResponse BookHotelSegment(HotelRoom hotelRoom, HotelBookingParameters bookingParameters, int segmentPosition, bool isPassive, bool? isApolloMode);

        /// <summary>
        /// Cancels the segments.
        /// </summary>
        /// <param name="segments">The segments to cancel.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse CancelSegments(Collection<Segment> segments);

        /// <summary>
        /// Adds a "corporate identification" or "top mile" identifier to a Booking File.
        /// </summary>
        /// <param name="corporateId">The corporate identification.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse CorporateIdAdd(CorporateIdentification corporateId);

        /// <summary>
        /// Deletes a "corporate identification" or "top mile" identifier from a Booking File.
        /// </summary>
        /// <param name="corporateId">The corporate identification.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse CorporateIdDelete(CorporateIdentification corporateId);

        /// <summary>
        /// Modifies a "corporate identification" or "top mile" identifier in a Booking File.
        /// </summary>
        /// <param name="corporateId">The corporate identification.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse CorporateIdModify(CorporateIdentification corporateId);

        /// <summary>
        /// Identifies the source of the booking file.
        /// </summary>
        /// <param name="customerId">The customer identifier.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse CustomerIdAdd(CustomerId customerId);

        /// <summary>
        /// Modifies a customer id for the booking file.
        /// </summary>
        /// <param name="customerId">The customer ID.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse CustomerIdModify(CustomerId customerId);

        /// <summary>
        /// Deletes a customer id from the booking file.
        /// </summary>
        /// <param name="customerId">The customer ID.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse CustomerIDelete(CustomerId customerId);

        /// <summary>
        /// Ends the booking file transaction without an e-mail action.
        /// </summary>
        /// <param name="receivedFrom">The person adding the booking.</param>
        /// <param name="retrieveBookingFile">Whether the booking file should be retrieved in the return from the end transaction.</param>
        /// <returns>The Booking File response.</returns>
        public virtual BookingFileResponse EndBookingFile(string receivedFrom, bool retrieveBookingFile)
        {
            // Ends the transaction with EndTransactEmailAction.None, so no e-mail action is
            // triggered by this overload.
            return EndBookingFile(receivedFrom, EndTransactEmailAction.None, retrieveBookingFile);
        }

        /// <summary>
        /// Ends the booking file transaction.
        /// </summary>
        /// <param name="receivedFrom">The person adding the booking.</param>
        /// <param name="endTransactEmailAction">The e-mail affiliated action for End Transact.</param>
        /// <param name="retrieveBookingFile">Whether the booking file should be retrieved in the return from the end transaction.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse EndBookingFile(string receivedFrom, EndTransactEmailAction endTransactEmailAction, bool retrieveBookingFile);

        /// <summary>
        /// Manipulates the fare.
        /// </summary>
        /// <param name="airFareManipulation">The air fare manipulation.</param>
        /// <returns>The segment numbers affected.</returns>
        public abstract Collection<int> FareManipulation(AirFareManipulation airFareManipulation);

        #region Features.........................
        /// <summary>
        /// Unlike FareManipulation, which returns only the affected segment numbers, this returns a
        /// full manipulation response.
        /// </summary>
        public abstract AirFareManipulationResponse CreateManualFare(AirFareManipulation airFareManipulation);

        #endregion Features......................

        /// <summary>
        /// Gets the in-view fare quote components.
        /// </summary>
        /// <returns>The list of components.</returns>
        public abstract ReadOnlyCollection<string> FareQuoteComponentList();

        #region Fare Rules/Restrictions .......................................................................
        /// <summary>
        /// Gets the fare rules.
        /// </summary>
        /// <returns>The fare rules.</returns>
        public virtual ReadOnlyCollection<string> FareQuoteRules()
        {
            // Defaults to component 1 and category 0; category 0 is passed straight through, and
            // its meaning is decided by the implementing class.
            return FareQuoteRules(1, 0);
        }

        /// <summary>
        /// Gets the fare rules.
        /// </summary>
        /// <param name="categoryNumber">The category number.</param>
        /// <returns>The fare rules.</returns>
        public virtual ReadOnlyCollection<string> FareQuoteRules(int categoryNumber)
        {
            // Only the category varies here; the component is always the first one.
            return FareQuoteRules(1, categoryNumber);
        }

        /// <summary>
        /// Gets the fare rules.
        /// </summary>
        /// <param name="command">The terminal command to issue.</param>
        /// <returns>The fare rules.</returns>
        public abstract ReadOnlyCollection<string> FareQuoteRules(string command);

        /// <summary>
        /// Gets the fare rules.
        /// </summary>
        /// <param name="componentNumber">The component number.</param>
        /// <param name="categoryNumber">The category number.</param>
        /// <returns>The fare rules.</returns>
        public abstract ReadOnlyCollection<string> FareQuoteRules(int componentNumber, int categoryNumber);

        /// <summary>
        /// Gets the fare rules.
        /// </summary>
        /// <returns>The fare rules.</returns>
        public virtual ReadOnlyCollection<string> FareQuoteSummaryRules()
        {
            // Summary rules always come from component 1 unless a component number is passed
            // explicitly.
            return FareQuoteSummaryRules(1);
        }

        /// <summary>
        /// Gets the summary fare rules.
        /// </summary>
        /// <param name="componentNumber">The component number.</param>
        /// <returns>The fare rules.</returns>
        public abstract ReadOnlyCollection<string> FareQuoteSummaryRules(int componentNumber);

        /// <summary>
        /// Issues a command to file the fare of all segments.
        /// </summary>
        /// <param name="searchCriteria">The search criteria to file against.</param>
        /// <returns>The Booking File Response.</returns>
        public virtual BookingFileResponse FileFare(AirfareSearchCriteria searchCriteria)
        {
            // Zero for both bounds means "all segments": the range overload then passes an empty
            // collection to FileFare.
            return FileFare(0, 0, searchCriteria);
        }

        /// <summary>
        /// Issues a command to file the fare of the specified segments.
        /// </summary>
        /// <param name="segmentNumbers">The segment numbers to file.</param>
        /// <param name="searchCriteria">The search criteria do file against.</param>
        /// <returns>The Booking File Response.</returns>
        public abstract BookingFileResponse FileFare(Collection<int> segmentNumbers, AirfareSearchCriteria searchCriteria);

        /// <summary>
        /// Issues commands to file the fare of the specified segments.
        /// </summary>
        /// <param name="fromSegmentNumber">From segment number.</param>
        /// <param name="toSegmentNumber">To segment number.</param>
        /// <param name="searchCriteria">The search criteria to file against.</param>
        /// <returns>The Booking File Response.</returns>
        public virtual BookingFileResponse FileFare(int fromSegmentNumber, int toSegmentNumber, AirfareSearchCriteria searchCriteria)
        {
            // The bounds must be both zero or both positive; a mixed pair is rejected because it
            // would describe neither all segments nor a range.
            if (((fromSegmentNumber == 0) && (toSegmentNumber > 0)) || ((fromSegmentNumber > 0) && (toSegmentNumber == 0)))
            {
                throw new ArgumentOutOfRangeException("fromSegmentNumber", "Either both segment numbers must be zero or none of them.");
            }

            // When both bounds are zero the collection stays empty, and that empty collection is
            // what signals "all segments" to the collection overload.
            Collection<int> segmentNumbers = new Collection<int>();
            // A negative bound passes the check above but fails this test, so it also yields an
            // empty list, which means all segments.
            if ((fromSegmentNumber > 0) && (toSegmentNumber > 0))
            {
                // The range is inclusive at both ends: from 2 to 4 files segments 2, 3 and 4. If
                // from is greater than to, no numbers are added and the result is all segments.
                for (int x = fromSegmentNumber; x <= toSegmentNumber; x++)
                {
                    segmentNumbers.Add(x);
                }
            }

            return FileFare(segmentNumbers, searchCriteria);
        }

        /// <summary>
        /// Gets the fare rules.
        /// </summary>
        /// <param name="fareComponent">Air fare component.</param>
        /// <returns>The Fare Rules.</returns>
        public abstract ReadOnlyCollection<string> GetFareRules(AirfareComponent fareComponent);

        /// <summary>
        /// Gets the fare rules text.
        /// </summary>
        /// <param name="airTariff">The air tariff to read the fare rules from.</param>
        /// <param name="paragraphNumber">The paragraph number of fare rules to read. 0 is assumed to mean "ALL".</param>
        /// <returns>The collection of fare rules.</returns>
        public abstract ReadOnlyCollection<string> GetFareRules(AirTariff airTariff, int paragraphNumber = 0);

        /// <summary>
        /// Gets the fare rules.
        /// </summary>
        /// <param name="airTariff">The air tariff to read the fare rules from.</param>
        /// <param name="search">The search associated with the air tariff</param>
        /// <returns>The collection of fare rules.</returns>
        public abstract ReadOnlyCollection<string> GetFareRules(AirTariff airTariff, AirfareSearch search);
        /// <summary>
        /// Gets the summary fare rules.
        /// </summary>
        /// <param name="fareComponent">Air fare component.</param>
        /// <returns>The Fare Rules Summary.</returns>
        public abstract ReadOnlyCollection<string> GetFareRulesSummary(AirfareComponent fareComponent);

        /// <summary>
        /// gets the Additional Fee details
        /// </summary>
        /// <param name="segments">Segments</param>
        /// <param name="airfareQuote">Airfare Quote</param>
        /// <param name="dispLocn">Currency</param>
        /// <param name="platingAirV">Plating Carrier</param>
        /// <param name="errorText">Error Text</param>
        /// <returns>Additional Fee Details and Errortext</returns>
        public abstract ReadOnlyCollection<OBFees> GetAdditionalFeesdetails(Collection<AirSegment> segments, AirfareQuote airfareQuote, IataLocation dispLocn, AirVendor platingAirV, out string errorText);

        /// <summary>
        /// gets the Additional Fee details
        /// </summary>
        /// <param name="segments">Segments</param>
        /// <param name="airfiledfareQuote">airfiledfare quote object</param>
        /// <param name="dispLocn">Currency</param>
        /// <param name="errorText">Error Text</param>
        /// <returns>Additional Fee Details and Errortext</returns>
        public abstract ReadOnlyCollection<OBFees> GetAdditionalFeesdetails(Collection<AirSegment> segments, AirFiledFareQuote airfiledfareQuote, IataLocation dispLocn, out string errorText);

        /// <summary>
        /// gets the OB Fee details
        /// </summary>
        /// <param name="segments">Segments</param>
        /// <param name="airfareQuote">Airfare Quote</param>
        /// <param name="dispLocn">DispLocation</param>
        /// <param name="platingAirV">Plating Carrier</param>
        /// <returns>ObFee Details</returns>
        public abstract IDictionary<string, object> GetObFeesdetails(Collection<AirSegment> segments, AirfareQuote airfareQuote, IataLocation dispLocn, AirVendor platingAirV);

        /// <summary>
        /// gets the OB Fee details
        /// </summary>
        /// <param name="segments">Segments</param>
        /// <param name="airfiledfareQuote">airfiledfare quote object</param>
        /// <param name="dispLocn">currency</param>
        /// <returns>ObFee Details</returns>
        public abstract IDictionary<string, object> GetObFeesdetails(Collection<AirSegment> segments, AirFiledFareQuote airfiledfareQuote, IataLocation dispLocn);


        #endregion
        #endregion BOOKING FILES...........................

        #region Work Area ........................................................................
        /// <summary>
        /// Changes the work area.
        /// </summary>
        /// <param name="areaCode">The area code as "FA", "FF", "FK", "FM", "FS", or "RI".</param>
        /// <returns>The Work Area response.</returns>
        public virtual ChangeWorkAreaResponse ChangeWorkArea(string areaCode)
        {
            // An empty duty code fits users who have only one duty code; users with several must
            // call the two-argument overload.
            return ChangeWorkArea(areaCode, String.Empty);
        }

        /// <summary>
        /// Changes the work area.
        /// </summary>
        /// <param name="areaCode">The area code as "FA", "FF", "FK", "FM", "FS", or "RI".</param>
        /// <param name="dutyCode">The duty code in use (may be empty if the user has just one duty code).</param>
        /// <returns>The Work Area response.</returns>
        public abstract ChangeWorkAreaResponse ChangeWorkArea(string areaCode, string dutyCode);

        /// <summary>
        /// Determines whether the specified terminal command is a work area change or not.
        /// </summary>
        /// <param name="terminalEntry">The terminal entry.</param>
        /// <returns>Whether the terminal entry was a work area change or not.</returns>
        public abstract bool IsWorkAreaChange(string terminalEntry);

        /// <summary>
        /// Gets the work area from a terminal command format.
        /// </summary>
        /// <param name="format">The terminal command format.</param>
        /// <returns>The work area.</returns>
        public abstract string GetAreaFromFormat(string format);

        /// <summary>
        /// Gets the terminal command that changes to the specified work area.
        /// </summary>
        /// <param name="workArea">The work area.</param>
        /// <returns>The terminal command.</returns>
        public abstract string GetChangeWorkAreaCommand(string workArea);
        #endregion

        #region Booking File ...........................................................................
        /// <summary>
        /// Adds customer name(s) to a Booking File.
        /// </summary>
        /// <param name="persons">The persons to add to the Booking File.</param>
        /// <returns>A Booking File response.</returns>
        public abstract BookingFileResponse CustomerNameAdd(Collection<Person> persons);

        /// <summary>
        /// Modifies customer names
        /// </summary>
        /// <param name="persons">The configuration data to follow</param>
        /// <returns>A Booking File response</returns>
        public abstract BookingFileResponse CustomerNameModify(Collection<Person> persons, bool onlyForRestrictedCarrierNameChange = false);

        /// <summary>
        /// Deletes customer names from the booking file.
        /// </summary>
        /// <param name="persons">The configuration data to follow</param>
        /// <returns>A Booking File response</returns>
        public abstract BookingFileResponse CustomerNameDelete(Collection<Person> persons);

        /// <summary>
        /// Adds customer mileage number to the booking file.
        /// </summary>
        /// <param name="persons">The travlers to whom the mileage is to be added</param>
        /// <returns>A Booking File response</returns>
        public abstract BookingFileResponse CustomerMileageAdd(Collection<Person> persons);

        /// <summary>
        /// Deletes customer mileage number from the booking file.
        /// </summary>
        /// <param name="persons">The travlers to whom the mileage is attached</param>
        /// <returns>A Booking File response</returns>
        public abstract BookingFileResponse CustomerMileageDelete(Collection<Person> persons);

        /// <summary>
        /// Adds customer phone number to a Booking File.
        /// </summary>
        /// <param name="phoneNumbers">The phone numbers to add to the booking file.</param>
        /// <returns>A Booking File response.</returns>
        public abstract BookingFileResponse CustomerPhoneAdd(Collection<BookingFilePhone> phoneNumbers);

        /// <summary>
        /// Deletes customer phone numbers from a Booking File.
        /// </summary>
        /// <param name="phoneNumbers">The phone numbers for the booking file.</param>
        /// <returns>A Booking File response.</returns>
        public abstract BookingFileResponse CustomerPhoneDelete(Collection<BookingFilePhone> phoneNumbers);

        /// <summary>
        /// Modifies customer phone numbers in a Booking File.
        /// </summary>
        /// <param name="phoneNumbers">The phone numbers for the booking file.</param>
        /// <returns>A Booking File response.</returns>
        public abstract BookingFileResponse CustomerPhoneModify(Collection<BookingFilePhone> phoneNumbers);

        /// <summary>
        /// Add ticketing time limit to the booking file.
        /// </summary>
        /// <param name="ticketingMessage">The ticketing message containing the ticketing time limit to be added.</param>
        /// <returns>A Booking File response.</returns>
        public abstract BookingFileResponse CustomerTicketingAdd(TicketingMessage ticketingMessage);

        /// <summary>
        /// FOP fields added to the booking file.
        /// </summary>
        /// <param name="formOfPayment">the FOP fields added to booking file.</param>
        /// <returns>A Booking File response.</returns>
        public abstract BookingFileResponse CustomerFormOfPaymentAdd(FormOfPayment formOfPayment);

        /// <summary>
        /// Adds customer e-mail addresses to a Booking File.
        /// </summary>
        /// <param name="bookingFileEmailAddresses">The email addresses to be added to the booking file.</param>
        /// <returns>A Booking File response.</returns>
        public abstract BookingFileResponse CustomerEmailAddressesAdd(Collection<BookingFileEmailAddress> bookingFileEmailAddresses);
        /// <summary>
        /// Deletes the customer email addresses from a Booking File.
        /// </summary>
        /// <param name="bookingFileEmailAddresses">The email addresses for the booking file to be deleted.</param>
        /// <returns>A Booking File response.</returns>
        public abstract BookingFileResponse CustomerEmailAddressesDelete(Collection<BookingFileEmailAddress> bookingFileEmailAddresses);

        /// <summary>
        /// Modifies customer e-mail addresses in a Booking File.
        /// </summary>
        /// <param name="bookingFileEmailAddresses">The email addresses for the booking file to be modified.</param>
        /// <returns>A Booking File response.</returns>
        public abstract BookingFileResponse CustomerEmailAddressesModify(Collection<BookingFileEmailAddress> bookingFileEmailAddresses);

        /// <summary>
        /// Adds a "general" remark to a Booking File.
        /// </summary>
        /// <param name="remark">The general remark.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse GeneralRemarkAdd(BookingFileRemark remark);

        /// <summary>
        /// Deletes a "general" remark from a Booking File.
        /// </summary>
        /// <param name="remark">The general remark.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse GeneralRemarkDelete(BookingFileRemark remark);

        /// <summary>
        /// Modifies a "general" remark of a Booking File.
        /// </summary>
        /// <param name="remark">The general remark.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse GeneralRemarkModify(BookingFileRemark remark);

        /// <summary>
        /// Add an invoice remark to a Booking File.
        /// </summary>
        /// <param name="invoiceRemark">The Invoice remark to be added.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse InvoiceRemarkAdd(BookingFileInvoiceRemark invoiceRemark);

        /// <summary>
        /// Deletes the invoice remark.
        /// </summary>
        /// <param name="invoiceRemark">The invoice remark to be deleted.</param>
        /// <returns>The Booking File response.</returns>
        [Obsolete("This InvoiceRemarkDelete(BookingFileInvoiceRemark invoiceRemark) is now obsolete. Please use the InvoiceRemarkDelete(BookingFileRemark invoiceRemark) instead. This will be removed in Smartpoint future release", true)]
        public abstract BookingFileResponse InvoiceRemarkDelete(BookingFileInvoiceRemark invoiceRemark);

        /// <summary>
        /// Deletes the invoice remark.
        /// </summary>
        /// <param name="invoiceRemark">The invoice remark to be deleted.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse InvoiceRemarkDelete(BookingFileRemark invoiceRemark);

        /// <summary>
        /// Modifies an invoice remark.
        /// </summary>
        /// <param name="invoiceRemark">The invoice remark to be modified.</param>
        /// <returns>The Booking File response.</returns>
        [Obsolete("This InvoiceRemarkModify(BookingFileInvoiceRemark invoiceRemark) is now obsolete. Please use the InvoiceRemarkModify(BookingFileRemark invoiceRemark) instead. This will be removed in Smartpoint future release", true)]
        public abstract BookingFileResponse InvoiceRemarkModify(BookingFileInvoiceRemark invoiceRemark);

        /// <summary>
        /// Modifies an invoice remark.
        /// </summary>
        /// <param name="invoiceRemark">The invoice remark to be modified.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse InvoiceRemarkModify(BookingFileRemark invoiceRemark);

        /// <summary>
        /// Adds "unassociated" remarks to a Booking File.
        /// </summary>
        /// <param name="unassociatedRemark">The unassociated remark.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse UnassociatedRemarkAdd(BookingFileRemark unassociatedRemark);

        /// <summary>
        /// Deletes "unassociated" remarks from a Booking File.
        /// </summary>
        /// <param name="unassociatedRemark">The unassociated remark.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse UnassociatedRemarkDelete(BookingFileRemark unassociatedRemark);

        /// <summary>
        /// Modifies an unassociated remark.
        /// </summary>
        /// <param name="unassociatedRemark">The remark to modify.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse UnassociatedRemarkModify(BookingFileRemark unassociatedRemark);

        /// <summary>
        /// Adds a special service to a Booking File.
        /// </summary>
        /// <param name="ssr">The Special Service Request to be added.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse SpecialServiceAdd(BookingFileProgrammaticSsr ssr);

        /// <summary>
        /// Deletes a special service from a Booking File.
        /// </summary>
        /// <param name="ssr">The Special Service to be deleted.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse SpecialServiceDelete(BookingFileProgrammaticSsr ssr);

        /// <summary>
        /// Adds an OSI to a Booking File.
        /// </summary>
        /// <param name="osiRemark">The OSI to be added.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse OtherServiceInformationAdd(BookingFileOtherSupplementaryInformation osiRemark);

        /// <summary>
        /// Deletes an OSI from a Booking File.
        /// </summary>
        /// <param name="osiRemark">The OSI to be deleted.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse OtherServiceInformationDelete(BookingFileOtherSupplementaryInformation osiRemark);

        /// <summary>
        /// Modifies an OSI in a Booking File.
        /// </summary>
        /// <param name="osiRemark">The OSI to be modified.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse OtherServiceInformationModify(BookingFileOtherSupplementaryInformation osiRemark);

        /// <summary>
        /// Adds a customer address to the booking file.
        /// </summary>
        /// <param name="address">The address to be added.</param>
        /// <returns>A Booking File response.</returns>
        public abstract BookingFileResponse CustomerAddressAdd(Address address);

        /// <summary>
        /// Adds a customer delivery address to the booking file.
        /// </summary>
        /// <param name="address">The address to be added.</param>
        /// <returns>A Booking File response.</returns>
        public abstract BookingFileResponse CustomerDeliveryAddressAdd(Address address);

        /// <summary>
        /// Modifies a customer delivery address to the booking file.
        /// </summary>
        /// <param name="address">The address to be modified.</param>
        /// <returns>A Booking File response.</returns>
        public abstract BookingFileResponse CustomerDeliveryAddressModify(Address address);

        /// <summary>
        /// Removes a customer address from the booking file.
        /// </summary>
        /// <returns>A Booking File response.</returns>
        public abstract BookingFileResponse CustomerDeliveryAddressDelete();

        /// <summary>
        /// Removes a customer address from the booking file.
        /// </summary>
        /// <returns>A Booking File response.</returns>
        public abstract BookingFileResponse CustomerAddressDelete();

        /// <summary>
        /// Modifies a customer address to the booking file.
        /// </summary>
        /// <param name="address">The address to be added.</param>
        /// <returns>A Booking File response.</returns>
        public abstract BookingFileResponse CustomerAddressModify(Address address);

        /// <summary>
        /// Switches from the current queue.
        /// </summary>
        /// <returns>The new current Booking File.</returns>
        public abstract BookingFile QueueIgnoreAndNextBookingFile();

        /// <summary>
        /// Removes the current booking  file from the queue.
        /// </summary>
        /// <returns>A BookingFile object.</returns>
        public abstract BookingFile QueueRemoveCurrentBookingFile();

        /// <summary>
        /// Signs in to the queue.
        /// </summary>
        /// <param name="queueNumber">The queue number.</param>
        /// <returns>The Booking file.</returns>
        public virtual BookingFile QueueSignIn(int queueNumber)
        {
            // An empty pcc signs in to the queue without naming a pcc.
            return QueueSignIn(String.Empty, queueNumber);
        }

        /// <summary>
        /// Signs in to the queue of a pcc.
        /// </summary>
        /// <param name="pcc">The pcc identification for the PNR.</param>
        /// <param name="queueNumber">The queue number.</param>
        /// <returns>The Booking file.</returns>
        public virtual BookingFile QueueSignIn(string pcc, int queueNumber)
        {
            // An empty category code and a date range of 0 mean no category and no date filter are
            // requested.
            return QueueSignIn(pcc, queueNumber, String.Empty, 0);
        }

        /// <summary>
        /// Signs in to the queue with a category and a date range.
        /// </summary>
        /// <param name="queueNumber">The queue number.</param>
        /// <param name="queueCategoryCode">The QueueCategory code.</param>
        /// <param name="dateRange">The number of days from the current date that the query should cover</param>
        /// <returns>The Booking file.</returns>
        public virtual BookingFile QueueSignIn(int queueNumber, string queueCategoryCode, int dateRange)
        {
            // Uses an empty pcc, as the single-argument overload does, while passing the category
            // and the date range through.
            return QueueSignIn(String.Empty, queueNumber, queueCategoryCode, dateRange);
        }

        /// <summary>
        /// signs in to the queue with a date range.
        /// </summary>
        /// <param name="pcc">The pcc identification for the PNR.</param>
        /// <param name="queueNumber">The queue number.</param>
        /// <param name="queueCategoryCode">The QueueCategory code.</param>
        /// <param name="dateRange">The number of days from the current date that the query should cover</param>
        /// <returns>The Booking file.</returns>
        public abstract BookingFile QueueSignIn(string pcc, int queueNumber, string queueCategoryCode, int dateRange);

        /// <summary>
        /// Signs out of the queue.
        /// </summary>
        public abstract void QueueSignOut();
        #endregion
        #region Update CarrierPreference and Segment cancelation
        /// <summary>
        /// Update Air segments.
        /// </summary>
        /// <param name="segment">The Air segment.</param>
        /// <param name="newSegmentDepartureDate">The new departure date.</param>
        /// <param name="newBookingClass">The new booking class.</param>
        /// <param name="newSegmentStatusCode">The new segment status code.</param>
        /// <returns>The Air segments.</returns>
        public abstract List<string> UpdateAirSegmentInPnr(AirSegment segment, DateTime newSegmentDepartureDate, string newBookingClass, string newSegmentStatusCode = null);

        /// <summary>
        /// Update Air segments for Apollo and Elsavan.
        /// </summary>
        /// <param name="segment">The Air segment.</param>
        /// <param name="newSegmentDepartureDate">The new departure date.</param>
        /// <param name="newBookingClass">The new booking class.</param>
        /// <param name="newSegmentStatusCode">The new segment status code.</param>
        /// <param name="isApollo">True it the Segement is for Apollo.</param>
        /// <returns>The list of terminal commands used to update segment.</returns>
        public abstract List<string> UpdateAirSegmentInPnrApolloElsavan(AirSegment segment, DateTime newSegmentDepartureDate, string newBookingClass, string newSegmentStatusCode = null, bool isApollo = false);

        /// <summary>
        /// Rebooks a segment with new date.
        /// </summary>
        /// <param name="segmentNumber">The segment number to rebook.</param>
        /// <param name="segmentDate">The new date.</param>
        /// <param name="newBookingClass">The new booking class. If an empty string, the current booking class is used.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse RebookSegment(int segmentNumber, DateTime segmentDate, string newBookingClass);
        
        /// <summary>
        /// Retrieve Booking File.
        /// </summary>
        /// <returns>A Booking File object.</returns>
        public abstract BookingFile RetrieveCurrentBookingFile();

        /// <summary>
        /// Retrieve Booking File.
        /// </summary>
        /// <param name="filedFareQuoteNumbers">File Fare Quote Numbers</param>
        /// <returns>A Booking File object.</returns>
        public abstract BookingFile RetrieveCurrentBookingFile(Collection<int> filedFareQuoteNumbers);

        /// <summary>
        /// Check if the command is Emulation Command
        /// </summary>
        /// <param name="format">The terminal command format.</param>
        /// <returns>Whether the command is an emulation command.</returns>
        public abstract bool IsEmulationCommand(string format);

        /// <summary>
        /// Gets the Fare Rules using Fare Quote
        /// </summary>
        /// <param name="fareRulesRequest">Fare Rules Request</param>
        /// <returns>Fare Rules response</returns>
        public abstract ReadOnlyCollection<string> GetFareRulesUsingFareQuoteMultiDisplay(FareRulesRequest fareRulesRequest);

        /// <summary>
        /// Gets the Summary Fare Rules
        /// </summary>
        /// <param name="fareRulesRequest">Fare Rules request</param>
        /// <returns>Fare Rules Summary</returns>
        public abstract ReadOnlyCollection<string> GetFareRulesSummary(FareRulesRequest fareRulesRequest);

        /// <summary>
        /// Rebooks a departure date for multiple segments.
        /// </summary>
        /// <param name="airSegments">Air segments having same newDepartureTime</param>
        /// <param name="newDepartureTime">The new departure time.</param>
        /// <returns>The Booking File response.</returns>
        public abstract BookingFileResponse RebookDepartureDateForMultipleSegments(Collection<AirSegment> airSegments, DateTime newDepartureTime);
        #endregion

        /// <summary>
        /// Rebooks a segment with new date.
        /// </summary>
        /// <param name="segmentNumber">The segment number to rebook.</param>
        /// <param name="newDate">The new date.</param>
        /// <returns>The Booking File response.</returns>
        public virtual BookingFileResponse RebookSegment(int segmentNumber, DateTime newDate)
        {
            // An empty booking class keeps the segment's current booking class.
            return RebookSegment(segmentNumber, newDate, String.Empty);
        }

    }

    #region HELPER CLASSES
    /// <summary>
    /// Helper class to create a seatmap for Sirrus.
    /// </summary>
    internal class SeatMapCreationHelper
    {
        /// <summary>
        /// Creates the seat map request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="airSegment">The air segment.</param>
        /// <param name="passengers">The passengers.</param>
        /// <returns>The request.</returns>
        internal static XmlNode CreateSeatMapRequest(XmlNode request, AirSegment airSegment, ReadOnlyCollection<Person> passengers)
        {
            // The SeatMapMods node is appended to the request passed in, so the caller's node is
            // changed in place and also returned. Every segment field is read without a null
            // check, so Carrier, Origin and Destination must be set.
            XmlNode seatMapMods = request.AddNode("SeatMapMods");
            seatMapMods.AddNode("AirV", airSegment.Carrier.Code);
            seatMapMods.AddNode("FltNum", airSegment.FlightNumber);
            seatMapMods.AddNode("BIC", airSegment.BookingClass);
            seatMapMods.AddNode("StartDt", airSegment.StartDateTime.ToWebServiceDateString());
            seatMapMods.AddNode("StartCity", airSegment.Origin.Code);
            seatMapMods.AddNode("EndCity", airSegment.Destination.Code);

            // A null passenger list is allowed; the request then carries only the flight details.
            if (passengers != null)
            {
                // NameAry is added only when at least one passenger has a frequent flyer card, so
                // the request never contains an empty name array.
                if (passengers.Any(pax => pax.FrequentFlyerCards != null && pax.FrequentFlyerCards.Any()))
                {
                    XmlNode nameAry = seatMapMods.AddNode("NameAry");

                    foreach (Person pax in passengers)
                    {
                        // Passengers without cards are skipped, so NameAry can list fewer names
                        // than there are passengers.
                        if (pax.FrequentFlyerCards != null && pax.FrequentFlyerCards.Any())
                        {
                            XmlNode name = nameAry.AddNode("Name");
                            name.AddNode("LName", pax.LastName);

                            XmlNode fNameAry = name.AddNode("FNameAry");
                            // One FNameInfo is written per card, and each repeats the passenger's
                            // first name: a passenger with two cards gives two FNameInfo nodes
                            // under one Name.
                            foreach (FrequentFlyer frequentFlyer in pax.FrequentFlyerCards)
                            {
                                XmlNode fNameInfo = fNameAry.AddNode("FNameInfo");
                                fNameInfo.AddNode("FName", pax.FirstName);
                                // FreqFlierID carries the airline code of the card, not the member
                                // number; the number goes in FreqFlierNum.
                                fNameInfo.AddNode("FreqFlierID", frequentFlyer.Airline.Code);
                                fNameInfo.AddNode("FreqFlierNum", frequentFlyer.Number);
                            }
                        }
                    }
                }
            }

            // The same node that came in is returned, so callers can chain calls or ignore the
            // return value.
            return request;
        }
    }
    #endregion
}
