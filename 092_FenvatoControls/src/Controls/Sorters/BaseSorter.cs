/*
 * Shared base for sorters: subclasses supply a comparer, and SortWithComparer checks the input for
 * null at call time and returns a stable, lazily evaluated OrderBy.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.Core.Helpers;

namespace Fenvato.Controls.Controls.Sorters
{
    public abstract class BaseSorter<T> : ISorter<T> where T : class
    {
        public abstract IEnumerable<T> Sort(IEnumerable<T> collection, bool isAscending = true);

        protected IEnumerable<T> SortWithComparer(IEnumerable<T> collection, IComparer<T> comparer)
        {
            Guard.ThrowIf(() => collection == null, nameof(collection), "Collection is null");

            return collection.OrderBy(c => c, comparer);
        }
    }
}
