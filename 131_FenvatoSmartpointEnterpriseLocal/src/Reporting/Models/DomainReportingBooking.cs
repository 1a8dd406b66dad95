/*
 * Wraps one ReportingBookingModel, which validation requires to be non-null.
 */
using System.ComponentModel.DataAnnotations;

namespace Fenvato.Smartpoint.Enterprise.LocalModels.Reporting.Models
{
    public class DomainReportingBooking
    {
        [Required]
        public ReportingBookingModel ReportingBooking { get; set; }

    }
}
