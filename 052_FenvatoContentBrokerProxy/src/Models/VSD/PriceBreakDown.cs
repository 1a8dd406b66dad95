/*
 * Prices for one passenger type: per-passenger base, taxes and markups, totals, currency and two
 * flags. Nothing here computes the totals from the per-passenger values, so they agree only if the
 * code that fills them makes them agree. TaxesBreakDown is not created and stays null until set.
 */
namespace Fenvato.ContentBrokerProxy.Models.VSD
{
    using System.Collections.Generic;

    public class PriceBreakDown
    {
        public string PaxType { get; set; }
        public int PaxQuantity { get; set; }
        public double BasePerPax { get; set; }
        public double TaxesPerPax { get; set; }
        public double FareMarkupPerPax { get; set; }
        public double TaxMarkupPerPax { get; set; }
        public double MarkupPerPax { get; set; }
        public double TotalBase { get; set; }
        public double TotalTaxes { get; set; }
        public double TotalMarkup { get; set; }
        public double Total { get; set; }
        public double TotalMarkupExcluded { get; set; }
        public double TotalPerPax { get; set; }
        public string Currency { get; set; }
        public bool SmartFee { get; set; }
        public bool FlightPass { get; set; }
        public List<Tax> TaxesBreakDown { get; set; }
    }
}
