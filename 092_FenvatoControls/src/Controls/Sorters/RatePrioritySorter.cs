/*
 * Orders rates by Priority through CompareTo. In ascending order a null rate comes before any
 * non-null one. Descending order swaps the arguments, which reverses null placement too.
 */
using System.Collections;
using System.Collections.Generic;

using Fenvato.Controls.Models.Interfaces;

namespace Fenvato.Controls.Controls.Sorters
{
    public class RatePrioritySorter : IComparer, IComparer<IRateInfoDisplayModel>
    {
        private readonly bool isAscending;

        public RatePrioritySorter(bool isAscending = true)
        {
            this.isAscending = isAscending;
        }

        public int Compare(object x, object y)
        {
            var xx = (IRateInfoDisplayModel)x;
            var yy = (IRateInfoDisplayModel)y;

            return Ascending(!isAscending ? yy : xx,
                !isAscending ? xx : yy);
        }

        public int Compare(IRateInfoDisplayModel x, IRateInfoDisplayModel y)
        {
            return Ascending(!isAscending ? y : x, !isAscending ? x : y);
        }

        private static int Ascending(IRateInfoDisplayModel firstRate, IRateInfoDisplayModel secondRate)
        {
            if (firstRate == null && secondRate == null)
            {
                return 0;
            }

            if (firstRate == null)
            {
                return -1;
            }

            if (secondRate == null)
            {
                return 1;
            }

            // For example, priorities 3 and 5 give a negative result in ascending order and a
            // positive one once the arguments are swapped for descending.
            return firstRate.Priority.CompareTo(secondRate.Priority);
        }
    }
}
