/*
 * Holds static comparison functions over HotelInfoDisplayModel, each returning a negative, zero or
 * positive int, which the sorter classes combine into comparer chains. Most of them put a hotel
 * with a usable value ahead of one without it, whatever the direction, and return 0 on a tie so a
 * later comparer can decide. The rate comparers share private helpers: CheckPriceExistence counts
 * a price only when its amount is non-null and above zero, and ComparePriceExistence,
 * ComparePrices and ComparePricesDescending build on it. Descending variants negate only the value
 * comparison, never the placement of missing values.
 */
using System;
using Fenvato.Controls.Models;
using Fenvato.Controls.Models.Entities;

namespace Fenvato.Controls.Controls.Sorters
{
    public static class HotelListBaseComparator
    {
        /// <summary>
        /// Returns -1 when only xx is featured and 1 when only yy is, so featured properties come
        /// first; equal flags give 0.
        /// </summary>
        public static int SortByFeaturedPropertyFirst(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            var result = 0;
            if (xx.IsFeaturedProperty != yy.IsFeaturedProperty)
            {
                result = xx.IsFeaturedProperty ? -1 : 1;
            }

            return result;
        }

        public static int SortLineNumberAscending(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            return xx.LineNumber.CompareTo(yy.LineNumber);
        }

        /// <summary>
        /// Negating the ascending result puts the higher line number first, e.g. 3 against 8 gives
        /// 1.
        /// </summary>
        public static int SortLineNumberDescending(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            return xx.LineNumber.CompareTo(yy.LineNumber) * -1;
        }

        /// <summary>
        /// A hotel with HasLoadingRates true is placed after one without it, e.g. true against
        /// false returns 1; equal flags return 0.
        /// </summary>
        public static int SortByLoadingRates(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            if (xx.HasLoadingRates == yy.HasLoadingRates)
            {
                return 0;
            }

            if (xx.HasLoadingRates != yy.HasLoadingRates)
            {
                return xx.HasLoadingRates ? 1 : -1;
            }

            return 0;
        }

        /// <summary>
        /// Null and empty names count alike for placement, and a hotel with no name sorts before
        /// one with a name: "" against "Ritz" returns -1. Two names are compared ordinally, so case
        /// matters and "Zed" sorts before "abc".
        /// </summary>
        public static int SortNameAscending(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            if (xx.ShortName == null && yy.ShortName == null)
            {
                return 0;
            }

            if (string.IsNullOrEmpty(xx.ShortName) != string.IsNullOrEmpty(yy.ShortName))
            {
                return !string.IsNullOrEmpty(xx.ShortName) ? 1 : -1;
            }

            return string.Compare(xx.ShortName, yy.ShortName, StringComparison.Ordinal);
        }

        /// <summary>
        /// Only the ordinal comparison of two names is negated; a hotel with no name still comes
        /// before one with a name, as in SortNameAscending.
        /// </summary>
        public static int SortNameDescending(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            if (xx.ShortName == null && yy.ShortName == null)
            {
                return 0;
            }

            if (string.IsNullOrEmpty(xx.ShortName) != string.IsNullOrEmpty(yy.ShortName))
            {
                return !string.IsNullOrEmpty(xx.ShortName) ? 1 : -1;
            }

            return string.Compare(xx.ShortName, yy.ShortName, StringComparison.Ordinal) * -1;
        }

        /// <summary>
        /// Available hotels come first: when only xx is unavailable, !xx.IsAvailable is true and 1
        /// moves it after yy.
        /// </summary>
        public static int SortByAvailableFirst(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            if (xx.IsAvailable != yy.IsAvailable)
            {
                return !xx.IsAvailable ? 1 : -1;
            }

            return 0;
        }

