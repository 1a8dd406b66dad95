// Stand-in for Microsoft.Office.Interop.Excel: an in-process Excel application with no window.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks();
        }

        public Workbooks Workbooks { get; private set; }

        public bool Visible { get; set; }

        public bool UserControl { get; set; }

        public bool DisplayAlerts { get; set; } = true;

        public void Quit()
        {
            Workbooks.Items.Clear();
        }
    }

    public class Workbooks
    {
        internal readonly List<Workbook> Items = new List<Workbook>();

        /// <summary>A new workbook with one empty worksheet, named BookN until it is saved.</summary>
        public Workbook Add(object Template)
        {
            var workbook = new Workbook("Book" + (Items.Count + 1));
            workbook.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, XlSheetType.xlWorksheet);
            Items.Add(workbook);
            return workbook;
        }

        /// <summary>Opens a workbook saved by Workbook.SaveAs (XML Spreadsheet 2003).</summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            var workbook = SpreadsheetFile.Load(Filename);
            Items.Add(workbook);
            return workbook;
        }
    }
}
