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
    public class BookingFile
    {
        public BookingFile()
        {
            PassengerList = new List<Person>();
            SegmentList = new List<Segment>();
            Remarks = new ReadOnlyCollection<BookingFileRemark>(new List<BookingFileRemark>());
            ItineraryRemarks = new Collection<BookingFileRemark>();
            InvoiceRemarks = new Collection<BookingFileInvoiceRemark>();
            VendorRemarks = new Collection<BookingFileVendorRemark>();
            ProgrammaticSsrs = new Collection<BookingFileProgrammaticSsr>();
            ManualSsrs = new Collection<BookingFileManualSsr>();
            OtherSupplementaryInformationRemarks = new Collection<BookingFileOtherSupplementaryInformation>();
            EmailAddresses = new Collection<BookingFileEmailAddress>();
            PhoneNumbers = new Collection<BookingFilePhone>();
            VendorLocators = new Collection<BookingFileVendorLocator>();
            Reminders = new Collection<BookingFileReminder>();
            BookingFileLinks = new Collection<BookingFileLink>();
            ClientFileAssociations = new Collection<ClientFileAssociation>();
            SeatAllocations = new Collection<SeatAllocation>();
            FiledFares = new Collection<AirFiledFareQuote>();
            CustomCheckRules = new Collection<CustomCheckRule>();
            CorporateIdentificationLines = new Collection<CorporateIdentification>();
            OptionalServices = new Collection<OptionalService>();
            GlobalAccessUntranslatableItems = new Collection<string>();
            RetrievalErrors = new Collection<string>();
            QueueInformation = new QueueInfo();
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
        public Collection<string> RetrievalErrors { get; internal set; }

        public bool RetrievalErrorOccurred
        {
            get { return RetrievalErrors.Count > 0; }
        }

        #endregion

        #region Passengers

        /// <summary>The passengers in booking file order.</summary>
        public List<Person> PassengerList { get; internal set; }

        /// <summary>The passengers; the collection edits <see cref="PassengerList"/>.</summary>
        public Collection<Person> Passengers
        {
            get { return new Collection<Person>(PassengerList); }
        }

        #endregion

        #region Segments

        /// <summary>The segments in itinerary order.</summary>
        public List<Segment> SegmentList { get; internal set; }

        /// <summary>The segments; the collection edits <see cref="SegmentList"/>.</summary>
        public Collection<Segment> Segments
        {
            get { return new Collection<Segment>(SegmentList); }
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

        public Collection<SeatAllocation> SeatAllocations { get; internal set; }

        public Collection<BookingFileVendorLocator> VendorLocators { get; internal set; }

        #endregion

        #region Remarks, SSRs and OSIs

        /// <summary>General (notepad) remarks.</summary>
        public ReadOnlyCollection<BookingFileRemark> Remarks { get; internal set; }

        /// <summary>Remarks that belong to a segment of the itinerary.</summary>
        public Collection<BookingFileRemark> ItineraryRemarks { get; internal set; }

        public Collection<BookingFileInvoiceRemark> InvoiceRemarks { get; internal set; }

        public Collection<BookingFileVendorRemark> VendorRemarks { get; internal set; }

        public Collection<BookingFileProgrammaticSsr> ProgrammaticSsrs { get; internal set; }

        public Collection<BookingFileManualSsr> ManualSsrs { get; internal set; }

        public Collection<BookingFileOtherSupplementaryInformation> OtherSupplementaryInformationRemarks { get; internal set; }

        public Collection<BookingFileReminder> Reminders { get; internal set; }

        public Collection<BookingFileLink> BookingFileLinks { get; internal set; }

        public Collection<CustomCheckRule> CustomCheckRules { get; internal set; }

        public Collection<CorporateIdentification> CorporateIdentificationLines { get; internal set; }

        public Collection<ClientFileAssociation> ClientFileAssociations { get; internal set; }

        /// <summary>Booking file items that the host could not translate, as text.</summary>
        public Collection<string> GlobalAccessUntranslatableItems { get; internal set; }

        public Collection<OptionalService> OptionalServices { get; internal set; }

        #endregion

        #region Contact, payment and ticketing

        public Address CustomerAddress { get; internal set; }

        public Address DeliveryAddress { get; internal set; }

        public Address BillingAddress { get; internal set; }

        public Collection<BookingFileEmailAddress> EmailAddresses { get; internal set; }

        public Collection<BookingFilePhone> PhoneNumbers { get; internal set; }

        public FormOfPayment FormOfPayment { get; set; }

        public BookingFileTicketIssue TicketIssue { get; internal set; }

        public Collection<AirFiledFareQuote> FiledFares { get; internal set; }

        #endregion

        public override string ToString()
        {
            return string.Format("{0}: {1} passengers, {2} segments", RecordLocator, PassengerList.Count, SegmentList.Count);
        }
    }
}
