/*
 * Orders hotel list entries by rating, with available hotels first and line number as the last
 * tiebreak. Two comparer chains are built once in the constructor, and Sort picks one by
 * isAscending, which defaults to true, before passing the hotels to the inherited
 * SortWithComparer.
 */
using System.Collections.Generic;
using Fenvato.Controls.Controls.Comparers;
using Fenvato.Controls.Models;

namespace Fenvato.Controls.Controls.Sorters
{
    public class RatingSorter : BaseSorter<HotelInfoDisplayModel>
    {
        private readonly ChainComparer<HotelInfoDisplayModel> ascendingComparer;
        private readonly ChainComparer<HotelInfoDisplayModel> descendingComparer;

        public RatingSorter()
        {
            ascendingComparer = new ChainComparer<HotelInfoDisplayModel>(
                HotelListBaseComparator.SortByAvailableFirst,
                HotelListBaseComparator.SortRatingAscending,
                HotelListBaseComparator.SortLineNumberAscending);

            // Hotels without a positive rating are placed last in this chain too, since only the
            // comparison of two present ratings is reversed.
            descendingComparer = new ChainComparer<HotelInfoDisplayModel>(
                HotelListBaseComparator.SortByAvailableFirst,
                HotelListBaseComparator.SortRatingDescending,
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
