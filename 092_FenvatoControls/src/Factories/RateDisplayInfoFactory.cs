using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Controls.Extensions;
using Fenvato.Controls.Factories.Interfaces;
using Fenvato.Controls.Models;
using Fenvato.Controls.Models.Interfaces;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Price = Fenvato.Controls.Models.Entities.Price;

namespace Fenvato.Controls.Factories
{
    /// <summary>
    /// Maps the rates of a hotel to the rates list's display models: names, codes, the rate's
    /// terms, and its prices in the shown currency and (where the rate was converted) in the
    /// hotel's own currency.
    /// </summary>
    public class RateDisplayInfoFactory : IRateDisplayInfoFactory
    {
        public IEnumerable<IRateInfoDisplayModel> Convert(IEnumerable<RateInfo> domainRatesInfos, HotelInfo hotel, List<string> tripQuoteAddedRates = null)
        {
            if (domainRatesInfos == null)
            {
                return Enumerable.Empty<IRateInfoDisplayModel>();
            }

            return domainRatesInfos
                .Where(rate => rate != null)
                .Select(rate =>
                {
                    IRateInfoDisplayModel model = new RateInfoDisplayModel
                    {
                        LineNumber = rate.LineNumber,
                        RatePlanType = rate.RatePlanType,
                        RateName = rate.RateName,
                        RateType = rate.RateType,
                        DisplayingRateType = rate.RateType.ToDescriptionString(),
                        // The rates list first shows the rates and lets the agent ask for a
                        // rate's value where it is not known yet.
                        CanBeShown = true,
                        UseShowLogic = true,
                        Priority = (int)rate.RateType,
                        IsAddedToTripQuote = tripQuoteAddedRates?.Contains(rate.RatePlanType) == true
                    };

                    return UpdateModel(hotel, rate, model);
                })
                .ToList();
        }

        /// <summary>
        /// One display rule per rule of the rate. A rule that carries a total (the total the rate
        /// comes to) gives that total to the rate's model as well.
        /// </summary>
        public IEnumerable<IRateRuleInfoDisplayModel> ConvertRateRules(RateInfo rate, IRateInfoDisplayModel rateModelToUpdate = null)
        {
            if (rate?.RateRules == null)
            {
                return Enumerable.Empty<IRateRuleInfoDisplayModel>();
            }

            var rules = new List<IRateRuleInfoDisplayModel>();
            foreach (RateRuleInfo rule in rate.RateRules.Where(r => r != null))
            {
                rules.Add(new RateRuleInfoDisplayModel { Name = rule.Name, Rules = rule.Rules });

                Price total = rule.Total.FormatPrice();
                if (rateModelToUpdate != null && total != null)
                {
                    rateModelToUpdate.Total = total;
                }
            }

            return rules;
        }

        public IRateInfoDisplayModel UpdateModel(HotelInfo hotel, RateInfo rateInfo, IRateInfoDisplayModel model)
        {
            if (rateInfo == null || model == null)
            {
                return model;
            }

            string currency = rateInfo.Currency ?? hotel?.Currency;

            model.RateAccessCode = rateInfo.RateAccessCode;
            model.CorporateDiscountNumber = rateInfo.CorporateDiscountNumber;
            model.GuaranteeType = rateInfo.GuaranteeType;
            model.IsPrepayment = rateInfo.GuaranteeType == GuaranteeType.Prepayment || rateInfo.GuaranteeType == GuaranteeType.PrePay;
            model.IsDeposit = rateInfo.GuaranteeType == GuaranteeType.Deposit || rateInfo.GuaranteeType == GuaranteeType.HonouredDeposit;
            model.RefundableIndicator = rateInfo.RefundableIndicator;
            model.IsRateChangeIndicator = rateInfo.RateChangeIndicator;
            model.BreakfastIncluded = rateInfo.BreakfastIncluded;
            model.IsSmoking = rateInfo.IsSmoking;
            model.IsNew = rateInfo.IsNew;
            model.BedType = rateInfo.BedType;
            model.IsCommissionable = rateInfo.Commission?.IsCommissionable;
            model.CommissionPercent = rateInfo.Commission?.Percent;
            model.Currency = currency;
            model.Tax = rateInfo.Tax;
            model.DailyRate = rateInfo.DailyRate;
            model.DailyRatePrice = rateInfo.DailyRate.FormatPrice() ?? new Price(null, currency);
            model.Total = rateInfo.Total.FormatPrice() ?? new Price(null, currency);

            string averageRate;
            model.AverageRate = rateInfo.DailyRatePrices != null && rateInfo.DailyRatePrices.TryGetValue(DailyRatePriceType.Average, out averageRate)
                ? averageRate
                : null;

            // A rate converted to another currency keeps its prices in the currency it came in.
            RatePrices originalPrices = rateInfo.IsCurrencyConverted
                ? rateInfo.RatePrices?.Where(pair => !string.Equals(pair.Key, currency, StringComparison.OrdinalIgnoreCase)).Select(pair => pair.Value).FirstOrDefault()
                : null;
            model.DailyRatePriceDefaultCurrency = originalPrices?.DailyRate.FormatPrice();
            model.TotalDefaultCurrency = originalPrices?.Total.FormatPrice();

            return model;
        }
    }
}
