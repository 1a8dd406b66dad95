// Stand-in for Microsoft.Office.Interop.Excel: the enumerations the product's code names.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlSheetType { xlWorksheet }

    public enum XlDirection { xlDown }

    public enum XlHAlign { xlHAlignGeneral, xlHAlignLeft, xlHAlignCenter, xlHAlignRight }

    public enum XlFileFormat { xlWorkbookNormal }

    public enum XlSaveAsAccessMode { xlNoChange }
}
