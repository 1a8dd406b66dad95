/*
 * Holds price breakdown view data: a PriceBreakDownModel holds line items plus tax groups, each
 * TaxBreakDownModel holds its own tax lines, and BreakDownModelPerPTC carries a PTCCode with taxes
 * and fees header flags. All amounts are strings, so nothing here adds or formats numbers.
 */
using System.Collections.Generic;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class PriceBreakDownModel
    {
        /// <summary>
        /// Both lists start empty so callers can add to them at once, though the setters still
        /// accept null.
        /// </summary>
        public PriceBreakDownModel()
        {
            TaxesBreakDown = new List<TaxBreakDownModel>();
            Items = new List<PriceBreakDownItemModel>();
        }
        public List<PriceBreakDownItemModel> Items { get; set; }
        public List<TaxBreakDownModel> TaxesBreakDown { set; get; }
    }
    public class PriceBreakDownItemModel
    {
        public string DisplayText { get; set; }
        public string PerPaxAmount { get; set; }
        public string TotalAmount { get; set; }
        public string Currency { get; set; }
        public string Type { get; set; }
        public string Code { get; set; }
        public string PTCCodeDisplay { get; set; }
        public bool ShowDetails { get; set; }
        /// <summary>
        /// Computed on each read as the inverse of ShowDetails: ShowDetails true gives false and
        /// false gives true, so exactly one of the two is set.
        /// </summary>
        public bool ShowTaxesLabel => !ShowDetails;
    }
    public class TaxBreakDownModel
    {
        public TaxBreakDownModel()
        {
            Items = new List<TaxBreakDownItemModel>();
        }
        public List<TaxBreakDownItemModel> Items { get; set; }
        public string Type { get; set; }
        public int Count { get; set; }
    }
    public class TaxBreakDownItemModel
    {
        public string DisplayText { get; set; }
        public string PerPaxAmount { get; set; }
        public string TotalAmount { get; set; }
        public string Currency { get; set; }
        public string Type { get; set; }
        public string Code { get; set; }
        public string PTCCodeDisplay { get; set; }
    }
    public class BreakDownModelPerPTC
    {
        public string PTCCode { get; set; }
        public string PTCodeView { get; set; }
        public bool DisplayTaxesHeader { get; set; }
        public bool DisplayFeesHeader { get; set; }
    }
}
