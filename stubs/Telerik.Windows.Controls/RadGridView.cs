// Stand-in for Telerik UI for WPF (GridView): RadGridView, a plain grid over an ItemsControl.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A grid: a header row and one <see cref="GridViewRow"/> per item, each with one
    /// <see cref="GridViewCell"/> per column. Columns come from <see cref="Columns"/>, or are made
    /// from the item type's properties when <see cref="AutoGenerateColumns"/> is on.
    /// </summary>
    public class RadGridView : Selector
    {
        public static readonly DependencyProperty AutoGenerateColumnsProperty =
            DependencyProperty.Register(nameof(AutoGenerateColumns), typeof(bool), typeof(RadGridView),
                new PropertyMetadata(true, (d, e) => ((RadGridView)d).GenerateColumns((bool)e.NewValue ? ((RadGridView)d).ItemsSource : null)));

        public static readonly DependencyProperty RowDetailsVisibilityModeProperty =
            DependencyProperty.Register(nameof(RowDetailsVisibilityMode), typeof(GridViewRowDetailsVisibilityMode), typeof(RadGridView),
                new PropertyMetadata(GridViewRowDetailsVisibilityMode.Collapsed, (d, e) => ((RadGridView)d).UpdateRowDetails()));

        public static readonly DependencyProperty RowDetailsTemplateProperty =
            DependencyProperty.Register(nameof(RowDetailsTemplate), typeof(DataTemplate), typeof(RadGridView),
                new PropertyMetadata(null, (d, e) => ((RadGridView)d).UpdateRowDetails()));

        private readonly DataItemCollection items;
        private readonly List<GridViewColumn> ownColumns = new List<GridViewColumn>();
        private Grid headerRow;
        private object currentItem;
        private GridViewColumn currentColumn;
        private GridViewCellInfo currentCellInfo;
        private GridViewCell lastCurrentCell;
        private bool autoGeneratePending;

        static RadGridView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadGridView), new FrameworkPropertyMetadata(typeof(RadGridView)));
        }

        public RadGridView()
        {
            // The selection here is the single SelectedItem of a WPF Selector; Telerik's
            // RadGridView derives from GridViewDataControl and also offers SelectedItems with
            // multiple and extended selection.
            Grid.SetIsSharedSizeScope(this, true);
            Columns = new GridViewColumnCollection();
            Columns.CollectionChanged += (s, e) => OnColumnsChanged();
            items = new DataItemCollection(base.Items);
            ((INotifyCollectionChanged)base.Items).CollectionChanged += (s, e) =>
            {
                if (autoGeneratePending && base.Items.Count > 0)
                {
                    GenerateColumns(ItemsSource);
                }
            };
            CommandBindings.Add(new CommandBinding(RadGridViewCommands.MoveNext, (s, e) => MoveToNextCell()));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy, (s, e) => CopyToClipboard()));
        }

        public event EventHandler<RowLoadedEventArgs> RowLoaded;

        public event EventHandler<CellEventArgs> CellLoaded;

        public event EventHandler<GridViewCurrentCellChangedEventArgs> CurrentCellChanged;

        public event EventHandler<GridViewAutoGeneratingColumnEventArgs> AutoGeneratingColumn;

        public event EventHandler<GridViewCellClipboardEventArgs> CopyingCellClipboardContent;

        /// <summary>The grid's columns, in display order.</summary>
        public GridViewColumnCollection Columns { get; }

        /// <summary>The items the grid shows (its ItemsSource, or items added directly).</summary>
        public new DataItemCollection Items => items;

        public bool AutoGenerateColumns
        {
            get { return (bool)GetValue(AutoGenerateColumnsProperty); }
            set { SetValue(AutoGenerateColumnsProperty, value); }
        }

        public GridViewRowDetailsVisibilityMode RowDetailsVisibilityMode
        {
            get { return (GridViewRowDetailsVisibilityMode)GetValue(RowDetailsVisibilityModeProperty); }
            set { SetValue(RowDetailsVisibilityModeProperty, value); }
        }

        public DataTemplate RowDetailsTemplate
        {
            get { return (DataTemplate)GetValue(RowDetailsTemplateProperty); }
            set { SetValue(RowDetailsTemplateProperty, value); }
        }

        /// <summary>The item of the current row.</summary>
        public object CurrentItem
        {
            get { return currentItem; }
            set { SetCurrent(value, currentColumn); }
        }

        /// <summary>The column of the current cell.</summary>
        public GridViewColumn CurrentColumn
        {
            get { return currentColumn; }
            set { SetCurrent(currentItem, value); }
        }

        /// <summary>The current cell as item and column; setting it moves the focus there.</summary>
        public GridViewCellInfo CurrentCellInfo
        {
            get { return currentCellInfo; }
            set { SetCurrent(value?.Item, value?.Column); }
        }

        /// <summary>The current cell, when its row is on screen.</summary>
        public GridViewCell CurrentCell => FindCell(currentItem, currentColumn);

        /// <summary>Starts editing the current cell; false when there is none or its column does not edit.</summary>
        public bool BeginEdit()
        {
            var cell = CurrentCell;
            return cell != null && cell.BeginEdit();
        }

        /// <summary>Moves the column at one display position to another.</summary>
        public void ReorderColumns(int sourceIndex, int destinationIndex)
        {
            Columns.Move(sourceIndex, destinationIndex);
        }

        internal static string SharedSizeGroupName(int columnIndex)
        {
            return "Column" + columnIndex.ToString(CultureInfo.InvariantCulture);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            headerRow = GetTemplateChild("PART_HeaderRow") as Grid;
            BuildHeader();
        }

        protected override IEnumerator LogicalChildren
        {
            get
            {
                var children = new List<object>();
                var baseChildren = base.LogicalChildren;
                while (baseChildren != null && baseChildren.MoveNext())
                {
                    children.Add(baseChildren.Current);
                }
                children.AddRange(ownColumns);
                return children.GetEnumerator();
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new GridViewRow();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is GridViewRowItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            (element as GridViewRow)?.Prepare(this, item);
        }

        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            (element as GridViewRow)?.Clear();
            base.ClearContainerForItemOverride(element, item);
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            if (AutoGenerateColumns)
            {
                GenerateColumns(newValue);
            }
        }

        internal void OnRowLoaded(GridViewRow row)
        {
            RowLoaded?.Invoke(this, new RowLoadedEventArgs(row));
        }

        internal void OnCellLoaded(GridViewCell cell)
        {
            CellLoaded?.Invoke(this, new CellEventArgs(cell));
        }

        internal void OnCellFocused(GridViewCell cell)
        {
            var item = cell.ParentRow?.Item;
            currentItem = item;
            currentColumn = cell.Column;
            currentCellInfo = new GridViewCellInfo(item, cell.Column);
            if (!Equals(SelectedItem, item))
            {
                SelectedItem = item;
            }
            if (!ReferenceEquals(cell, lastCurrentCell))
            {
                lastCurrentCell = cell;
                CurrentCellChanged?.Invoke(this, new GridViewCurrentCellChangedEventArgs(cell));
            }
        }

        private void SetCurrent(object item, GridViewColumn column)
        {
            currentItem = item;
            currentColumn = column;
            currentCellInfo = item == null && column == null ? null : new GridViewCellInfo(item, column);
            var cell = FindCell(item, column);
            if (cell != null && !cell.IsKeyboardFocusWithin)
            {
                cell.Focus();
            }
        }

        private IEnumerable<GridViewRow> RealizedRows()
        {
            for (var i = 0; i < base.Items.Count; i++)
            {
                if (ItemContainerGenerator.ContainerFromIndex(i) is GridViewRow row)
                {
                    yield return row;
                }
            }
        }

        private GridViewCell FindCell(object item, GridViewColumn column)
        {
            if (item == null || column == null)
            {
                return null;
            }
            var row = ItemContainerGenerator.ContainerFromItem(item) as GridViewRow;
            return row?.Cells.FirstOrDefault(c => c.Column == column);
        }

        /// <summary>
        /// The columns are the grid's logical children (so bindings on them see the grid's
        /// DataContext) and are watched for header changes.
        /// </summary>
        private void OnColumnsChanged()
        {
            foreach (var column in ownColumns.Except(Columns).ToList())
            {
                column.PropertyChanged -= OnColumnPropertyChanged;
                RemoveLogicalChild(column);
                ownColumns.Remove(column);
            }
            foreach (var column in Columns.Except(ownColumns).ToList())
            {
                column.PropertyChanged += OnColumnPropertyChanged;
                AddLogicalChild(column);
                ownColumns.Add(column);
            }
            BuildHeader();
            foreach (var row in RealizedRows())
            {
                row.BuildCells();
            }
        }

        private void UpdateRowDetails()
        {
            foreach (var row in RealizedRows())
            {
                row.UpdateDetails();
            }
        }

        private void BuildHeader()
        {
            if (headerRow == null)
            {
                return;
            }
            foreach (var old in headerRow.Children.OfType<Border>())
            {
                // A header that is an element (a check box, say) can then go into the new header cell.
                ((ContentPresenter)old.Child).Content = null;
            }
            headerRow.Children.Clear();
            headerRow.ColumnDefinitions.Clear();
            for (var i = 0; i < Columns.Count; i++)
            {
                var column = Columns[i];
                headerRow.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto, SharedSizeGroup = SharedSizeGroupName(i) });
                // Each header is a plain bordered label; Telerik's header cells also sort the grid
                // on a click and hold the column's filtering control.
                var header = new Border
                {
                    BorderBrush = SystemColors.ControlDarkBrush,
                    BorderThickness = new Thickness(0, 0, 1, 1),
                    Background = SystemColors.ControlBrush,
                    Child = new ContentPresenter { Content = column.Header, Margin = new Thickness(4, 2, 4, 2) },
                    Tag = column
                };
                header.SetBinding(VisibilityProperty, new Binding(nameof(GridViewColumn.IsVisible)) { Source = column, Converter = new BooleanToVisibilityConverter() });
                Grid.SetColumn(header, i);
                headerRow.Children.Add(header);
            }
        }

        private void OnColumnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(GridViewColumn.Header) && headerRow != null)
            {
                foreach (var header in headerRow.Children.OfType<Border>().Where(b => b.Tag == sender))
                {
                    ((ContentPresenter)header.Child).Content = ((GridViewColumn)sender).Header;
                }
            }
        }

        /// <summary>
        /// Makes one column per browsable property of the item type, ordered and named by their
        /// [Display] attributes; each is offered through AutoGeneratingColumn, which may cancel it.
        /// </summary>
        private void GenerateColumns(IEnumerable source)
        {
            foreach (var old in Columns.Where(c => c.IsAutoGenerated).ToList())
            {
                Columns.Remove(old);
            }
            autoGeneratePending = false;
            if (source == null)
            {
                return;
            }
            var itemType = ItemType(source);
            if (itemType == null)
            {
                autoGeneratePending = true;
                return;
            }
            var properties = TypeDescriptor.GetProperties(itemType).Cast<PropertyDescriptor>()
                .Select(p => new { Property = p, Display = p.Attributes.OfType<DisplayAttribute>().FirstOrDefault() })
                .Where(p => p.Property.IsBrowsable && p.Display?.GetAutoGenerateField() != false)
                .OrderBy(p => p.Display?.GetOrder() ?? 10000)
                .ToList();
            foreach (var p in properties)
            {
                var column = new GridViewDataColumn
                {
                    DataMemberBinding = new Binding(p.Property.Name),
                    Header = p.Display?.GetName() ?? p.Property.DisplayName,
                    DataType = p.Property.PropertyType,
                    IsAutoGenerated = true
                };
                var args = new GridViewAutoGeneratingColumnEventArgs(column);
                AutoGeneratingColumn?.Invoke(this, args);
                if (!args.Cancel)
                {
                    Columns.Add(column);
                }
            }
        }

        private Type ItemType(IEnumerable source)
        {
            var sourceType = (source as ICollectionView)?.SourceCollection?.GetType() ?? source.GetType();
            var elementType = sourceType.GetInterfaces().Concat(new[] { sourceType })
                .Where(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                .Select(t => t.GetGenericArguments()[0])
                .FirstOrDefault(t => t != typeof(object));
            return elementType ?? base.Items.Cast<object>().FirstOrDefault(i => i != null)?.GetType();
        }

        /// <summary>Moves the current cell to the next visible column, or to the first one of the next row.</summary>
        private void MoveToNextCell()
        {
            var visible = Columns.Where(c => c.IsVisible).ToList();
            if (visible.Count == 0 || base.Items.Count == 0)
            {
                return;
            }
            var item = currentItem ?? base.Items[0];
            var index = currentColumn == null ? -1 : visible.IndexOf(currentColumn);
            if (index + 1 < visible.Count)
            {
                SetCurrent(item, visible[index + 1]);
            }
            else
            {
                var rowIndex = base.Items.IndexOf(item);
                if (rowIndex + 1 < base.Items.Count)
                {
                    SetCurrent(base.Items[rowIndex + 1], visible[0]);
                }
            }
        }

        /// <summary>Copies the selected row's visible cells, tab-separated, each offered through CopyingCellClipboardContent.</summary>
        private void CopyToClipboard()
        {
            var item = SelectedItem ?? currentItem;
            if (!(item != null && ItemContainerGenerator.ContainerFromItem(item) is GridViewRow row))
            {
                return;
            }
            // Copies only this one row and no header; Telerik's grid copies all selected rows,
            // with headers or not as its ClipboardCopyMode sets.
            var values = new List<string>();
            foreach (var cell in row.Cells.Where(c => c.Column.IsVisible))
            {
                var args = new GridViewCellClipboardEventArgs(cell.Value);
                CopyingCellClipboardContent?.Invoke(this, args);
                if (!args.Cancel)
                {
                    values.Add(Convert.ToString(args.Value, CultureInfo.CurrentCulture));
                }
            }
            if (values.Count > 0)
            {
                Clipboard.SetText(string.Join("\t", values));
            }
        }
    }

    /// <summary>The commands a RadGridView answers.</summary>
    public static class RadGridViewCommands
    {
        /// <summary>Moves the current cell to the next one.</summary>
        public static ICommand MoveNext { get; } = new RoutedUICommand("Move next", "MoveNext", typeof(RadGridViewCommands));
    }

    /// <summary>
    /// The items of a grid, as the grid's Items: the WPF item collection (so items set in XAML
    /// still go into it), with its change notification public.
    /// </summary>
    public class DataItemCollection : IList, INotifyCollectionChanged
    {
        private readonly ItemCollection items;

        internal DataItemCollection(ItemCollection items)
        {
            // Every member only passes through to the WPF ItemCollection; Telerik's
            // DataItemCollection is also a view with its own sort, filter and group descriptors.
            this.items = items;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { ((INotifyCollectionChanged)items).CollectionChanged += value; }
            remove { ((INotifyCollectionChanged)items).CollectionChanged -= value; }
        }

        public int Count => items.Count;

        public bool IsReadOnly => ((IList)items).IsReadOnly;

        public bool IsFixedSize => ((IList)items).IsFixedSize;

        object ICollection.SyncRoot => ((ICollection)items).SyncRoot;

        bool ICollection.IsSynchronized => ((ICollection)items).IsSynchronized;

        public object this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public int Add(object value)
        {
            return items.Add(value);
        }

        public void Insert(int index, object value)
        {
            items.Insert(index, value);
        }

        public void Remove(object value)
        {
            items.Remove(value);
        }

        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        public void Clear()
        {
            items.Clear();
        }

        public bool Contains(object value)
        {
            return items.Contains(value);
        }

        public int IndexOf(object value)
        {
            return items.IndexOf(value);
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)items).CopyTo(array, index);
        }

        public IEnumerator GetEnumerator()
        {
            return ((IEnumerable)items).GetEnumerator();
        }
    }
}
