/*
 * Orders hotel display models by distance. Sort picks one of two chained comparers built in the
 * constructor and passes it to the base class's SortWithComparer. Both chains list the same later
 * comparers after distance: postal code matching, then featured properties first, then line number
 * ascending. Only the distance direction differs between the two.
 */
using Fenvato.Controls.Controls.Comparers;
using Fenvato.Controls.Models;

namespace Fenvato.Controls.Controls.Sorters
{
    public class DistanceSorter : BaseSorter<HotelInfoDisplayModel>
    {
        /// <summary>
        /// Built once in the constructor and reused on every Sort call instead of being recreated.
        /// </summary>
        private readonly ChainComparer<HotelInfoDisplayModel> ascendingComparer;
        private readonly ChainComparer<HotelInfoDisplayModel> descendingComparer;

        public DistanceSorter()
        {
            ascendingComparer = new ChainComparer<HotelInfoDisplayModel>(
                HotelListBaseComparator.SortDistanceAscending,
                HotelListBaseComparator.SortByPostalCodeMatching,
                HotelListBaseComparator.SortByFeaturedPropertyFirst,
                HotelListBaseComparator.SortLineNumberAscending);

            // Only the first comparer is reversed; the later ones, including ascending line
            // number, match the ascending chain.
            descendingComparer = new ChainComparer<HotelInfoDisplayModel>(
                HotelListBaseComparator.SortDistanceDescending,
                HotelListBaseComparator.SortByPostalCodeMatching,
                HotelListBaseComparator.SortByFeaturedPropertyFirst,
                HotelListBaseComparator.SortLineNumberAscending);
        }


        public override System.Collections.Generic.IEnumerable<HotelInfoDisplayModel> Sort(
            System.Collections.Generic.IEnumerable<HotelInfoDisplayModel> hotels,
            bool isAscending = true)
        {
            // isAscending defaults to true, so a call that omits it uses the ascending chain.
            ChainComparer<HotelInfoDisplayModel> comparer = isAscending
                ? ascendingComparer
                : descendingComparer;

            return SortWithComparer(hotels, comparer);
        }
    }
}
