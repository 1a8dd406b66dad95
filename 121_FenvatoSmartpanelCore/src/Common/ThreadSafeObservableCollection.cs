namespace Fenvato.Smartpanel.Core.Common
{
    #region

    using System.Collections.ObjectModel;

    #endregion

    /// <summary>
    /// Observable collection which provides all the needed methods with thread safety.
    /// </summary>
    /// <typeparam name="T">The generic parameter type.</typeparam>
    public sealed class ThreadSafeObservableCollection<T> : ObservableCollection<T>
    {
        #region Constants and Fields

        /// <summary>
        /// The synchronous.
        /// </summary>
        private readonly object sync = new object();

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the items count.
        /// </summary>
        public new int Count
        {
            // Only calls made through this type take the lock; calls through an
            // ObservableCollection<T>, Collection<T> or IList<T> reference reach the hidden base
            // members without it.
            get
            {
                int count;
                // The count is read under the same lock as Add, Insert and Remove, so it never
                // reflects a half-finished change made through this type.
                lock (this.sync)
                {
                    count = base.Count;
                }

                return count;
            }
        }

        /// <summary>
        /// Get/Set item by index.
        /// </summary>
        /// <param name="index">The index of the item.</param>
        /// <returns>Returns the item.</returns>
        public new T this[int index]
        {
            get
            {
                T result;
                // An index outside 0..Count-1 throws inside the lock; the lock is still released
                // because lock expands to try/finally.
                lock (this.sync)
                {
                    result = this.Items[index];
                }

                return result;
            }

            set
            {
                // This goes through the base indexer so the change notifications are raised.
                lock (this.sync)
                {
                    base[index] = value;
                }
            }
        }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Add new item to the collection.
        /// </summary>
        /// <param name="item">The new item.</param>
        public new void Add(T item)
        {
            // Add, Insert and the removals hold the lock while CollectionChanged handlers run, so
            // a handler on another thread calling back into this type waits for the change to
            // finish.
            lock (this.sync)
            {
                base.Add(item);
            }
        }

        /// <summary>
        /// Clears all the items.
        /// </summary>
        public new void Clear()
        {
            lock (this.sync)
            {
                base.Clear();
            }
        }

        /// <summary>
        /// Check if item is contained in the collection.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>True if contained , false otherwise.</returns>
        public new bool Contains(T item)
        {
            var contains = false;
            lock (this.sync)
            {
                contains = base.Contains(item);
            }

            return contains;
        }

        /// <summary>
        /// Gets the index tof the item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>The index of the item.</returns>
        public new int IndexOf(T item)
        {
            // -1 stays the result when the item is absent, matching the base IndexOf contract.
            var index = -1;
            lock (this.sync)
            {
                index = base.IndexOf(item);
            }

            return index;
        }

        /// <summary>
        /// Inserts new item to the collection.
        /// </summary>
        /// <param name="index">The index of the new item.</param>
        /// <param name="item">The item.</param>
        public new void Insert(int index, T item)
        {
            lock (this.sync)
            {
                base.Insert(index, item);
            }
        }

        /// <summary>
        /// Removes the item from the collection.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        /// <returns>True if the item was removed, false otherwise.</returns>
        public new bool Remove(T item)
        {
            // Only the first equal item is removed; false is returned when none is present.
            var removed = false;
            lock (this.sync)
            {
                removed = base.Remove(item);
            }

            return removed;
        }

        /// <summary>
        /// Removes the item by the index.
        /// </summary>
        /// <param name="index">The index of the item.</param>
        public new void RemoveAt(int index)
        {
            lock (this.sync)
            {
                base.RemoveAt(index);
            }
        }

        #endregion
    }
}
