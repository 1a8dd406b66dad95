// Stand-in for Microsoft.EnhancedDataGridView.DataGridViewAutoFilterColumnHeaderCell (the
// auto-filter DataGridView column), which no registry here serves.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.EnhancedDataGridView
{
    /// <summary>
    /// A column header with a drop-down button. The drop-down lists "(All)" and the distinct
    /// values of the column; choosing a value filters the grid's BindingSource to the rows with
    /// that value (together with the filters chosen in other columns), "(All)" clears the
    /// column's filter. Filtering works where the BindingSource supports it.
    /// </summary>
    public class DataGridViewAutoFilterColumnHeaderCell : DataGridViewColumnHeaderCell
    {
        private const string AllItem = "(All)";
        private const int ButtonWidth = 16;

        public DataGridViewAutoFilterColumnHeaderCell()
        {
            FilteringEnabled = true;
        }

        /// <summary>Whether this header shows the filter drop-down.</summary>
        public bool FilteringEnabled { get; set; }

        /// <summary>The value the column is filtered to, or null when it is not filtered.</summary>
        internal string SelectedValue { get; private set; }

        /// <summary>"Filtered: N of M records" while a filter is in force, otherwise an empty string.</summary>
        public static string GetFilterStatus(DataGridView dataGridView)
        {
            BindingSource source = dataGridView?.DataSource as BindingSource;
            if (source == null || !source.SupportsFiltering || string.IsNullOrEmpty(source.Filter))
            {
                return string.Empty;
            }

            int shown = source.Count;
            var view = source.List as System.Data.DataView;
            return view != null
                ? string.Format("Filtered: {0} of {1} records", shown, view.Table.Rows.Count)
                : string.Format("Filtered: {0} records", shown);
        }

        internal static void RemoveFilter(DataGridView dataGridView)
        {
            if (dataGridView == null)
            {
                return;
            }

            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                if (column.HeaderCell is DataGridViewAutoFilterColumnHeaderCell cell)
                {
                    cell.SelectedValue = null;
                }
            }

            if (dataGridView.DataSource is BindingSource source && source.SupportsFiltering)
            {
                source.RemoveFilter();
            }

            dataGridView.InvalidateRow(-1);
        }

        public override object Clone()
        {
            var clone = (DataGridViewAutoFilterColumnHeaderCell)base.Clone();
            clone.FilteringEnabled = FilteringEnabled;
            return clone;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue,
                errorText, cellStyle, advancedBorderStyle, paintParts);

            if (CanFilter())
            {
                ControlPaint.DrawComboButton(graphics, ButtonBounds(cellBounds), ButtonState.Normal);
            }
        }

        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            Rectangle cellBounds = DataGridView.GetCellDisplayRectangle(ColumnIndex, -1, false);
            Rectangle button = ButtonBounds(new Rectangle(0, 0, cellBounds.Width, cellBounds.Height));

            if (CanFilter() && e.Button == MouseButtons.Left && button.Contains(e.Location))
            {
                ShowDropDown(cellBounds);
                return;
            }

            base.OnMouseDown(e);
        }

        private static Rectangle ButtonBounds(Rectangle cellBounds)
        {
            int height = Math.Min(cellBounds.Height - 4, 18);
            return new Rectangle(cellBounds.Right - ButtonWidth - 3, cellBounds.Top + (cellBounds.Height - height) / 2, ButtonWidth, height);
        }

        private BindingSource Source
        {
            get { return DataGridView?.DataSource as BindingSource; }
        }

        private bool CanFilter()
        {
            return FilteringEnabled && OwningColumn != null && !string.IsNullOrEmpty(OwningColumn.DataPropertyName)
                && Source != null && Source.SupportsFiltering;
        }

        /// <summary>
        /// Unlike the public auto-filter sample, whose drop-down is a list box that also offers
        /// "(Blanks)" and "(NonBlanks)", this stub shows a context menu with only "(All)" and the
        /// column's values.
        /// </summary>
        private void ShowDropDown(Rectangle cellBounds)
        {
            var menu = new ContextMenuStrip();
            menu.Items.Add(AllItem).Click += (sender, args) => ApplyFilter(null);

            foreach (string item in DistinctValues())
            {
                string value = item;
                var menuItem = new ToolStripMenuItem(value) { Checked = value == SelectedValue };
                menuItem.Click += (sender, args) => ApplyFilter(value);
                menu.Items.Add(menuItem);
            }

            menu.Show(DataGridView, new Point(cellBounds.Left, cellBounds.Bottom));
        }

        /// <summary>The values of the column among the rows shown now, in order.</summary>
        private IEnumerable<string> DistinctValues()
        {
            PropertyDescriptor property = ((ITypedList)Source).GetItemProperties(null).Find(OwningColumn.DataPropertyName, true);
            if (property == null)
            {
                return Enumerable.Empty<string>();
            }

            return Source.List.Cast<object>()
                .Select(row => Convert.ToString(property.GetValue(row)))
                .Distinct()
                .OrderBy(value => value, StringComparer.CurrentCulture)
                .ToList();
        }

        private void ApplyFilter(string value)
        {
            SelectedValue = value;

            // The filters of all auto-filter columns of the grid are joined.
            IEnumerable<string> parts = DataGridView.Columns.Cast<DataGridViewColumn>()
                .Select(column => column.HeaderCell as DataGridViewAutoFilterColumnHeaderCell)
                .Where(cell => cell != null && cell.SelectedValue != null)
                .Select(cell => string.Format("[{0}] = '{1}'", cell.OwningColumn.DataPropertyName.Replace("]", "\\]"), cell.SelectedValue.Replace("'", "''")));

            string filter = string.Join(" AND ", parts);
            if (filter.Length == 0)
            {
                Source.RemoveFilter();
            }
            else
            {
                Source.Filter = filter;
            }

            DataGridView.InvalidateRow(-1);
        }
    }
}
