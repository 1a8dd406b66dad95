// Stand-in for Microsoft.Office.Interop.Excel: a rectangle of cells on a worksheet.
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        private readonly Worksheet sheet;

        internal Range(Worksheet sheet, int row, int column, int lastRow, int lastColumn)
        {
            this.sheet = sheet;
            Row = row;
            Column = column;
            LastRow = lastRow;
            LastColumn = lastColumn;
        }

        public int Row { get; private set; }

        public int Column { get; private set; }

        internal int LastRow { get; private set; }

        internal int LastColumn { get; private set; }

        /// <summary>
        /// The cell at a row and column counted from this range's top-left cell (both from 1); the
        /// column may also be given by its letters ("A", "AB"). Setting it sets that cell's value.
        /// </summary>
        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get { return CellAt(RowIndex, ColumnIndex); }
            set { CellAt(RowIndex, ColumnIndex).Value2 = value; }
        }

        private Range CellAt(object rowIndex, object columnIndex)
        {
            int row = Row + Convert.ToInt32(rowIndex, CultureInfo.InvariantCulture) - 1;
            int column = Column + (columnIndex is string letters ? ColumnNumber(letters) : Convert.ToInt32(columnIndex, CultureInfo.InvariantCulture)) - 1;
            if (row < 1 || row > Worksheet.RowCount || column < 1 || column > Worksheet.ColumnCount)
                throw new COMException("Exception from HRESULT: 0x800A03EC");
            return new Range(sheet, row, column, row, column);
        }

        private static int ColumnNumber(string letters)
        {
            int number = 0;
            foreach (char c in letters.Trim().ToUpperInvariant())
            {
                if (c < 'A' || c > 'Z') throw new COMException("Exception from HRESULT: 0x800A03EC");
                number = number * 26 + (c - 'A' + 1);
            }
            if (number == 0) throw new COMException("Exception from HRESULT: 0x800A03EC");
            return number;
        }

        /// <summary>
        /// The value of the top-left cell (null when empty). Numbers come back as double and dates
        /// as their serial number, as Excel stores them. Setting it sets every cell of the range.
        /// </summary>
        public object Value2
        {
            get
            {
                var cell = sheet.Find(Row, Column);
                return cell == null ? null : cell.Value;
            }
            set
            {
                object stored = Store(value);
                foreach (var cell in EachCell()) cell.Value = stored;
            }
        }

        public object NumberFormat
        {
            get { return sheet.Get(Row, Column).NumberFormat; }
            set { foreach (var cell in EachCell()) cell.NumberFormat = value; }
        }

        public object HorizontalAlignment
        {
            get { return sheet.Get(Row, Column).HorizontalAlignment; }
            set { foreach (var cell in EachCell()) cell.HorizontalAlignment = value; }
        }

        /// <summary>The font of the range's cells: Name, Size, Bold, Color.</summary>
        public dynamic Font
        {
            get { return new Attributes(this, c => c.Font); }
        }

        /// <summary>The fill of the range's cells: Color.</summary>
        public dynamic Interior
        {
            get { return new Attributes(this, c => c.Interior); }
        }

        public Range EntireRow
        {
            get { return new Range(sheet, Row, 1, LastRow, Worksheet.ColumnCount); }
        }

        public Range EntireColumn
        {
            get { return new Range(sheet, 1, Column, Worksheet.RowCount, LastColumn); }
        }

        /// <summary>Sets the width of each column of the range to its longest text.</summary>
        public object AutoFit()
        {
            foreach (var cell in sheet.CellStore.Values)
            {
                if (cell.Column < Column || cell.Column > LastColumn || cell.Row < Row || cell.Row > LastRow || cell.Value == null) continue;
                double width = Convert.ToString(cell.Value, CultureInfo.CurrentCulture).Length + 1;
                double current;
                if (!sheet.ColumnWidths.TryGetValue(cell.Column, out current) || current < width) sheet.ColumnWidths[cell.Column] = width;
            }
            return true;
        }

        /// <summary>
        /// The cell Ctrl+Down reaches from the top-left cell: the last filled cell of the block it
        /// starts in, else the next filled cell below, else the last row.
        /// </summary>
        public Range get_End(XlDirection Direction)
        {
            int row = Row;
            Func<int, bool> filled = r => sheet.Find(r, Column)?.Value != null;
            if (row < Worksheet.RowCount && filled(row) && filled(row + 1))
            {
                while (row < Worksheet.RowCount && filled(row + 1)) row++;
            }
            else
            {
                row++;
                while (row < Worksheet.RowCount && !filled(row)) row++;
                if (row > Worksheet.RowCount) row = Worksheet.RowCount;
            }
            return new Range(sheet, row, Column, row, Column);
        }

        private IEnumerable<Cell> EachCell()
        {
            for (int r = Row; r <= LastRow; r++)
                for (int c = Column; c <= LastColumn; c++)
                    yield return sheet.Get(r, c);
        }

        private static object Store(object value)
        {
            if (value == null || value is DBNull) return null;
            if (value is string || value is bool || value is double) return value;
            if (value is DateTime date) return date.ToOADate();
            if (value is IConvertible convertible && convertible.GetTypeCode() >= TypeCode.SByte && convertible.GetTypeCode() <= TypeCode.Decimal)
                return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>Named attributes (font or fill) of every cell of a range; reading gives the top-left cell's.</summary>
        private sealed class Attributes : DynamicObject
        {
            private readonly Range range;
            private readonly Func<Cell, Dictionary<string, object>> select;

            public Attributes(Range range, Func<Cell, Dictionary<string, object>> select)
            {
                this.range = range;
                this.select = select;
            }

            public override bool TryGetMember(GetMemberBinder binder, out object result)
            {
                select(range.sheet.Get(range.Row, range.Column)).TryGetValue(binder.Name, out result);
                return true;
            }

            public override bool TrySetMember(SetMemberBinder binder, object value)
            {
                foreach (var cell in range.EachCell()) select(cell)[binder.Name] = value;
                return true;
            }
        }
    }
}
