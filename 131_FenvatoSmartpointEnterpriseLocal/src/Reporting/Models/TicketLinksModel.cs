/*
 * Ticket link tied to passenger, journey and segment references; these four strings must be
 * non-null for validation but may be empty, and ReportingBookingIdFky may be null.
 */
using System.ComponentModel.DataAnnotations;

namespace Fenvato.Smartpoint.Enterprise.LocalModels.Reporting.Models
{
    public class TicketLinksModel: BaseEntityModel
    {
        [Required(AllowEmptyStrings = true)]
        public string TicketLink { get; set; }
        [Required(AllowEmptyStrings = true)]
        public string PassengerRef { get; set; }
        [Required(AllowEmptyStrings = true)]
        public string JourneyRef { get; set; }
        [Required(AllowEmptyStrings = true)]
        public string SegmentRef { get; set; }
        public long? ReportingBookingIdFky { get; set; }
    }
}