        /// <summary>
        /// Null-conditional access lets a null model or a null Location count as a missing
        /// distance, and missing distances go last, e.g. 5.2 against none returns -1. Two known
        /// distances compare numerically, nearest first.
        /// </summary>
        public static int SortDistanceAscending(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            var xxDistance = xx?.Location?.Distance;
            var yyDistance = yy?.Location?.Distance;

            if (xxDistance == null && yyDistance == null)
            {
                return 0;
            }

            if ((xxDistance == null) != (yyDistance == null))
            {
                return xxDistance == null ? 1 : -1;
            }

            return xxDistance.Value.CompareTo(yyDistance.Value);
        }

        /// <summary>
        /// Missing distances are placed last as in SortDistanceAscending; only the numeric
        /// comparison is negated, so 3 against 7 gives 1 and the farther hotel comes first.
        /// </summary>
        public static int SortDistanceDescending(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            var xxDistance = xx?.Location?.Distance;
            var yyDistance = yy?.Location?.Distance;

            if (xxDistance == null && yyDistance == null)
            {
                return 0;
            }

            if (xxDistance != null ^ yyDistance != null)
            {
                return xxDistance == null ? 1 : -1;
            }

            return xxDistance.Value.CompareTo(yyDistance.Value) * -1;
        }

        /// <summary>
        /// Puts a hotel whose Address contains its own RequestedPostalCode ahead of one whose
        /// Address does not. The match is tested only when both models carry a requested postal
        /// code; in every other case the result is 0.
        /// </summary>
        public static int SortByPostalCodeMatching(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            // if both are null return Eq
            if (xx == null && yy == null)
            {
                return 0;
            }

            // if null, we want to prior not null models
            if ((xx == null) ^ (yy == null))
            {
                return xx != null ? -1 : 1;
            }

            if (!string.IsNullOrEmpty(xx.RequestedPostalCode) && !string.IsNullOrEmpty(yy.RequestedPostalCode))
            {
                // Spaces are removed from the address but not from the requested code, and case is
                // ignored, so "sw1a" matches an address holding "SW1A 1AA". A null Address gives a
                // null index, and null >= 0 is false, so that hotel counts as not matching.
                var xxOwnsPostalCode = xx.Address?.Replace(" ", string.Empty)
                    .IndexOf(xx.RequestedPostalCode, StringComparison.InvariantCultureIgnoreCase) >= 0;
                var yyOwnsPostalCode = yy.Address?.Replace(" ", string.Empty)
                    .IndexOf(yy.RequestedPostalCode, StringComparison.InvariantCultureIgnoreCase) >= 0;

                if (xxOwnsPostalCode && yyOwnsPostalCode)
                {
                    return 0;
                }

                if (xxOwnsPostalCode ^ yyOwnsPostalCode)
                {
                    return !xxOwnsPostalCode ? 1 : -1;
                }
            }

            return 0;
        }

        /// <summary>
        /// A rating counts only when GetDefaultValue returns a value above zero; a hotel without
        /// one goes last. Two present ratings compare by that value, lowest first.
        /// </summary>
        public static int SortRatingAscending(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            var xxDefaultValue = xx.Rating?.GetDefaultValue();
            var yyDefaultValue = yy.Rating?.GetDefaultValue();

            var xxExists = xxDefaultValue != null && xxDefaultValue.Value > 0;
            var yyExists = yyDefaultValue != null && yyDefaultValue.Value > 0;

            if (!xxExists && !yyExists)
            {
                return 0;
            }

            if (xxExists != yyExists)
            {
                return !xxExists ? 1 : -1;
            }

            return xxDefaultValue.Value.CompareTo(yyDefaultValue.Value);
        }

        /// <summary>
        /// Missing or zero ratings still go last; only the comparison of two present ratings is
        /// negated, so 4 against 3 returns -1 and the higher rating comes first.
        /// </summary>
        public static int SortRatingDescending(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            var xxDefaultValue = xx.Rating?.GetDefaultValue();
            var yyDefaultValue = yy.Rating?.GetDefaultValue();

            var xxExists = xxDefaultValue != null && xxDefaultValue.Value > 0;
            var yyExists = yyDefaultValue != null && yyDefaultValue.Value > 0;

            if (!xxExists && !yyExists)
            {
                return 0;
            }

            if (xxExists != yyExists)
            {
                return !xxExists ? 1 : -1;
            }

            return xxDefaultValue.Value.CompareTo(yyDefaultValue.Value) * -1;
        }

