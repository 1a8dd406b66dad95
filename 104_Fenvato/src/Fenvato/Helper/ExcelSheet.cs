using System;
using System.IO;
using System.Globalization;
using System.Threading;
using System.Reflection;
using Microsoft.Office.Interop.Excel;
using System.Drawing;

namespace Fenvato.Helper
{
    /// <summary>
    /// Encapsulates the Excel COM object and provides quick methods to access cells and ranges
    /// </summary>
    public sealed partial class ExcelSheet : IDisposable
    {
        /// <summary>
        /// Maximum number of rows per Excel sheet. The last row is ExcelSheet.MaximumRowNumber
        /// </summary>
        public const int MaximumRowNumber = 65536;

        /// <summary>
        /// Maximum number of columns per Excel sheet. The last column is ExcelSheet.MaximumColumnNumber
        /// </summary>
        public const int MaximumColumnNumber = 256;

        #region Fields
        private Application excel;      //The Excel COM object
        private Workbook workbook;      //The Excel workbook
        private Worksheet sheet;        //The Excel worksheet

        private CultureInfo previousCultureInfo;    //The culture of the OS

        /// <summary>
        /// Starts at 0, which no valid row can equal, so the first SetNextCellValue call always
        /// begins at column 1.
        /// </summary>
        private int currentRowIndex;            //Current row to which the next value will be appended
        private int currentColumnIndex;         //Current column to which the next value will be appended
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance of the ExcelSheet class
        /// </summary>
        public ExcelSheet()
        {
            CreateSheet(String.Empty);
        }

        /// <summary>
        /// Creates a new instance of the ExcelSheet class and loads the specified file
        /// </summary>
        /// <param name="workbookFileName">The name of the workbook file to be loaded</param>
        public ExcelSheet(string workbookFileName)
        {
            CreateSheet(workbookFileName);
        }

        private void CreateSheet(string fileName)
        {
            // A null or empty name creates a new workbook. Any other name must be an existing
            // file, and this is checked before Excel is started, so a missing file leaves no Excel
            // instance behind.
            if (!String.IsNullOrEmpty(fileName))
            {
                if (!File.Exists(fileName)) throw new FileNotFoundException();
            }

            excel = new Application();
            // The current culture must be read before the next line replaces it, or Dispose would
            // restore en-US.
            previousCultureInfo = CultureInfo.CurrentCulture;
            // Until Dispose restores the saved culture, the calling thread runs under en-US. Any
            // other code on this thread formats numbers and dates that way during this time, and
            // so do the ToString calls in GetCellText.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            if (String.IsNullOrEmpty(fileName))
            {
                workbook = excel.Workbooks.Add(Missing.Value);
            }
            else
            {
                workbook = excel.Workbooks.Open(fileName,
                     Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                     Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                     Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                     Missing.Value, Missing.Value);
            }

            // Worksheets is 1-based. If the workbook has no worksheet, one is added so that the
            // sheet field is never left null.
            if (workbook.Worksheets.Count == 0)
            {
                sheet = (Worksheet)workbook.Worksheets.Add(Missing.Value, Missing.Value, Missing.Value, XlSheetType.xlWorksheet);
            }
            else
            {
                sheet = (Worksheet)workbook.Worksheets[1];
            }
        }

        /// <summary>
        ///  Executes when the object is being destroyed. Releases resources
        /// </summary>
        ~ExcelSheet()
        {
            // This runs only if Dispose was never called, because Dispose suppresses finalization.
            Dispose();
        }
        #endregion

        /// <summary>
        /// Executed when the object is being destroyed. Releases resources.
        /// </summary>
        public void Dispose()
        {
            // Closes the workbook without saving and quits Excel, unless Quit has already done so
            // or Visible handed Excel over to the user, then restores the culture. A constructor
            // that threw before saving the culture (a missing file, Excel not installed) left
            // nothing to restore.
            if (excel != null && !excel.UserControl) Quit();
            if (previousCultureInfo != null) Thread.CurrentThread.CurrentCulture = previousCultureInfo;
            GC.Collect();
            // Dispose has already run, so the finalizer is switched off to keep it from running a
            // second time.
            GC.SuppressFinalize(this);
        }

