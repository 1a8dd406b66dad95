/*
 * Orders hotel display models by their other rate. Sort picks one of two chained comparers built
 * once in the constructor and passes it to the base class's SortWithComparer. Each chain lists, in
 * order: availability, loading rates, the other rate combined with featured placement, corporate
 * negotiated, consortium and Fenvato exclusive rates, and finally line number. The descending
 * chain reverses only the rate comparisons; the availability, loading and line number steps are
 * the same in both.
 */
using Fenvato.Controls.Controls.Comparers;
using Fenvato.Controls.Models;

namespace Fenvato.Controls.Controls.Sorters
{
    public class OtherRateSorter : BaseSorter<HotelInfoDisplayModel>
    {
        private readonly ChainComparer<HotelInfoDisplayModel> ascendingComparer;
        private readonly ChainComparer<HotelInfoDisplayModel> descendingComparer;

        public OtherRateSorter()
        {
            ascendingComparer = new ChainComparer<HotelInfoDisplayModel>(
                HotelListBaseComparator.SortByAvailableFirst,
                HotelListBaseComparator.SortByLoadingRates,
                HotelListBaseComparator.SortOtherRateAscendingAndByFeaturedPropertyFirst,
                HotelListBaseComparator.SortCorporateNegotiatedRateAscending,
                HotelListBaseComparator.SortConsortiumRateAscending,
                HotelListBaseComparator.SortFenvatoExclusiveRateAscending,
                HotelListBaseComparator.SortLineNumberAscending);

            // The first two comparers and the final line-number step are shared with the ascending
            // chain; only the four rate comparers change direction.
            descendingComparer = new ChainComparer<HotelInfoDisplayModel>(
                HotelListBaseComparator.SortByAvailableFirst,
                HotelListBaseComparator.SortByLoadingRates,
                HotelListBaseComparator.SortOtherRateDescendingAndByFeaturedPropertyFirst,
                HotelListBaseComparator.SortCorporateNegotiatedRateDescending,
                HotelListBaseComparator.SortConsortiumRateDescending,
                HotelListBaseComparator.SortFenvatoExclusiveRateDescending,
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
