/*
 * Replaces Telerik's default item filtering for autocomplete boxes with code-first matching on
 * IataLocation items. FindMatchingItems runs the search on a thread-pool task and blocks until it
 * finishes. The search records the search text and an active-selection flag on the
 * MoveToNextElementHelper singleton before it matches anything. It falls back to the base
 * FilteringBehavior when the text holds only commas or nothing matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using Fenvato.Smartpanel.Core.Helpers;
using Fenvato.TravelData;

namespace Fenvato.Smartpanel.Core.Behaviours
{
    public class AutocompleteCustomFilteringBehavior : FilteringBehavior
    {
        #region Public Methods

        public override IEnumerable<object> FindMatchingItems(string searchText, IList items, IEnumerable<object> escapedItems, string textSearchPath, TextSearchMode textSearchMode)
        {
            // Wait blocks the caller, and an exception thrown by the search surfaces here wrapped
            // in an AggregateException. The returned sequence is lazy, so its final escapedItems
            // filter runs when the caller enumerates it.
            var executingTask = Task<IEnumerable<object>>.Factory.StartNew(() => GetSelectedItems(searchText, items, escapedItems, textSearchPath, textSearchMode));

            executingTask.Wait();
            return executingTask.Result;
        }

        private IEnumerable<object> GetSelectedItems(string searchText, IList items, IEnumerable<object> escapedItems, string textSearchPath, TextSearchMode textSearchMode)
        {
            var splitString = searchText.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            MoveToNextElementHelper.Instance.IsSelectionActive = true;
            MoveToNextElementHelper.Instance.SearchText = searchText;
            // Empty text, or text made only of commas, splits into nothing and goes to the base
            // filter; otherwise the whole text, commas included, is matched.
            if (splitString.Length == 0)
            {
                return base.FindMatchingItems(searchText, items, escapedItems, textSearchPath, textSearchMode);
            }

            IEnumerable<object> selectedItems = null;
            if (textSearchMode == TextSearchMode.Contains)
            {
                // Code matches come first, ordered by code then name, followed by name matches
                // ordered by name. Distinct drops a location that both searches found, keeping it
                // in the code group. Names are upper-cased before the test, but the search text is
                // used as typed.
                selectedItems = items.OfType<IataLocation>().Where(m => m.Code.Contains(searchText))
                    .OrderBy(r => r.Code)
                    .ThenBy(r => r.Name)
                    .Concat(items.OfType<IataLocation>().Where(m => m.Name.ToUpper().Contains(searchText)).OrderBy(r => r.Name)).Distinct();
            }
            else
            {
                selectedItems = items.OfType<IataLocation>().Where(m => m.Code.StartsWith(searchText))
                    .OrderBy(r => r.Code)
                    .ThenBy(r => r.Name)
                    .Concat(items.OfType<IataLocation>().Where(m => m.Name.ToUpper().StartsWith(searchText)).OrderBy(r => r.Name)).Distinct();
            }

            // When neither code nor name matched, the base filter decides; otherwise items the box
            // has already escaped are removed last.
            if (selectedItems.Count() == 0)
            {
                return base.FindMatchingItems(searchText, items, escapedItems, textSearchPath, textSearchMode);
            }

            return selectedItems.Where(x => !escapedItems.Contains(x));
        }
        #endregion Public Methods
    }
}
