/*
 * Sorts reference-type items, ascending unless isAscending is false.
 */
using System.Collections.Generic;

namespace Fenvato.Controls.Controls.Sorters
{
    public interface ISorter<T> where T : class
    {
        IEnumerable<T> Sort(IEnumerable<T> collection, bool isAscending = true);
    }
}
