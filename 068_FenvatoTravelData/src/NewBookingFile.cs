using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents the information required to create a new Smartpoint booking file.
    /// </summary>
    public class NewBookingFile
    {
        /// <summary>
        /// Value of StoreFaresFromSegment.
        /// </summary>
        private int storeFaresFromSegment;

        /// <summary>
        /// Value of StoreFaresToSegment.
        /// </summary>
        private int storeFaresToSegment;

        /// <summary>
        /// Value of SearchPublishedFares; null until it is set.
        /// </summary>
        private bool? searchPublishedFares;

        /// <summary>
        /// Initializes all internal collections.
        /// </summary>
        public NewBookingFile()
        {
            // Every collection is created up front because ValidateParameters reads .Count on them
            // directly. If one of them were null, validation would throw NullReferenceException
            // instead of the intended message.
            AirSegments = new Collection<AirSegment>();
            CarSegments = new Collection<CarRentalSegment>();
            ExemptTaxCodes = new Collection<string>();
            ExemptTaxCountryCodes = new Collection<string>();
            HotelRooms = new Collection<HotelRoom>();
            NotepadRemarks = new Collection<BookingFileRemark>();
            OptionalServices = new Collection<OptionalServiceBooking>();
            OsiRemarks = new Collection<BookingFileOtherSupplementaryInformation>();
            Passengers = new Collection<Person>();
            PhoneNumbers = new Collection<BookingFilePhone>();
            EmailAddresses = new Collection<BookingFileEmailAddress>();
            Ssrs = new Collection<BookingFileProgrammaticSsr>();
            UnassociatedRemarks = new Collection<BookingFileRemark>();
            InvoiceRemarks = new Collection<BookingFileInvoiceRemark>();
        }

        /// <summary>
        /// The air segments.
        /// </summary>
        public Collection<AirSegment> AirSegments { get; internal set; }

        /// <summary>
        /// Represents an unpriced quote to be created in the booking file before ticketing.
        /// </summary>
        public AirfareQuote AirfareQuote { get; set; }

        /// <summary>
        /// Parameters needed for car segments, required if at least one car segment is present.
        /// </summary>
        public CarBookingParameters CarBookingParameters { get; set; }

        /// <summary>
        /// Car rentals associated with the booking file.
        /// </summary>
        public Collection<CarRentalSegment> CarSegments { get; internal set; }

        /// <summary>
        /// Email addresses to be added to the booking file.
        /// </summary>
        public Collection<BookingFileEmailAddress> EmailAddresses { get; internal set; }

        /// <summary>
        /// An indicator used to specify that all input taxes are exempt (a non-refundable ticket
        /// number is returned). Also referred to as 100% tax exemption.
        /// </summary>
        public bool ExemptAllTaxes { get; set; }

        /// <summary>
        /// The two-character tax codes to be exempt for the segments in this group. This parameter
        /// cannot be used simultaneously with the AirTaxRequests/ExemptAllTaxes (ExemptAllTaxes)
        /// parameter. The maximum number of tax codes and country codes must total eight or less.
        /// </summary>
        public Collection<string> ExemptTaxCodes { get; internal set; }

        /// <summary>
        /// The two-character ISO country code(s) for tax exemption. The maximum number of tax codes
        /// and country codes must total eight or less.
        /// </summary>
        public Collection<string> ExemptTaxCountryCodes { get; internal set; }

        /// <summary>
        /// The forms of payment to use when booking the itinerary.
        /// </summary>
        public FormOfPayment FormOfPayment { get; set; }

        /// <summary>
        /// The GDS for which the synchronization requests will apply.
        /// </summary>
        public Gds Gds { get; set; }

        /// <summary>
        /// Parameters needed for hotel segments, required if at least one hotel room is present.
        /// </summary>
        public HotelBookingParameters HotelBookingParameters { get; set; }

        /// <summary>
        /// The hotel rooms, if any, to book in the booking file.
        /// </summary>
        public Collection<HotelRoom> HotelRooms { get; internal set; }

        /// <summary>
        /// A value indicating whether to include only fares where an agency or airline account
        /// code matches an input code.
        /// </summary>
        public bool IncludeOnlyFaresWithAccountCodeMatch { get; set; }

        /// <summary>
        /// A collection of invoice remarks to add to the new booking file.
        /// </summary>
        public Collection<BookingFileInvoiceRemark> InvoiceRemarks { get; internal set; }

        /// <summary>
        /// Notepad entries to be added to the booking file.
        /// </summary>
        public Collection<BookingFileRemark> NotepadRemarks { get; internal set; }

        /// <summary>
        /// A collection of optional services to book in the booking file.
        /// </summary>
        public Collection<OptionalServiceBooking> OptionalServices { get; internal set; }

        /// <summary>
        /// OSI remarks to be added to the booking file.
        /// </summary>
        public Collection<BookingFileOtherSupplementaryInformation> OsiRemarks { get; internal set; }

        /// <summary>
        /// The passengers in the booking file.
        /// </summary>
        public Collection<Person> Passengers { get; internal set; }

        /// <summary>
        /// The payment to take in the host if applicable.
        /// </summary>
        public Payment Payment { get; set; }

        /// <summary>
        /// The phone numbers to be associated with the booking file.
        /// </summary>
        public Collection<BookingFilePhone> PhoneNumbers { get; internal set; }

        /// <summary>
        /// The account code used for private fare searching.
        /// </summary>
        public string PrivateFaresAccountCode { get; set; }

        /// <summary>
        /// To improve market coverage in Latin America and ensure that all contracted fares are
        /// searched for and used as a match to applicable customer desired itineraries provided as
        /// input, Fenvato introduced a new input block to match the Contract Codes (also
        /// referred to as Tour Codes) originally introduced by SITA. The Contract Code is 2 – 8
        /// alphanumeric characters in length.
        /// </summary>
        public string PrivateFaresContractCode { get; set; }

        /// <summary>
        /// The point of sale code to be used in the private fare search.
        /// </summary>
        public string PrivateFaresPcc { get; set; }

        /// <summary>
        /// If true, sets a queue placement on the booking file.
        /// </summary>
        public bool QueueBookingFile { get; set; }

        /// <summary>
        /// The booking category for the queue placement.
        /// </summary>
        public string QueueCategory { get; set; }

        /// <summary>
        /// The GDS queue to which to place the booking file.
        /// </summary>
        public Gds QueueGds { get; set; }

        /// <summary>
        /// The queue number to which the booking file should be placed.
        /// </summary>
        public int QueueNumber { get; set; }

        /// <summary>
        /// The primary point of sale code. This queue will contain the booking file.
        /// </summary>
        public string QueuePcc { get; set; }

        /// <summary>
        /// If true, agency private fares will be included in the fare search when storing fares.
        /// </summary>
        public bool SearchAgencyPrivateFares { get; set; }

        /// <summary>
        /// If true, airline private fares will be included in the fare search when storing fares.
        /// </summary>
        public bool SearchAirlinePrivateFares { get; set; }

        /// <summary>
        /// If true, published fares will be included in the fare search when storing fares. This
        /// value defaults to true unless SearchAirlinePrivateFares or SearchAgencyPrivateFares
        /// is true.
        /// </summary>
        public bool SearchPublishedFares
        {
            get
            {
                // An unset value reads as true unless a private fare type is searched.
                return searchPublishedFares ?? !(SearchAgencyPrivateFares || SearchAirlinePrivateFares);
            }

            set
            {
                searchPublishedFares = value;
            }
        }

        /// <summary>
        /// Calculates the number of passengers that should need seats. The count excludes
        /// infants-in-lap passengers. If seats are booked at a later time on an AirCreateReservation
        /// call then the NumberOfSeats attribute may need to be updated to keep the seat count.
        /// </summary>
        public int SeatCount
        {
            get
            {
                // Every passenger whose type is not Infant needs a seat. For example, two adults,
                // one child and one infant give 3.
                int seatCount = Passengers.Count(p => p.PassengerType != PassengerType.Infant);
                // This fallback is used only when there are no seat-taking passengers, for example
                // an empty list or infants only.
                if (seatCount == 0)
                {
                    // If no passengers require seats, default at the segment level
                    if (AirSegments != null && AirSegments.Count > 0)
                    {
                        // The seat count is specified at the segment level.
                        AirSegment segment = AirSegments.FirstOrDefault();
                        // AirSegments holds segments, but it can contain a null entry, and this
                        // check guards against that.
                        if (segment != null)
                        {
                            // The first segment's NumberOfSeats is used. Other segments are not
                            // consulted even if their seat counts differ.
                            seatCount = segment.NumberOfSeats;
                        }
                    }
                }

                // The result is 0 when there are no seat-taking passengers and no usable first
                // segment.
                return seatCount;
            }
        }

        /// <summary>
        /// Special service requests, if any, to be added to the booking file.
        /// </summary>
        public Collection<BookingFileProgrammaticSsr> Ssrs { get; internal set; }

        /// <summary>
        /// A value indicating whether to send a PricingCommand to store fares on the segments
        /// at the booking file creation. This should be set to true only if fares should be
        /// stored in the booking file, else set to false.
        /// </summary>
        public bool StoreFares { get; set; }

        /// <summary>
        /// The starting segment number in a series of segments to store fares on, typically done
        /// if there are different passenger types on the booking file. This value defaults to 1
        /// if StoreFares is true and this property is not set.
        /// </summary>
        public int StoreFaresFromSegment
        {
            get
            {
                // An unset value reads as 1 when StoreFares is true, otherwise the stored value is
                // returned as is.
                return StoreFares && storeFaresFromSegment == 0 ? 1 : storeFaresFromSegment;
            }

            set
            {
                // No range check is done here, so zero or negative values are accepted.
                storeFaresFromSegment = value;
            }
        }

        /// <summary>
        /// The ending segment number in a series of segments to store fares on, typically done
        /// if there are different passenger types on the booking file. If this is not set, then all
        /// of the segments from the starting point to the end of the itinerary will have fares stored.
        /// </summary>
        public int StoreFaresToSegment
        {
            get
            {
                // The stored value is returned as is. An unset value reads as 0.
                return storeFaresToSegment;
            }

            set
            {
                // No range check is done, and the value is not compared with
                // StoreFaresFromSegment.
                storeFaresToSegment = value;
            }
        }

        /// <summary>
        /// Issuance code for this ticket. Use WithTicket if the ticket is to be issued and Automatic
        /// if the ticket should be issued with a mix of both WithTicket and WithTicketAutomatic.
        /// </summary>
        public string TicketIssuanceCode { get; set; }

        /// <summary>
        /// Unassociated remarks to be added to the booking file.
        /// </summary>
        public Collection<BookingFileRemark> UnassociatedRemarks { get; internal set; }

        /// <summary>
        /// Adds a single invoice remark to the list of invoice remarks.
        /// </summary>
        /// <param name="bookingFileRemark">The invoice remark to add to the booking file.</param>
        public void AddInvoiceRemark(BookingFileInvoiceRemark bookingFileRemark)
        {
            // The setter is internal, so internal code can replace the collection with null. In
            // that case it is recreated before adding.
            if (InvoiceRemarks == null)
            {
                InvoiceRemarks = new Collection<BookingFileInvoiceRemark>();
            }

            // A null remark is silently ignored.
            if (bookingFileRemark != null)
            {
                InvoiceRemarks.Add(bookingFileRemark);
            }
        }

        /// <summary>
        /// Adds a collection of booking file remarks to the list of invoice remarks.
        /// </summary>
        /// <param name="bookingFileRemarks">The invoice remarks to add to the booking file.</param>
        public void AddInvoiceRemarks(Collection<BookingFileInvoiceRemark> bookingFileRemarks)
        {
            // A null or empty input is a no-op, and the target collection is left unchanged.
            if (bookingFileRemarks == null || bookingFileRemarks.Count <= 0)
            {
                return;
            }

            // Each item goes through AddInvoiceRemark, so null entries are skipped one by one.
            foreach (var bookingFileRemark in bookingFileRemarks)
            {
                AddInvoiceRemark(bookingFileRemark);
            }
        }

        /// <summary>
        /// Adds a single remark to the list of unassociated remarks.
        /// </summary>
        /// <param name="bookingFileRemark">The unassociated remark to add to the booking file</param>
        public void AddUnassociatedRemark(BookingFileRemark bookingFileRemark)
        {
            // The collection is recreated if internal code has set it to null.
            if (UnassociatedRemarks == null)
            {
                UnassociatedRemarks = new Collection<BookingFileRemark>();
            }

            // A null remark is silently ignored.
            if (bookingFileRemark != null)
            {
                UnassociatedRemarks.Add(bookingFileRemark);
            }
        }

        /// <summary>
        /// Adds a collection of booking file remarks to the list of unassociated remarks.
        /// </summary>
        /// <param name="bookingFileRemarks">The unassociated remarks to add to the booking file.</param>
        public void AddUnassociatedRemarks(Collection<BookingFileRemark> bookingFileRemarks)
        {
            // A null or empty input is a no-op.
            if (bookingFileRemarks == null || bookingFileRemarks.Count <= 0)
            {
                return;
            }

            foreach (var bookingFileRemark in bookingFileRemarks)
            {
                // Null entries are skipped by AddUnassociatedRemark.
                AddUnassociatedRemark(bookingFileRemark);
            }
        }

        /// <summary>
        /// Checks in advance if parameters are valid across the object model.
        /// </summary>
        public void ValidateParameters()
        {
            // The checks run in order and throw InvalidOperationException on the first failure, so
            // a caller sees only one problem at a time.
            if (QueueBookingFile)
            {
                // All three queue settings are required together. A queue number of zero or below
                // is rejected.
                if (QueueGds == Gds.UnknownOrMultiple || string.IsNullOrWhiteSpace(QueuePcc) || QueueNumber <= 0)
                {
                    throw new InvalidOperationException(
                        "To queue a booking file, the queue GDS, PCC and number must be set.");
                }
            }

            // Hotel rooms alone are enough to pass this check, but car segments alone are not.
            if (AirSegments.Count == 0 && HotelRooms.Count == 0)
            {
                throw new InvalidOperationException(
                    "At least one segment must be set.");
            }

            if (Passengers.Count == 0)
            {
                throw new InvalidOperationException(
                    "At least one passenger must be set.");
            }

            // At least one phone number is always required, whatever the segment types.
            if (PhoneNumbers.Count == 0)
            {
                throw new InvalidOperationException(
                    "At least one phone number must be set.");
            }

            // The issuance code is required only when air segments exist. A hotel-only file can
            // leave it empty.
            if (string.IsNullOrWhiteSpace(TicketIssuanceCode) && AirSegments.Count > 0)
            {
                throw new InvalidOperationException(
                    "The ticket issuance code must set when air segments are booked.");
            }

            // Car parameters are needed only when car segments exist.
            if (CarSegments.Count > 0 && CarBookingParameters == null)
            {
                throw new InvalidOperationException(
                    "Car booking parameters must be set when car segments are present.");
            }

            if (HotelRooms.Count > 0 && HotelBookingParameters == null)
            {
                throw new InvalidOperationException(
                    "Hotel booking parameters must be set when hotel rooms are present.");
            }

            // Left unset, SearchPublishedFares reads true when neither private flag is set, so
            // this fails only when it has been cleared and neither private flag is set.
            if (StoreFares && !SearchPublishedFares
                && !SearchAgencyPrivateFares && !SearchAirlinePrivateFares)
            {
                throw new InvalidOperationException(
                    "If stores fares is set to true, at least one fare type must be selected.");
            }

            // Either private fare type requires a non-blank PCC.
            if (SearchAgencyPrivateFares || SearchAirlinePrivateFares)
            {
                if (string.IsNullOrWhiteSpace(PrivateFaresPcc))
                {
                    throw new InvalidOperationException("The private fare PCC must be set to " +
                        "search for private fares.");
                }
            }

            // The account-code-only filter needs a non-blank account code.
            if (IncludeOnlyFaresWithAccountCodeMatch && string.IsNullOrWhiteSpace(PrivateFaresAccountCode))
            {
                throw new InvalidOperationException(
                    "The account code must be set to search exclusively for fares with account code match.");
            }

            // The combined total of exempt tax codes and country codes must not exceed 8. For
            // example, 5 tax codes plus 3 country codes is allowed, but 5 plus 4 is rejected. The
            // ExemptAllTaxes flag is not checked against these lists here.
            if (ExemptTaxCodes.Count + ExemptTaxCountryCodes.Count > 8)
            {
                throw new InvalidOperationException(
                    "The number of exempt taxes and country codes combined must be eight or less.");
            }
        }
    }
}
