using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Domain.Services;

namespace Fenvato.TravelData
{
    /// <summary>
    /// A booking file (PNR) as the host returned it: passengers, segments, remarks, SSRs and OSIs,
    /// contact data, form of payment, ticketing, filed fares and the retrieval state. The
    /// factories fill it from a host answer; the related <c>BookingFile*</c> classes describe its
    /// items.
    /// </summary>
    public partial class BookingFile
    {
        public BookingFile()
        {
            PassengerList = new List<Person>();
            SegmentList = new List<Segment>();
            Remarks = new ReadOnlyCollection<BookingFileRemark>(new List<BookingFileRemark>());
            ItineraryRemarks = new BookingFileCollection<BookingFileRemark>();
            InvoiceRemarks = new BookingFileCollection<BookingFileRemark>();
            VendorRemarks = new BookingFileCollection<BookingFileVendorRemark>();
            ProgrammaticSsrs = new BookingFileCollection<BookingFileProgrammaticSsr>();
            ManualSsrs = new BookingFileCollection<BookingFileManualSsr>();
            OtherSupplementaryInformationRemarks = new BookingFileCollection<BookingFileOtherSupplementaryInformation>();
            EmailAddresses = new BookingFileCollection<BookingFileEmailAddress>();
            PhoneNumbers = new BookingFileCollection<BookingFilePhone>();
            VendorLocators = new BookingFileCollection<BookingFileVendorLocator>();
            Reminders = new BookingFileCollection<BookingFileReminder>();
            BookingFileLinks = new BookingFileCollection<BookingFileLink>();
            ClientFileAssociations = new BookingFileCollection<ClientFileAssociation>();
            SeatAllocations = new BookingFileCollection<SeatAllocation>();
            FiledFares = new BookingFileCollection<AirFiledFareQuote>();
            CustomCheckRules = new BookingFileCollection<CustomCheckRule>();
            CorporateIdentificationLines = new BookingFileCollection<CorporateIdentification>();
            OptionalServices = new BookingFileCollection<Domain.Services.OptionalService>();
            GlobalAccessUntranslatableItems = new BookingFileCollection<string>();
            RetrievalErrors = new BookingFileCollection<string>();
            QueueInformation = new QueueInfo();
            TicketIssue = new BookingFileTicketIssue();
            BookingFileRetrievedDateTime = DateTime.Now;
        }

        #region Identification and state

        /// <summary>The record locator; empty for a booking file not yet ended.</summary>
        public string RecordLocator { get; internal set; }

        /// <summary>The universal record (customer) identifier of the booking file.</summary>
        public string CustomerId { get; internal set; }

        public string CurrentAgencyPcc { get; internal set; }

        public string OwningAgencyPcc { get; internal set; }

        public string IataNumber { get; internal set; }

        public string PostScript { get; internal set; }

        /// <summary>When the booking file was read from the host.</summary>
        public DateTime BookingFileRetrievedDateTime { get; internal set; }

        /// <summary>True when the host answered that there is no booking file to show.</summary>
        public bool BookingFileContainsNoData { get; internal set; }

        /// <summary>True when the booking file holds neither passengers nor segments.</summary>
        public bool IsEmpty
        {
            get { return PassengerList.Count == 0 && SegmentList.Count == 0; }
        }

        /// <summary>True when the host reported filed fare data for this booking file.</summary>
        public bool FareDataExistsInd { get; internal set; }

        /// <summary>True when the booking file was taken from a queue.</summary>
        public bool IsFromQueue { get; internal set; }

        public QueueInfo QueueInformation { get; internal set; }

        /// <summary>Text of the host's simultaneous-changes warning, if it gave one.</summary>
        public string SimultaneousUpdateText { get; internal set; }

        /// <summary>Errors that the host returned with the booking file.</summary>
        public BookingFileCollection<string> RetrievalErrors { get; internal set; }

        public bool RetrievalErrorOccurred
        {
            get { return RetrievalErrors.Count > 0; }
        }

        #endregion

        #region Passengers

