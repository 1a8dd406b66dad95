/*
 * Orders hotel list entries by name, with available hotels first. Two comparer chains are built
 * once in the constructor, and Sort picks one by isAscending, which defaults to true, then hands
 * the hotels to the inherited SortWithComparer. The chains differ only in the direction of the
 * name comparer.
 */
using System.Collections.Generic;
using Fenvato.Controls.Controls.Comparers;
using Fenvato.Controls.Models;

namespace Fenvato.Controls.Controls.Sorters
{
    public class HotelNameSorter : BaseSorter<HotelInfoDisplayModel>
    {
        private readonly ChainComparer<HotelInfoDisplayModel> ascendingComparer;
        private readonly ChainComparer<HotelInfoDisplayModel> descendingComparer;

        public HotelNameSorter()
        {
            ascendingComparer = new ChainComparer<HotelInfoDisplayModel>(
                HotelListBaseComparator.SortByAvailableFirst,
                HotelListBaseComparator.SortNameAscending,
                HotelListBaseComparator.SortLineNumberAscending);

            // Line number stays ascending here too, so hotels whose names tie keep the same
            // relative order in both directions.
            descendingComparer = new ChainComparer<HotelInfoDisplayModel>(
                HotelListBaseComparator.SortByAvailableFirst,
                HotelListBaseComparator.SortNameDescending,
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
