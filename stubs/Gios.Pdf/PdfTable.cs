// Stand-in for Gios.Pdf.PdfTable, PdfTablePage and their rows and columns (Gios PDF.NET), which
// no registry here serves.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;

namespace Gios.Pdf
{
    /// <summary>Which border lines a table draws.</summary>
    public enum BorderType
    {
        /// <summary>The outer bounds and a line between rows.</summary>
        RowsAndBounds
    }

    /// <summary>The colours of a row of cells.</summary>
    public class PdfTableRow
    {
        internal PdfTableRow()
        {
            ForeColor = Color.Black;
            BackColor = Color.White;
        }

        internal Color ForeColor { get; private set; }

        internal Color BackColor { get; private set; }

        public void SetColors(Color foregroundColor, Color backgroundColor)
        {
            ForeColor = foregroundColor;
            BackColor = backgroundColor;
        }
    }

    /// <summary>A column of a table.</summary>
    public class PdfColumn
    {
        internal PdfColumn()
        {
            Alignment = ContentAlignment.MiddleLeft;
            Weight = 1;
        }

        internal ContentAlignment Alignment { get; private set; }

        internal double Weight { get; set; }

        public void SetContentAlignment(ContentAlignment alignment)
        {
            Alignment = alignment;
        }
    }

    /// <summary>
    /// A table with a header row and data rows; it is laid out over pages with CreateTablePage,
    /// each page taking the rows that fit in its area under a repeated header.
    /// </summary>
    public class PdfTable
    {
        private readonly Font font;
        private readonly double cellPadding;
        private readonly string[] headers;
        private readonly string[][] cells;
        private Color foreColor = Color.Black;
        private Color backColor = Color.White;
        private Color alternateBackColor = Color.White;
        private Color borderColor = Color.Black;
        private double borderWidth = 1;
        private int nextRow;

        internal PdfTable(PdfDocument document, Font font, int rows, int columns, double cellPadding)
        {
            this.font = font;
            this.cellPadding = cellPadding;
            headers = new string[columns];
            cells = Enumerable.Range(0, rows).Select(_ => new string[columns]).ToArray();
            Columns = Enumerable.Range(0, columns).Select(_ => new PdfColumn()).ToArray();
            HeadersRow = new PdfTableRow();
        }

        public PdfTableRow HeadersRow { get; private set; }

        public PdfColumn[] Columns { get; private set; }

        /// <summary>True once every data row has been put on a table page.</summary>
        public bool AllTablePagesCreated
        {
            get { return nextRow >= cells.Length; }
        }

        internal double RowHeight
        {
            get { return PdfText.LineHeight(font) + 2 * cellPadding; }
        }

        /// <summary>Fills the header with the column names and the cells with the table's values.</summary>
        public void ImportDataTable(DataTable table)
        {
            int columnCount = Math.Min(headers.Length, table.Columns.Count);
            for (int c = 0; c < columnCount; c++)
            {
                headers[c] = table.Columns[c].ColumnName;
            }

            int rowCount = Math.Min(cells.Length, table.Rows.Count);
            for (int r = 0; r < rowCount; r++)
            {
                for (int c = 0; c < columnCount; c++)
                {
                    object value = table.Rows[r][c];
                    cells[r][c] = value == null || value == DBNull.Value ? string.Empty : value.ToString();
                }
            }
        }

        /// <summary>Text and background colours of the data rows, the alternate colour on every second row.</summary>
        public void SetColors(Color foregroundColor, Color backgroundColor, Color alternateBackgroundColor)
        {
            foreColor = foregroundColor;
            backColor = backgroundColor;
            alternateBackColor = alternateBackgroundColor;
        }

        public void SetBorders(Color color, double width, BorderType type)
        {
            borderColor = color;
            borderWidth = width;
        }

        /// <summary>The relative widths of the columns; the table's width is shared out in these proportions.</summary>
        public void SetColumnsWidth(int[] columnsWidth)
        {
            for (int c = 0; c < Columns.Length && c < columnsWidth.Length; c++)
            {
                Columns[c].Weight = Math.Max(0, columnsWidth[c]);
            }
        }

        /// <summary>Aligns the content of every column.</summary>
        public void SetContentAlignment(ContentAlignment alignment)
        {
            foreach (PdfColumn column in Columns)
            {
                column.SetContentAlignment(alignment);
            }
        }

        /// <summary>The next rows that fit in the area, under the header, as one page of the table.</summary>
        public PdfTablePage CreateTablePage(PdfArea area)
        {
            int fit = (int)Math.Floor((area.Height - RowHeight) / RowHeight);
            // At least one row goes on each page, so the pages always come to an end.
            int count = Math.Max(1, Math.Min(fit, cells.Length - nextRow));
            int first = nextRow;
            nextRow += count;
            return new PdfTablePage(this, area, first, Math.Min(count, cells.Length - first));
        }

        internal void Draw(StringBuilder content, double pageHeight, PdfArea area, int firstRow, int rowCount)
        {
            double totalWeight = Columns.Sum(c => c.Weight);
            double[] widths = Columns.Select(c => totalWeight > 0 ? area.Width * c.Weight / totalWeight : area.Width / Columns.Length).ToArray();
            double rowHeight = RowHeight;
            double y = area.PosY;

            DrawRow(content, pageHeight, headers, area.PosX, y, widths, rowHeight, HeadersRow.ForeColor, HeadersRow.BackColor);
            for (int r = 0; r < rowCount; r++)
            {
                y += rowHeight;
                Color back = (firstRow + r) % 2 == 0 ? backColor : alternateBackColor;
                DrawRow(content, pageHeight, cells[firstRow + r], area.PosX, y, widths, rowHeight, foreColor, back);
                PdfText.Line(content, pageHeight, borderColor, borderWidth, area.PosX, y, area.PosX + area.Width, y);
            }

            PdfText.StrokeRect(content, pageHeight, borderColor, borderWidth, area.PosX, area.PosY, area.Width, (rowCount + 1) * rowHeight);
        }

        private void DrawRow(StringBuilder content, double pageHeight, string[] values, double x, double y, double[] widths,
            double rowHeight, Color fore, Color back)
        {
            PdfText.FillRect(content, pageHeight, back, x, y, widths.Sum(), rowHeight);
            for (int c = 0; c < values.Length; c++)
            {
                PdfText.DrawLines(content, pageHeight, new[] { values[c] ?? string.Empty }, font, fore,
                    x + cellPadding, y + cellPadding, Math.Max(0, widths[c] - 2 * cellPadding), rowHeight - 2 * cellPadding, Columns[c].Alignment);
                x += widths[c];
            }
        }
    }

    /// <summary>One page's share of a table: the header and a run of rows, placed in an area.</summary>
    public class PdfTablePage
    {
        private readonly PdfTable table;
        private readonly PdfArea area;
        private readonly int firstRow;
        private readonly int rowCount;

        internal PdfTablePage(PdfTable table, PdfArea area, int firstRow, int rowCount)
        {
            this.table = table;
            this.area = area;
            this.firstRow = firstRow;
            this.rowCount = rowCount;
        }

        internal void Draw(StringBuilder content, double pageHeight)
        {
            table.Draw(content, pageHeight, area, firstRow, rowCount);
        }
    }
}
