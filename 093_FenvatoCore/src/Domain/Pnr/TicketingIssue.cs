/*
 * Holds one ticketing arrangement: its type, an action date and time with a flag for date-only
 * values, airport, carrier and branch codes, an account number and free text.
 */
using System;

namespace Fenvato.Core.Domain.Pnr
{
    /// <summary>
    /// The ticketing arrangement of the reservation.
    /// </summary>
    public class TicketingIssue
    {
        public TicketingType TicketingType { get; set; }
        public DateTime ActionDateTime { get; set; }
        public bool ActionDateTimeIsDateOnly { get; set; }
        public string AirportCode { get; set; }
        public string CarrierCode { get; set; }
        public string BranchPcc { get; set; }
        public string InternatinalAccountNumber { get; set; }
        public string Text { get; set; }
    }
}
