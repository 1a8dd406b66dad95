// Stand-in for Telerik UI for WPF (GridView): the rows of a RadGridView.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>A row of a grid.</summary>
    public abstract class GridViewRowItem : ContentControl
    {
        /// <summary>The data item this row shows.</summary>
        public object Item { get; internal set; }
    }

    /// <summary>
    /// A data row: one cell per column, in the grid's shared column widths, and below them the
    /// row details (the grid's RowDetailsTemplate applied to the item) when they are shown.
    /// </summary>
    public class GridViewRow : GridViewRowItem
    {
        public static readonly DependencyProperty IsSelectedProperty =
            Selector.IsSelectedProperty.AddOwner(typeof(GridViewRow),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsSelectedChanged));

        /// <summary>Shows or hides this row's details; null leaves it to the grid's RowDetailsVisibilityMode.</summary>
        public static readonly DependencyProperty DetailsVisibilityProperty =
            DependencyProperty.Register(nameof(DetailsVisibility), typeof(Visibility?), typeof(GridViewRow),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((GridViewRow)d).UpdateDetails()));

        private readonly Border border = new Border();
        private readonly Grid cellsPanel = new Grid();
        private readonly ContentPresenter detailsPresenter = new ContentPresenter();
        private readonly List<GridViewCell> cells = new List<GridViewCell>();
        private RadGridView grid;
        private bool loadedRaised;

        public GridViewRow()
        {
            var panel = new StackPanel();
            panel.Children.Add(cellsPanel);
            panel.Children.Add(detailsPresenter);
            border.Child = panel;
            Content = border;
            Focusable = false;
            Loaded += (s, e) =>
            {
                if (!loadedRaised && grid != null)
                {
                    loadedRaised = true;
                    grid.OnRowLoaded(this);
                }
            };
        }

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        public Visibility? DetailsVisibility
        {
            get { return (Visibility?)GetValue(DetailsVisibilityProperty); }
            set { SetValue(DetailsVisibilityProperty, value); }
        }

        internal IList<GridViewCell> Cells => cells;

        internal RadGridView GridViewDataControl => grid;

        internal void Prepare(RadGridView owner, object item)
        {
            grid = owner;
            Item = item;
            loadedRaised = false;
            BuildCells();
            UpdateDetails();
            UpdateLook();
        }

        internal void Clear()
        {
            cellsPanel.Children.Clear();
            cellsPanel.ColumnDefinitions.Clear();
            cells.Clear();
            detailsPresenter.Content = null;
            Item = null;
            grid = null;
        }

        /// <summary>Makes one cell per column of the grid, in column order.</summary>
        internal void BuildCells()
        {
            cellsPanel.Children.Clear();
            cellsPanel.ColumnDefinitions.Clear();
            cells.Clear();
            if (grid == null)
            {
                return;
            }
            for (var i = 0; i < grid.Columns.Count; i++)
            {
                cellsPanel.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto, SharedSizeGroup = RadGridView.SharedSizeGroupName(i) });
                var cell = new GridViewCell();
                Grid.SetColumn(cell, i);
                cells.Add(cell);
                cellsPanel.Children.Add(cell);
                cell.Initialize(this, grid.Columns[i], Item);
                grid.OnCellLoaded(cell);
            }
        }

        internal void UpdateDetails()
        {
            var template = grid?.RowDetailsTemplate;
            Visibility visibility;
            if (DetailsVisibility.HasValue)
            {
                visibility = DetailsVisibility.Value;
            }
            else
            {
                var mode = grid?.RowDetailsVisibilityMode ?? GridViewRowDetailsVisibilityMode.Collapsed;
                visibility = mode == GridViewRowDetailsVisibilityMode.Visible || (mode == GridViewRowDetailsVisibilityMode.VisibleWhenSelected && IsSelected)
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
            detailsPresenter.ContentTemplate = template;
            detailsPresenter.Content = template == null ? null : Item;
            detailsPresenter.Visibility = template == null ? Visibility.Collapsed : visibility;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // A left click only sets this row's IsSelected to true; Telerik's RadGridView also
            // weighs its SelectionMode, its SelectionUnit and the Ctrl and Shift keys.
            IsSelected = true;
        }

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var row = (GridViewRow)d;
            row.RaiseEvent(new RoutedEventArgs((bool)e.NewValue ? Selector.SelectedEvent : Selector.UnselectedEvent, row));
            row.UpdateLook();
            row.UpdateDetails();
        }

        private void UpdateLook()
        {
            border.Background = IsSelected ? SystemColors.HighlightBrush : Brushes.Transparent;
            if (IsSelected)
            {
                Foreground = SystemColors.HighlightTextBrush;
            }
            else
            {
                ClearValue(ForegroundProperty);
            }
        }
    }

    /// <summary>The row for entering a new item. This grid shows no such row; the type exists for callers that skip it.</summary>
    public class GridViewNewRow : GridViewRow
    {
    }
}
