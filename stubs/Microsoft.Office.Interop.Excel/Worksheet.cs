// Stand-in for Microsoft.Office.Interop.Excel: a worksheet of 65536 rows by 256 columns (the Excel 97-2003 grid).
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        internal const int RowCount = 65536;
        internal const int ColumnCount = 256;

        internal readonly Dictionary<long, Cell> CellStore = new Dictionary<long, Cell>();
        internal readonly Dictionary<int, double> ColumnWidths = new Dictionary<int, double>();

        internal Worksheet(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        /// <summary>All cells of the sheet.</summary>
        public Range Cells
        {
            // The grid is 65536 by 256, where current Excel sheets have 1048576 rows and 16384
            // columns.
            get { return new Range(this, 1, 1, RowCount, ColumnCount); }
        }

        /// <summary>The rectangle whose corners are the two given cells.</summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            // Cell1 must be a Range here; an address string such as "A1", which Excel accepts,
            // fails this cast.
            var first = (Range)Cell1;
            var last = Cell2 as Range ?? first;
            return new Range(this, System.Math.Min(first.Row, last.Row), System.Math.Min(first.Column, last.Column),
                System.Math.Max(first.LastRow, last.LastRow), System.Math.Max(first.LastColumn, last.LastColumn));
        }

        internal Cell Find(int row, int column)
        {
            Cell cell;
            return CellStore.TryGetValue(Key(row, column), out cell) ? cell : null;
        }

        internal Cell Get(int row, int column)
        {
            long key = Key(row, column);
            Cell cell;
            if (!CellStore.TryGetValue(key, out cell))
            {
                cell = new Cell { Row = row, Column = column };
                CellStore.Add(key, cell);
            }
            return cell;
        }

        private static long Key(int row, int column)
        {
            return (long)row * (ColumnCount + 1) + column;
        }
    }

    /// <summary>What one cell holds: its value and its formatting.</summary>
    internal class Cell
    {
        public int Row;
        public int Column;
        public object Value;
        public object NumberFormat = "General";
        public object HorizontalAlignment = XlHAlign.xlHAlignGeneral;
        public readonly Dictionary<string, object> Font = new Dictionary<string, object>();
        public readonly Dictionary<string, object> Interior = new Dictionary<string, object>();
    }
}