        #region Public methods
        /// <summary>
        /// Sets the cell value in a given row and column
        /// </summary>
        /// <param name="value">The value to be put in the cell</param>
        /// <param name="rowIndex">The index of the row where the value will be put. Row indexing begins at 1</param>
        /// <param name="columnIndex">The index of the column where the value will be put. Column indexing begins at 1.</param>
        public void SetCellValue(object value, int rowIndex, int columnIndex)
        {
            ValidateIndex(rowIndex, columnIndex);
            sheet.Cells[rowIndex, columnIndex] = value;
        }

        /// <summary>
        /// Gets the cell value for a given row and column
        /// </summary>
        /// <param name="rowIndex">The index of the row. Row indexing begins at 1.</param>
        /// <param name="columnIndex">The index of the column. Column indexing begins at 1.</param>
        /// <returns>The value of the specific cells</returns>
        public object GetCellValue(int rowIndex, int columnIndex)
        {
            ValidateIndex(rowIndex, columnIndex);
            Range cell = sheet.Cells[rowIndex, columnIndex] as Range;
            return cell.Value2;
        }

        /// <summary>
        /// Gets the cell value for a given row and column
        /// </summary>
        /// <param name="rowIndex">The index of the row. Row indexing begins at 1.</param>
        /// <param name="columnName">The name of the column. Excel column naming convention (A,B,...Z,AA,AB,...ZZ,AAA...ZZZ, ...etc.)</param>
        /// <returns>The value of the given cell</returns>
        public object GetCellValue(int rowIndex, string columnName)
        {
            ValidateRowIndex(rowIndex);

            try
            {
                // Excel accepts a column letter as the second index. The letter is not checked
                // against MaximumColumnNumber here.
                Range cell = sheet.Cells[rowIndex, columnName] as Range;
                return cell.Value2;
            }
            catch
            {
                // Every COM failure in the block, not only a bad column name, becomes this
                // ArgumentException, and the original error is not passed on.
                throw new ArgumentException("Invalid column index");
            }
        }

        /// <summary>
        /// Gets the string representation of the cell value for a given row and column
        /// </summary>
        /// <param name="rowIndex">The index of the row. Row indexing begins at 1.</param>
        /// <param name="columnIndex">The index of the column. Column indexing begins at 1.</param>
        /// <returns>The text of the given cell</returns>
        public string GetCellText(int rowIndex, int columnIndex)
        {
            // A null Value2, which an empty cell gives, becomes an empty string. Numbers and dates
            // come back from Value2 as doubles, so a date reads as its serial number.
            if (GetCellValue(rowIndex, columnIndex) == null) return string.Empty;
            return GetCellValue(rowIndex, columnIndex).ToString();
        }

        /// <summary>
        /// Gets the string representation of the cell value for a given row and column
        /// </summary>
        /// <param name="rowIndex">The index of the row. Row indexing begins at 1.</param>
        /// <param name="columnName">The name of the column. Excel column naming convention (A,B,...Z,AA,AB,...ZZ,AAA...ZZZ, ...etc.)</param>
        /// <returns>The text of the given cell</returns>
        public string GetCellText(int rowIndex, string columnName)
        {
            if (GetCellValue(rowIndex, columnName) == null) return string.Empty;
            return GetCellValue(rowIndex, columnName).ToString();
        }

        /// <summary>
        /// Gets the first empty row in the sheet scanning the first column
        /// </summary>
        /// <returns>The index of the first empty row in the sheet</returns>
        public int GetFirstEmptyRow()
        {
            return GetFirstEmptyRow(1);
        }

        /// <summary>
        /// Gets the first empty row in the sheet scanning a given column
        /// </summary>
        /// <param name="columnIndex">The index of the column being scanned</param>
        /// <returns>The index of the first empty row in the sheet</returns>
        public int GetFirstEmptyRow(int columnIndex)
        {
            ValidateColumnIndex(columnIndex);

            Range cell = sheet.Cells[1, columnIndex] as Range;
            // End(xlDown) from an empty cell would jump to the next filled cell below it, so an
            // empty first row has to be answered here.
            if (cell.Value2 == null) return 1;

            // End(xlDown) behaves like Ctrl+Down and stops at the last filled cell of the block
            // that starts in row 1. One is added to get the next row, so a block filling rows 1 to
            // 40 gives 41. When End runs to the bottom of the sheet, the result is
            // MaximumRowNumber + 1, which is handled below.
            int row = cell.get_End(XlDirection.xlDown).Row + 1;
            if (row > MaximumRowNumber)
            {
                // End also runs to the bottom when only row 1 is filled, because it jumps over the
                // empty cells that follow. An empty second row therefore means the answer is 2.
                if (((sheet.Cells[2, columnIndex] as Range).Value2) == null) return 2;
                // The column is filled down to the last row, so the last row index is returned to
                // keep the result inside the range that ValidateRowIndex accepts.
                return MaximumRowNumber;
            }

            return row;
        }

