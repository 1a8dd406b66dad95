/*
 * Turns a raw hotel-availability response into a RateList per requested hotel. GetHotelRates
 * parses the response, logs and tracks any response-level errors, and groups room stays by chain
 * and hotel code. Each room stay goes through GetRateInfo, which fills a RateInfo from its rate
 * plan using the bed-type, guarantee, refund and price helpers. Prices are kept both as sent and
 * converted into the requested currency. Requested hotels that come back with nothing are marked
 * as failed, unless their errors show there are simply no results.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

using RestSharp;

using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services;
using Fenvato.Hads.Interfaces;
using Fenvato.Hads.Models;
using static Fenvato.Tracking.Telemetry;

namespace Fenvato.Hads.Helpers
{
    public class HadsContentMapper : IHadsContentMapper
    {
        /// <summary>
        /// A hotel stay is treated as timed out when any of its exception messages carries exactly
        /// this code.
        /// </summary>
        private const string TimeoutErrorCode = "102";
        /// <summary>
        /// Cached once per type; GetBedTypes keeps only amenity codes that are defined values of
        /// BedType.
        /// </summary>
        private static readonly int[] BedTypeCodes = (int[])Enum.GetValues(typeof (BedType));
        private readonly ILoggingService loggingService;

        public HadsContentMapper(ILoggingService loggingService)
        {
            this.loggingService = loggingService;
        }

        /// <summary>
        /// The returned dictionary can also hold hotels that were not in hotelIdentifiers, because
        /// every hotel stay in the response is mapped. It holds no entry for a requested hotel
        /// whose stay reported errors without a timeout and had no room stays.
        /// </summary>
        public Dictionary<IHotelIdentifier, RateList> GetHotelRates(
            IRestResponse response,
            List<IHotelIdentifier> hotelIdentifiers,
            RateAccessCodesBlock rateCodesBlock,
            Dictionary<string, Dictionary<string, string>> frequentGuestCodesPerChain,
            Dictionary<string, List<string>> frequentGuestDescriptionsPerChain,
            List<string> originalRateAccessCodes)
        {
            loggingService.LogInfo("Response *Attached", response?.Content);
            var hotelAvilailabilityRS = ResponseParser.ParseResponse(response.Content);
            // Response-level errors are only joined, logged and tracked; no exception is thrown,
            // so any hotel stays that did come back are still mapped.
            var exceptionMessages = hotelAvilailabilityRS.Exceptions?.ExceptionMessages;
            if (exceptionMessages != null)
            {
                // Entries with no Exception collection, and messages that are null or have an
                // empty Message, are dropped, so a block made only of blank messages logs nothing.
                var codeMessages = exceptionMessages.Where(e => e?.Exception != null)
                    .SelectMany(m => m.Exception).Where(m => !string.IsNullOrEmpty(m?.Message)).ToList();
                if (codeMessages.Any())
                {
                    var builder = new StringBuilder();
                    foreach (var exceptionMessagesTypeException in codeMessages)
                    {
                        builder.AppendFormat("Code: {0}, Message: {1}{2}", exceptionMessagesTypeException.Code,
                            exceptionMessagesTypeException.Message, Environment.NewLine);
                    }
                    var exception = new HadsGeneralResponseException(builder.ToString());
                    loggingService.LogError(exception);
                    Tracker.TrackError(exception);
                }
            }
            var ratesPerHotel = new Dictionary<IHotelIdentifier, RateList>();
            var hotelsWithNoResults = new HashSet<IHotelIdentifier>();
            // With no hotel stays at all, every requested hotel is marked failed; the ContainsKey
            // check lets duplicates in hotelIdentifiers pass without Add throwing.
            if (hotelAvilailabilityRS.HotelStays == null || hotelAvilailabilityRS.HotelStays.HotelStay == null)
            {
                foreach (var hotel in hotelIdentifiers)
                {
                    if (!ratesPerHotel.ContainsKey(hotel))
                    {
                        ratesPerHotel.Add(hotel, new RateList { RatesLoadingFailed = true });
                    }
                }
                return ratesPerHotel;
            }

            var currencyConversions = hotelAvilailabilityRS.CurrencyConversions.ToDictionary(x => x.SourceCurrencyCode);
            var stayInfo = new HotelStayInfo(hotelAvilailabilityRS.HotelStays.SearchCriteria);

            foreach (var hotelStay in hotelAvilailabilityRS.HotelStays.HotelStay)
            {
                // hasErrors counts any exception message at all, timeout ones included; hasTimeout
                // needs a message whose Code is the timeout code.
                var hasErrors = hotelStay.ExceptionMessages?.Any() ?? false;
                var hasTimeout = hotelStay.ExceptionMessages != null && hotelStay.ExceptionMessages.Any(m => (m.Code != null) && m.Code.Equals(TimeoutErrorCode));
                var hotelId = new HotelIdentifier(hotelStay.HotelInfo.ChainCode, hotelStay.HotelInfo.HotelCode);
                var roomStays = hotelStay.RoomStays;
                // Looking up the existing entry lets several hotel stays for the same chain and
                // hotel code share one RateList.
                ratesPerHotel.TryGetValue(hotelId, out var rateList);
                if (roomStays?.RoomStay == null)
                {
                    // A timed-out stay with no room stays gets an empty list flagged
                    // HasRatesForLoading; an existing list that is already flagged, or one that
                    // already holds rates from an earlier stay, is left as it is.
                    if ((rateList == null || !rateList.HasRatesForLoading) && hasTimeout)
                    {
                        rateList = new RateList {HasRatesForLoading = true};
                        ratesPerHotel[hotelId] = rateList;
                    }
                    // Recording errored, non-timed-out hotels here keeps the final loop from
                    // marking them RatesLoadingFailed, so they end up with no entry at all.
                    if (rateList == null && !hasTimeout && hasErrors)
                    {
                        hotelsWithNoResults.Add(hotelId);
                    }
                    continue;
                }

                if (rateList == null)
                {
                    // NumOfRates is passed to the RateList constructor only when it parses as an
                    // int; otherwise the parameterless constructor is used.
                    rateList = int.TryParse(roomStays.NumOfRates, out var count) ? new RateList(count) : new RateList();
                    if (hasTimeout)
                    {
                        rateList.HasRatesForLoading = true;
                    }
                }
                // Only the exact string "Y" counts. The token list is replaced, not added to, so
                // with several stays for one hotel the last flagged stay's token wins.
                if (roomStays.MoreRatesExistInd == "Y")
                {
                    rateList.MoreRatesTokens = new List<RateReference>
                    {
                        new RateReference
                        {
                            NextResultReference = hotelStay.RoomStays.MoreRateToken,
                            RateAccessCodeList = originalRateAccessCodes
                        }
                    };
                }
                // Chains with no frequent-guest data get empty collections, so GetRateInfo always
                // receives non-null values.
                if (!frequentGuestCodesPerChain.TryGetValue(hotelId.HotelChain, out var frequentGuestCodes))
                {
                    frequentGuestCodes = new Dictionary<string, string>();
                }
                if (!frequentGuestDescriptionsPerChain.TryGetValue(hotelId.HotelChain, out var frequentGuestDescriptions))
                {
                    frequentGuestDescriptions = new List<string>();
                }
                foreach (var stay in hotelStay.RoomStays.RoomStay)
                {
                    rateList.Add(GetRateInfo(stay, currencyConversions, rateCodesBlock, frequentGuestCodes, frequentGuestDescriptions, stayInfo));
                    // The list is stored only once a room stay is added, so a RoomStay array that
                    // is present but empty leaves no entry for a new hotel; the final loop then
                    // marks that hotel failed.
                    ratesPerHotel[hotelId] = rateList;
                }
            }
            // Requested hotels still missing here are marked failed. This includes hotels absent
            // from the response and hotels whose stays had no room stays and no error messages.
            foreach (var hotelIdentifier in hotelIdentifiers)
            {
                if (!ratesPerHotel.ContainsKey(hotelIdentifier) && !hotelsWithNoResults.Contains(hotelIdentifier))
                {
                    ratesPerHotel.Add(hotelIdentifier, new RateList { RatesLoadingFailed = true });
                }
            }
            return ratesPerHotel;
        }

        /// <summary>
        /// Returns null when the room stay has no rate plan, and returns a RateInfo without any
        /// prices when the plan has no Rate. The RateInfo fields hold prices converted into the
        /// requested currency. RatePrices holds one unconverted set under the ISO currency and
        /// under "Default", plus a converted set under the requested currency code.
        /// </summary>
        private RateInfo GetRateInfo(
            HotelStaysTypeHotelStayRoomStaysRoomStay roomStay,
            Dictionary<string, HS3_HotelAvailRSCurrencyConversion> currencyConversions,
            RateAccessCodesBlock rateCodesBlock,
            Dictionary<string, string> frequentGuestCodes,
            List<string> frequentGuestDescriptions,
            HotelStayInfo stayInfo)
        {
            var ratePlan = roomStay.RatePlans;
            if (ratePlan == null)
            {
                return null;
            }
            var info = new RateInfo
            {
                IsSmoking = ratePlan.Inclusions?.SmokingRoomIndicator ?? false,
                RatePlanType = ratePlan.BookingCode,
                RateAccessCode = ratePlan.RatePlanCode,
                CorporateDiscountNumber = ratePlan.RatePlanID,
                RateCategory = ratePlan.RatePlanType1,
                RateChangeIndicator = ratePlan.RateChangeIndicator == "Y",
                BreakfastIncluded = !string.IsNullOrEmpty(ratePlan.Inclusions?.BreakfastIncluded) &&
                                    ratePlan.Inclusions.BreakfastIncluded != "N",
                RefundableIndicator = GetIfIsRefundable(ratePlan),
                RateType = RateTypeHelper.GetRateType(
                    ratePlan.RatePlanCode,
                    ratePlan.Rate?.RateDescriptions,
                    rateCodesBlock.ConsortiumCodes,
                    rateCodesBlock.NegotiatedCodes,
                    rateCodesBlock.FenvatoExclusiveCodes,
                    rateCodesBlock.OtherRateCodes,
                    rateCodesBlock.MasterCodes.Any(),
                    frequentGuestCodes,
                    frequentGuestDescriptions,
                    out var descriptiveRateAccessCode),
                BedType = GetBedTypes(ratePlan),
                GuaranteeType = GetGuaranteeType(ratePlan),
                RatePrices = new Dictionary<string, RatePrices>(),
                DailyRatePrices = new Dictionary<DailyRatePriceType, string>()
            };
            // A missing commission block leaves IsCommissionable null, so "unknown" stays
            // different from "not commissionable".
            if (ratePlan.Commission == null)
            {
                info.Commission = new RateCommission {IsCommissionable = null};
            }
            else
            {
                info.Commission = new RateCommission
                {
                    IsCommissionable = ratePlan.Commission.Indicator == YesNoType.Yes,
                    Percent = ratePlan.Commission?.PercentSpecified ?? false ? ratePlan.Commission.Percent : (decimal?)null
                };
            }
            info.DescriptiveRateAccessCode = descriptiveRateAccessCode;
            var rate = ratePlan.Rate;
            if (rate == null)
            {
                return info;
            }
            var isoCurrency = rate.ISOCurrency;
            HS3_HotelAvailRSCurrencyConversion currencyConversion = null;
            if (isoCurrency != null)
            {
                currencyConversions.TryGetValue(isoCurrency, out currencyConversion);
            }
            // The total before tax is used unless it is missing or zero; then the first Base
            // amount is used instead. For example, a Total.AmountBeforeTax of 0 with a first Base
            // of 150 gives a base price of 150.
            var basePrice = ((rate.Total?.AmountBeforeTax == null) || (rate.Total.AmountBeforeTax == 0))
                ? rate.Base?.FirstOrDefault()?.AmountBeforeTax
                : rate.Total.AmountBeforeTax;
            info.RateName = rate.RateDescriptions != null ? string.Join(", ", rate.RateDescriptions) : string.Empty;
            info.Currency = isoCurrency;
            info.Tax = GetConvertedCurrencyValue(rate.Total?.Taxes?.TotalTaxes, currencyConversion, isoCurrency);
            info.Base = GetConvertedCurrencyValue(basePrice, currencyConversion, isoCurrency);
            info.Total = GetConvertedCurrencyValue(rate.Total?.AmountAfterTax, currencyConversion, isoCurrency);

            // Passing a null conversion makes these values the response's own amounts, prefixed
            // with the ISO currency.
            var ratePrices = new RatePrices
            {
                Base = GetConvertedCurrencyValue(basePrice, null, isoCurrency),
                Tax = GetConvertedCurrencyValue(rate.Total?.Taxes?.TotalTaxes, null, isoCurrency),
                Total = GetConvertedCurrencyValue(rate.Total?.AmountAfterTax, null, isoCurrency)
            };
            // Both keys are set up front so consumers always find them, with empty strings when
            // there is no Base amount.
            ratePrices.DailyRates = new Dictionary<DailyRatePriceType, string>
            {
                [DailyRatePriceType.BeforeStay] = string.Empty,
                [DailyRatePriceType.PerDay] = string.Empty
            };
            var dailyRateBase = rate.Base?.FirstOrDefault();
            if (dailyRateBase != null)
            {
                info.DailyRate = GetConvertedCurrencyValue(dailyRateBase.AmountBeforeTax, currencyConversion, isoCurrency);
                ratePrices.DailyRate = GetConvertedCurrencyValue(dailyRateBase.AmountBeforeTax, null, isoCurrency);
                ratePrices.DailyRates[DailyRatePriceType.BeforeStay] = ratePrices.DailyRate;
                if (info.DailyRate != null)
                {
                    // The stored rate uses the unconverted first Base amount. It is built only
                    // when the converted daily rate is non-null, so a zero amount produces no
                    // stored rate.
                    info.StoredRate = GetStoredRate(dailyRateBase, isoCurrency, currencyConversion);
                }
                // For stays longer than one night, PerDay is the average across all Base entries
                // rather than the first entry's amount.
                if (stayInfo.StayDays > 1)
                {
                    var averageRate = CalculateAverageRate(stayInfo, rate.Base);
                    ratePrices.DailyRates[DailyRatePriceType.PerDay] = GetConvertedCurrencyValue(averageRate, null, isoCurrency);
                    info.DailyRatePrices[DailyRatePriceType.PerDay] = GetConvertedCurrencyValue(averageRate, currencyConversion, isoCurrency);
                }
                else
                {
                    info.DailyRatePrices[DailyRatePriceType.PerDay] = info.DailyRate;
                    ratePrices.DailyRates[DailyRatePriceType.PerDay] = ratePrices.DailyRate;
                }
            }
            // Set outside the Base check, so BeforeStay is present but null when the rate has no
            // Base amounts.
            info.DailyRatePrices[DailyRatePriceType.BeforeStay] = info.DailyRate;

            if (isoCurrency != null)
            {
                info.RatePrices[isoCurrency] = ratePrices;
            }
            // The same RatePrices object sits under both the ISO-currency key and "Default".
            info.RatePrices["Default"] = ratePrices;
            // A converted price set is added only when the response gave a conversion for this
            // rate's currency that names a requested currency.
            if (!string.IsNullOrEmpty(currencyConversion?.RequestedCurrencyCode))
            {
                var currencyPrices = new RatePrices
                {
                    Base = info.Base,
                    Tax = info.Tax,
                    Total = info.Total,
                    DailyRate = info.DailyRate,
                    DailyRates = new Dictionary<DailyRatePriceType, string>
                    {
                        [DailyRatePriceType.BeforeStay] = info.DailyRate,
                        [DailyRatePriceType.PerDay] = info.DailyRatePrices.ContainsKey(DailyRatePriceType.PerDay)
                            ? info.DailyRatePrices[DailyRatePriceType.PerDay]
                            : string.Empty
                    }
                };
                info.RatePrices[currencyConversion?.RequestedCurrencyCode] = currencyPrices;
            }

            return info;
        }

        /// <summary>
        /// Rounds the amount to the response's DecimalPlaces, or to 2 if that does not parse, and
        /// prefixes it with the ISO currency, or with the requested code when the ISO currency is
        /// null. For example, 89.456 with DecimalPlaces "2" and currency USD gives "USD89.46".
        /// </summary>
        private string GetStoredRate(
            AmountTypeBase rateField,
            string isoCurrency,
            HS3_HotelAvailRSCurrencyConversion currencyConversion)
        {
            if (!int.TryParse(rateField.DecimalPlaces, out var decimalPlaces))
            {
                decimalPlaces = 2;
            }
            var value = Math.Round(rateField.AmountBeforeTax, decimalPlaces).ToString(CultureInfo.InvariantCulture);
            value = (isoCurrency ?? currencyConversion?.RequestedCurrencyCode) + value;
            return value;
        }

        /// <summary>
        /// Gives the GuaranteeType default when the plan has no guarantee. A first guarantee of
        /// None maps to Free; other values are mapped by the overload below. Guarantees after the
        /// first are ignored.
        /// </summary>
        private GuaranteeType GetGuaranteeType(RatePlanType ratePlan)
        {
            var guaranteeType = default(GuaranteeType);
            var guarantee = ratePlan.Guarantee?.FirstOrDefault();
            if (guarantee != null)
            {
                guaranteeType = guarantee.GuaranteeType != RatePlanTypeGuaranteeGuaranteeType.None ? GetGuaranteeType(guarantee.GuaranteeType) : GuaranteeType.Free;
            }
            return guaranteeType;
        }

        /// <summary>
        /// Returns null when the plan lists no amenities, and an empty dictionary when none of them
        /// qualify. Codes outside BedType, quantities that do not parse as bytes (including values
        /// over 255), and zero quantities are skipped. When a code repeats, the later quantity
        /// wins.
        /// </summary>
        private Dictionary<BedType, byte> GetBedTypes(RatePlanType ratePlan)
        {
            var amenities = ratePlan.RoomAmenity;
            if (amenities == null)
            {
                return null;
            }
            var bedTypes = new Dictionary<BedType, byte>();
            foreach (var amenity in amenities)
            {
                if (int.TryParse(amenity.Code, out var value) && BedTypeCodes.Contains(value)
                    && byte.TryParse(amenity.Quantity, out var quantityValue) && quantityValue != 0)
                {
                    bedTypes[(BedType) value] = quantityValue;
                }
            }
            return bedTypes;
        }

        /// <summary>
        /// A rate counts as refundable only when some cancel policy has NonRefundable equal to "N".
        /// A missing Cancel list, or only blank values, gives false.
        /// </summary>
        private bool GetIfIsRefundable(RatePlanType ratePlan)
        {
            var isRefundable = false;
            var nonRefundable = ratePlan.Cancel?.Select(x => x.NonRefundable).Where(s => !string.IsNullOrWhiteSpace(s)).ToList();
            if (nonRefundable?.Any(s => s == "N") == true)
            {
                isRefundable = true;
            }
            return isRefundable;
        }

        /// <summary>
        /// Deposit and DepositRequired both map to Deposit. Any value not listed, None included,
        /// falls back to Free.
        /// </summary>
        private GuaranteeType GetGuaranteeType(RatePlanTypeGuaranteeGuaranteeType planTypeGuaranteeGuaranteeType)
        {
            switch (planTypeGuaranteeGuaranteeType)
            {
                case RatePlanTypeGuaranteeGuaranteeType.DepositRequired:
                case RatePlanTypeGuaranteeGuaranteeType.Deposit:
                    return GuaranteeType.Deposit;
                case RatePlanTypeGuaranteeGuaranteeType.GuaranteeRequired:
                    return GuaranteeType.CreditCard;
                case RatePlanTypeGuaranteeGuaranteeType.PrePay:
                    return GuaranteeType.PrePay;
                default:
                    return GuaranteeType.Free;
            }
        }

        /// <summary>
        /// Returns null for a zero price and an empty string for a null price; otherwise it returns
        /// the price, prefixed with a currency code. With a conversion, the price is multiplied by
        /// RateConversion and rounded to its DecimalPlaces (default 2), and the requested code is
        /// preferred over the ISO code. For example, 120.5 at rate 1.1 with "2" places and
        /// requested code EUR gives "EUR132.55".
        /// </summary>
        private string GetConvertedCurrencyValue(
            decimal? currentPrice,
            HS3_HotelAvailRSCurrencyConversion currencyConversion,
            string isoCurrency)
        {
            decimal? finalPrice = null;
            if (currentPrice == 0)
            {
                return null;
            }
            if (currentPrice != null)
            {
                if (currencyConversion != null)
                {
                    if (!int.TryParse(currencyConversion.DecimalPlaces, out var decimalPlaces))
                    {
                        decimalPlaces = 2;
                    }
                    finalPrice = Math.Round(currentPrice.Value * currencyConversion.RateConversion, decimalPlaces);
                }
                else
                {
                    finalPrice = currentPrice.Value;
                }
            }
            
            // An unconverted price keeps the decimal's own scale in its text, since it is not
            // rounded.
            var value = finalPrice?.ToString(CultureInfo.InvariantCulture);
            value = value ?? string.Empty;

            if (!string.IsNullOrWhiteSpace(value))
            {
                value = (currencyConversion?.RequestedCurrencyCode ?? isoCurrency) + value;
            }

            return value;
        }

        /// <summary>
        /// Each Base entry is weighted by its NumberOfNights, or by the whole stay length when that
        /// is missing or zero, and the sum is divided by the stay length. For example, with 3 stay
        /// days, 100 for 2 nights plus 130 with no night count gives (200 + 390) / 3 = 196.67.
        /// </summary>
        private static decimal CalculateAverageRate(HotelStayInfo stayInfo, AmountTypeBase[] amounts)
        {
            var sum = 0m;
            foreach (var amount in amounts)
            {
                var nights = 0;
                int.TryParse(amount.NumberOfNights, out nights);
                sum += (nights == 0 ? stayInfo.StayDays : nights) * amount.AmountBeforeTax;
            }
            // The caller invokes this only when StayDays is greater than 1, so the division never
            // has a zero divisor.
            return Math.Round(sum / stayInfo.StayDays, 2);
        }
    }
}
