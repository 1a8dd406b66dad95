/*
 * Shapes the commercial cards response: a top-level list of issuers and card types, plus one
 * VendorCodes entry for each vendor. Each entry groups that vendor's limits with its discount,
 * loyalty and corporate card lists.
 */
using System.Collections.Generic;

namespace Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.ResponseModels
{
    public class CommercialCardsResponseModel
    {
        public List<Issuer> Issuers { get; set; }
        public List<CardType> CardTypes { get; set; }
        public List<VendorCodes> DiscountCardsPerVendor { get; set; }
    }

    public class VendorCodes
    {
        public string VendorCode { get; set; }
        public Limits Limits { get; set; }
        public VendorDiscountCards VendorDiscountCards { get; set; }
    }

    public class VendorDiscountCards
    {
        /// <summary>
        /// Each property is a list even though its name is singular; any of the three may be null
        /// or empty for a given vendor.
        /// </summary>
        public List<DiscountCard> DiscountCard { get; set; }
        public List<LoyaltyCard> LoyaltyCard { get; set; }
        public List<CorporateCard> CorporateCard { get; set; }
    }
}
