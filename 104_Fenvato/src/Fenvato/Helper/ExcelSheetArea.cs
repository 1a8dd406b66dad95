using System.Drawing;
using Microsoft.Office.Interop.Excel;

namespace Fenvato.Helper
{
    public sealed partial class ExcelSheet
    {
        /// <summary>
        /// Sets some of the font attributes of a given area
        /// </summary>
        /// <param name="firstRowIndex">The index of the first row. Row indexing begins at 1.</param>
        /// <param name="lastRowIndex">The index of the last row. Row indexing begins at 1.</param>
        /// <param name="firstColumnIndex">The index of the first column. Column indexing begins at 1.</param>
        /// <param name="lastColumnIndex">The index of the last column. Column indexing begins at 1.</param>
        /// <param name="bold">Indicates if the font should be bold(true) or not (false)</param>
        /// <param name="fontName">The name of the font</param>
        /// <param name="fontSize">The size of the font</param>
        /// <param name="foregroundColor">The foregound color of the font</param>
        /// <param name="backgroundColor">The background color of the cells</param>
        public void SetAreaFontAttributes(int firstRowIndex, int lastRowIndex, int firstColumnIndex, int lastColumnIndex, bool bold, string fontName, byte fontSize, Color foregroundColor, Color backgroundColor)
        {
            ValidateArea(firstRowIndex, firstColumnIndex, lastRowIndex, lastColumnIndex);
            Range area = sheet.get_Range(sheet.Cells[firstRowIndex, firstColumnIndex], sheet.Cells[lastRowIndex, lastColumnIndex]);
            SetRangeFontAttributes(area, bold, fontName, fontSize, foregroundColor, backgroundColor);
        }
    }
}
