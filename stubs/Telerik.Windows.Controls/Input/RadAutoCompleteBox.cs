// Stand-in for Telerik UI for WPF (Input): RadAutoCompleteBox with its filtering, and RadListBox.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    /// <summary>How search text is matched against an item's text.</summary>
    public enum TextSearchMode
    {
        StartsWith,
        Contains
    }

    /// <summary>Chooses the items of an auto-complete box that match its search text.</summary>
    public class FilteringBehavior
    {
        /// <summary>
        /// The items, other than the escaped ones, whose text (the member at textSearchPath, or
        /// the item itself) starts with or contains the search text, ignoring case.
        /// </summary>
        public virtual IEnumerable<object> FindMatchingItems(string searchText, IList items, IEnumerable<object> escapedItems, string textSearchPath, TextSearchMode textSearchMode)
        {
            var escaped = new HashSet<object>(escapedItems ?? Enumerable.Empty<object>());
            return items.Cast<object>()
                .Where(item => !escaped.Contains(item))
                .Where(item =>
                {
                    var text = ItemText(item, textSearchPath);
                    return text != null && (textSearchMode == TextSearchMode.Contains
                        ? text.IndexOf(searchText, StringComparison.CurrentCultureIgnoreCase) >= 0
                        : text.StartsWith(searchText, StringComparison.CurrentCultureIgnoreCase));
                })
                .ToList();
        }

        /// <summary>The text of an item: the value at a dotted property path, or the item's own text.</summary>
        internal static string ItemText(object item, string path)
        {
            var value = item;
            if (!string.IsNullOrEmpty(path))
            {
                foreach (var name in path.Split('.'))
                {
                    if (value == null)
                    {
                        break;
                    }
                    value = TypeDescriptor.GetProperties(value)[name]?.GetValue(value);
                }
            }
            return value?.ToString();
        }
    }

    /// <summary>
    /// A text box whose typed text (<see cref="SearchText"/>) filters its items through its
    /// <see cref="FilteringBehavior"/> into <see cref="FilteredItems"/>, shown in a drop-down list;
    /// picking one makes it the <see cref="SelectedItem"/>.
    /// </summary>
    public class RadAutoCompleteBox : ItemsControl
    {
        public static readonly DependencyProperty SearchTextProperty =
            DependencyProperty.Register(nameof(SearchText), typeof(string), typeof(RadAutoCompleteBox),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((RadAutoCompleteBox)d).OnSearchTextChanged()));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(RadAutoCompleteBox),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((RadAutoCompleteBox)d).OnSelectedItemChanged()));

        private static readonly DependencyPropertyKey FilteredItemsPropertyKey =
            DependencyProperty.RegisterReadOnly(nameof(FilteredItems), typeof(IEnumerable), typeof(RadAutoCompleteBox), new PropertyMetadata(new object[0]));

        public static readonly DependencyProperty FilteredItemsProperty = FilteredItemsPropertyKey.DependencyProperty;

        public static readonly DependencyProperty FilteringBehaviorProperty =
            DependencyProperty.Register(nameof(FilteringBehavior), typeof(FilteringBehavior), typeof(RadAutoCompleteBox), new PropertyMetadata(new FilteringBehavior()));

        private Popup popup;
        private RadListBox listBox;
        private bool showingSelection;

        static RadAutoCompleteBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadAutoCompleteBox), new FrameworkPropertyMetadata(typeof(RadAutoCompleteBox)));
        }

        /// <summary>Raised when the search text changes.</summary>
        public event EventHandler SearchTextChanged;

        public string SearchText
        {
            get { return (string)GetValue(SearchTextProperty); }
            set { SetValue(SearchTextProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>The items that match the current search text.</summary>
        public IEnumerable FilteredItems => (IEnumerable)GetValue(FilteredItemsProperty);

        public FilteringBehavior FilteringBehavior
        {
            get { return (FilteringBehavior)GetValue(FilteringBehaviorProperty); }
            set { SetValue(FilteringBehaviorProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            popup = GetTemplateChild("PART_Popup") as Popup;
            listBox = GetTemplateChild("PART_ListBox") as RadListBox;
            if (listBox != null)
            {
                listBox.AddHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler((s, e) => CommitListSelection()), true);
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (listBox == null || popup == null || !popup.IsOpen)
            {
                return;
            }
            if (e.Key == Key.Down && listBox.SelectedIndex + 1 < listBox.Items.Count)
            {
                listBox.SelectedIndex++;
                e.Handled = true;
            }
            else if (e.Key == Key.Up && listBox.SelectedIndex > 0)
            {
                listBox.SelectedIndex--;
                e.Handled = true;
            }
            else if (e.Key == Key.Enter)
            {
                CommitListSelection();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                popup.IsOpen = false;
            }
        }

        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            if (!showingSelection && !string.IsNullOrEmpty(SearchText))
            {
                UpdateFilteredItems();
            }
        }

        private void OnSearchTextChanged()
        {
            if (!showingSelection)
            {
                UpdateFilteredItems();
            }
            SearchTextChanged?.Invoke(this, EventArgs.Empty);
        }

        private void UpdateFilteredItems()
        {
            var text = SearchText ?? string.Empty;
            var behavior = FilteringBehavior ?? new FilteringBehavior();
            // Always matches with StartsWith and with no text search path, whatever the caller
            // wants; Telerik's RadAutoCompleteBox passes its own TextSearchMode and TextSearchPath
            // settings here.
            var matches = text.Length == 0
                ? new List<object>()
                : behavior.FindMatchingItems(text, Items, Enumerable.Empty<object>(), null, TextSearchMode.StartsWith).ToList();
            SetValue(FilteredItemsPropertyKey, matches);
            if (popup != null)
            {
                popup.IsOpen = matches.Count > 0 && IsKeyboardFocusWithin;
            }
        }

        private void CommitListSelection()
        {
            if (listBox?.SelectedItem != null)
            {
                SelectedItem = listBox.SelectedItem;
            }
            if (popup != null)
            {
                popup.IsOpen = false;
            }
        }

        private void OnSelectedItemChanged()
        {
            if (SelectedItem == null)
            {
                return;
            }
            showingSelection = true;
            try
            {
                SearchText = FilteringBehavior.ItemText(SelectedItem, null) ?? string.Empty;
            }
            finally
            {
                showingSelection = false;
            }
        }
    }

    /// <summary>A list box; the WPF ListBox does the work, with <see cref="RadListBoxItem"/> rows.</summary>
    public class RadListBox : ListBox
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadListBoxItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadListBoxItem;
        }
    }

    /// <summary>A row of a <see cref="RadListBox"/>.</summary>
    public class RadListBoxItem : ListBoxItem
    {
    }
}
