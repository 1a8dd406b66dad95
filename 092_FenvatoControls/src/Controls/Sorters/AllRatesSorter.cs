/*
 * Orders hotel display models with a four-step comparison chain from HotelListBaseComparator, each
 * step consulted only when all earlier steps tie, ending with line number as the final
 * tie-breaker.
 */
using System;
using System.Collections.Generic;
using Fenvato.Controls.Controls.Comparers;
using Fenvato.Controls.Models;

namespace Fenvato.Controls.Controls.Sorters
{
    public class AllRatesSorter : BaseSorter<HotelInfoDisplayModel>
    {
        private readonly ChainComparer<HotelInfoDisplayModel> ascendingComparer;
        private readonly ChainComparer<HotelInfoDisplayModel> descendingComparer;

        public AllRatesSorter()
        {
            ascendingComparer = new ChainComparer<HotelInfoDisplayModel>
                (
                    comparisons:
                    new Comparison<HotelInfoDisplayModel>[]
                    {
                        HotelListBaseComparator.SortByAvailableFirst,
                        HotelListBaseComparator.SortByLoadingRates,
                        HotelListBaseComparator.SortAllRatesAscendingAndByFeaturedPropertyFirst,
                        HotelListBaseComparator.SortLineNumberAscending
                    }
                );

            // Both fields refer to the same comparer, so Sort returns the same order whatever
            // isAscending is.
            descendingComparer = ascendingComparer;
        }

        public override IEnumerable<HotelInfoDisplayModel> Sort(IEnumerable<HotelInfoDisplayModel> hotels, bool isAscending = true)
        {
            var comparer = isAscending ? ascendingComparer : descendingComparer;
            // The result is a deferred OrderBy; the comparisons run when the caller enumerates it.
            var output = SortWithComparer(hotels, comparer);

            return output;
        }
    }
}
