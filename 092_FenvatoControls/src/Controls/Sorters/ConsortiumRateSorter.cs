/*
 * Orders hotel list entries with the consortium rate as the main price key, after availability and
 * loading state. Two comparer chains are built once in the constructor and reused on every call.
 * Sort picks one of them by isAscending and passes the hotels with it to the inherited
 * SortWithComparer. Both chains share the availability, loading-rate and line-number comparers and
 * differ only in the direction of the four rate comparers.
 */
using System.Collections.Generic;
using Fenvato.Controls.Controls.Comparers;
using Fenvato.Controls.Models;

namespace Fenvato.Controls.Controls.Sorters
{
    public class ConsortiumRateSorter : BaseSorter<HotelInfoDisplayModel>
    {
        private readonly ChainComparer<HotelInfoDisplayModel> ascendingComparer;
        private readonly ChainComparer<HotelInfoDisplayModel> descendingComparer;

        public ConsortiumRateSorter()
        {
            // Line number ascending comes last in both chains, so hotels that tie on every earlier
            // key keep a fixed line-number order whichever direction is asked for.
            ascendingComparer = new ChainComparer<HotelInfoDisplayModel>(
                HotelListBaseComparator.SortByAvailableFirst,
                HotelListBaseComparator.SortByLoadingRates,
                HotelListBaseComparator.SortConsortiumRateAscendingAndByFeaturedPropertyFirst,
                HotelListBaseComparator.SortCorporateNegotiatedRateAscending,
                HotelListBaseComparator.SortFenvatoExclusiveRateAscending,
                HotelListBaseComparator.SortOtherRateAscending,
                HotelListBaseComparator.SortLineNumberAscending);

            descendingComparer = new ChainComparer<HotelInfoDisplayModel>(
                HotelListBaseComparator.SortByAvailableFirst,
                HotelListBaseComparator.SortByLoadingRates,
                HotelListBaseComparator.SortConsortiumRateDescendingAndByFeaturedPropertyFirst,
                HotelListBaseComparator.SortCorporateNegotiatedRateDescending,
                HotelListBaseComparator.SortFenvatoExclusiveRateDescending,
                HotelListBaseComparator.SortOtherRateDescending,
                HotelListBaseComparator.SortLineNumberAscending);
        }

        public override IEnumerable<HotelInfoDisplayModel> Sort(
            IEnumerable<HotelInfoDisplayModel> hotels,
            bool isAscending = true)
        {
            // isAscending defaults to true, so a caller that passes only the hotels gets the
            // ascending chain.
            var comparer = isAscending ? ascendingComparer : descendingComparer;
            return SortWithComparer(hotels, comparer);
        }
    }
}
