// Stand-in for Telerik UI for WPF (GridView): the event arguments of RadGridView's events.
using System;
using System.ComponentModel;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>A row was loaded into the grid.</summary>
    public class RowLoadedEventArgs : EventArgs
    {
        public RowLoadedEventArgs(GridViewRowItem row)
        {
            Row = row;
        }

        public GridViewRowItem Row { get; }
    }

    /// <summary>A cell was made for a row.</summary>
    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(GridViewCell cell)
        {
            Cell = cell;
        }

        public GridViewCell Cell { get; }
    }

    /// <summary>The current (focused) cell changed.</summary>
    public class GridViewCurrentCellChangedEventArgs : EventArgs
    {
        public GridViewCurrentCellChangedEventArgs(GridViewCell newCell)
        {
            NewCell = newCell;
        }

        public GridViewCell NewCell { get; }
    }

    /// <summary>A column is about to be generated from a member of the items; Cancel leaves it out.</summary>
    public class GridViewAutoGeneratingColumnEventArgs : CancelEventArgs
    {
        public GridViewAutoGeneratingColumnEventArgs(GridViewColumn column)
        {
            Column = column;
        }

        public GridViewColumn Column { get; }
    }

    /// <summary>A cell's value is about to be copied; a handler may change it, or Cancel leaves it out.</summary>
    public class GridViewCellClipboardEventArgs : CancelEventArgs
    {
        public GridViewCellClipboardEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; set; }

        public bool Handled { get; set; }
    }
}
