/*
 * Ticket record: number, issue data, coupon count, linked journey and traveler references,
 * advisories and a coded status. The reference and advisory lists are created empty in the
 * constructor, so new instances never hold null lists. IsExchanged is derived from Status by
 * comparing it with a fixed set of ticketing status codes.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Enums;
    using Interfaces.Common;

    public class Ticketing : ITicketing
    {
        /// <summary>
        /// Status codes that mark a ticket as exchanged; the comparison in IsExchanged is against
        /// these exact upper-case strings.
        /// </summary>
        private readonly string[] OverridableTicketingStatus = { "6.TIS", "7.TIS", "8.TIS", "9.TIS", "10.TIS", "11.TIS" };

        /// <summary>
        /// Creates the three lists up front so callers can add items without null checks.
        /// </summary>
        public Ticketing()
        {
            JourneyRefNumber = new List<string>();
            TravelerRefNumber = new List<string>();
            TicketAdvisory = new List<FreeText>();
        }

        public string TicketNumber { get; set; }

        public string FormType { get; set; }

        public DateTime? IssueDateTime { get; set; }

        public string IssueLocation { get; set; }

        public IList<string> JourneyRefNumber { get; set; }

        public string NumberOfCoupons { get; set; }

        public bool? ReverseTktgSegmentsInd { get; set; }

        public DateTime? TicketTimeLimit { get; set; }

        public IList<string> TravelerRefNumber { get; set; }

        /// <summary>
        /// RCH 3.4 TicketType. 
        /// </summary>
        public string TicketType { get; set; }

        public TicketingStatus Status { get; set; }

        public IList<FreeText> TicketAdvisory { get; set; }

        public string TrafficType { get; set; }

        public float SalesAmount { get; set; }

        public string TicketingSequenceNumber { get; set; }   

        public bool IsExchanged
        {
            get
            {
                // False when Status is null; otherwise Id is upper-cased and checked first, so Id
                // "7.tis" gives true, and Value is only consulted when Id does not match.
                return (Status != null && (OverridableTicketingStatus.Contains(Status.Id.ToUpper()) || OverridableTicketingStatus.Contains(Status.Value.ToUpper())));
            }
        }
    }
}
