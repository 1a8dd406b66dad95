/*
 * Exposes a BookingFile through IBookingFile and reads each property live from the wrapped
 * instance. Construction goes only through Create, which turns a null booking file into a null
 * wrapper instead of a wrapper that would throw on first access. Phone numbers and the ticket
 * issue are wrapped again into their interface types on every read.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData;

namespace Fenvato.SmartpointClient.Models.Wrappers
{
    public class BookingFileWrapper : IBookingFile
    {
        /// <summary>
        /// Never null, because the only constructor is private and Create returns early on null.
        /// </summary>
        private readonly BookingFile bookingFile;

        private BookingFileWrapper(BookingFile bookingFile)
        {
            this.bookingFile = bookingFile;
        }

        public static BookingFileWrapper Create(BookingFile bookingFile)
        {
            if (bookingFile == null)
            {
                return null;
            }

            return new BookingFileWrapper(bookingFile);
        }

        public bool BookingFileContainsNoData => bookingFile.BookingFileContainsNoData;

        public ReadOnlyCollection<ClientFileAssociation> ClientFileAssociations =>
            bookingFile.ClientFileAssociations;

        public string CurrentAgencyPcc => bookingFile.CurrentAgencyPcc;

        public Address CustomerAddress => bookingFile.CustomerAddress;

        public Address DeliveryAddress => bookingFile.DeliveryAddress;

        public ReadOnlyCollection<BookingFileEmailAddress> EmailAddresses => bookingFile.EmailAddresses;

        public FormOfPayment FormOfPayment => bookingFile.FormOfPayment;

        public string IataNumber => bookingFile.IataNumber;

        public string OwningAgencyPcc => bookingFile.OwningAgencyPcc;

        public ReadOnlyCollection<Person> Passengers => bookingFile.Passengers;

        /// <summary>
        /// Each read builds a new list of fresh BookingFilePhoneWrapper objects, so instances
        /// differ between calls. For example, two phones yield a new two-element collection every
        /// time.
        /// </summary>
        public ReadOnlyCollection<IBookingFilePhone> PhoneNumbers =>
            new ReadOnlyCollection<IBookingFilePhone>(bookingFile.PhoneNumbers
                .Select(ph => (IBookingFilePhone)new BookingFilePhoneWrapper(ph)).ToList());

        public string PostScript => bookingFile.PostScript;

        public ReadOnlyCollection<BookingFileRemark> Remarks => bookingFile.Remarks;

        public ReadOnlyCollection<Segment> Segments => bookingFile.Segments;

        /// <summary>
        /// A new ticket-issue wrapper is created on each access; null is returned when the
        /// underlying TicketIssue is null.
        /// </summary>
        public IBookingFileTicketIssue TicketIssue => bookingFile.TicketIssue == null
            ? null
            : new BookingFileTicketIssueWrapper(bookingFile.TicketIssue);
    }
}
