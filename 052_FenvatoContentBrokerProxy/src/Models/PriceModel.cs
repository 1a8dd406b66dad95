/*
 * Holds a priced offer's totals and its attached collections, plus records of amount differences.
 * PriceModel's constructor creates every list and dictionary except BreakDownModelPerPTC, which
 * stays null until assigned, so code adding to it must create it first. PriceDifferencesModel
 * likewise starts with an empty totals object and an empty fare list.
 */
using System.Collections.Generic;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class PriceDifferencesModel
    {
        public PriceDifferencesModel()
        {
            TotalDifferences = new TotalDifferencesModel();
            FareDifferences = new List<FareModel>();
        }
        public TotalDifferencesModel TotalDifferences { get; set; }
        public List<FareModel> FareDifferences { get; set; }
        public string Fares { get; set; }
    }
    public class PriceModel
    {
        public PriceModel()
        {
            ExtraAry = new List<ExtraItemModel>();
            PriceBreakDown = new PriceBreakDownModel();
            PriceDifferences = new List<PriceDifferenceItemModel>();
            Families = new List<FamilyModel>();
            VendorMessages = new List<VendorMessageModel>();
            ScreenDisplayTexts = new Dictionary<string, string>();
            OriginDestinations = new List<OriginDestinationModel>();
        }
        /// <summary>
        /// These amounts are doubles, and nothing here links them; GrandTotal, for example, is not
        /// computed from FareBase and FareTax, so whoever fills them must keep them consistent.
        /// </summary>
        public double FareBase { get; set; }
        public double FareTax { get; set; }
        public double FareTotal { get; set; }
        public double GrandTotal { get; set; }
        public string Currency { get; set; }
        public string LCCBookingRef { get; set; }
        public List<VendorMessageModel> VendorMessages { get; set; }
        public List<ExtraItemModel> ExtraAry { get; set; }
        public string BookTravellerAry { get; set; }
        public double FinalTotal { set; get; }
        public string FinalCurrency { set; get; }
        public PriceBreakDownModel PriceBreakDown { set; get; }
        public List<BreakDownModelPerPTC> BreakDownModelPerPTC { set; get; }
        public List<OriginDestinationModel> OriginDestinations { set; get; }
        public List<FamilyModel> Families { get; set; }
        public List<PriceDifferenceItemModel> PriceDifferences { get; set; }
        public Dictionary<string, string> ScreenDisplayTexts { set; get; }
        
    }
    /// <summary>
    /// Stores the original, final and difference amounts side by side, without deriving any one
    /// from the others.
    /// </summary>
    public class PriceDifferenceItemModel
    {
        public string Description { get; set; }
        public string Code { get; set; }
        public string DisplayText { get; set; }
        public double AmountDifference { get; set; }
        public double OriginalAmount { get; set; }
        public double FinalAmount { get; set; }
    }

}
