/*
 * Sorts hotels by the single SortLineNumberAscending comparison.
 */
using System;
using System.Collections.Generic;
using Fenvato.Controls.Controls.Comparers;
using Fenvato.Controls.Models;

namespace Fenvato.Controls.Controls.Sorters
{
    public class OriginalSorter : BaseSorter<HotelInfoDisplayModel>
    {
        private readonly ChainComparer<HotelInfoDisplayModel> comparer;

        public OriginalSorter()
        {
            // A one-element chain still satisfies ChainComparer's non-empty requirement.
            comparer = new ChainComparer<HotelInfoDisplayModel>
                (
                    comparisons:
                    new Comparison<HotelInfoDisplayModel>[]
                    {
                        HotelListBaseComparator.SortLineNumberAscending
                    }
                );
        }

        /// <summary>
        /// isAscending is ignored; the same comparer is used either way, and ties keep input order
        /// because OrderBy is stable.
        /// </summary>
        public override IEnumerable<HotelInfoDisplayModel> Sort(IEnumerable<HotelInfoDisplayModel> hotels, bool isAscending = true)
        {
            return SortWithComparer(hotels, comparer);
        }
    }
}
