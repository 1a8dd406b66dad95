using System.Collections.ObjectModel;

namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// A data grid row whose columns are not fixed: each row hands the grid its own column models.
    /// </summary>
    public interface IBindableColumnDataGridRow
    {
        /// <summary>The column models of this row, in display order.</summary>
        ObservableCollection<object> DataGridColumns { get; }
    }
}
