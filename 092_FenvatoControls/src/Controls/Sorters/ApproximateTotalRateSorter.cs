/*
 * Orders rate display models by their Total value, in the direction fixed at construction by
 * isAscending. Each Compare overload picks Ascending or Descending. The object overload casts
 * first, so a non-null argument of another type throws InvalidCastException. In both directions a
 * null model or a missing Total sorts after every rate that has one, so such rates stay at the end
 * whichever way the list runs.
 */
using System.Collections;
using System.Collections.Generic;

using Fenvato.Controls.Models.Interfaces;

namespace Fenvato.Controls.Controls.Sorters
{
    public class ApproximateTotalRateSorter : IComparer, IComparer<IRateInfoDisplayModel>
    {
        private readonly bool isAscending;

        public ApproximateTotalRateSorter(bool isAscending = true)
        {
            this.isAscending = isAscending;
        }

        public int Compare(object x, object y)
        {
            var xx = (IRateInfoDisplayModel)x;
            var yy = (IRateInfoDisplayModel)y;

            if (!isAscending)
            {
                return Descending(xx, yy);
            }

            return Ascending(xx, yy);
        }

        public int Compare(IRateInfoDisplayModel x, IRateInfoDisplayModel y)
        {
            if (!isAscending)
            {
                return Descending(x, y);
            }

            return Ascending(x, y);
        }

        private static int Ascending(IRateInfoDisplayModel xx, IRateInfoDisplayModel yy)
        {
            // Null-conditional access turns a null model or a null Total into a null double, which
            // the checks below treat as a missing value.
            double? x = xx?.Total?.Value;
            double? y = yy?.Total?.Value;

            if (!x.HasValue && !y.HasValue)
            {
                return 0;
            }

            if (!x.HasValue)
            {
                return 1;
            }

            if (!y.HasValue)
            {
                return -1;
            }

            if (x > y)
            {
                return 1;
            }
            if (x < y)
            {
                return -1;
            }

            return 0;
        }

        private static int Descending(IRateInfoDisplayModel xx, IRateInfoDisplayModel yy)
        {
            double? x = xx?.Total?.Value;
            double? y = yy?.Total?.Value;

            if (!x.HasValue && !y.HasValue)
            {
                return 0;
            }

            if (!x.HasValue)
            {
                return 1;
            }

            if (!y.HasValue)
            {
                return -1;
            }

            // Only the value comparison is flipped here, and the null checks above keep the same
            // signs as Ascending. For example, totals 120 and 80 give -1, so 120 comes first.
            if (x > y)
            {
                return -1;
            }

            if (x < y)
            {
                return 1;
            }

            return 0;
        }
    }
}
