// Stand-in for Microsoft.EnhancedDataGridView.DataGridViewAutoFilterTextBoxColumn (the auto-filter
// DataGridView column), which no registry here serves.
using System.Windows.Forms;

namespace Microsoft.EnhancedDataGridView
{
    /// <summary>A text box column whose header offers a drop-down list to filter the rows by the column's values.</summary>
    public class DataGridViewAutoFilterTextBoxColumn : DataGridViewTextBoxColumn
    {
        public DataGridViewAutoFilterTextBoxColumn()
        {
            HeaderCell = new DataGridViewAutoFilterColumnHeaderCell();
        }

        /// <summary>Whether the header shows the filter drop-down.</summary>
        public bool FilteringEnabled
        {
            get { return FilterHeaderCell == null || FilterHeaderCell.FilteringEnabled; }
            set
            {
                if (FilterHeaderCell != null)
                {
                    FilterHeaderCell.FilteringEnabled = value;
                }
            }
        }

        private DataGridViewAutoFilterColumnHeaderCell FilterHeaderCell
        {
            get { return HeaderCell as DataGridViewAutoFilterColumnHeaderCell; }
        }

        /// <summary>Removes the filter of every column of the grid, so all rows show again.</summary>
        public static void RemoveFilter(DataGridView dataGridView)
        {
            DataGridViewAutoFilterColumnHeaderCell.RemoveFilter(dataGridView);
        }
    }
}
