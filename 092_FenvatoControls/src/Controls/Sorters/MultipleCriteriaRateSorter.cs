/*
 * Chains comparers: each pair goes through them in the given order, and the first nonzero result
 * decides. Later comparers therefore only break ties left by earlier ones.
 */
using System.Collections;

using Fenvato.Core.Helpers;

namespace Fenvato.Controls.Controls.Sorters
{
    public class MultipleCriteriaRateSorter : IComparer
    {
        private readonly IComparer[] orderedComparers;

        public MultipleCriteriaRateSorter(params IComparer[] orderedComparers)
        {
            Guard.ArgumentNullOrEmpty(orderedComparers, nameof(orderedComparers));
            this.orderedComparers = orderedComparers;
        }

        public int Compare(object x, object y)
        {
            int result = 0;

            for (int i = 0; i < orderedComparers.Length; i++)
            {
                result = orderedComparers[i].Compare(x, y);
                
                if (result != 0)
                {
                    break;
                }
            }

            // When every comparer returns 0, the pair counts as equal.
            return result;
        }
    }
}
