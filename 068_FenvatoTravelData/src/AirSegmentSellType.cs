using System;
using Fenvato.TravelData;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Air Segment Sell Type
    /// </summary>
    public enum AirSegmentSellType
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown,
        /// <summary>
        /// Secure Sold
        /// </summary>
        SecureSold,
        /// <summary>
        /// Last Seat Sold
        /// </summary>
        LastSeatSold,
        /// <summary>
        /// Guaranteed Sold
        /// </summary>
        GuaranteedSold, 
        /// <summary>
        /// Super Guaranteed Sold
        /// </summary>
        SuperGuaranteedSold,
        /// <summary>
        /// Passive Segment
        /// </summary>
        PassiveSegment,
        /// <summary>
        /// Interactively Waitlisted
        /// </summary>
        InteractivelyWaitlisted,
        /// <summary>
        /// Pending
        /// </summary>
        Pending,
        /// <summary>
        /// Acknowledged
        /// </summary>
        Acknowledged
    }
}
