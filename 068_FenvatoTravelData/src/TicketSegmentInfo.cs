using System;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Detailed information about individual flight segments/coupons in a ticket.
    /// </summary>
    public sealed class TicketSegmentInfo
    {
        /// <summary>
        /// Conjunctive ticket segment sequence number.
        /// </summary>
        public int ConjuctionTicketSequenceNumber { get; set; } = 1;

        /// <summary>
        /// Coupon status.
        /// </summary>
        public string CouponStatus { get; set; }

        /// <summary>
        /// Marketing carrier code.
        /// </summary>
        public string CarrierCode { get; set; }

        /// <summary>
        /// Flight number.
        /// </summary>
        public int FlightNumber { get; set; }

        /// <summary>
        /// True if this is an open flight segment, false otherwise.
        /// </summary>
        public bool IsOpenSegment { get; set; }

        /// <summary>
        /// Class of service for this segment.
        /// </summary>
        public string ClassOfService { get; set; }

        /// <summary>
        /// The date and time of departure.
        /// </summary>
        public string DepartureTime { get; set; }

        /// <summary>
        /// Origin airport code.
        /// </summary>
        public string OriginAirport { get; set; }

        /// <summary>
        /// Destination airport code.
        /// </summary>
        public string DestinationAirport { get; set; }

        /// <summary>
        /// Flight status.
        /// </summary>
        public string FlightStatus { get; set; }

        /// <summary>
        /// The fare basis code.
        /// </summary>
        public string FareBasisCode { get; set; }

        /// <summary>
        /// Segment/coupon number.
        /// </summary>
        public int CouponNumber { get; set; }

        /// <summary>
        /// Currency used.
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// The fare for this coupon, i.e. the sale fare/amount paid by the itinerary holder.
        /// </summary>
        public string CouponFare { get; set; }

        /// <summary>
        /// The checked bag allowance, i.e. 2 pieces.
        /// </summary>
        public string Baggage { get; set; }

        /// <summary>
        /// The valid from date.
        /// </summary>
        public DateTime? CouponNotValidBefore { get; set; }

        /// <summary>
        /// The valid to date.
        /// </summary>
        public DateTime? CouponNotValidAfter { get; set; }

        /// <summary>
        /// Stop over indicator.
        /// </summary>
        public string StopOverIndicator { get; set; }

        /// <summary>
        /// Ticketing designator associated with the fare/coupon.
        /// </summary>
        public string TicketingDesignator { get; set; }

        /// <summary>
        /// Fare basis ticketing designator associated with the fare/coupon.
        /// </summary>
        public string FareBasisTicketingDesignator { get; set; }

        /// <summary>
        /// The departure date.
        /// </summary>
        public DateTime DepartureDate { get; set; }

        /// <summary>
        /// Baggage allowance.
        /// </summary>
        public string BaggageAllowance { get; set; }

        /// <summary>
        /// Baggage allowance code.
        /// </summary>
        public string BaggageAllowanceCode { get; set; }

        /// <summary>
        /// Route number.
        /// </summary>
        public string Route { get; set; }

        /// <summary>
        /// Ticket number.
        /// </summary>
        public string TicketNumber { get; set; }
    }
}