        /// <summary>
        /// Sets the next cell for a given row
        /// </summary>
        /// <param name="value">The value to be put in the next cell</param>
        /// <param name="rowIndex">The index of the row where the value will be put. Row indexing begins at 1</param>
        /// <returns>The index of the column in which the value has been inserted</returns>
        public int SetNextCellValue(object value, int rowIndex)
        {
            ValidateRowIndex(rowIndex);

            // Each call appends to the right of the previous value in the same row. Moving to
            // another row starts again at column 1. Writing row 3 three times fills columns 1, 2
            // and 3; writing row 4 next starts at column 1; going back to row 3 also starts at
            // column 1 and overwrites what is there.
            if (rowIndex != currentRowIndex)
            {
                currentRowIndex = rowIndex;
                currentColumnIndex = 0;
            }

            currentColumnIndex++;
            // The index has already gone past the limit when this throws. Every later call for the
            // same row throws too, until a different row is used.
            if (currentColumnIndex > MaximumColumnNumber)
                throw new InvalidOperationException("The current column index is to high.");

            sheet.Cells[currentRowIndex, currentColumnIndex] = value;
            return currentColumnIndex;
        }

        /// <summary>
        /// Automatically adjust the width of the columns in the sheet according to the text they contain
        /// </summary>
        public void AutoFitColumnWidth()
        {
            // This fits every column of the sheet, not only the ones in use.
            sheet.Cells.EntireColumn.AutoFit();
        }

        /// <summary>
        /// Sets the text alignment of a given cell
        /// </summary>
        /// <param name="rowIndex">The index of the row. Row indexing begins at 1.</param>
        /// <param name="columnIndex">The index of the column. Column indexing begins at 1.</param>
        /// <param name="textAlignment">The cell alignment</param>
        public void SetAlignment(int rowIndex, int columnIndex, TextAlignment textAlignment)
        {
            ValidateIndex(rowIndex, columnIndex);
            Range cell = sheet.Cells[rowIndex, columnIndex] as Range;
            SetRangeAlignment(cell, textAlignment);
        }

        /// <summary>
        /// Sets the text alignment of a given row
        /// </summary>
        /// <param name="rowIndex">The index of the row. Row indexing begins at 1.</param>
        /// <param name="textAlignment">The cell alignment</param>
        public void SetRowAlignment(int rowIndex, TextAlignment textAlignment)
        {
            ValidateRowIndex(rowIndex);
            // The cell in column 1 is only a way to reach the whole row.
            Range row = (sheet.Cells[rowIndex, 1] as Range).EntireRow;
            SetRangeAlignment(row, textAlignment);
        }

        private static void SetRangeAlignment(Range range, TextAlignment textAlignment)
        {
            // Any value not listed leaves the alignment unchanged.
            switch (textAlignment)
            {
                case TextAlignment.Default:
                    range.HorizontalAlignment = XlHAlign.xlHAlignGeneral;
                    break;
                case TextAlignment.Left:
                    range.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                    break;
                case TextAlignment.Center:
                    range.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    break;
                case TextAlignment.Right:
                    range.HorizontalAlignment = XlHAlign.xlHAlignRight;
                    break;
            }
        }

        /// <summary>
        /// Sets some of the font attributes of a given cell
        /// </summary>
        /// <param name="rowIndex">The index of the row. Row indexing begins at 1.</param>
        /// <param name="columnIndex">The index of the column. Column indexing begins at 1.</param>
        /// <param name="bold">Indicates if the font should be bold (true) or not (false)</param>
        public void SetFontAttributes(int rowIndex, int columnIndex, bool bold)
        {
            // The defaults below mean that only bold is changed.
            SetFontAttributes(rowIndex, columnIndex, bold, string.Empty, 0, Color.Empty, Color.Empty);
        }

