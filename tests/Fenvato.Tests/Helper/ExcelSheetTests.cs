/*
 * Checks the Excel-backed sheet wrapper end to end. Values are written into a new workbook, saved,
 * reopened and read back. Bad rows, columns, areas and save paths are refused, Dispose without
 * Quit still releases Excel, and protected text round-trips. Each test calls Quit itself before
 * its using block disposes the sheet.
 */
using System;
using System.IO;
using System.Reflection;
using Fenvato.Helper;
using Xunit;

namespace Fenvato.Tests.Helper
{
    public class ExcelSheetTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own empty folder under
        /// the temp path, and the Guid keeps runs from colliding.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "excelsheet-" + Guid.NewGuid().ToString("N"));

        public ExcelSheetTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // Deleted recursively, because the first test leaves report.xls in the folder.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void Writes_rows_saves_and_reads_the_workbook_back()
        {
            string file = Path.Combine(folder, "report.xls");
            using (var sheet = new ExcelSheet())
            {
                // SetNextCellValue writes into the first free cell of row 1 and returns its
                // column: Ticket lands in column 1, then 42 in column 2, which is why the reopened
                // sheet reads 42 from column B.
                Assert.Equal(1, sheet.SetNextCellValue("Ticket", 1));
                Assert.Equal(2, sheet.SetNextCellValue(42, 1));
                Assert.Equal(2, sheet.GetFirstEmptyRow());
                sheet.SetCellValue("0061234567890", 2, 1);
                sheet.SetRowFontAttributes(1, true);
                Assert.Equal(3, sheet.GetFirstEmptyRow());
                sheet.Save(file, false);
                // A second save to the same path with false must fail with IOException, because
                // report.xls now exists.
                Assert.Throws<IOException>(() => sheet.Save(file, false));
                sheet.Quit();
            }

            using (var sheet = new ExcelSheet(file))
            {
                Assert.Equal("Ticket", sheet.GetCellText(1, 1));
                Assert.Equal("42", sheet.GetCellText(1, "B"));
                // The test expects the leading zeros to survive the save and reload, so the value
                // must not come back as a number.
                Assert.Equal("0061234567890", sheet.GetCellText(2, 1));
                Assert.Equal(string.Empty, sheet.GetCellText(3, 1));
                Assert.Equal(file, sheet.FileName);
                sheet.Quit();
            }
        }

        [Fact]
        public void Rejects_cells_and_files_outside_what_it_allows()
        {
            Assert.Throws<FileNotFoundException>(() => new ExcelSheet(Path.Combine(folder, "missing.xls")));
            using (var sheet = new ExcelSheet())
            {
                Assert.Throws<ArgumentOutOfRangeException>(() => sheet.SetCellValue(1, 0, 1));
                Assert.Throws<ArgumentOutOfRangeException>(() => sheet.GetCellValue(1, ExcelSheet.MaximumColumnNumber + 1));
                Assert.Throws<ArgumentException>(() => sheet.GetCellValue(1, "A1"));
                Assert.Throws<ArgumentException>(() => sheet.SetAreaFontAttributes(3, 2, 1, 1, true));
                Assert.Throws<IOException>(() => sheet.Save());
                Assert.Throws<DirectoryNotFoundException>(() => sheet.Save("bare.xls", true));
                sheet.Quit();
            }
        }

        [Fact]
        public void Disposing_a_sheet_that_was_not_quit_closes_its_workbook_and_quits_excel()
        {
            var sheet = new ExcelSheet();
            var excel = (Microsoft.Office.Interop.Excel.Application)typeof(ExcelSheet).GetField("excel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sheet);

            sheet.Dispose();

            // Quitting let go of the sheet's workbook, so the next new workbook is the first again.
            Assert.Equal("Book1", excel.Workbooks.Add(Missing.Value).FullName);
        }

        [Fact]
        public void Protected_text_is_read_back_only_when_it_is_valid()
        {
            string protectedText = DataSecurity.ProtectText("secret 1");

            Assert.NotEqual("secret 1", protectedText);
            Assert.Equal("secret 1", DataSecurity.UnprotectText(protectedText));
            Assert.Equal(string.Empty, DataSecurity.UnprotectText("not base64!"));
        }
    }
}
