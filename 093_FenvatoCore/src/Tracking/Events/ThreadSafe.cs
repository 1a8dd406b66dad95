/*
 * Adds an item to any ICollection while holding a Monitor lock on the collection object itself.
 * Concurrent adds made through this method therefore run one at a time; code that touches the
 * collection without locking the same object is not covered.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Fenvato.Core.Tracking.Events
{
    public static class ThreadSafe
    {
        public static void AddThreadSafely<T>(this ICollection<T> collection, T item)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }

            // Passing lockTaken by reference lets the finally block release the lock only if it
            // was actually acquired.
            var lockTaken = false;
            try
            {
                // Request the lock, and block until it is obtained.
                Monitor.Enter(collection, ref lockTaken);
                collection.Add(item);
            }
            finally
            {
                // Ensure that the lock is released.
                if (lockTaken)
                {
                    Monitor.Exit(collection);
                }
            }
        }
    }
}
