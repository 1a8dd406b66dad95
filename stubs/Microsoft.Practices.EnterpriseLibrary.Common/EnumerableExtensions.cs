// Stand-in for Microsoft.Practices.EnterpriseLibrary.Common.Utility.EnumerableExtensions
// (Enterprise Library), which no registry here serves. Only what the product calls.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Utility
{
    public static class EnumerableExtensions
    {
        /// <summary>Runs <paramref name="action"/> on each item of the sequence, in order.</summary>
        public static void ForEach<T>(this IEnumerable<T> sequence, Action<T> action)
        {
            if (sequence == null) throw new ArgumentNullException(nameof(sequence));
            if (action == null) throw new ArgumentNullException(nameof(action));

            foreach (T item in sequence)
            {
                action(item);
            }
        }
    }
}