        /// <summary>The passengers in booking file order.</summary>
        public List<Person> PassengerList { get; internal set; }

        /// <summary>The passengers; the collection edits <see cref="PassengerList"/>.</summary>
        public BookingFileCollection<Person> Passengers
        {
            get { return new BookingFileCollection<Person>(PassengerList); }
        }

        #endregion

        #region Segments

        /// <summary>The segments in itinerary order.</summary>
        public List<Segment> SegmentList { get; internal set; }

        /// <summary>The segments; the collection edits <see cref="SegmentList"/>.</summary>
        public BookingFileCollection<Segment> Segments
        {
            get { return new BookingFileCollection<Segment>(SegmentList); }
        }

        public ReadOnlyCollection<AirSegment> AirSegments
        {
            get { return SegmentList.OfType<AirSegment>().ToList().AsReadOnly(); }
        }

        public ReadOnlyCollection<HotelSegment> HotelSegments
        {
            get { return SegmentList.OfType<HotelSegment>().ToList().AsReadOnly(); }
        }

        public ReadOnlyCollection<CarRentalSegment> CarRentalSegments
        {
            get { return SegmentList.OfType<CarRentalSegment>().ToList().AsReadOnly(); }
        }

        public ReadOnlyCollection<CruiseSegment> CruiseSegments
        {
            get { return SegmentList.OfType<CruiseSegment>().ToList().AsReadOnly(); }
        }

        public BookingFileCollection<SeatAllocation> SeatAllocations { get; internal set; }

        public BookingFileCollection<BookingFileVendorLocator> VendorLocators { get; internal set; }

        #endregion

        #region Remarks, SSRs and OSIs

        /// <summary>General (notepad) remarks.</summary>
        public ReadOnlyCollection<BookingFileRemark> Remarks { get; internal set; }

        /// <summary>Remarks that belong to a segment of the itinerary.</summary>
        public BookingFileCollection<BookingFileRemark> ItineraryRemarks { get; internal set; }

        public BookingFileCollection<BookingFileRemark> InvoiceRemarks { get; internal set; }

        public BookingFileCollection<BookingFileVendorRemark> VendorRemarks { get; internal set; }

        public BookingFileCollection<BookingFileProgrammaticSsr> ProgrammaticSsrs { get; internal set; }

        public BookingFileCollection<BookingFileManualSsr> ManualSsrs { get; internal set; }

        public BookingFileCollection<BookingFileOtherSupplementaryInformation> OtherSupplementaryInformationRemarks { get; internal set; }

        public BookingFileCollection<BookingFileReminder> Reminders { get; internal set; }

        public BookingFileCollection<BookingFileLink> BookingFileLinks { get; internal set; }

        public BookingFileCollection<CustomCheckRule> CustomCheckRules { get; internal set; }

        public BookingFileCollection<CorporateIdentification> CorporateIdentificationLines { get; internal set; }

        public BookingFileCollection<ClientFileAssociation> ClientFileAssociations { get; internal set; }

        /// <summary>Booking file items that the host could not translate, as text.</summary>
        public BookingFileCollection<string> GlobalAccessUntranslatableItems { get; internal set; }

        public BookingFileCollection<Domain.Services.OptionalService> OptionalServices { get; internal set; }

        #endregion

        #region Contact, payment and ticketing

        public Address CustomerAddress { get; internal set; }

        public Address DeliveryAddress { get; internal set; }

        public Address BillingAddress { get; internal set; }

        public BookingFileCollection<BookingFileEmailAddress> EmailAddresses { get; internal set; }

        public BookingFileCollection<BookingFilePhone> PhoneNumbers { get; internal set; }

        public FormOfPayment FormOfPayment { get; set; }

        public BookingFileTicketIssue TicketIssue { get; internal set; }

        public BookingFileCollection<AirFiledFareQuote> FiledFares { get; internal set; }

        #endregion

        public override string ToString()
        {
            return string.Format("{0}: {1} passengers, {2} segments", RecordLocator, PassengerList.Count, SegmentList.Count);
        }
    }
}
