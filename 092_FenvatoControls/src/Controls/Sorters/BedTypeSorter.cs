/*
 * Ranks rates by bed type using a fixed priority table, with lower Priority first. A rate's
 * BedType is a keyed collection. Its first key that appears in the table picks the bed type, and
 * the presence of the AccessibleRoom key picks between the accessible and non-accessible rows.
 * Descending order swaps the arguments before calling Ascending, so every rule flips, null
 * placement included.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Controls.Models.Interfaces;
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Controls.Sorters
{
    public class BedTypeSorter : IComparer, IComparer<IRateInfoDisplayModel>
    {
        private readonly bool isAscending;

        public BedTypeSorter(bool isAscending = true)
        {
            this.isAscending = isAscending;
        }

        public int Compare(object x, object y)
        {
            var xx = (IRateInfoDisplayModel)x;
            var yy = (IRateInfoDisplayModel)y;

            // Swapping x and y reverses the whole result, so in descending order rates without bed
            // types go last instead of first.
            return Ascending(!isAscending ? yy : xx,
                !isAscending ? xx : yy);
        }

        public int Compare(IRateInfoDisplayModel x, IRateInfoDisplayModel y)
        {
            return Ascending(!isAscending ? y : x, !isAscending ? x : y);
        }

        /// <summary>
        /// Non-accessible King, Queen, Double and Twin take 1 to 4, and their accessible versions
        /// take 5 to 8. The sofa and Unknown rows, 9 to 13, have a null IsAccessible and match
        /// whether the rate is accessible or not.
        /// </summary>
        private static readonly List<BedTypeOrderItem> BedTypesAscending =
            new List<BedTypeOrderItem>
            {
                new BedTypeOrderItem(1, BedType.King, false),
                new BedTypeOrderItem(2, BedType.Queen, false),
                new BedTypeOrderItem(3, BedType.Double, false),
                new BedTypeOrderItem(4, BedType.Twin, false),

                new BedTypeOrderItem(5, BedType.King, true),
                new BedTypeOrderItem(6, BedType.Queen, true),
                new BedTypeOrderItem(7, BedType.Double, true),
                new BedTypeOrderItem(8, BedType.Twin, true),

                new BedTypeOrderItem(9, BedType.SofaBed, null),
                new BedTypeOrderItem(10, BedType.SingleSofa, null),
                new BedTypeOrderItem(11, BedType.TwinSofa, null),
                new BedTypeOrderItem(12, BedType.DoubleSofa, null),
                new BedTypeOrderItem(13, BedType.Unknown, null),
            };

        private class BedTypeOrderItem
        {
            public BedTypeOrderItem(int priority, BedType bedType, bool? isAccessible)
            {
                Priority = priority;
                IsAccessible = isAccessible;
                BedType = bedType;
            }

            public int Priority { get; set; }
            public bool? IsAccessible { get; set; }
            public BedType BedType { get; set; }

            /// <summary>
            /// A null IsAccessible acts as a wildcard. Otherwise the row matches only when the flag
            /// agrees: (5, King, true) matches King with AccessibleRoom present, but not King
            /// without it.
            /// </summary>
            public bool IsMatch(BedType bedType, bool isAccessble)
            {
                return BedType == bedType &&
                       (!IsAccessible.HasValue ||
                        (IsAccessible.HasValue && IsAccessible.Value == isAccessble));

            }
        }

        private static int Ascending(IRateInfoDisplayModel xx, IRateInfoDisplayModel yy)
        {
            var firstRateBedTypes = xx?.BedType;
            var secondRateBedTypes = yy?.BedType;

            if (firstRateBedTypes == null && secondRateBedTypes == null)
            {
                return 0;
            }

            // In ascending order, a rate with no bed type collection comes before any rate that
            // has one.
            if (firstRateBedTypes == null)
            {
                return -1;
            }

            if (secondRateBedTypes == null)
            {
                return 1;
            }

            // AccessibleRoom is not a row of the table, so it is never picked as the bed type and
            // is only read as the flag below. When no key is in the table, FirstOrDefault yields
            // the default BedType value, which then goes through the same lookup.
            var firstRateBedType =
                firstRateBedTypes.Keys.FirstOrDefault(key => BedTypesAscending.Any(x => x.BedType == key));
            var secondRateBedType =
                secondRateBedTypes.Keys.FirstOrDefault(key => BedTypesAscending.Any(x => x.BedType == key));

            var isFirstAccessible = firstRateBedTypes.Keys.Contains(BedType.AccessibleRoom);
            var isSecondAccessible = secondRateBedTypes.Keys.Contains(BedType.AccessibleRoom);

            var firstOrder =
                BedTypesAscending.FirstOrDefault(x => x.IsMatch(firstRateBedType, isFirstAccessible));
            var secondOrder =
                BedTypesAscending.FirstOrDefault(x => x.IsMatch(secondRateBedType, isSecondAccessible));

            // A rate with no matching row gets -1 and sorts before every ranked rate. For example,
            // non-accessible Queen (2) against accessible Twin (8) gives 2.CompareTo(8), a
            // negative result.
            var firstValue = firstOrder != null
                ? firstOrder.Priority
                : -1;
            var secondValue = secondOrder != null
                ? secondOrder.Priority
                : -1;

            return firstValue.CompareTo(secondValue);
        }
    }
}
