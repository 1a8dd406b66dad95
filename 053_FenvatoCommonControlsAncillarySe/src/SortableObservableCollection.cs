/*
 * An ObservableCollection that sorts itself in place by a key selector, ascending or descending,
 * with an optional comparer. Each sort reorders the items through Move calls, so bound views get
 * move notifications and keep the same collection instance.
 */
namespace Fenvato.Common.Controls.AncillaryServices
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    [Serializable]
    public class SortableObservableCollection<T> : ObservableCollection<T>
    {
        #region Constructors and Destructors

        public SortableObservableCollection()
        {
        }

        public SortableObservableCollection(List<T> l)
            : base(l)
        {
        }

        public SortableObservableCollection(IEnumerable<T> l)
            : base(l)
        {
        }

        #endregion

        #region Public Methods and Operators

        public void Sort<TKey>(Func<T, TKey> keySelector)
        {
            this.InternalSort(this.Items.OrderBy(keySelector));
        }

        public void SortDescending<TKey>(Func<T, TKey> keySelector)
        {
            this.InternalSort(this.Items.OrderByDescending(keySelector));
        }

        public void Sort<TKey>(Func<T, TKey> keySelector, IComparer<TKey> comparer)
        {
            this.InternalSort(this.Items.OrderBy(keySelector, comparer));
        }

        public void SortDescending<TKey>(Func<T, TKey> keySelector, IComparer<TKey> comparer)
        {
            this.InternalSort(this.Items.OrderByDescending(keySelector, comparer));
        }

        #endregion

        #region Methods

        /// <summary>
        /// The sorted order is copied into a list first because it is computed lazily from Items,
        /// which the moves below change. For each target slot i, the matching item is searched for
        /// from i onward and moved to i, and earlier slots are already final. For [C, A, B], A
        /// moves from 2 to 0 giving [A, C, B], then B moves from 2 to 1 giving [A, B, C]. Equal
        /// items are interchangeable, so duplicates need no special handling.
        /// </summary>
        private void InternalSort(IEnumerable<T> sortedItems)
        {
            var sortedItemsList = sortedItems.ToList();

            for (var i = 0; i < sortedItemsList.Count; i++)
            {
                var item = sortedItemsList[i];
                var oldIndex = i;
                while (!EqualityComparer<T>.Default.Equals(this[oldIndex], item))
                {
                    oldIndex++;
                }

                this.Move(oldIndex, i);
            }
        }

        #endregion
    }
}
