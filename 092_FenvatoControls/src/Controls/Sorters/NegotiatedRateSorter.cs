/*
 * Orders hotel list entries with the corporate negotiated rate as the main price key, after
 * availability and loading state. Two comparer chains are built once in the constructor and
 * reused; Sort picks one by isAscending and passes it with the hotels to the inherited
 * SortWithComparer. After the corporate rate come the consortium, exclusive and other rates, then
 * line number.
 */
using System.Collections.Generic;
using Fenvato.Controls.Controls.Comparers;
using Fenvato.Controls.Models;

namespace Fenvato.Controls.Controls.Sorters
{
    public class NegotiatedRateSorter : BaseSorter<HotelInfoDisplayModel>
    {
        private readonly ChainComparer<HotelInfoDisplayModel> ascendingComparer;
        private readonly ChainComparer<HotelInfoDisplayModel> descendingComparer;

        public NegotiatedRateSorter()
        {
            // The corporate comparer used here also puts featured properties first when two hotels
            // hold the same positive corporate rate.
            ascendingComparer = new ChainComparer<HotelInfoDisplayModel>(
                HotelListBaseComparator.SortByAvailableFirst,
                HotelListBaseComparator.SortByLoadingRates,
                HotelListBaseComparator.SortCorporateNegotiatedRateAscendingAndByFeaturedPropertyFirst,
                HotelListBaseComparator.SortConsortiumRateAscending,
                HotelListBaseComparator.SortFenvatoExclusiveRateAscending,
                HotelListBaseComparator.SortOtherRateAscending,
                HotelListBaseComparator.SortLineNumberAscending);

            // Only the rate comparers flip direction in this chain; availability, loading state
            // and the ascending line number keep the same order as in the ascending chain.
            descendingComparer = new ChainComparer<HotelInfoDisplayModel>(
                HotelListBaseComparator.SortByAvailableFirst,
                HotelListBaseComparator.SortByLoadingRates,
                HotelListBaseComparator.SortCorporateNegotiatedRateDescendingAndByFeaturedPropertyFirst,
                HotelListBaseComparator.SortConsortiumRateDescending,
                HotelListBaseComparator.SortFenvatoExclusiveRateDescending,
                HotelListBaseComparator.SortOtherRateDescending,
                HotelListBaseComparator.SortLineNumberAscending);
        }

        public override IEnumerable<HotelInfoDisplayModel> Sort(
            IEnumerable<HotelInfoDisplayModel> hotels,
            bool isAscending = true)
        {
            var comparer = isAscending ? ascendingComparer : descendingComparer;
            return SortWithComparer(hotels, comparer);
        }
    }
}
