/*
 * Collects the pricing options for a shop request; a ShopRequest holds one in its PriceModifiers
 * property. Most options are strings or flags that are set on their own. The nested objects,
 * PaxOverrideRequest, TaxExemption, DiscountPricing and IncreasePricing, and the lists of promo
 * codes, account codes and segment numbers, stay null until a caller assigns them. Code that reads
 * this class must therefore check each one for null before it uses it.
 */
using System.Collections.Generic;

namespace Fenvato.GdsCommandParser.TravelTypes
{
    public class PriceModifiers
    {
        public PaxOverrideRequest PassengerTypeRequest { get; set; }

        public string FareIndicator { get; set; }

        public string PlatingCarrier { get; set; }

        public string EquivalentCurrencyOverride { get; set; }

        public string FiledCurrencyOverride { get; set; }

        public string TicketingAgency { get; set; }

        public string PsuedoCityCode { get; set; }

        /// <summary>
        /// These three stay stand-alone flags; setting ProhibitMinAndMaxStayFares does not set the
        /// other two here.
        /// </summary>
        public bool ProhibitMinStayFares { get; set; }

        public bool ProhibitMinAndMaxStayFares { get; set; }

        public bool ProhibitMaxStayFares { get; set; }

        public bool ProhibitAdvancePurchaseFares { get; set; }

        public bool ProhibitRestrictedFares { get; set; }

        public List<PromoCode> PromoCodes { get; set; }

        public List<AccountCode> AccountCodes { get; set; }

        public string TicketType { get; set; }

        public TaxExemption ExemptTaxes { get; set; }

        public string FarePenaltyPercentage { get; set; }

        public DiscountPricing DiscountPricing { get; set; }

        public IncreasePricing IncreasePricing { get; set; }

        public string SellCity { get; set; }

        public string TicketingCity { get; set; }

        public string MaxDesiredFare { get; set; }

        /// <summary>
        /// Segment references are ints, unlike most fields here, which keep command text as
        /// strings.
        /// </summary>
        public List<int> SegmentNumbers { get; set; }

        public List<int> ConxAtSegments { get; set; }

        public List<int> StopOverAtSegments { get; set; }

        public string ChannelId { get; set; }

        public string NsccOverride { get; set; }

        public string CreditCardNumber { get; set; }

        public bool ExcludeAllFees { get; set; }

        public bool ExcludeFopFees { get; set; }

        public bool ExcludeTicketingFees { get; set; }
    }
}
