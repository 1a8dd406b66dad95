/*
 * Orders rate display models by a chosen key and direction, with fixed tie-breakers. SortRates
 * maps the sort order to an ascending flag and dispatches on the sort type to one of three
 * helpers. Each helper chains OrderBy and ThenBy with comparer objects, so the primary key decides
 * the order and later keys only settle ties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Controls.Controls.Sorters;
using Fenvato.Controls.Enums;
using Fenvato.Controls.Models.Interfaces;
using Fenvato.Controls.Services.Data.RateData.Interfaces;

namespace Fenvato.Controls.Services.Data.RateData
{
    public class RateSortingStrategy : IRateSortingStrategy
    {
        public IEnumerable<IRateInfoDisplayModel> SortRates(IEnumerable<IRateInfoDisplayModel> rates,
                                                            RateSortType sortType, SortOrder sortOrder)
        {
            // SortOrder.None returns the input as given, with no reordering.
            if (sortOrder == SortOrder.None)
            {
                return rates;
            }

            var isAscending = sortOrder == SortOrder.Ascending;

            switch (sortType)
            {
                case RateSortType.RateType:
                    return SortByRateType(rates, isAscending);

                case RateSortType.NightRate:
                    return SortByNightRate(rates, isAscending);

                case RateSortType.ApproximateTotalRate:
                    return SortByApproximate(rates, isAscending);

                default:
                    // Any sort type without a case here throws.
                    throw new ArgumentOutOfRangeException("sortType", sortType, null);
            }
        }

        private static IEnumerable<IRateInfoDisplayModel> SortByApproximate(IEnumerable<IRateInfoDisplayModel> rates,
                                                                            bool isAscending)
        {
            // Ties on the approximate total fall back to rate type, which is always ascending, and
            // then to priority in the requested direction.
            return rates.OrderBy(r => r, new ApproximateTotalRateSorter(isAscending))
                        .ThenBy(r => r, new RateTypeSorter(true))
                        .ThenBy(r => r, new RatePrioritySorter(isAscending));
        }

        private static IEnumerable<IRateInfoDisplayModel> SortByNightRate(IEnumerable<IRateInfoDisplayModel> rates,
                                                                          bool isAscending)
        {
            // Uses the same tie-break chain as the approximate-total sort, with night rate as the
            // primary key.
            return rates.OrderBy(r => r, new NightRateSorter(isAscending))
                        .ThenBy(r => r, new RateTypeSorter(true))
                        .ThenBy(r => r, new RatePrioritySorter(isAscending));
        }

        private static IEnumerable<IRateInfoDisplayModel> SortByRateType(IEnumerable<IRateInfoDisplayModel> rates,
                                                                         bool isAscending)
        {
            // Rate type and priority both follow the requested direction here. Rates still tied
            // keep their input order, because LINQ ordering is stable.
            return rates.OrderBy(r => r, new RateTypeSorter(isAscending))
                        .ThenBy(r => r, new RatePrioritySorter(isAscending));
        }
    }
}
