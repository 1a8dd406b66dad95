using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace Fenvato.TicketReport
{
    internal partial class Exporter
    {
        /// <summary>
        /// Puts the report in a new Excel workbook: the tickets with their summary rows on the
        /// first sheet, the PCC totals on a second. With a file name the workbook is saved there;
        /// without one it is shown to the agent.
        /// </summary>
        internal void ToExcel(DataGridView ticketsGrid, DataGridView totalsGrid, string fileName)
        {
            if (ticketsGrid.Rows.Count <= 0)
                return;

            Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.Application();
            Workbook workbook = excel.Workbooks.Add(Type.Missing);
            Worksheet ticketsSheet = (Worksheet)workbook.Worksheets[1];
            ticketsSheet.Name = "Tickets";
            WriteBackToExcelSheet(ConvertTicketsDataGridSourceToExcel(ticketsGrid), ticketsSheet);

            System.Data.DataTable totals = new System.Data.DataTable("Totals");
            foreach (DataGridViewColumn column in totalsGrid.Columns)
                totals.Columns.Add(column.HeaderText);
            foreach (DataGridViewRow row in totalsGrid.Rows)
            {
                DataRow totalsRow = totals.NewRow();
                for (int i = 0; i < totalsGrid.Columns.Count; i++)
                    totalsRow[i] = row.Cells[i].Value;
                totals.Rows.Add(totalsRow);
            }
            Worksheet totalsSheet = (Worksheet)workbook.Worksheets.Add(Type.Missing, ticketsSheet, Type.Missing, Type.Missing);
            totalsSheet.Name = "Totals";
            WriteBackToExcelSheet(totals, totalsSheet);

            if (string.IsNullOrEmpty(fileName))
            {
                excel.Visible = true;
                excel.UserControl = true;
            }
            else
            {
                workbook.SaveAs(fileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                workbook.Close(false, Type.Missing, Type.Missing);
                excel.Quit();
            }
        }
    }
}
