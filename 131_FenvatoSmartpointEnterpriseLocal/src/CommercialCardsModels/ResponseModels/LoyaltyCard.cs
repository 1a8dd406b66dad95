/*
 * Describes a loyalty card offer with the same shape as DiscountCard, but without the card type,
 * the route and validity fields, and the purchase-eligibility flag.
 */
using System;
using System.Collections.Generic;

namespace Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.ResponseModels
{
    public class LoyaltyCard
    {
        public List<Object> CardsAry { get; set; }
        public Boolean Checked { get; set; }
        public string IssuerCode { get; set; }
        public Boolean CardNumberRequired { get; set; }
        public List<String> PtcAllowed { get; set; }
        public String DiscountCode { get; set; }
        public String DiscountName { get; set; }
        /// <summary>
        /// Null leaves eligibility undecided, as in DiscountCard.
        /// </summary>
        public bool? IsEligible { get; set; }
        public String DiscountFamily { get; set; }
    }
}
