using System;
using Fenvato.Smartpoint.Plugins.SmartCopy.Common;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Model
{
    /// <summary>
    /// Passive segment model
    /// </summary>
    public class PassiveSegment
    {
        /// <summary>
        /// Segment type
        /// </summary>
        public string SegmentType
        {
            get;set;
        }

        /// <summary>
        /// Text of the segment 
        /// </summary>
        public string Text
        {
            get;set;
        }

        /// <summary>
        /// Staet date
        /// </summary>
        public DateTime StartDate
        {
            // Left at DateTime.MinValue when no start date is set, so callers that need a real
            // date must check for that value.
            get;set;
        }

        /// <summary>
        /// End date of the event
        /// </summary>
        public DateTime EndDate
        {
            // Also defaults to DateTime.MinValue; nothing here makes sure it falls on or after
            // StartDate.
            get; set;
        }

        /// <summary>
        /// Total price of hte service
        /// </summary>
        public Fenvato.Smartpoint.Plugins.SmartCopy.Common.Money Price { get; set; }

        /// <summary>
        /// status of the segment
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// From location of the segment
        /// </summary>
        public string FromLocation
        {
            get; set;
        }

        /// <summary>
        /// To location
        /// </summary>
        public string ToLocation
        {
            get; set;
        }

        /// <summary>
        /// Total number of nights hotels and car hires
        /// </summary>
        public int Nights
        {
            // Stays 0 when the segment has no night count, for example a segment that is neither a
            // hotel nor a car hire.
            get; set;
        }

        /// <summary>
        /// Total number of guets in room
        /// </summary>
        public int Pax
        {
            // Stays 0 when no guest count is set.
            get; set;
        }

        /// <summary>
        /// vendor information
        /// </summary>
        public string Vendor
        {
            get; set;
        }
    }
}