        /// <summary>
        /// Looks only at whether each hotel has a corporate negotiated rate above zero, not at the
        /// amount: -1 when only xx has one, 1 when only yy has one, 0 otherwise.
        /// </summary>
        public static int SortByCorporateNegotiatedRateFirst(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            return ComparePriceExistence(xx?.CorporateNegotiatedRate, yy?.CorporateNegotiatedRate);
        }

        public static int SortCorporateNegotiatedRateAscending(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            return ComparePrices(xx?.CorporateNegotiatedRate, yy?.CorporateNegotiatedRate);
        }

        public static int SortCorporateNegotiatedRateDescending(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            return ComparePricesDescending(xx?.CorporateNegotiatedRate, yy?.CorporateNegotiatedRate);
        }

        /// <summary>
        /// A tie in which xx has a corporate rate means yy holds the same positive amount, since an
        /// absent rate on yy would have given -1; only then do featured properties decide. Ties
        /// where neither hotel has a rate stay 0 for the next comparer.
        /// </summary>
        public static int SortCorporateNegotiatedRateAscendingAndByFeaturedPropertyFirst(
            HotelInfoDisplayModel xx,
            HotelInfoDisplayModel yy)
        {
            var result = SortCorporateNegotiatedRateAscending(xx, yy);
            if (result == 0 && CheckPriceExistence(xx.CorporateNegotiatedRate))
            {
                result = SortByFeaturedPropertyFirst(xx, yy);
            }

            return result;
        }

        public static int SortCorporateNegotiatedRateDescendingAndByFeaturedPropertyFirst(
            HotelInfoDisplayModel xx,
            HotelInfoDisplayModel yy)
        {
            var result = SortCorporateNegotiatedRateDescending(xx, yy);
            if (result == 0 && CheckPriceExistence(xx.CorporateNegotiatedRate))
            {
                result = SortByFeaturedPropertyFirst(xx, yy);
            }

            return result;
        }

        public static int SortByConsortiumRateFirst(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            return ComparePriceExistence(xx?.ConsortiumRate, yy?.ConsortiumRate);
        }

        public static int SortConsortiumRateAscending(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            return ComparePrices(xx?.ConsortiumRate, yy?.ConsortiumRate);
        }

        public static int SortConsortiumRateDescending(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            return ComparePricesDescending(xx?.ConsortiumRate, yy?.ConsortiumRate);
        }

        public static int SortConsortiumRateAscendingAndByFeaturedPropertyFirst(
            HotelInfoDisplayModel xx,
            HotelInfoDisplayModel yy)
        {
            var result = SortConsortiumRateAscending(xx, yy);
            if (result == 0 && CheckPriceExistence(xx.CorporateNegotiatedRate))
            {
                result = SortByFeaturedPropertyFirst(xx, yy);
            }

            return result;
        }

        public static int SortConsortiumRateDescendingAndByFeaturedPropertyFirst(
            HotelInfoDisplayModel xx,
            HotelInfoDisplayModel yy)
        {
            var result = SortConsortiumRateDescending(xx, yy);
            if (result == 0 && CheckPriceExistence(xx.CorporateNegotiatedRate))
            {
                result = SortByFeaturedPropertyFirst(xx, yy);
            }

            return result;
        }

        public static int SortByFenvatoExclusiveRateFirst(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            return ComparePriceExistence(xx?.FenvatoExclusiveRate, yy?.FenvatoExclusiveRate);
        }

        public static int SortFenvatoExclusiveRateAscending(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            return ComparePrices(xx?.FenvatoExclusiveRate, yy?.FenvatoExclusiveRate);
        }

        public static int SortFenvatoExclusiveRateDescending(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            return ComparePricesDescending(xx?.FenvatoExclusiveRate, yy?.FenvatoExclusiveRate);
        }

