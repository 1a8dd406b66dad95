using System.Collections.Generic;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// One rate of a hotel. Prices are provider strings (currency code plus amount);
    /// RatePrices holds them per currency and DailyRatePrices the daily rate in its several forms.
    /// </summary>
    public class RateInfo
    {
        public int LineNumber { get; set; }
        public string RatePlanType { get; set; }
        public string RateAccessCode { get; set; }
        public string DescriptiveRateAccessCode { get; set; }
        public string CorporateDiscountNumber { get; set; }
        public string RateCategory { get; set; }
        public string RateName { get; set; }
        public RateType RateType { get; set; }
        public GuaranteeType GuaranteeType { get; set; }
        public RateCommission Commission { get; set; }
        public bool RefundableIndicator { get; set; }
        public bool RateChangeIndicator { get; set; }
        public bool BreakfastIncluded { get; set; }
        public bool IsSmoking { get; set; }
        public bool IsNew { get; set; }
        public bool IsCurrencyConverted { get; set; }
        public Dictionary<BedType, byte> BedType { get; set; }

        public string Currency { get; set; }
        public string Base { get; set; }
        public string Tax { get; set; }
        public string Total { get; set; }
        public string DailyRate { get; set; }
        public string StoredRate { get; set; }
        public Dictionary<string, RatePrices> RatePrices { get; set; }
        public Dictionary<DailyRatePriceType, string> DailyRatePrices { get; set; }

        public List<RateRuleInfo> RateRules { get; set; }
        public bool RateRulesLoaded { get; set; }

        /// <summary>
        /// Shows the daily rate in the given form: DailyRate, and the daily rate of every currency
        /// in RatePrices, take the price of that type where the rate has one.
        /// </summary>
        public void SwapDailyPriceType(DailyRatePriceType priceType)
        {
            if (DailyRatePrices != null && DailyRatePrices.TryGetValue(priceType, out var dailyRate))
            {
                DailyRate = dailyRate;
            }

            if (RatePrices == null)
            {
                return;
            }

            foreach (var prices in RatePrices.Values)
            {
                if (prices?.DailyRates != null && prices.DailyRates.TryGetValue(priceType, out var currencyDailyRate))
                {
                    prices.DailyRate = currencyDailyRate;
                }
            }
        }
    }
}
