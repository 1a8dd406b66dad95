/*
 * Holds a fare discount as unparsed strings: a percent, an amount, and an after-tax amount.
 */
namespace Fenvato.GdsCommandParser.TravelTypes
{
    public class DiscountPricing
    {
        public string DiscountPercent { get; set; }
        public string DiscountAmount { get; set; }
        public string DiscountAmtAfterTaxes { get; set; }
    }
}
