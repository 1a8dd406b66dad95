/*
 * Flat record of one issued ticket: ticket numbers, passenger names, fare totals kept as strings,
 * forms of payment, segments, taxes, endorsements and issuing-agent details. Most list properties
 * start empty, TourCode starts as an empty string and GenQuoteInfo starts as a new object, so
 * callers can add to them without null checks.
 */
using System;
using System.Collections.Generic;
using Fenvato.TravelData.Air;

namespace Fenvato.TravelData.Air
{
public class TicketData
    {
        /// <summary>
        /// Starts at 1, a single ticket, while HasConjuctionTicket defaults to false; nothing in
        /// this class keeps the two in step.
        /// </summary>
        public int ConjuctionTicketCount { get; set; } = 1;
        public List<TicketSegmentInfo> TicketSegments { get; set; } = new List<TicketSegmentInfo>();
        public List<FormOfPayment> FormofPayments { get; set; } = new List<FormOfPayment>();
        public List<string> Endorsements { get; set; } = new List<string>();
        public List<AirTax> Taxes { get; set; } = new List<AirTax>();
        public string TourCode { get; set; } = string.Empty;
        public TicketGenQuoteInfo GenQuoteInfo { get; set; } = new TicketGenQuoteInfo();

        public TicketData()
        {

        }
        public string AirlineCode { get; set; }
        public string TicketNumber { get; set; }
        public string LastTicketNumber { get; set; }
        public string PlatingCarrier { get; set; }
        public DateTime VendorIssueDate { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        public string Currency { get; set; }
        public string TotalFare { get; set; }
        public bool HasConjuctionTicket { get; set; }
        public string TicketDate { get; set; }
        public Person Passenger { get; set; }
        public string FareConstruction { get; set; }
        public bool IsExchangedTicket { get; set; }
        public string ExchangedTicket { get; set; }

        public string PCC { get; set; }
        public string TravAgntID { get; set; }
        /// <summary>
        /// Unlike the other lists, this one has no initializer, so it is null until assigned and
        /// must be checked before enumerating.
        /// </summary>
        public List<PassengerFacilityCharge> PassengerFacilityCharges { get; set; }
    }
}
