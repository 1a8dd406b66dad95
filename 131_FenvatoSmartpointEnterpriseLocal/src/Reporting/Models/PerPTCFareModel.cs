/*
 * Fare totals for one passenger type code: passenger count, base fare, tax, total and currency,
 * with a nullable ReportingBookingIdFky.
 */
namespace Fenvato.Smartpoint.Enterprise.LocalModels.Reporting.Models
{
    public class PerPTCFareModel: BaseEntityModel
    {
        public string PTC { get; set; }
        public int NumberOfPassengers { get; set; }
        public decimal TotalBaseFareAmt { get; set; }
        public decimal TotalTaxAmt { get; set; }
        public decimal TotalAmount { get; set; }
        public string Currency { get; set; }
        public long? ReportingBookingIdFky { get; set; }
    }
}
