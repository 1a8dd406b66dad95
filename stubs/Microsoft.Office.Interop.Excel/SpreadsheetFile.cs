// Stand-in for Microsoft.Office.Interop.Excel: reads and writes workbooks as XML Spreadsheet 2003, a format Excel opens.
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Excel
{
    internal static class SpreadsheetFile
    {
        private static readonly XNamespace Ss = "urn:schemas-microsoft-com:office:spreadsheet";

        /// <summary>
        /// Whatever the file name or extension, the workbook is written as XML Spreadsheet 2003
        /// with only cell values and column widths. Number format, alignment, font and fill are
        /// dropped, where Excel would keep them.
        /// </summary>
        public static void Save(Workbook workbook, string fileName)
        {
            var root = new XElement(Ss + "Workbook", new XAttribute(XNamespace.Xmlns + "ss", Ss));
            foreach (var sheet in workbook.Worksheets.Items)
            {
                var table = new XElement(Ss + "Table");
                foreach (var width in sheet.ColumnWidths.OrderBy(w => w.Key))
                    table.Add(new XElement(Ss + "Column", new XAttribute(Ss + "Index", width.Key), new XAttribute(Ss + "Width", (width.Value * 7).ToString(CultureInfo.InvariantCulture))));
                foreach (var row in sheet.CellStore.Values.Where(c => c.Value != null).GroupBy(c => c.Row).OrderBy(g => g.Key))
                {
                    var rowElement = new XElement(Ss + "Row", new XAttribute(Ss + "Index", row.Key));
                    foreach (var cell in row.OrderBy(c => c.Column))
                    {
                        string type = cell.Value is double ? "Number" : cell.Value is bool ? "Boolean" : "String";
                        string text = cell.Value is double d ? d.ToString("R", CultureInfo.InvariantCulture) : cell.Value is bool b ? (b ? "1" : "0") : (string)cell.Value;
                        rowElement.Add(new XElement(Ss + "Cell", new XAttribute(Ss + "Index", cell.Column), new XElement(Ss + "Data", new XAttribute(Ss + "Type", type), text)));
                    }
                    table.Add(rowElement);
                }
                root.Add(new XElement(Ss + "Worksheet", new XAttribute(Ss + "Name", sheet.Name), table));
            }
            new XDocument(new XProcessingInstruction("mso-application", "progid=\"Excel.Sheet\""), root).Save(fileName);
        }

        public static Workbook Load(string fileName)
        {
            XDocument document;
            try
            {
                document = XDocument.Load(fileName);
            }
            catch (Exception e) when (e is System.Xml.XmlException || e is System.IO.IOException)
            {
                throw new COMException("'" + System.IO.Path.GetFileName(fileName) + "' cannot be opened: the file format is not valid.", e);
            }
            // Only XML Spreadsheet 2003 files load. An .xls, .xlsx or .csv file that Excel opens
            // is refused here with a COMException.
            if (document.Root == null || document.Root.Name != Ss + "Workbook")
                throw new COMException("'" + System.IO.Path.GetFileName(fileName) + "' cannot be opened: the file format is not valid.");

            var workbook = new Workbook(System.IO.Path.GetFileName(fileName));
            workbook.SetFile(fileName);
            foreach (var sheetElement in document.Root.Elements(Ss + "Worksheet"))
            {
                var sheet = new Worksheet((string)sheetElement.Attribute(Ss + "Name"));
                workbook.Worksheets.Items.Add(sheet);
                var table = sheetElement.Element(Ss + "Table");
                if (table == null) continue;
                foreach (var column in table.Elements(Ss + "Column"))
                    sheet.ColumnWidths[(int)column.Attribute(Ss + "Index")] = double.Parse((string)column.Attribute(Ss + "Width"), CultureInfo.InvariantCulture) / 7;
                int rowIndex = 0;
                foreach (var row in table.Elements(Ss + "Row"))
                {
                    rowIndex = (int?)row.Attribute(Ss + "Index") ?? rowIndex + 1;
                    int columnIndex = 0;
                    foreach (var cell in row.Elements(Ss + "Cell"))
                    {
                        columnIndex = (int?)cell.Attribute(Ss + "Index") ?? columnIndex + 1;
                        var data = cell.Element(Ss + "Data");
                        if (data == null) continue;
                        string type = (string)data.Attribute(Ss + "Type");
                        sheet.Get(rowIndex, columnIndex).Value =
                            type == "Number" ? double.Parse(data.Value, CultureInfo.InvariantCulture)
                            : type == "Boolean" ? (object)(data.Value == "1")
                            : data.Value;
                    }
                }
            }
            return workbook;
        }
    }
}
