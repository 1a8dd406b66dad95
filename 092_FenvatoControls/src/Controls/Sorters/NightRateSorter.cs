/*
 * Orders rate display models by their DailyRatePrice value, in the direction fixed at construction
 * by isAscending. Both Compare overloads dispatch to Ascending or Descending, and the object
 * overload casts first. In either direction, a null model or a missing price sorts after every
 * priced rate.
 */
using System.Collections;
using System.Collections.Generic;

using Fenvato.Controls.Models.Interfaces;

namespace Fenvato.Controls.Controls.Sorters
{
    public class NightRateSorter : IComparer, IComparer<IRateInfoDisplayModel>
    {
        private readonly bool isAscending;

        public NightRateSorter(bool isAscending = true)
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
            // A null model or a null DailyRatePrice becomes a null double here and is handled as
            // missing.
            double? x = xx?.DailyRatePrice?.Value;
            double? y = yy?.DailyRatePrice?.Value;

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
            double? x = xx?.DailyRatePrice?.Value;
            double? y = yy?.DailyRatePrice?.Value;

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

            // Only the sign of the value comparison changes, and null handling matches Ascending.
            // For example, nightly prices 150 and 90 give -1, so 150 is listed first.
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
