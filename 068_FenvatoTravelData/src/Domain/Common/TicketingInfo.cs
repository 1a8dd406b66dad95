/*
 * Groups ticketing details such as ticket number, deadline and status as plain properties. Every
 * setter is internal, so values come from code in the same assembly, and nullable properties stay
 * null when never supplied.
 */
using System;

namespace Fenvato.TravelData.Domain.Common
{
    public class TicketingInfo
    {
        #region public properties

        public string ElectronicTicketNumber { get; internal set; }

        public string MiscellanousCode { get; internal set; }

        public DateTime? MustTicketByDateAndTime { get; internal set; }

        public string PseudoCityCode { get; internal set; }

        public DateTime? RequestedDate { get; internal set; }

        public bool? ReverseSegments { get; internal set; }

        public string SegmentKey { get; internal set; }

        public string Status { get; internal set; }

        public int? TimeLimitMinutes { get; internal set; }

        public string TravelerReferenceNumber { get; internal set; }

        public string Type { get; internal set; }

        #endregion
    }
}
