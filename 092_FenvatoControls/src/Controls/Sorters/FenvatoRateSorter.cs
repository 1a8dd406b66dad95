using System.Collections.Generic;

using Fenvato.Controls.Controls.Comparers;
using Fenvato.Controls.Models;

namespace Fenvato.Controls.Controls.Sorters
{
    /// <summary>
    /// Sorts hotels for the FenvaTo rate view. Availability and rate-loading state come first and
    /// are not reversed. The rate criteria follow, FenvaTo exclusive with featured properties
    /// first, then corporate, consortium and other rates. Line number ascending breaks the last
    /// ties.
    /// </summary>
    public class FenvatoRateSorter : BaseSorter<HotelInfoDisplayModel>
    {
        private readonly ChainComparer<HotelInfoDisplayModel> ascendingComparer;
        private readonly ChainComparer<HotelInfoDisplayModel> descendingComparer;

        public FenvatoRateSorter()
        {
            ascendingComparer = new ChainComparer<HotelInfoDisplayModel>(
                HotelListBaseComparator.SortByAvailableFirst,
                HotelListBaseComparator.SortByLoadingRates,
                HotelListBaseComparator.SortFenvatoExclusiveRateAscendingAndByFeaturedPropertyFirst,
                HotelListBaseComparator.SortCorporateNegotiatedRateAscending,
                HotelListBaseComparator.SortConsortiumRateAscending,
                HotelListBaseComparator.SortOtherRateAscending,
                HotelListBaseComparator.SortLineNumberAscending);

            // Only the four rate criteria change direction; availability, loading state and line
            // number keep the same order in both chains.
            descendingComparer = new ChainComparer<HotelInfoDisplayModel>(
                HotelListBaseComparator.SortByAvailableFirst,
                HotelListBaseComparator.SortByLoadingRates,
                HotelListBaseComparator.SortFenvatoExclusiveRateDescendingAndByFeaturedPropertyFirst,
                HotelListBaseComparator.SortCorporateNegotiatedRateDescending,
                HotelListBaseComparator.SortConsortiumRateDescending,
                HotelListBaseComparator.SortOtherRateDescending,
                HotelListBaseComparator.SortLineNumberAscending);
        }

        public override IEnumerable<HotelInfoDisplayModel> Sort(IEnumerable<HotelInfoDisplayModel> hotels, bool isAscending = true)
        {
            var comparer = isAscending
                ? ascendingComparer
                : descendingComparer;

            return SortWithComparer(hotels, comparer);
        }
    }
}
