/*
 * Holds pricing for one PaxType: a quantity, plus per-pax and total base, tax and markup amounts
 * as doubles. It also defines two small string holders, TaxexDetails and PTCLinks.
 */
using System.Collections.Generic;
using Fenvato.ContentBrokerProxy.Models.VSD;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class PtcPricingModel
    {
        public string PaxType { get; set; }
        public int PaxQuantity { get; set; }
        /// <summary>
        /// Nothing here computes totals from per-pax values; TotalBase, for example, is not derived
        /// as BasePerPax times PaxQuantity, so the code that fills these must keep them in step.
        /// </summary>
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
        public string Currency { get; set; }
        public bool SmartFee { get; set; }
        public bool FlightPass { get; set; }
        public List<Fenvato.ContentBrokerProxy.Models.VSD.Tax> TaxesBreakDown { get; set; }
        public double TotalPerPax { get; set; }
    }
    public class TaxexDetails
    {
        public string DisplayText { get; set; }
        public string Amount { get; set; }
        public string Currency { get; set; }
    }
    public class PTCLinks
    {
        public string Description { get; set; }
        public string PTCCode { get; set; }
    }
}