        public static int SortFenvatoExclusiveRateAscendingAndByFeaturedPropertyFirst(
            HotelInfoDisplayModel xx,
            HotelInfoDisplayModel yy)
        {
            var result = SortFenvatoExclusiveRateAscending(xx, yy);
            if (result == 0 && CheckPriceExistence(xx.CorporateNegotiatedRate))
            {
                result = SortByFeaturedPropertyFirst(xx, yy);
            }

            return result;
        }

        public static int SortFenvatoExclusiveRateDescendingAndByFeaturedPropertyFirst(
            HotelInfoDisplayModel xx,
            HotelInfoDisplayModel yy)
        {
            var result = SortFenvatoExclusiveRateDescending(xx, yy);
            if (result == 0 && CheckPriceExistence(xx.CorporateNegotiatedRate))
            {
                result = SortByFeaturedPropertyFirst(xx, yy);
            }

            return result;
        }

        public static int SortByOtherRateFirst(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            return ComparePriceExistence(xx?.OtherRate, yy?.OtherRate);
        }

        public static int SortOtherRateAscending(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            return ComparePrices(xx?.OtherRate, yy?.OtherRate);
        }

        public static int SortOtherRateDescending(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            return ComparePricesDescending(xx?.OtherRate, yy?.OtherRate);
        }

        /// <summary>
        /// Each hotel is reduced by GetMinimumPrice to its lowest non-null amount across the four
        /// rate kinds, and those minimums are compared, lowest first. A hotel with no amount at all
        /// goes last, e.g. a minimum of 90 against none returns -1.
        /// </summary>
        public static int SortAllRatesAscending(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            var minXx = GetMinimumPrice(
                xx?.OtherRate,
                xx?.CorporateNegotiatedRate,
                xx?.ConsortiumRate,
                xx?.FenvatoExclusiveRate);

            var minYy = GetMinimumPrice(
                yy?.OtherRate,
                yy?.CorporateNegotiatedRate,
                yy?.ConsortiumRate,
                yy?.FenvatoExclusiveRate);

            if (minXx?.Value == null && minYy?.Value != null)
            {
                return 1;
            }

            if (minXx?.Value != null && minYy?.Value == null)
            {
                return -1;
            }

            if (minXx?.Value == null && minYy?.Value == null)
            {
                return 0;
            }

            // Reached only when both minimums carry a value: the first .Value reads the Price
            // amount and the second unwraps that nullable.
            return minXx.Value.Value.CompareTo(minYy.Value.Value);
        }

        public static int SortOtherRateAscendingAndByFeaturedPropertyFirst(
            HotelInfoDisplayModel xx,
            HotelInfoDisplayModel yy)
        {
            var result = SortOtherRateAscending(xx, yy);
            if (result == 0 && CheckPriceExistence(xx.CorporateNegotiatedRate))
            {
                result = SortByFeaturedPropertyFirst(xx, yy);
            }

            return result;
        }

        public static int SortOtherRateDescendingAndByFeaturedPropertyFirst(
            HotelInfoDisplayModel xx,
            HotelInfoDisplayModel yy)
        {
            var result = SortOtherRateDescending(xx, yy);
            if (result == 0 && CheckPriceExistence(xx.CorporateNegotiatedRate))
            {
                result = SortByFeaturedPropertyFirst(xx, yy);
            }

            return result;
        }

        public static int SortAllRatesAscendingAndByFeaturedPropertyFirst(
            HotelInfoDisplayModel xx,
            HotelInfoDisplayModel yy)
        {
            var result = SortAllRatesAscending(xx, yy);
            if (result == 0 && CheckPriceExistence(xx.CorporateNegotiatedRate))
            {
                result = SortByFeaturedPropertyFirst(xx, yy);
            }

            return result;
        }

