/*
 * Ranks rates by the position of their RateType in CustomOrderAscending. A null model or a null
 * RateType counts as smallest, so it leads in ascending order and trails in descending.
 */
using System.Collections;
using System.Collections.Generic;

using Fenvato.Controls.Models.Interfaces;
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Controls.Sorters
{
    /// <summary>
    /// Orders rates by the fixed sequence Corporate, Consortia, Other, FenvaTo, Unknown.
    /// Descending order swaps the arguments.
    /// </summary>
    public class RateTypeSorter : IComparer, IComparer<IRateInfoDisplayModel>
    {
        private readonly bool isAscending;

        public RateTypeSorter(bool isAscending = true)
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

        /// <summary>
        /// A type's position in this list is its rank. A RateType absent from the list gets IndexOf
        /// -1 and so sorts before Negotiated.
        /// </summary>
        private static readonly List<RateType> CustomOrderAscending = new List<RateType>
        {
            RateType.Negotiated,
            RateType.Consortium,
            RateType.Other,
            RateType.Exclusive,
            RateType.Unknown
        };

        private static int Ascending(IRateInfoDisplayModel xx, IRateInfoDisplayModel yy)
        {
            RateType? x = xx?.RateType;
            RateType? y = yy?.RateType;

            if (!x.HasValue && !y.HasValue)
            {
                return 0;
            }

            if (!x.HasValue)
            {
                return -1;
            }

            if (!y.HasValue)
            {
                return 1;
            }

            // This check is needed because the index comparison below never returns 0. For
            // example, Consortium (index 1) against Exclusive (index 3) gives -1.
            if (x == y)
            {
                return 0;
            }

            return CustomOrderAscending.IndexOf (x.Value) < CustomOrderAscending.IndexOf (y.Value) ? -1 : 1;
        }
    }
}
