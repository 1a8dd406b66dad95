/*
 * Turns a native hotel rate-rules response into a list of named rule blocks. Any error messages in
 * the response are raised as an exception first. After that, the response must carry both
 * rule-type entries and currency info, or the result is null. A rate-comment block pairs
 * description rules with amount rules per currency and formats the amounts. A payment block is
 * built from the payment section. Every other category joins the rule texts whose type code
 * matches its constant. Blocks whose text ends up blank are dropped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fenvato.Core.Domain;
using Fenvato.Core.Exceptions;
using Fenvato.Core.Helpers;
using Fenvato.Smartpoint.Common;
using Fenvato.SmartpointClient.Models.Responses;

namespace Fenvato.SmartpointClient.Parsers
{
    public class NativeRateRulesResponseParser : INativeRateRulesResponseParser
    {
        /// <summary>
        /// en-US culture, so the '.' that ConvertRateValue inserts is parsed as the decimal
        /// separator whatever the machine culture is.
        /// </summary>
        private static readonly CultureInfo CultureInfo = CultureInfo.GetCultureInfo("en-US");
        /// <summary>
        /// Strips leading zeros while keeping at least one digit: "000125" gives "125" and "00"
        /// gives "0". A lone "0" does not match and stays "0".
        /// </summary>
        private readonly System.Text.RegularExpressions.Regex leadingZeroRegex = new System.Text.RegularExpressions.Regex(@"^0+(?'value'\d+)$", System.Text.RegularExpressions.RegexOptions.Compiled);

        // ReSharper disable once MemberCanBeMadeStatic.Global
        public List<RateRuleInfo> ParseResponse(NativeRateRulesResponse response, List<CurrencyInfo> allCurrencies)
        {
            // Returns null, not an empty list, when HtlRules, the rule-type list or the currency
            // info is missing.
            var rulesResponse = response?.HtlRules;
            if (rulesResponse == null) return null;

            // Runs before the missing-data checks, so an error response throws even if the rest of
            // the payload is incomplete.
            CheckErrors(rulesResponse);

            var hotelRuleTypes = rulesResponse.HotelRuleTypeInfo;
            if (hotelRuleTypes == null) return null;

            var hotelCurrencyInfo = rulesResponse.HotelCurrencyInfo;
            if (hotelCurrencyInfo == null) return null;

            // Blocks keep this fixed order. GetPaymentInfo may return null, and any category with
            // no matching rules produces an empty string. The final Where removes both cases.
            return new List<RateRuleInfo>
                   {
                       ParseRateComment(hotelRuleTypes, hotelCurrencyInfo, allCurrencies),
                       GetPaymentInfo(hotelRuleTypes, rulesResponse.HotelPayment),
                       GetRateRule(hotelRuleTypes, "RATE DESCRIPTION", RateDescriptionIndex),
                       GetRateRule(hotelRuleTypes, "ROOM DETAIL", RoomDetailIndex),
                       GetRateRule(hotelRuleTypes, "ROOM RATE", RoomRateIndex),
                       GetRateRule(hotelRuleTypes, "CANCELLATION", CancellationIndex),
                       GetRateRule(hotelRuleTypes, "CHECKIN CHECKOUT", CheckinCheckoutIndex),
                       GetRateRule(hotelRuleTypes, "DEPOSIT", DepositIndex),
                       GetRateRule(hotelRuleTypes, "GUARANTEE", GuaranteeIndex),
                       GetRateRule(hotelRuleTypes, "LOCATION TEXT", LocationTextIndex),
                       GetRateRule(hotelRuleTypes, "PROMOTIONAL", PromotionalIndex),
                       GetRateRule(hotelRuleTypes, "PROPERTY TEXT", PropertyTextIndex),
                       GetRateRule(hotelRuleTypes, "MISCELLANEOUS", MiscellaneousIndex),
                       GetRateRule(hotelRuleTypes, "ROOM TEXT", RoomTextIndex),
                       GetRateRule(hotelRuleTypes, "EXTRA CHARGES", ExtraChargesIndex)
                   }.Where(x => !string.IsNullOrWhiteSpace(x?.Rules)).ToList();
        }

        private static void CheckErrors(HtlRules rulesResponse)
        {
            // Collects every Msg from the nested error array. A null at any level leaves errors
            // null, and then nothing is thrown.
            var errors = rulesResponse?.HotelError?.ErrMsgAry?.ErrMsg?.Select(x => x.Msg)
                                       .ToList();
            // Throws only when at least one message is present. The collected messages are passed
            // along with the exception.
            if (errors?.Any() == true) throw new RateRulesLoadingException("There are errors in rate rules loading response", errors);
        }

        /// <summary>
        /// Builds one "RATE COMMENT" block. Description rules are paired with amount rules by
        /// position, and each pair is formatted as "description CODEamount" with one line per pair.
        /// </summary>
        private RateRuleInfo ParseRateComment(List<HotelRuleTypeInfo> rawRules, HotelCurrencyInfo hotelCurrencyInfo, List<CurrencyInfo> allCurrencies)
        {
            // The alternate currency is listed first, so its comment lines come before the
            // stored-currency lines. A currency with a blank code is skipped by the loop below.
            var rateCommentValuesInfo = new[]
                                        {
                                            new
                                            {
                                                Currency = hotelCurrencyInfo.AltCurrency?.ToUpper(),
                                                DecimalPosition = hotelCurrencyInfo.AltDecPos,
                                                IsAlt = true
                                            },
                                            new
                                            {
                                                Currency = hotelCurrencyInfo.StoredCurrency?.ToUpper(),
                                                DecimalPosition = hotelCurrencyInfo.StoredDecPos,
                                                IsAlt = false
                                            }
                                        };
            var rateDescriptions = new List<string>();
            var comments = new List<string>();
            foreach (var currency in rateCommentValuesInfo.Where(c => !string.IsNullOrWhiteSpace(c.Currency)))
            {
                // The conditional operator binds looser than ||, so the alternate currency takes
                // only RA rules. The stored currency takes RE or TR rules, interleaved in their
                // source order.
                var rateValues = rawRules
                                 .Where(x => currency.IsAlt
                                                 ? x.RuleTypeInd == RateCommentAltValueIndex
                                                 : x.RuleTypeInd == RateCommentValueIndex
                                                   || x.RuleTypeInd == RateCommentTotalValueIndex)
                                 .ToList();
                // An exact code match is needed. A currency absent from allCurrencies falls back
                // to 0 decimal digits for formatting.
                var currencyInfo = allCurrencies.FirstOrDefault(c => c.Code == currency.Currency);
                var currencyInfoDecimalDigits = currencyInfo?.DecimalDigits ?? 0;
                // A missing or non-numeric decimal position becomes 0, which means no decimal
                // point is inserted into the amount.
                if (!int.TryParse(currency.DecimalPosition, out var currencyDecimalPosition)) currencyDecimalPosition = 0;

                // The Select index pairs the nth F0 description with the nth amount rule for this
                // currency. The same descriptions are reused for each currency.
                comments.AddRange(rawRules.Where(x => x.RuleTypeInd == RateCommentIndex)
                                          .Select((rule, index) =>
                                                  {
                                                      try
                                                      {
                                                          // When there are more descriptions than amounts,
                                                          // this indexing throws. The catch then drops that
                                                          // line rather than failing the whole block.
                                                          var value = XmlHelper.DeserializeStringFromCData(rateValues[index].Text).Trim();
                                                          var result = leadingZeroRegex.Match(value);
                                                          if (result.Success) value = result.Groups["value"].Value;

                                                          // Example: "12550" with decimal position 2 becomes
                                                          // "125.50". The fraction is non-zero, so that text
                                                          // is kept as is and gives e.g. "WEEKEND USD125.50".
                                                          var rateValue = ConvertRateValue(value, currencyDecimalPosition, currencyInfoDecimalDigits);
                                                          var description = rule.Text?.Trim();
                                                          // A pair is dropped when either its formatted amount
                                                          // or its description is blank.
                                                          if (string.IsNullOrWhiteSpace(rateValue) || string.IsNullOrWhiteSpace(description)) return null;

                                                          return $"{description} {currency.Currency}{rateValue}";
                                                      }
                                                      catch (Exception)
                                                      {
                                                          // Any failure while handling one pair, such as a bad
                                                          // index, unreadable data or a decimal position
                                                          // longer than the amount, silently omits that line.
                                                          return null;
                                                      }
                                                  })
                                          .Where(x => x != null)
                                          .ToList());
            }

            // An empty result here gives blank Rules, and ParseResponse then removes the block.
            var rules = string.Join(Environment.NewLine, comments);

            return new RateRuleInfo { Name = "RATE COMMENT", Rules = rules };
        }

        /// <summary>
        /// Every rule with the given type code contributes one line, in source order. Entries whose
        /// decoded text is null are skipped.
        /// </summary>
        private static RateRuleInfo GetRateRule(List<HotelRuleTypeInfo> rawRules, string categoryName, string categoryIndex)
        {
            var rules = rawRules
                        .Where(x => x.RuleTypeInd == categoryIndex)
                        .Select(rule => XmlHelper.DeserializeStringFromCData(rule.Text)?.Trim())
                        .Where(x => x != null)
                        .ToList();

            var result = string.Join(Environment.NewLine, rules);

            return new RateRuleInfo { Name = categoryName, Rules = result };
        }

        /// <summary>
        /// Produces up to two lines: a payment-due line and a booking-held line. The block name
        /// depends on AmtInd and stays empty for codes other than "D" and "P". Returns null when no
        /// line was built.
        /// </summary>
        private static RateRuleInfo GetPaymentInfo(List<HotelRuleTypeInfo> rawRules, HotelPayment hotelPayment)
        {
            if (hotelPayment != null)
            {
                var paymentName = string.Empty;
                var strings = new List<string>();
                if (hotelPayment.AmtInd.Equals("D"))
                {
                    paymentName = DepositRequired;
                }
                else if (hotelPayment.AmtInd.Equals("P"))
                {
                    paymentName = PrepaymentRequired;
                }

                // Both lines, including the hold line, are built only when both PmtDt and PmtTm
                // are non-empty. Malformed values make ParseExact or TimeSpan.Parse throw out of
                // this method.
                if (!string.IsNullOrEmpty(hotelPayment.PmtDt) && !string.IsNullOrEmpty(hotelPayment.PmtTm))
                {
                    var date = DateTime.ParseExact(hotelPayment.PmtDt, "yyyyMMdd", CultureInfo.InvariantCulture);
                    // The due line is skipped when the parsed date equals DateTime.MinValue.
                    if (date != DateTime.MinValue)
                    {
                        // The time is printed as four digits with no separator. For example,
                        // "14:05" gives "1405".
                        var time = TimeSpan.Parse(hotelPayment.PmtTm);
                        var dateString = string.Format(CultureInfo.InvariantCulture, "{0} - {1} {2} {3}",
                            PaymentDue,
                            date.ToString("MMM dd yyyy", CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture),
                            time.Hours.ToString("00", CultureInfo.InvariantCulture) + time.Minutes.ToString("00", CultureInfo.InvariantCulture), LocHotelTime);
                        strings.Add(dateString);
                    }

                    // An empty HoldExpTm still produces a hold line, using a zero time that prints
                    // as "0000". Only a null value skips the line.
                    if (hotelPayment.HoldExpTm != null)
                    {
                        var time = default(TimeSpan);
                        if (!string.IsNullOrEmpty(hotelPayment.HoldExpTm))
                        {
                            time = TimeSpan.Parse(hotelPayment.HoldExpTm);
                        }
                        var dateString = BookingHeld
                                         + time.Hours.ToString("00", CultureInfo.InvariantCulture)
                                         + time.Minutes.ToString("00", CultureInfo.InvariantCulture);

                        dateString = dateString + LocalHotelTimeDate;

                        strings.Add(dateString);
                    }
                }

                // Returns null when no line was added, even if a payment name was chosen.
                if (strings.Any())
                {
                    var rules = string.Join(Environment.NewLine, strings);
                    return new RateRuleInfo { Name = paymentName, Rules = rules };
                }
            }

            return null;
        }

        /// <summary>
        /// Inserts a decimal point currencyDecimalPosition digits from the right. Whole amounts are
        /// reformatted with the currency's digit count, and fractional amounts keep their inserted
        /// text.
        /// </summary>
        private static string ConvertRateValue(string value, int currencyDecimalPosition, int currencyInfoDecimalDigits)
        {
            // Null is returned here, and the caller then drops the line.
            if (string.IsNullOrWhiteSpace(value)) return null;

            // Example: "50" with position 2 becomes ".50". A position larger than the length makes
            // Insert throw, which the caller catches.
            if (currencyDecimalPosition > 0)
            {
                var index = value.Length - currencyDecimalPosition;
                value = value.Insert(index, ".");
            }

            // Only a decimal point is allowed, so signs or group separators make parsing fail. The
            // text is then returned unchanged.
            if (double.TryParse(value, NumberStyles.AllowDecimalPoint, CultureInfo, out var currencyValue))
            {
                // The value 125.50 is returned as "125.50". The value 125.00 goes to
                // ToCurrencyFormat with the currency's decimal digits.
                if (currencyValue % 1 > 0) return value;
                return currencyValue.ToCurrencyFormat(currencyInfoDecimalDigits);
            }
            return value;
        }

        /// <summary>
        /// Rule-type codes matched against HotelRuleTypeInfo.RuleTypeInd, each with the category
        /// named in ParseResponse.
        /// </summary>
        private const string RateCommentIndex = "F0";
        private const string RateCommentValueIndex = "RE";
        private const string RateCommentAltValueIndex = "RA";
        private const string RateCommentTotalValueIndex = "TR";
        private const string RateDescriptionIndex = "RD";
        private const string RoomDetailIndex = "F6";
        private const string RoomRateIndex = "RI";
        private const string CancellationIndex = "F3";
        private const string CheckinCheckoutIndex = "F5";
        private const string DepositIndex = "F4";
        private const string GuaranteeIndex = "F2";
        private const string LocationTextIndex = "G0";
        private const string PromotionalIndex = "G3";
        private const string PropertyTextIndex = "F9";
        private const string MiscellaneousIndex = "G1";
        private const string RoomTextIndex = "F1";
        private const string ExtraChargesIndex = "F7";
        /// <summary>
        /// Fixed texts used as payment block names and as parts of the payment lines.
        /// </summary>
        private const string LocalHotelTimeDate = " LOCAL HOTEL TIME ON ARRIVAL DAT";
        private const string BookingHeld = "BOOKING HELD UNTIL-";
        private const string PaymentDue = "PAYMENT DUE";
        private const string LocHotelTime = "LOCAL HOTEL TIME";
        private const string DepositRequired = "DEPOSIT REQUIRED";
        private const string PrepaymentRequired = "PREPAYMENT REQUIRED";
    }
}