        /// <summary>
        /// Sets some of the font attributes of a given cell
        /// </summary>
        /// <param name="rowIndex">The index of the row. Row indexing begins at 1.</param>
        /// <param name="columnIndex">The index of the column. Column indexing begins at 1.</param>
        /// <param name="bold">Indicates if the font should be bold(true) or not (false)</param>
        /// <param name="fontName">The name of the font</param>
        /// <param name="fontSize">The size of the font</param>
        public void SetFontAttributes(int rowIndex, int columnIndex, bool bold, string fontName, byte fontSize)
        {
            SetFontAttributes(rowIndex, columnIndex, bold, fontName, fontSize, Color.Empty, Color.Empty);
        }

        /// <summary>
        /// Sets some of the font attributes of a given cell
        /// </summary>
        /// <param name="rowIndex">The index of the row. Row indexing begins at 1.</param>
        /// <param name="columnIndex">The index of the column. Column indexing begins at 1.</param>
        /// <param name="bold">Indicates if the font should be bold(true) or not (false)</param>
        /// <param name="fontName">The name of the font</param>
        /// <param name="fontSize">The size of the font</param>
        /// <param name="foregroundColor">The foregound color of the font</param>
        /// <param name="backgroundColor">The background color of the cell</param>
        public void SetFontAttributes(int rowIndex, int columnIndex, bool bold, string fontName, byte fontSize, Color foregroundColor, Color backgroundColor)
        {
            ValidateIndex(rowIndex, columnIndex);
            Range cell = (Range)sheet.Cells[rowIndex, columnIndex];
            SetRangeFontAttributes(cell, bold, fontName, fontSize, foregroundColor, backgroundColor);
        }

        /// <summary>
        /// Sets some of the font attributes of a given row
        /// </summary>
        /// <param name="rowIndex">The index of the row. Row indexing begins at 1.</param>
        /// <param name="bold">Indicates if the font should be bold(true) or not (false)</param>
        public void SetRowFontAttributes(int rowIndex, bool bold)
        {
            SetRowFontAttributes(rowIndex, bold, string.Empty, 0, Color.Empty, Color.Empty);
        }

        /// <summary>
        /// Sets some of the font attributes of a given row
        /// </summary>
        /// <param name="rowIndex">The index of the row. Row indexing begins at 1.</param>
        /// <param name="bold">Indicates if the font should be bold(true) or not (false)</param>
        /// <param name="fontName">The name of the font</param>
        /// <param name="fontSize">The size of the font</param>
        public void SetRowFontAttributes(int rowIndex, bool bold, string fontName, byte fontSize)
        {
            SetRowFontAttributes(rowIndex, bold, fontName, fontSize, Color.Empty, Color.Empty);
        }

        /// <summary>
        /// Sets some of the font attributes of a given row
        /// </summary>
        /// <param name="rowIndex">The index of the row. Row indexing begins at 1.</param>
        /// <param name="bold">Indicates if the font should be bold(true) or not (false)</param>
        /// <param name="fontName">The name of the font</param>
        /// <param name="fontSize">The size of the font</param>
        /// <param name="foregroundColor">The foregound color of the font</param>
        /// <param name="backgroundColor">The background color of the cell</param>
        public void SetRowFontAttributes(int rowIndex, bool bold, string fontName, byte fontSize, Color foregroundColor, Color backgroundColor)
        {
            ValidateRowIndex(rowIndex);
            Range row = ((Range)sheet.Cells[rowIndex, 1]).EntireRow;
            SetRangeFontAttributes(row, bold, fontName, fontSize, foregroundColor, backgroundColor);
        }

