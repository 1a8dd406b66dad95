/*
 * Per-segment ticket record with ticket, passenger and sequence identifiers and a sales amount,
 * copyable through ICloneable.
 */
using System;

namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    public class SegmentTicket : ICloneable
    {
        public string TicketKey { get; set; }

        public string FormType { get; set; }

        public string TicketType { get; set; }

        public string TicketBranch { get; set; }

        public string TicketNumber { get; set; }

        public string PassengerNumber { get; set; }

        public string ProductType { get; set; }

        public string TrafficType { get; set; }

        public float SalesAmount { get; set; }

        public string SequenceNumber { get; set; }

        public string TicketSequenceNumber { get; set; }

        public string TravelerRefNumber { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. Every property is a string or a float, so
        /// reassigning a property on the copy leaves the source unchanged.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
