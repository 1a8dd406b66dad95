/*
 * Presents a BookingFileTicketIssue through IBookingFileTicketIssue as a read-only view,
 * forwarding each property to the wrapped object on every access, so changes to that object show
 * through.
 */
using System;
using Fenvato.TravelData;

namespace Fenvato.SmartpointClient.Models.Wrappers
{
    public class BookingFileTicketIssueWrapper : IBookingFileTicketIssue
    {
        private readonly BookingFileTicketIssue bookingFileTicketIssue;

        /// <summary>
        /// The wrapped object is stored as given; a null argument is accepted here, but every later
        /// property access then throws NullReferenceException.
        /// </summary>
        public BookingFileTicketIssueWrapper(BookingFileTicketIssue bookingFileTicketIssue)
        {
            this.bookingFileTicketIssue = bookingFileTicketIssue;
        }

        public DateTime ActionDateTime => bookingFileTicketIssue.ActionDateTime;
        public bool ActionDateTimeIsDateOnly => bookingFileTicketIssue.ActionDateTimeIsDateOnly;
        public string BranchPcc => bookingFileTicketIssue.BranchPcc;
        public string InternalAccountNumber => bookingFileTicketIssue.InternalAccountNumber;
        public TicketIssuance IssuanceType => bookingFileTicketIssue.IssuanceType;
        public string Text => bookingFileTicketIssue.Text;
        public IataLocation TicketAtAirport => bookingFileTicketIssue.TicketAtAirport;
        public AirVendor TicketByCarrier => bookingFileTicketIssue.TicketByCarrier;
        public bool TicketHaveBeenIssued => bookingFileTicketIssue.TicketHaveBeenIssued;
    }
}