        /// <summary>
        /// Sets some of the font attributes of a given area
        /// </summary>
        /// <param name="firstRowIndex">The index of the first row. Row indexing begins at 1.</param>
        /// <param name="lastRowIndex">The index of the last row. Row indexing begins at 1.</param>
        /// <param name="firstColumnIndex">The index of the first column. Column indexing begins at 1.</param>
        /// <param name="lastColumnIndex">The index of the last column. Column indexing begins at 1.</param>
        /// <param name="bold">Indicates if the font should be bold(true) or not (false)</param>
        public void SetAreaFontAttributes(int firstRowIndex, int lastRowIndex, int firstColumnIndex, int lastColumnIndex, bool bold)
        {
            // The empty name, zero size and empty colours keep those attributes unchanged. The
            // argument order is first row, last row, first column, last column.
            SetAreaFontAttributes(firstRowIndex, lastRowIndex, firstColumnIndex, lastColumnIndex, bold, string.Empty, 0, Color.Empty, Color.Empty);
        }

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
        public void SetAreaFontAttributes(int firstRowIndex, int lastRowIndex, int firstColumnIndex, int lastColumnIndex, bool bold, string fontName, byte fontSize)
        {
            SetAreaFontAttributes(firstRowIndex, lastRowIndex, firstColumnIndex, lastColumnIndex, bold, fontName, fontSize, Color.Empty, Color.Empty);
        }

        private static void SetRangeFontAttributes(Range range, bool bold, string fontName, byte fontSize, Color foregroundColor, Color backgroundColor)
        {
            // An empty font name, a size of 0 and Color.Empty each leave that attribute unchanged.
            // Bold is always written, so passing false clears bold.
            if (!String.IsNullOrEmpty(fontName)) range.Font.Name = fontName;
            if (fontSize != 0) range.Font.Size = fontSize;
            range.Font.Bold = bold;
            // ColorTranslator.ToOle puts red in the low byte, so red (255,0,0) becomes 255 and
            // blue (0,0,255) becomes 16711680. Color.Empty means the current colour is kept.
            if (foregroundColor != Color.Empty) range.Font.Color = ColorTranslator.ToOle(foregroundColor);
            if (backgroundColor != Color.Empty) range.Interior.Color = ColorTranslator.ToOle(backgroundColor);
        }

        /// <summary>
        /// Throws an exception if the given indeces are not within allowed areas.
        /// </summary>
        /// <param name="firstRowIndex">The index of the first row. Row indexing begins at 1.</param>
        /// <param name="firstColumnIndex">The index of the first column. Column indexing begins at 1.</param>
        /// <param name="lastRowIndex">The index of the last row. Row indexing begins at 1.</param>
        /// <param name="lastColumnIndex">The index of the last column. Column indexing begins at 1.</param>
        private static void ValidateArea(int firstRowIndex, int firstColumnIndex, int lastRowIndex, int lastColumnIndex)
        {
            // The parameter order here is row, column, row, column, which differs from the order
            // used by SetAreaFontAttributes. Both corners are range-checked before their order is
            // compared.
            ValidateIndex(firstRowIndex, firstColumnIndex);
            ValidateIndex(lastRowIndex, lastColumnIndex);
            if (firstRowIndex > lastRowIndex) throw new ArgumentException("firstRowIndex must be less than or equal to lastRowIndex");
            if (firstColumnIndex > lastColumnIndex) throw new ArgumentException("firstColumnIndex must be less than or equal to lastColumnIndex");
        }

        /// <summary>
        /// Throws an exception if the given indeces are not within allowed areas.
        /// </summary>
        /// <param name="rowIndex">The index of the row to validate. Row indexing begins at 1.</param>
        /// <param name="columnIndex">The index of the column to validate. Column indexing begins at 1.</param>
        private static void ValidateIndex(int rowIndex, int columnIndex)
        {
            ValidateRowIndex(rowIndex);
            ValidateColumnIndex(columnIndex);
        }

