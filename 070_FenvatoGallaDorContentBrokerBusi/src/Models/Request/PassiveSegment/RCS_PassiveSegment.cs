/*
 * Models passive rail segments: RailSegment holds class, start and end times, endpoints, status,
 * seat count, journey and leg numbers and trip flags. The request types wrap one segment with an
 * integer GDS selector and the end-transact and MIR-skip flags, and the update variant also names
 * which segment to change.
 */
using System;
using Gds = Fenvato.TravelData.Gds;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Request.PassiveSegment
{
    public class RailSegment
    {
        public string ClassOfService { get; set; }

        public DateTime StartDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public string Origin { get; set; } //3 city, station code, or description

        public string Destination { get; set; } //3 city, station code, or description

        public Status Status { get; set; }

        public string PassiveSegmentStatusDecoded { get; set; }

        public int NumberOfSeats { get; set; }

        public int JourneyNumber { get; set; }

        public int LegNumber { get; set; }

        public bool IsRoundTrip { get; set; }

        public bool IsReturn { get; set; }

        public bool IsDomestic { get; set; }

        public bool IsTicketImageAvailable { get; set; }

        public string ConfirmationNumber { get; set; }
    }

    public class RequestPassiveSegmentBooking : BaseRequest
    {
        public string BookingId { get; set; }
    }

    public class TurSegmentRequest : BaseRequest
    {
        //This is used to communicate back and forth with the BFF & Controller to support Elsavan and Garrino through the middle end
        public int Gds { get; set; }
        
        /// <summary>
        /// Converts the integer received from callers by a plain cast, which does not check that
        /// the value is a defined member.
        /// </summary>
        public Gds GdsEnum => (Gds) Gds;
        
        public RailSegment RailSegment { get; set; }

        public bool EndTransactAlways { get; set; }

        public bool SkipMIRIssue { get; set; }
    }

    public class TurSegmentUpdateRequest : TurSegmentRequest
    {
        /// <summary>
        /// Identifies the existing segment that the carried RailSegment should replace.
        /// </summary>
        public int SegmentToUpdate { get; set; }
    }
}
