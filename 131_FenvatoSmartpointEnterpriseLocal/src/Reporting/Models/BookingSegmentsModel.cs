/*
 * Holds one segment of a reporting booking, with vendor codes, endpoints, string dates and times,
 * and connection flags. Under DataAnnotations validation, each string marked Required with empty
 * strings allowed must be non-null but may be empty.
 */
using System.ComponentModel.DataAnnotations;

namespace Fenvato.Smartpoint.Enterprise.LocalModels.Reporting.Models
{
    public class BookingSegmentsModel: BaseEntityModel
    {
        public int SegmentNumber { get; set; }
        /// <summary>
        /// Validator rejects null here but accepts "", so callers can send an empty string when no
        /// air vendor applies.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        public string AirVendorCode { get; set; }
        [Required(AllowEmptyStrings = true)]
        public string RailVendorCode { get; set; }
        [Required(AllowEmptyStrings = true)]
        public string SupplierCode { get; set; }
        [Required(AllowEmptyStrings = true)]
        public string StartPoint { get; set; }
        [Required(AllowEmptyStrings = true)]
        public string EndPoint { get; set; }
        [Required(AllowEmptyStrings = true)]
        public string StartDate { get; set; }
        [Required(AllowEmptyStrings = true)]
        public string StartTime { get; set; }
        [Required(AllowEmptyStrings = true)]
        public string EndDate { get; set; }
        [Required(AllowEmptyStrings = true)]
        public string EndTime { get; set; }
        [Required(AllowEmptyStrings = true)]
        public string BookingClass { get; set; }
        /// <summary>
        /// Plain int, so it reads 0 when not set.
        /// </summary>
        public int FlightNumber { get; set; }
        public string TicketLink { get; set; }
        
        public bool ConnectionFrom { get; set; }
        public bool ConnectionTo { get; set; }
        public string Origin { get; set; }
        public string Destination { get; set; }
        public long? ReportingBookingIdFky {get;set;}
    }
}