        /// <summary>
        /// Throws an exception if the given indeces are not within allowed areas.
        /// </summary>
        /// <param name="rowIndex">The index of the row to validate. Row indexing begins at 1.</param>
        private static void ValidateRowIndex(int rowIndex)
        {
            // Valid rows are 1 to MaximumRowNumber inclusive.
            if (rowIndex > MaximumRowNumber) throw new ArgumentOutOfRangeException("rowIndex", "Row index must be between 1 and ExcelSheet.MaximumRowNumber");
            if (rowIndex < 1) throw new ArgumentOutOfRangeException("rowIndex", "Row index must be between 1 and ExcelSheet.MaximumRowNumber");
        }
        /// <summary>
        /// Throws an exception if the given indeces are not within allowed areas.
        /// </summary>
        /// <param name="columnIndex">The index of the column to validate. Column indexing begins at 1.</param>
        private static void ValidateColumnIndex(int columnIndex)
        {
            // Valid columns are 1 to MaximumColumnNumber inclusive.
            if (columnIndex > MaximumColumnNumber) throw new ArgumentOutOfRangeException("columnIndex", "Column index must be between 1 and ExcelSheet.MaximumColumnNumber");
            if (columnIndex < 1) throw new ArgumentOutOfRangeException("columnIndex", "Column index must be between 1 and ExcelSheet.MaximumColumnNumber");
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the visibility of the Excel application
        /// </summary>
        public bool Visible
        {
            set
            {
                // UserControl is kept the same as Visible, so a visible instance is handed over to
                // the user as well.
                excel.UserControl = value;
                excel.Visible = value;
            }
            get { return excel.Visible; }
        }

        /// <summary>
        /// Saves the workbook. The workbook must have been saved before with a proper file name or opened in an existing file.
        /// </summary>
        public void Save()
        {
            // A new workbook that has never been saved has an empty Path, so it has to go through
            // Save(fileName, overwriteExisting) first.
            if (String.IsNullOrEmpty(workbook.Path)) throw new IOException("File should be saved at least once with a file name before calling this method.");
            workbook.Save();
        }

        /// <summary>
        /// Saves a copy of the workbook with a defined name and an overwrite flag
        /// </summary>
        /// <param name="fileName">The name of the file to be saved</param>
        /// <param name="overwriteExisting">True if the method will overwrite existing file, false otherwise</param>
        public void Save(string fileName, bool overwriteExisting)
        {
            // GetDirectoryName returns an empty string for a bare file name, so a name without a
            // folder part is rejected by the next check.
            string path = Path.GetDirectoryName(fileName);
            // The setting is captured before it is changed so it can be put back after saving.
            bool oldDisplayAlerts = excel.DisplayAlerts;

            if (String.IsNullOrEmpty(path)) throw new DirectoryNotFoundException();
            if (!Directory.Exists(path)) throw new DirectoryNotFoundException();
            if (File.Exists(fileName) && !overwriteExisting) throw new IOException("File " + fileName + " already exists.");

            // The overwrite decision has already been made above. Alerts are switched off so that
            // Excel does not show its own overwrite prompt.
            excel.DisplayAlerts = false;

            try
            {
                // xlWorkbookNormal is the format that matches the 65536-row and 256-column limits
                // this class enforces.
                workbook.SaveAs(fileName,
                    XlFileFormat.xlWorkbookNormal,
                    Missing.Value, Missing.Value, false, false,
                    XlSaveAsAccessMode.xlNoChange,
                    Missing.Value, false, Missing.Value, Missing.Value, Missing.Value);
            }
            catch (Exception ex)
            {
                // A lock is recognised only by the start of the COM error message. Every other
                // failure becomes a generic IOException.
                if (ex.Message.StartsWith("Cannot access", StringComparison.OrdinalIgnoreCase)) throw new IOException("The file name is in use and the existing file is locked.");
                throw new IOException("A problem occured while trying to save the file.");
            }

            excel.DisplayAlerts = oldDisplayAlerts;
        }

        /// <summary>
        /// Quits the Excel application, dumping attached workbooks (but not saving them)
        /// </summary>
        public void Quit()
        {
            // Passing false discards unsaved changes without prompting. The workbook, if it was
            // opened, is closed before Excel quits; Excel is then let go so Dispose does not quit
            // it again.
            workbook?.Close(false, Missing.Value, Missing.Value);
            excel.Quit();
            excel = null;
        }

        /// <summary>
        /// Gets the string representation of this object (which is the workbook name)
        /// </summary>
        /// <returns>The name of the workbook</returns>
        public override string ToString()
        {
            return FileName;
        }

        /// <summary>
        /// Gets the full path and file name of the workbook file
        /// </summary>
        public string FileName
        {
            // For a workbook that has never been saved, this is its default name without any
            // folder.
            get { return workbook.FullName; }
        }

        /// <summary>
        /// Gets or sets the name of the worksheet
        /// </summary>
        public string Name
        {
            set { sheet.Name = value; }
            get { return sheet.Name; }
        }
        #endregion
    }
}
