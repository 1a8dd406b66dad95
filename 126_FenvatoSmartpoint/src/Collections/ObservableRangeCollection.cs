using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;


namespace Fenvato.Smartpoint.Collections
{
    /// <summary>
    /// A ObservableCollection that supports range operations.
    /// This class implements a List(T) that is observable while in the same 
    /// time allowing range operations like add.
    /// A single collection changed notification is raised for each range operation.
    /// </summary>
    /// <typeparam name="T">The type of the elements in the collection.</typeparam>
    public class ObservableRangeCollection<T> : System.Collections.ObjectModel.ObservableCollection<T>
    {
        #region Constructors
        /// <summary>
        /// Allows the creation of the ObservableRangeCollection
        /// </summary>
        /// <param name="collection">
        /// A collection with the items to be included
        /// </param>
        public ObservableRangeCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        /// <summary>
        /// Allows the creation of the ObservableRangeCollection
        /// </summary>
        public ObservableRangeCollection()
            : base()
        {
        }
        #endregion

        #region Public Items
        /// <summary>
        /// Add a collection of items to the list
        /// </summary>
        /// <param name="collection">The collection of items to be added</param>
        public void AddRange(IEnumerable<T> collection)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");

            // Copying once means a lazy sequence is enumerated only once. A single Reset event
            // covers the range, since bound collection views reject multi-item Add events.
            var asList = collection.ToList();
            // Empty input raises no event.
            if (asList.Count == 0)
                return;

            foreach (var item in asList)
            {
                // Writing to Items skips the per-item notifications that Add would raise, so a
                // single event covers the whole range.
                this.Items.Add(item);
            }

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Removes a collection of item from the list
        /// </summary>
        /// <param name="collection">Collection of the items to be removed</param>
        public void RemoveRange(IEnumerable<T> collection)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");

            // There is no empty check here, so an empty input still raises a Reset event. As in
            // AddRange, one Reset covers the range and lists no items.
            var asList = collection.ToList();

            foreach (var item in asList)
            {
                // Removes the first equal item only. A missing item is skipped.
                var removed = this.Items.Remove(item);
            }

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
        #endregion
        
    }
}
