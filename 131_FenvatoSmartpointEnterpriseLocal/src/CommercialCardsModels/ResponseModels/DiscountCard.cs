/*
 * Describes one discount card offer for a vendor: the passenger type codes, origins and
 * destinations it allows, when its validity starts, and flags for whether a card number is needed
 * and whether the card can be bought.
 */
using System;
using System.Collections.Generic;

namespace Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.ResponseModels
{
    public class DiscountCard
    {
        /// <summary>
        /// Entries are untyped objects, so each reader must cast them itself.
        /// </summary>
        public List<Object> CardsAry { get; set; }
        public Boolean Checked { get; set; }
        public string IssuerCode { get; set; }
        public Boolean CardNumberRequired { get; set; }
        public string CardType { get; set; }
        public List<String> PtcAllowed { get; set; }
        public List<String> OriginAllowed { get; set; }
        public List<String> DestinationAllowed { get; set; }
        public String ValidityStarts { get; set; }
        public String DiscountCode { get; set; }
        public String DiscountName { get; set; }
        public bool EligibleForPurchasingCard { get; set; }
        /// <summary>
        /// Because this is nullable, null can mean "not decided", which a plain bool such as
        /// EligibleForPurchasingCard cannot express.
        /// </summary>
        public bool? IsEligible { get; set; }
        public String DiscountFamily { get; set; }
    }
}
