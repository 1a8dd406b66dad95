/*
 * Turns the ticket grid into report data and files. ConvertTicketsDataGridSourceToExcel copies the
 * grid's header texts and bound rows into a DataTable and appends five summary rows. ToPDF calls
 * it, drops the columns it does not print, lays the rest out as a paginated 15 by 9 inch PDF with
 * a title block and an optional alert line, then replaces any earlier TicketReport PDFs beside the
 * executable and opens the new one. WriteBackToExcelSheet separately writes a DataTable into an
 * Excel worksheet, header row first, with zero-padded number formats on selected columns. The
 * summary rows depend on the grid's header texts matching fixed names such as "PNR" and "Base
 * Fare".
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using Gios.Pdf;
using System.Drawing;
using System.Linq;

namespace Fenvato.TicketReport
{
    internal partial class Exporter
    {
        /// <summary>
        /// Copies the table into the sheet starting at cell A1. Worksheet row 1 holds the column
        /// names, and worksheet row i holds table row i - 2, because Excel cells are 1-based and
        /// the header takes a row. With 3 data rows the outer loop runs i = 1..4. Worksheet column
        /// j maps to table column j - 1.
        /// </summary>
        private void WriteBackToExcelSheet(DataTable datatable, Microsoft.Office.Interop.Excel.Worksheet sheet)
        {
            for (int i = 1; i <= datatable.Rows.Count + 1; i++)
            {
                for (int j = 1; j <= datatable.Columns.Count; j++)
                {
                    //Header Row
                    if (i == 1)
                    {
                        sheet.Cells[i, j] = datatable.Columns[j - 1].ColumnName;
                    }
                    else
                    {
                        //TktNumber
                        if (j == 2)
                        {
                            // The format is set before the value is written so that a numeric
                            // value shows zero-padded to three digits, e.g. 7 shows as 007.
                            sheet.Cells[i, j].NumberFormat = "000";
                            sheet.Cells[i, j] = datatable.Rows[i - 2][j - 1];
                        }
                        else if (j == 6 || j == 32)
                        {
                            // Columns 6 and 32 pad to six digits, e.g. 1234 shows as 001234.
                            sheet.Cells[i, j].NumberFormat = "000000";
                            sheet.Cells[i, j] = datatable.Rows[i - 2][j - 1];
                        }
                        else if (j == 27)
                        {
                            // Column 27 gets the same six-digit padding as columns 6 and 32, in
                            // its own branch.
                            sheet.Cells[i, j].NumberFormat = "000000";
                            sheet.Cells[i, j] = datatable.Rows[i - 2][j - 1];
                        }
                        else if (j == 33)
                        {
                            // Column 33 pads to seven digits, e.g. 1234 shows as 0001234.
                            sheet.Cells[i, j].NumberFormat = "0000000";
                            sheet.Cells[i, j] = datatable.Rows[i - 2][j - 1];
                        }
                        else
                        {
                            sheet.Cells[i, j] = datatable.Rows[i - 2][j - 1];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a DataTable from what the grid shows: one column per grid column, named by its
        /// header text, one row per bound item, then five summary rows. The detail rows come from
        /// the grid cells, but the sums come from the ticket objects behind the grid, so both must
        /// describe the same tickets. On any failure it returns the table with its columns but no
        /// rows.
        /// </summary>
        private DataTable ConvertTicketsDataGridSourceToExcel(DataGridView datagridView)
        {
            var dt = new DataTable();
            var decimalDigits = "0.00";
            //Create DataTable as a source
            try
            {
                dt.TableName = "Tickets";

                // The grid must be bound through a BindingSource whose DataSource is a Tickets
                // collection. Otherwise the as-cast gives null or the cast throws, and the catch
                // below empties the table.
                var bindingSource = datagridView.DataSource as BindingSource;
                // ToList yields a List, whose FindAll the summary rows use to pick each group of
                // tickets.
                var tickets = ((Tickets)bindingSource.DataSource).ToList();


                DataRow dr;
                // Detail rows follow the bound item count, not the grid's row count, so a grid row
                // with no bound item, such as the new-row placeholder, is not copied.
                int rowcnt = bindingSource.Count;

                double totIssuedBaseFare = 0, totIssuedTax = 0, totIssuedFee = 0, totIssuedOBTax = 0, totIssuedTotal = 0, totIssuedComm = 0, totIssuedAmountDue = 0;
                // The cash-sale and credit-card rows fill these totals, and these are the totals
                // the Grand TTL row prints.
                double totCashBaseFare = 0, totCashTax = 0, totCashFee = 0, totCashOBTax = 0, totCashTotal = 0, totCashComm = 0, totCashAmountDue = 0;


                //Add Columns
                for (int i = 0; i < datagridView.Columns.Count; i++)
                {
                    // The columns are created without a type, so each one holds strings and the
                    // grid cell values are stored as text.
                    dt.Columns.Add(new DataColumn(datagridView.Columns[i].HeaderText));
                }

                //Add Rows
                for (int i = 0; i < rowcnt; i++)
                {
                    dr = dt.NewRow();
                    for (int col = 0; col < datagridView.Columns.Count; col++)
                    {

                        // Cells are read by position, so table column col matches grid column col
                        // and its header text.
                        dr[col] = datagridView.Rows[i].Cells[col].Value;
                    }
                    dt.Rows.Add(dr);
                }

                // Appends five summary rows: 0 for tickets that are not refunds, 1 for refunds, 2
                // for payments not made by credit card, 3 for credit-card payments and 4 for the
                // grand total. Rows 0 and 1 split the tickets by transaction type, and rows 2 and
                // 3 split the same tickets by form of payment, so each pair counts every ticket
                // once.
                for (int i = 0; i < 5; i++)
                {
                    dr = dt.NewRow();
                    for (int col = 0; col < datagridView.Columns.Count; col++)
                    {
                        // Every cell starts empty, so a summary row shows values only in the PNR,
                        // Currency and amount columns.
                        dr[col] = string.Empty;
                        if (i == 0)
                        {
                            // Header matching ignores case. A column whose header matches none of
                            // these names stays empty, so a missing header just leaves its sum out
                            // of the row.
                            if (datagridView.Columns[col].HeaderText.Equals("PNR", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = "TTL";
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Currency", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = "Issue / Exch";
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Base Fare", StringComparison.OrdinalIgnoreCase))
                            {
                                // The issue and exchange group is every ticket whose
                                // TransactionType does not contain "Refund", compared
                                // case-sensitively. Enumerable.Sum gives zero for an empty group,
                                // so the cell then shows 0.00. A null TransactionType throws, and
                                // the catch handles it.
                                dr[col] = tickets.FindAll(c => !c.TransactionType.Contains("Refund")).Sum(s => s.BaseFare).Value.ToString(decimalDigits);
                                // The cell text is parsed back before it is added, so the running
                                // total uses the rounded two-decimal value.
                                totIssuedBaseFare += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Tax", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => !c.TransactionType.Contains("Refund")).Sum(s => s.Tax).Value.ToString(decimalDigits);
                                totIssuedTax += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Fee", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => !c.TransactionType.Contains("Refund")).Sum(s => s.Fee).Value.ToString(decimalDigits);
                                totIssuedFee += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("OB Taxes", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => !c.TransactionType.Contains("Refund")).Sum(s => s.OBTaxes).Value.ToString(decimalDigits);
                                totIssuedOBTax += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Total", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => !c.TransactionType.Contains("Refund")).Sum(s => s.TotalFare).Value.ToString(decimalDigits);
                                totIssuedTotal += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Commission", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => !c.TransactionType.Contains("Refund")).Sum(s => s.ComAmount).Value.ToString(decimalDigits);
                                totIssuedComm += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Amount Due", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => !c.TransactionType.Contains("Refund")).Sum(s => s.AmountDue).Value.ToString(decimalDigits);
                                totIssuedAmountDue += Convert.ToDouble(dr[col]);
                            }
                        }
                        if (i == 1)
                        {
                            if (datagridView.Columns[col].HeaderText.Equals("PNR", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = "TTL";
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Currency", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = "Refunds";
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Base Fare", StringComparison.OrdinalIgnoreCase))
                            {
                                // The refund group is the exact complement of row 0: every ticket
                                // whose TransactionType contains "Refund".
                                dr[col] = tickets.FindAll(c => c.TransactionType.Contains("Refund")).Sum(s => s.BaseFare).Value.ToString(decimalDigits);
                                totIssuedBaseFare += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Tax", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => c.TransactionType.Contains("Refund")).Sum(s => s.Tax).Value.ToString(decimalDigits);
                                totIssuedTax += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Fee", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => c.TransactionType.Contains("Refund")).Sum(s => s.Fee).Value.ToString(decimalDigits);
                                totIssuedFee += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("OB Taxes", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => c.TransactionType.Contains("Refund")).Sum(s => s.OBTaxes).Value.ToString(decimalDigits);
                                totIssuedOBTax += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Total", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => c.TransactionType.Contains("Refund")).Sum(s => s.TotalFare).Value.ToString(decimalDigits);
                                totIssuedTotal += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Commission", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => c.TransactionType.Contains("Refund")).Sum(s => s.ComAmount).Value.ToString(decimalDigits);
                                totIssuedComm += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Amount Due", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => c.TransactionType.Contains("Refund")).Sum(s => s.AmountDue).Value.ToString(decimalDigits);
                                totIssuedAmountDue += Convert.ToDouble(dr[col]);
                            }
                        }
                        if (i == 2)
                        {
                            if (datagridView.Columns[col].HeaderText.Equals("PNR", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = "TTL";
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Currency", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = "Cash Sale";
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Base Fare", StringComparison.OrdinalIgnoreCase))
                            {
                                // The cash group is every ticket whose FormOfPayment does not
                                // start with "Credit Card", ignoring case, so "credit card visa"
                                // counts as credit card. A null FormOfPayment throws, and the
                                // catch handles it.
                                dr[col] = tickets.FindAll(c => !c.FormOfPayment.StartsWith("Credit Card", StringComparison.OrdinalIgnoreCase)).Sum(s => s.BaseFare).Value.ToString(decimalDigits);
                                totCashBaseFare += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Tax", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => !c.FormOfPayment.StartsWith("Credit Card", StringComparison.OrdinalIgnoreCase)).Sum(s => s.Tax).Value.ToString(decimalDigits);
                                totCashTax += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Fee", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => !c.FormOfPayment.StartsWith("Credit Card", StringComparison.OrdinalIgnoreCase)).Sum(s => s.Fee).Value.ToString(decimalDigits);
                                totCashFee += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("OB Taxes", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => !c.FormOfPayment.StartsWith("Credit Card", StringComparison.OrdinalIgnoreCase)).Sum(s => s.OBTaxes).Value.ToString(decimalDigits);
                                totCashOBTax += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Total", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => !c.FormOfPayment.StartsWith("Credit Card", StringComparison.OrdinalIgnoreCase)).Sum(s => s.TotalFare).Value.ToString(decimalDigits);
                                totCashTotal += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Commission", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => !c.FormOfPayment.StartsWith("Credit Card", StringComparison.OrdinalIgnoreCase)).Sum(s => s.ComAmount).Value.ToString(decimalDigits);
                                totCashComm += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Amount Due", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => !c.FormOfPayment.StartsWith("Credit Card", StringComparison.OrdinalIgnoreCase)).Sum(s => s.AmountDue).Value.ToString(decimalDigits);
                                totCashAmountDue += Convert.ToDouble(dr[col]);
                            }
                        }
                        if (i == 3)
                        {
                            if (datagridView.Columns[col].HeaderText.Equals("PNR", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = "TTL";
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Currency", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = "CC Sale";
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Base Fare", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => c.FormOfPayment.StartsWith("Credit Card", StringComparison.OrdinalIgnoreCase)).Sum(s => s.BaseFare).Value.ToString(decimalDigits);
                                // Credit-card amounts are added to the same totals as the cash
                                // row, so each total ends up as cash plus credit card. For
                                // example, base fares of 100.50 and 200.25 give 300.75.
                                totCashBaseFare += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Tax", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => c.FormOfPayment.StartsWith("Credit Card", StringComparison.OrdinalIgnoreCase)).Sum(s => s.Tax).Value.ToString(decimalDigits);
                                totCashTax += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Fee", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => c.FormOfPayment.StartsWith("Credit Card", StringComparison.OrdinalIgnoreCase)).Sum(s => s.Fee).Value.ToString(decimalDigits);
                                totCashFee += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("OB Taxes", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => c.FormOfPayment.StartsWith("Credit Card", StringComparison.OrdinalIgnoreCase)).Sum(s => s.OBTaxes).Value.ToString(decimalDigits);
                                totCashOBTax += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Total", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => c.FormOfPayment.StartsWith("Credit Card", StringComparison.OrdinalIgnoreCase)).Sum(s => s.TotalFare).Value.ToString(decimalDigits);
                                totCashTotal += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Commission", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => c.FormOfPayment.StartsWith("Credit Card", StringComparison.OrdinalIgnoreCase)).Sum(s => s.ComAmount).Value.ToString(decimalDigits);
                                totCashComm += Convert.ToDouble(dr[col]);
                            }
                            if (datagridView.Columns[col].HeaderText.Equals("Amount Due", StringComparison.OrdinalIgnoreCase))
                            {
                                dr[col] = tickets.FindAll(c => c.FormOfPayment.StartsWith("Credit Card", StringComparison.OrdinalIgnoreCase)).Sum(s => s.AmountDue).Value.ToString(decimalDigits);
                                totCashAmountDue += Convert.ToDouble(dr[col]);
                            }
                        }
                        if (i == 4)
                        {
                            // This row looks columns up by name, unlike the rows above, which skip
                            // headers that are absent. A grid missing any of these headers throws
                            // here, and the table is returned without rows.
                            dr["PNR"] = "Grand TTL";
                            // Because the cash and credit-card rows together cover all tickets,
                            // this row carries the sum over every ticket, e.g. 300.75 for the base
                            // fares above. The Currency cell stays empty.
                            dr["Base Fare"] = totCashBaseFare.ToString(decimalDigits);
                            dr["Tax"] = totCashTax.ToString(decimalDigits);
                            dr["Fee"] = totCashFee.ToString(decimalDigits);
                            dr["OB Taxes"] = totCashOBTax.ToString(decimalDigits);
                            dr["Total"] = totCashTotal.ToString(decimalDigits);
                            dr["Commission"] = totCashComm.ToString(decimalDigits);
                            dr["Amount Due"] = totCashAmountDue.ToString(decimalDigits);
                        }
                    }
                    dt.Rows.Add(dr);
                }
            }
            catch (Exception)
            {
                // After any failure the caller gets the table with its columns but no rows.
                dt.Rows.Clear();
                // The message is shown before the method returns, so the caller gets an empty
                // table after the user has already seen the error.
                MessageBox.Show("Export Error, Please check with your Account Manager");
            }

            return dt;
        }

        /// <summary>
        /// Exports the grid as TicketReport.pdf in the executable's directory and opens it.
        /// fromDate, toDate and agencyName go into the title text exactly as given. Nothing is
        /// produced when the grid has no rows or the conversion fails.
        /// </summary>
        internal void ToPDF(DataGridView dataGridView, string fromDate, string toDate, string agencyName)
        {
            if (dataGridView.Rows.Count <= 0)
                return;

            DataTable sldtReport = ConvertTicketsDataGridSourceToExcel(dataGridView);
            // An empty table here can only come from a failed conversion, because a successful one
            // always adds five summary rows. The error has already been shown, so the method
            // returns silently.
            if (sldtReport.Rows.Count <= 0)
                return;
            // The IATA number is read from the first detail row before any columns are dropped.
            // The table must have a column with this name, or the lookup throws, and nothing in
            // this method catches that.
            string iatano = sldtReport.Rows[0]["IATA Number"].ToString();
            // Drops the last ten columns one at a time. Each call removes whatever column is last
            // at that moment.
            sldtReport.Columns.RemoveAt(sldtReport.Columns.Count - 1);
            sldtReport.Columns.RemoveAt(sldtReport.Columns.Count - 1);
            sldtReport.Columns.RemoveAt(sldtReport.Columns.Count - 1);
            sldtReport.Columns.RemoveAt(sldtReport.Columns.Count - 1);
            sldtReport.Columns.RemoveAt(sldtReport.Columns.Count - 1);
            sldtReport.Columns.RemoveAt(sldtReport.Columns.Count - 1);
            sldtReport.Columns.RemoveAt(sldtReport.Columns.Count - 1);
            sldtReport.Columns.RemoveAt(sldtReport.Columns.Count - 1);
            sldtReport.Columns.RemoveAt(sldtReport.Columns.Count - 1);
            sldtReport.Columns.RemoveAt(sldtReport.Columns.Count - 1);
            // Index 1 is removed twice, which drops the columns that started at positions 1 and 2.
            // After that, index 5 in the narrowed table is the column that started at position 7.
            // For example, a 31-column table loses 13 columns and keeps 18, one for each entry in
            // the width array below.
            sldtReport.Columns.RemoveAt(1);
            sldtReport.Columns.RemoveAt(1);
            sldtReport.Columns.RemoveAt(5);
            //resize page
            PdfDocument pdfDoc = new PdfDocument(PdfDocumentFormat.InInches(15, 9));

            Font fTodaypaidholder = new Font("Verdana", 9, FontStyle.Regular);
            Font fBoldholder = new Font("Verdana", 9, FontStyle.Bold);

            // The table is sized to the trimmed report's row and column counts, and
            // ImportDataTable then fills it from that table, summary rows included.
            PdfTable pTableHolder = pdfDoc.NewTable(fTodaypaidholder, sldtReport.Rows.Count, sldtReport.Columns.Count, 4);
            pTableHolder.ImportDataTable(sldtReport);

            //Header Style
            pTableHolder.HeadersRow.SetColors(Color.White, Color.DarkGray);

            pTableHolder.SetColors(Color.Black, Color.White, Color.Gainsboro);
            pTableHolder.SetBorders(Color.Black, 1, BorderType.RowsAndBounds);

            //set column width
            pTableHolder.SetColumnsWidth(new int[] { 40, 20, 18, 20, 17, 20, 65, 22, 20, 25, 25, 40, 18, 18, 27, 30, 30, 20 });

            pTableHolder.SetContentAlignment(System.Drawing.ContentAlignment.MiddleCenter);
            // These per-column alignments are set after the table-wide centring, so they override
            // it for the first two columns.
            pTableHolder.Columns[0].SetContentAlignment(System.Drawing.ContentAlignment.MiddleRight);
            pTableHolder.Columns[1].SetContentAlignment(System.Drawing.ContentAlignment.MiddleLeft);
            //Document Title
            Font fTitle = new Font("Verdana", 14, FontStyle.Bold);
            // The title, IATA line and date line are built once and added to every page, stacked
            // at top offsets 0, 15 and 30 over the same horizontal span.
            PdfTextArea ta = new PdfTextArea(fTitle, Color.Blue, new Gios.Pdf.PdfArea(pdfDoc, 200, 0, 600, 120), System.Drawing.ContentAlignment.MiddleCenter, "Ticket Report for \"" + agencyName + "\"");

            //IATA Number
            Font fTitle1 = new Font("Verdana", 10, FontStyle.Bold);
            PdfTextArea ta1 = new PdfTextArea(fTitle1, Color.Blue, new Gios.Pdf.PdfArea(pdfDoc, 200, 15, 600, 120), System.Drawing.ContentAlignment.MiddleCenter, "IATA Number: " + iatano);

            //Title with Date
            Font fTitle2 = new Font("Verdana", 10, FontStyle.Bold);
            PdfTextArea ta2 = new PdfTextArea(fTitle2, Color.Blue, new Gios.Pdf.PdfArea(pdfDoc, 200, 30, 600, 120), System.Drawing.ContentAlignment.MiddleCenter, "From " + fromDate + " to " + toDate);

            string msg = string.Empty;
            // The alert text is used only when the partial logic flag is on, the error type is
            // exactly "Alert" and the message is not empty. Otherwise msg stays empty and the red
            // area on each page prints nothing.
            if (Program.PartialConditionalLogic && Program.PartialErrorType != string.Empty)
            {
                if (Program.PartialErrorType == "Alert" && !string.IsNullOrEmpty(Program.PartialErrorMessage))
                {
                    msg = Program.PartialErrorMessage;
                }
            }
            //Alert message
            Font fTitleAlert = new Font("Verdana", 10, FontStyle.Regular);
            PdfTextArea taAlert = new PdfTextArea(fTitleAlert, Color.Red, new Gios.Pdf.PdfArea(pdfDoc, 200, 560, 600, 120),
                System.Drawing.ContentAlignment.MiddleCenter, msg);

            // Each pass creates one page and asks the table for the next block of rows that fits
            // the area at 70,100 sized 950 by 480. The loop ends once the table reports that every
            // row has been placed. A long report therefore spans several pages, each carrying the
            // same title block and alert area.
            while (!pTableHolder.AllTablePagesCreated)
            {
                PdfPage page = pdfDoc.NewPage();
                PdfTablePage ptPageTotalSales = pTableHolder.CreateTablePage(new Gios.Pdf.PdfArea(pdfDoc, 70, 100, 950, 480));

                page.Add(ta);
                page.Add(ta1);
                page.Add(ta2);
                page.Add(ptPageTotalSales);
                page.Add(taAlert);

                page.SaveToDocument();
            }

            try
            {
                // The output goes next to the executing assembly, not to a path the user chooses.
                string location = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                string filename = "TicketReport.pdf";
                DirectoryInfo dir = new DirectoryInfo(location);
                // Any earlier file matching TicketReport*.pdf is deleted first, and the read-only
                // flag is cleared before each delete. If an earlier report is still locked by a
                // viewer, the delete throws, the catch shows the message and no new file is
                // written.
                FileInfo[] filesToBeDeleted = dir.GetFiles("TicketReport*.pdf");
                foreach (FileInfo file in filesToBeDeleted)
                {
                    if (file.IsReadOnly)
                        file.IsReadOnly = false;
                    file.Delete();
                }
                pdfDoc.SaveToFile(location + "\\" + filename);

                // The new file is opened by starting a process with the PDF path as its target. If
                // the save itself threw, this step never runs.
                if (File.Exists(location + "\\" + filename))
                {
                    Process process = new Process();
                    ProcessStartInfo slps = new ProcessStartInfo(location + "\\" + filename);
                    process.StartInfo = slps;
                    process.Start();
                    slps = null;
                    process = null;
                }
            }
            catch (Exception exp)
            {
                // Errors from deleting, saving or launching all end here and are shown only as
                // their message text.
                MessageBox.Show(exp.Message);
            }
        }
    }
}
