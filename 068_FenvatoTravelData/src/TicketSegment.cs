using System;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents the segment number for an itinerary.
    /// </summary>
    public sealed class TicketSegment
    {
        /// <summary>
        /// The coupon number.
        /// </summary>
        public int CouponNumber { get; set; }

        /// <summary>
        /// The segment number.
        /// </summary>
        public int SegmentNumber { get; set; }

        /// <summary>
        /// The date in which the ticket/coupon is not valid before.
        /// </summary>
        public DateTime? NotValidBefore { get; set; }

        /// <summary>
        /// The date in which the ticket/coupon is not valid after.
        /// </summary>
        public DateTime? NotValidAfter { get; set; }
    }
}
