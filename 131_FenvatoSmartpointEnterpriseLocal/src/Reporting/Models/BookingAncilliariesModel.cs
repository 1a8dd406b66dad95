/*
 * Ancillary line with amount and currency, held in ReportingBookingModel.BookingAncilliaries;
 * ReportingBookingIdFky may be null.
 */
namespace Fenvato.Smartpoint.Enterprise.LocalModels.Reporting.Models
{
    public class BookingAncilliariesModel: BaseEntityModel
    {
        public string AncilliarieCode { get; set; }
        public string AncilliarieValue { get; set; }
        public decimal TotalAmount { get; set; }
        public string Currency { get; set; }
        public long? ReportingBookingIdFky { get; set; }
    }
}
