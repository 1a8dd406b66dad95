/*
 * Turns a hotel identifier, a chosen rate and the search parameters into a NativeRateRulesRequest,
 * whose only content is a RulesRequest wrapped in HtlRulesMods. Every value is rendered as a
 * string in a fixed format: dates as yyyyMMdd, the night count as two digits and the stored rate
 * as a whole number.
 */
using System.Globalization;
using Newtonsoft.Json;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.SmartpointClient.Factories.Interfaces;
using Fenvato.SmartpointClient.Models.Requests;

namespace Fenvato.SmartpointClient.Factories
{
    /// <summary>
    /// Creates the instance of the <see cref="INativeRateRulesRequestFactory"/> which generates <see cref="NativeRateRulesRequest"/>.
    /// </summary>
    public class NativeRateRulesRequestFactory : INativeRateRulesRequestFactory
    {
        #region Fields and constants

        private const string DateFormat = "yyyyMMdd";
        /// <summary>
        /// A custom format with no decimal point, so the amount is rounded to a whole number with
        /// at least two digits: 125.40 gives "125" and 7 gives "07".
        /// </summary>
        private const string RateValueFormat = "######00";
        private const string NumNightsFormat = "00";

        private static readonly CultureInfo RateValueFormatCulture = new CultureInfo("en-US");

        #endregion

        #region Implementation of INativeRateRulesRequestFactory

        /// <inheritdoc />
        public NativeRateRulesRequest CreateRequest(IHotelIdentifier hotelIdentifier,
            RateInfo rateInfo,
            ISearchParameters searchParameters)
        {
            var rulesRequest = CreateRulesRequest(hotelIdentifier, rateInfo, searchParameters);

            return new NativeRateRulesRequest
            {
                HtlRulesMods = new HtlRulesMods
                {
                    RulesRequest = rulesRequest
                }
            };
        } 

        #endregion

        private static RulesRequest CreateRulesRequest(IHotelIdentifier hotelIdentifier,
            RateInfo rateInfo,
            ISearchParameters searchParameters)
        {
            var startDate = searchParameters.CheckinDate.ToString(DateFormat);
            var endDate = searchParameters.CheckoutDate.ToString(DateFormat);
            // The time of day is dropped before subtracting, so a check-in at any hour and a
            // check-out three calendar days later always give "03". Stays of 100 nights or more
            // produce three digits.
            var numberOfNights = (searchParameters.CheckoutDate.Date - searchParameters.CheckinDate.Date).Days.ToString(NumNightsFormat);
            // ParsePrice yields a pair whose Key is the currency and Value the amount. The stored
            // and daily rates are parsed separately so their currencies can be compared below.
            var storedRate = PriceParser.ParsePrice(rateInfo.StoredRate);
            var alternateRate = PriceParser.ParsePrice(rateInfo.DailyRate);
            // A search with zero adults is sent as one person.
            var numberOfAdults = searchParameters.NumberOfAdults == 0 ? "1" : searchParameters.NumberOfAdults.ToString();

            // AltCurrency is "N" when the daily rate's currency key equals the stored rate's key
            // (compared before uppercasing); otherwise it is the daily rate's currency as parsed.
            var rulesRequest = new RulesRequest
            {
                StartDt = startDate,
                EndDt = endDate,
                NumNights = numberOfNights,
                NumPersons = numberOfAdults,
                Vnd = hotelIdentifier.HotelChain,
                HtlPropNum = hotelIdentifier.PropertyIdentifier,
                BIC = rateInfo.RatePlanType,
                StoredCurrency = storedRate.Key.ToUpper(),
                StoredRateAmt = storedRate.Value.ToString(RateValueFormat, RateValueFormatCulture),
                AltCurrency = alternateRate.Key == storedRate.Key ? "N" : alternateRate.Key
            };

            // The corporate discount number and rate access code are set only when non-blank;
            // otherwise those request fields keep their defaults.
            if (!string.IsNullOrWhiteSpace(rateInfo.CorporateDiscountNumber))
            {
                rulesRequest.CDNum = rateInfo.CorporateDiscountNumber;
            }

            if (!string.IsNullOrWhiteSpace(rateInfo.RateAccessCode))
            {
                rulesRequest.RateAccess = rateInfo.RateAccessCode;
            }
            
            return rulesRequest;
        }
    }
}
