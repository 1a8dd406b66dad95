/*
 * Sizes a Grid's rows and columns as star lengths from stored fractions while keeping each
 * definition at or above its MinHeight or MinWidth. Init reads the fractions from the declared
 * Height and Width values, normalised to sum to one, and sets the grid's own minimum to the sum of
 * the definition minimums. SetHeights and SetWidths then apply the fractions on load and on every
 * size change of the matching axis. A definition whose share would fall below its minimum is
 * pinned at that minimum, and the rest share what remains. After a GridSplitter drag the fractions
 * are re-read from the actual sizes, so the user's split survives later resizes.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;

using Fenvato.Controls.Extensions;

namespace Fenvato.Controls.Behaviors
{
    public class ProportionalAndMinSizeBehavior : Behavior<Grid>
    {
        /// <summary>
        /// One fraction per definition, in definition order, and null until Init runs. SetHeights
        /// and SetWidths index these arrays by definition, so row or column counts must not change
        /// without calling Refresh.
        /// </summary>
        private double[] rowProportions;
        private double[] columnProportions;

        public bool ProcessHeight { get; set; } = true;

        public bool ProcessWidth { get; set; } = true;

        /// <summary>
        /// Read only in OnAttached and OnDetaching. Clearing it after attaching does not unhook
        /// anything, and a behavior attached while it is false hooks nothing until Enable is
        /// called.
        /// </summary>
        public bool IsEnabled { get; set; } = true;

        public void Refresh()
        {
            Init();
            ProcessSize();
        }

        public void Enable()
        {
            Init();
            AssociatedObject.SizeChanged += GridSizeChanged;
            AssociatedObject.Loaded += GridLoaded;

            // Loaded has already fired for a loaded grid, so the handler is run directly; it
            // ignores its arguments, so passing null is fine.
            if (AssociatedObject.IsLoaded)
            {
                GridLoaded(AssociatedObject, null);
            }

            AssociatedObject.Unloaded += GridUnloaded;
            IsEnabled = true;
        }

        protected override void OnAttached()
        {
            if (IsEnabled)
            {
                Enable();
            }

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            if (IsEnabled)
            {
                AssociatedObject.SizeChanged -= GridSizeChanged;
                AssociatedObject.Loaded -= GridLoaded;
                AssociatedObject.Unloaded -= GridUnloaded;
                // Runs the unload handler directly to unhook the splitter handlers added when the
                // grid loaded.
                GridUnloaded(AssociatedObject, null);
            }

            base.OnDetaching();
        }

        private void GridSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.HeightChanged && ProcessHeight)
                SetHeights();
            if (e.WidthChanged && ProcessWidth)
                SetWidths();
        }

        private void GridLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            ProcessSize();

            // Splitters are only looked up when the grid loads, so ones added later are not hooked
            // until the next load.
            var gridSplitters = AssociatedObject.GetChildrenOfType<GridSplitter>();

            foreach (var gridSplitter in gridSplitters)
            {
                gridSplitter.DragCompleted += GridSplitterDragCompleted;
            }
        }

        private void GridUnloaded(object sender, RoutedEventArgs routedEventArgs)
        {
            var gridSplitters = AssociatedObject.GetChildrenOfType<GridSplitter>();

            foreach (var gridSplitter in gridSplitters)
            {
                gridSplitter.DragCompleted -= GridSplitterDragCompleted;
            }
        }

        /// <summary>
        /// Only the fractions are updated here; the new sizes are applied on the next size change
        /// or Refresh.
        /// </summary>
        private void GridSplitterDragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (ProcessHeight)
                ResetInitialHeightProportions();
            if (ProcessWidth)
                ResetInitialWidthProportions();
        }

        private void ProcessSize()
        {
            if (ProcessHeight)
                SetHeights();
            if (ProcessWidth)
                SetWidths();
        }

        private void ResetInitialHeightProportions()
        {
            var rowDefinitions = AssociatedObject.RowDefinitions;
            rowProportions = rowDefinitions.Select(r => r.ActualHeight).ToArray();
            // If every actual height is zero this gives 0/0, and the resulting NaN fractions make
            // SetHeights leave all rows unchanged.
            var rowProportionsSum = rowProportions.Sum();
            rowProportions = rowProportions.Select(p => p / rowProportionsSum).ToArray();
        }

        private void ResetInitialWidthProportions()
        {
            var colDefinitions = AssociatedObject.ColumnDefinitions;
            columnProportions = colDefinitions.Select(c => c.ActualWidth).ToArray();
            var columnProportionsSum = columnProportions.Sum();
            columnProportions = columnProportions.Select(p => p / columnProportionsSum).ToArray();
        }

        private void Init()
        {
            var grid = AssociatedObject;
            var rowDefinitions = grid.RowDefinitions;
            var colDefinitions = grid.ColumnDefinitions;

            // Value ignores the unit, so a 100-pixel row and a 100-star row weigh the same.
            // Declared 1*, 2*, 1* give 0.25, 0.5, 0.25.
            rowProportions = rowDefinitions.Select(r => r.Height.Value).ToArray();
            var rowProportionsSum = rowProportions.Sum();
            rowProportions = rowProportions.Select(p => p / rowProportionsSum).ToArray();

            columnProportions = colDefinitions.Select(c => c.Width.Value).ToArray();
            var columnProportionsSum = columnProportions.Sum();
            columnProportions = columnProportions.Select(p => p / columnProportionsSum).ToArray();

            if (ProcessHeight)
            {
                foreach (var rowDefinition in rowDefinitions)
                    rowDefinition.Height = new GridLength();
                // The grid cannot shrink below all row minimums together.
                grid.MinHeight = rowDefinitions.Sum(rd => rd.MinHeight);
            }

            if (ProcessWidth)
            {
                foreach (var colDefinition in colDefinitions)
                    colDefinition.Width = new GridLength();
                grid.MinWidth = colDefinitions.Sum(rd => rd.MinWidth);
            }
        }

        private void SetHeights()
        {
            if (!ProcessHeight)
                return;

            var grid = AssociatedObject;

            var totalFreeHeight = grid.ActualHeight;
            var minHeightSet = new bool[rowProportions.Length];
            for (var i = 0; i < grid.RowDefinitions.Count; i++)
            {
                var gridRow = grid.RowDefinitions[i];
                var proportionalHeight = grid.ActualHeight * rowProportions[i];
                var rowMinHeight = gridRow.MinHeight;

                // Example: ActualHeight 400, fractions 0.25, 0.5, 0.25 and a row 0 MinHeight of
                // 150. The share of 100 is below 150, so row 0 becomes 150* and 250 remains. Rows
                // 1 and 2 get 0.5 × 250 / 0.75 ≈ 166.7* and 83.3*, star weights that match the
                // pixel heights.
                if (proportionalHeight < rowMinHeight)
                {
                    gridRow.SetValue(RowDefinition.HeightProperty, new GridLength(rowMinHeight, GridUnitType.Star));
                    minHeightSet[i] = true;
                    totalFreeHeight -= rowMinHeight;
                }
            }

            // When the pinned minimums exceed the height, the unpinned rows keep their previous
            // lengths.
            if (totalFreeHeight < 0)
                return;

            var proportionsSum = rowProportions.Select((d, i) => minHeightSet[i] ? 0 : d).Sum();
            for (var i = 0; i < grid.RowDefinitions.Count; i++)
            {
                if (minHeightSet[i])
                    continue;

                var gridRow = grid.RowDefinitions[i];
                var proportionalHeight = rowProportions[i] * totalFreeHeight / proportionsSum;

                // NaN appears when every unpinned fraction is zero (0/0); such rows keep their
                // previous length.
                if (double.IsNaN(proportionalHeight))
                    continue;

                gridRow.SetValue(RowDefinition.HeightProperty, new GridLength(proportionalHeight, GridUnitType.Star));
            }
        }

        /// <summary>
        /// Same algorithm as SetHeights, applied to columns and ActualWidth.
        /// </summary>
        private void SetWidths()
        {
            if (!ProcessWidth)
                return;

            var grid = AssociatedObject;

            var totalFreeWidth = grid.ActualWidth;
            var minWidthSet = new bool[columnProportions.Length];
            for (var i = 0; i < grid.ColumnDefinitions.Count; i++)
            {
                var gridColumn = grid.ColumnDefinitions[i];
                var proportionalWidth = grid.ActualWidth * columnProportions[i];
                var columnMinWidth = gridColumn.MinWidth;

                if (proportionalWidth < columnMinWidth)
                {
                    gridColumn.Width = new GridLength(columnMinWidth, GridUnitType.Star);
                    minWidthSet[i] = true;
                    totalFreeWidth -= columnMinWidth;
                }
            }

            if (totalFreeWidth < 0)
                return;

            var proportionsSum = columnProportions.Select((d, i) => minWidthSet[i] ? 0 : d).Sum();
            for (var i = 0; i < grid.ColumnDefinitions.Count; i++)
            {
                if (minWidthSet[i])
                    continue;

                var gridColumn = grid.ColumnDefinitions[i];
                var proportionalWidth = columnProportions[i] * totalFreeWidth / proportionsSum;
                if (double.IsNaN(proportionalWidth))
                    continue;

                gridColumn.Width = new GridLength(proportionalWidth, GridUnitType.Star);
            }
        }
    }
}
