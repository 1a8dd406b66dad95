/*
 * Holds per-vendor integer limits, one for each card family.
 */
namespace Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.ResponseModels
{
    public class Limits
    {
        public int DiscountCard { get; set; }
        public int CorporateCard { get; set; }
        public int LoyaltyCard { get; set; }
    }
}
