/*
 * Combines several comparison delegates into one comparer that tries them in order and lets the
 * first non-zero result decide, so each later delegate only breaks ties left by the earlier ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Core.Helpers;

namespace Fenvato.Controls.Controls.Comparers
{
    public class ChainComparer<T> : IComparer, IComparer<T> where T : class
    {
        private readonly List<Comparison<T>> comparisons;

        public ChainComparer(params Comparison<T>[] comparisons)
        {
            // The null check runs first because the following checks call Any on the array.
            Guard.ThrowIf(() => comparisons == null, nameof(comparisons), "Comparison chain is null");
            Guard.ThrowIf(() => !comparisons.Any(), nameof(comparisons), "Comparison chain is empty");
            Guard.ThrowIf(() => comparisons.Any(x => x == null), nameof(comparisons), "Comparison chain contains null");

            this.comparisons = comparisons.ToList();
        }

        public int Compare(object first, object second)
        {
            // Both arguments are cast to T, so an object of another type fails here with
            // InvalidCastException.
            return Compare((T)first, (T)second);
        }

        public int Compare(T first, T second)
        {
            int returnValue = 0;

            foreach (var comparison in comparisons)
            {
                returnValue = comparison(first, second);
                if (returnValue != 0)
                {
                    break;
                }
            }

            return returnValue;
        }
    }
}