        /// <summary>
        /// Groups hotels by the first rate kind they hold, checked in the order corporate
        /// negotiated, consortium, exclusive, other, without comparing amounts. A tie where xx
        /// holds the rate means both hold it, so they share a block and 0 is returned; only when
        /// neither holds it is the next kind checked. E.g. a hotel with only a consortium rate
        /// against one with only an other rate gives -1 at the consortium step.
        /// </summary>
        public static int SortByRateBlocks(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            var result = ComparePriceExistence(xx.CorporateNegotiatedRate, yy.CorporateNegotiatedRate);
            if (result == 0 && !CheckPriceExistence(xx.CorporateNegotiatedRate))
            {
                result = ComparePriceExistence(xx.ConsortiumRate, yy.ConsortiumRate);
                if (result == 0 && !CheckPriceExistence(xx.ConsortiumRate))
                {
                    result = ComparePriceExistence(xx.FenvatoExclusiveRate, yy.FenvatoExclusiveRate);
                    if (result == 0 && !CheckPriceExistence(xx.FenvatoExclusiveRate))
                    {
                        result = ComparePriceExistence(xx.OtherRate, yy.OtherRate);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Placement only: a present price beats an absent one, and two present prices tie at 0
        /// whatever their amounts.
        /// </summary>
        private static int ComparePriceExistence(Price xx, Price yy)
        {
            var xxPriceExists = CheckPriceExistence(xx);
            var yyPriceExists = CheckPriceExistence(yy);

            if (!xxPriceExists && !yyPriceExists)
            {
                return 0;
            }

            if (xxPriceExists != yyPriceExists)
            {
                return !xxPriceExists ? 1 : -1;
            }

            return 0;
        }

        /// <summary>
        /// Absent prices, which include zero and negative amounts, go after present ones; two
        /// present prices compare by amount, e.g. 120 against 95 returns 1.
        /// </summary>
        private static int ComparePrices(Price xx, Price yy)
        {
            var xxPriceExists = CheckPriceExistence(xx);
            var yyPriceExists = CheckPriceExistence(yy);

            if (!xxPriceExists && !yyPriceExists)
            {
                return 0;
            }

            if (xxPriceExists != yyPriceExists)
            {
                return !xxPriceExists ? 1 : -1;
            }

            // Both prices passed CheckPriceExistence, so neither the Price nor its amount is null
            // here.
            var xxValue = xx.Value.Value;
            var yyValue = yy.Value.Value;

            return xxValue.CompareTo(yyValue);
        }

        /// <summary>
        /// Absent prices still go last; only the amount comparison is reversed, so 120 against 95
        /// returns -1 and the higher rate comes first.
        /// </summary>
        private static int ComparePricesDescending(Price xx, Price yy)
        {
            var xxPriceExists = CheckPriceExistence(xx);
            var yyPriceExists = CheckPriceExistence(yy);

            if (!xxPriceExists && !yyPriceExists)
            {
                return 0;
            }

            if (xxPriceExists ^ yyPriceExists)
            {
                return !xxPriceExists ? 1 : -1;
            }

            var xxValue = xx.Value.Value;
            var yyValue = yy.Value.Value;

            return xxValue.CompareTo(yyValue) * -1;
        }

        /// <summary>
        /// A null Price, a null amount and an amount of zero or less all count as no price.
        /// </summary>
        private static bool CheckPriceExistence(Price price)
        {
            var value = price?.Value;
            return value != null && value.Value > 0;
        }

        /// <summary>
        /// Returns the Price with the smallest non-null amount in args, or null when none has an
        /// amount. The first price with an amount seeds the result, and a later one replaces it
        /// only when strictly lower, so on equal amounts the earlier argument wins: (150, null, 90,
        /// 90) yields the first 90.
        /// </summary>
        private static Price GetMinimumPrice(params Price[] args)
        {
            Price result = null;
            foreach (var price in args)
            {
                if (result == null && price?.Value != null)
                {
                    result = price;
                    continue;
                }

                if (price?.Value != null && result?.Value > price?.Value)
                {
                    result = price;
                }
            }

            return result;
        }
    }
}
