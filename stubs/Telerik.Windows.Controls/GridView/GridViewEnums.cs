// Stand-in for Telerik UI for WPF (GridView): enumerations and small types of the grid.
using System;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>When a row shows its details.</summary>
    public enum GridViewRowDetailsVisibilityMode
    {
        Collapsed,
        Visible,
        VisibleWhenSelected
    }

    /// <summary>What starts editing a cell.</summary>
    [Flags]
    public enum GridViewEditTriggers
    {
        None = 0,
        CellClick = 1
    }

    /// <summary>A cell given by its row item and column, whether or not it is on screen.</summary>
    public class GridViewCellInfo
    {
        public GridViewCellInfo(object item, GridViewColumn column)
        {
            Item = item;
            Column = column;
        }

        public object Item { get; }

        public GridViewColumn Column { get; }
    }
}
