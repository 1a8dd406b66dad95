/*
 * Runs the ticket report window: the user picks one or all PCCs and a date range, and a search
 * runs on a separate STA thread while the UI stays responsive. The search thread drives a shared
 * PccMonitor, which pushes tickets, per-PCC totals and status text back through the public Update
 * and Refresh methods; these marshal onto the UI thread with Invoke. Results collect in
 * searchResults and searchResultsForTotals and are only bound to the two grids when RedrawGrid
 * runs. Organisation data loads through a BackgroundWorker, which fills the PCC combo when it
 * completes. Printing is driven by a set of m_ fields that persist across PrintPage calls: first
 * the ticket grid is paged, then the totals grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Printing;
using Fenvato.GDTools;
using Microsoft.EnhancedDataGridView;

namespace Fenvato.TicketReport
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// The PCCs for the current search. GetPccs hands out this same list instance, and each
        /// Generate click clears and refills it.
        /// </summary>
        List<string> pccSearchList = new List<string>();
        private PrintDocument printDocument = new PrintDocument();
        private OrganisationData organisationData = new OrganisationData();
        private PccMonitor pccMonitor = new PccMonitor();
        private Thread pccThread = null;
        /// <summary>
        /// Replaced by a new instance on each Generate click, and not bound to the grid until
        /// RedrawGrid assigns it to ticketsBindingSource.
        /// </summary>
        private Tickets searchResults = new Tickets();
        /// <summary>
        /// Unlike searchResults, this instance is kept for the form's lifetime and only cleared
        /// between searches.
        /// </summary>
        private PccTotals searchResultsForTotals = new PccTotals();
        /// <summary>
        /// Print state below persists across PrintPage calls: m_pageNo set to 0 marks a fresh job,
        /// m_rowPos is the next row to print, and m_columnLefts and m_columnWidths hold the column
        /// layout for the grid currently being printed.
        /// </summary>
        List<string> linesYetToPrint;
        private StringFormat m_stringFormat;
        private ArrayList m_columnLefts = new ArrayList();
        private ArrayList m_columnWidths = new ArrayList();
        private Double m_totalWidth;
        private int m_rowPos;
        private Boolean m_newPage;
        private int m_pageNo;
        private String m_pageHeader = string.Empty;
        private int m_pageHeight = 0;
        private int m_pageCount = 0;
        /// <summary>
        /// Becomes true once every ticket row is printed; later PrintPage calls then skip the
        /// ticket loop and hand the page to DrawGrid2.
        /// </summary>
        private bool dataGrid1Printed = false;
        private bool drawGrid2Initialised = false;
        /// <summary>
        /// Mirrors the check state of the take-FOP-from-ticket menu item. Both start false, and the
        /// menu item toggles on each click.
        /// </summary>
        bool fopFromTicketOverride = false;

        /// <summary>
        /// Delegate signatures that let Invoke run these grid and status updates on the UI thread.
        /// </summary>
        private delegate void RedrawGridCallback();
        private delegate void UpdateGridCallback(Tickets tkts);
        private delegate void UpdateStatusCallback(string status);
        private delegate void UpdateTotalsCallback(PccTotals totals);

        public MainForm()
        {
            InitializeComponent();

            // These handlers are wired in code, not in InitializeComponent, so they must stay
            // after it.
            printButton.Click += new System.EventHandler(this.printButton_Click);
            printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(printDocument_PrintPage);
            FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
        }

        ///////////////////////////////////////////////////////////////////////////////
        // EVENTS
        ///////////////////////////////////////////////////////////////////////////////
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops a search still running, so its thread does not outlive the form and call
            // Invoke on a closed window.
            if (pccThread != null && pccThread.IsAlive)
            {
                pccThread.Abort();
            }
        }

        private void Form1_Load(object sender, System.EventArgs e)
        {
            dataGridView1.RowsDefaultCellStyle.ForeColor = Color.Black;
            dataGridView1.AutoResizeColumns();
            dataGridView1.DataBindingComplete += this.dataGridView1_DataBindingComplete;
            // The form always starts in the non-ETAT mode: Excel export is shown and PDF export is
            // hidden.
            DetermineTicketReportType(false);
            SetMainFormTitle();

            // Initialise the date from and to controls
            DateTime from = DateTime.Now;
            // The from-date may go back at most 90 days, and the to-date is pinned to today until
            // the from-date changes.
            uxFromDate.Value = from;
            uxFromDate.MinDate = from.AddDays(-90);
            uxFromDate.MaxDate = from;
            uxToDate.MinDate = from;
            uxToDate.MaxDate = from;

            // Load in the PCC combo and filter
            ReadAndUpdateOrganisationInfo(true);
            // Generate stays disabled if no organisations are known yet; the worker's completion
            // handler reevaluates this.
            uxGenerateReport.Enabled = organisationData.Organisations.Count > 0;
        }

        private void DetermineTicketReportType(bool IsETATReport)
        {
            // Sets a program-wide flag that other code reads, and switches which export menu item
            // is visible.
            Program.IsETATReport = IsETATReport;
            moreDetailsCheckbox.Checked = IsETATReport;
            microsoftExcelToolStripMenuItem.Visible = !IsETATReport;
            pDFToolStripMenuItem.Visible = IsETATReport;
        }

        private void SetMainFormTitle()
        {
            // Produces, for example, the product name, then " ETAT (A)", then the version, when
            // both ETAT and partial conditional logic are on.
            string reportType = string.Empty;
            if (Program.IsETATReport)
            {
                reportType = " ETAT";
                if (Program.PartialConditionalLogic)
                {
                    reportType = " ETAT (A)";
                }
            }
            string title = Application.ProductName + reportType + " " + Application.ProductVersion;
            this.Text = title;
        }

        private void FillPccCombo()
        {
            uxPCC.Items.Clear();
            foreach (Organisation org in organisationData.Organisations)
            {
                uxPCC.Items.Add(org);
                // Selects the organisation whose PCC matches the HomePcc setting. If several
                // match, the last one wins; if none match, nothing is selected.
                if (org.Pcc == Fenvato.TicketReport.Properties.Settings.Default.HomePcc)
                {
                    uxPCC.SelectedItem = org;
                }
            }
        }

        public List<string> GetPccs()
        {
            return pccSearchList;
        }

        private void SetWaitStatus(bool wait)
        {
            // Blocks the actions that would start another organisation update, export or search
            // while one is running.
            uxUpdatePCCUserDataToolStripMenuItem.Enabled = !wait;
            microsoftExcelToolStripMenuItem.Enabled = !wait;
            uxGenerateReport.Enabled = !wait;
            if (wait)
                this.Cursor = Cursors.WaitCursor;
            else
                this.Cursor = Cursors.Default;
            dataGridView1.Cursor = this.Cursor;
        }

        private void uxFromDate_ValueChanged(object sender, System.EventArgs e)
        {
            // MinDate is relaxed first because DateTimePicker throws if MaxDate is set below the
            // current MinDate.
            uxToDate.MinDate = DateTimePicker.MinimumDateTime;
            int daySpan = 0;
            string daySpanSetting = Fenvato.TicketReport.Properties.Settings.Default.DaySpan;
            if (!string.IsNullOrEmpty(daySpanSetting))
            {
                // If the setting fails to parse, daySpan stays 0, so the window becomes a single
                // extra day.
                int.TryParse(daySpanSetting, out daySpan);
            }
            // The span is inclusive of one extra day. For example, DaySpan "6" lets the to-date
            // reach the from-date plus 7 days, capped at the current time when that would be in
            // the future.
            daySpan++;
            if (uxFromDate.Value.AddDays(daySpan) > DateTime.Now)
                uxToDate.MaxDate = DateTime.Now;
            else
                uxToDate.MaxDate = uxFromDate.Value.AddDays(daySpan);
            uxToDate.MinDate = uxFromDate.Value;
        }

        private void dataGridView1_DataBindingComplete(object sender, System.Windows.Forms.DataGridViewBindingCompleteEventArgs e)
        {
            // The auto-filter header reports a non-empty status only while a column filter is
            // active. In that case the remove-filter link is shown instead of the plain record
            // count.
            string status = DataGridViewAutoFilterColumnHeaderCell.GetFilterStatus(dataGridView1);
            if (string.IsNullOrEmpty(status))
            {
                uxStatusRemoveFilter.Visible = false;
                uxStatusFilter.Text = dataGridView1.Rows.Count.ToString() + " records found";
                uxStatusFilter.Visible = true;
            }
            else
            {
                uxStatusRemoveFilter.Visible = true;
                uxStatusFilter.Visible = true;
                uxStatusFilter.Text = status;
            }
        }

        private void uxStatusRemoveFilter_Click(object sender, System.EventArgs e)
        {
            DataGridViewAutoFilterTextBoxColumn.RemoveFilter(dataGridView1);
        }

        private void uxCancelSearch_Click(object sender, System.EventArgs e)
        {
            // Only raises the monitor's Terminate flag; the search thread is not interrupted here.
            if (null != pccMonitor)
                pccMonitor.Terminate = true;
        }

        private void microsoftExcelToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Exporter ex = new Exporter();
            // The export receives both the ticket grid and the totals grid.
            ex.ToExcel(dataGridView1, dataGridViewTotals, string.Empty);
        }

        private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Aborts a running search before closing, the same as the FormClosing handler does.
            if (pccThread != null && pccThread.IsAlive)
            {
                pccThread.Abort();
            }
            this.Close();
        }

        private void showUsersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Program.IsSignedOnOrEmulating())
            {
                UserListForm userList = new UserListForm();
                userList.Organisations = organisationData.Organisations;
                userList.Show();
            }
        }

        private void uxUpdatePCCUserDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Program.IsSignedOnOrEmulating())
            {
                PCCFilterForm pccFilterForm = new PCCFilterForm();
                pccFilterForm.ShowDialog();

                // A new update run is started only if the user confirmed the dialog. This run uses
                // Update rather than Read, with the new filter list.
                if (pccFilterForm.IsUpdateClicked)
                {
                    organisationData.PccFilteredList = pccFilterForm.PccFilteredList;
                    ReadAndUpdateOrganisationInfo(false);
                }
            }
        }

        private void setDaySpanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DaySpanForm daySpanForm = new DaySpanForm();
            daySpanForm.ShowDialog();
        }

        private void uxGenerateReport_Click(object sender, EventArgs e)
        {
            Program.ErrorList.Clear();

            // Get list of PCCS to search for; Home PCC or all of them
            pccSearchList.Clear();
            // With search mode unchecked, only the PCC selected in the combo is searched; with no
            // selection, the list stays empty. With search mode checked, every loaded
            // organisation's PCC is searched.
            if (!searchModeCheckBox.Checked)
            {
                if (null != uxPCC.SelectedItem)
                {
                    Organisation org = uxPCC.SelectedItem as Organisation;
                    pccSearchList.Add(org.Pcc);
                }
            }
            else
            {
                foreach (Organisation org in organisationData.Organisations)
                {
                    pccSearchList.Add(org.Pcc);
                }
            }

            // Clear out current list of tickets
            searchResults = new Tickets();
            // The old results are cleared from both grids before the thread starts, so rows from
            // the previous search never mix with the new ones.
            ticketsBindingSource.Clear();
            searchResultsForTotals.Clear();
            pccTotalsBindingSource.Clear();
            dataGridView1.Rows.Clear();

            // Start the thread to do the searching
            SetWaitStatus(true);
            uxCancelSearch.Visible = true;
            uxCancelSearch.Cursor = Cursors.Arrow;
            // Makes Escape trigger the cancel button while a search runs.
            this.CancelButton = uxCancelSearch;
            uxStatusLabel.Text = "Searching...";
            pccMonitor.Terminate = false;
            pccMonitor.StartDate = uxFromDate.Value;
            // An empty currency box sends no currency qualifier; otherwise the text is appended
            // after "/cu-".
            pccMonitor.SearchedCurrency = currencybox.Text != string.Empty? "/cu-" + currencybox.Text : "";
            pccMonitor.EndDate = uxToDate.Value;
            pccMonitor.CancellationPending = false;
            pccMonitor.IncludeVoided = uxIncludeVoided.Checked;
            pccMonitor.IsDetailed = moreDetailsCheckbox.Checked;
            pccMonitor.ParentWindow = this;
            pccMonitor.UseFopFromTicket = fopFromTicketOverride;

            // STA apartment state is set because this thread can show message boxes and a modal
            // dialog after the search.
            pccThread = new Thread(new ThreadStart(PccThreadProc));
            pccThread.SetApartmentState(ApartmentState.STA);
            pccThread.Start();
        }

        private void PccThreadProc()
        {
            pccMonitor.ParentWindow = this;
            // Blocks this thread until the monitor's search returns. Results reach the form only
            // through the Update, UpdateTotals, UpdateStatus and RefreshGrid callbacks.
            pccMonitor.Start();

            // The partial-refund dialog is shown only when partial logic is on, the error type is
            // exactly "Error", a message is set, and at least one ticket was collected.
            if (Program.PartialConditionalLogic && 
                Program.PartialErrorType != string.Empty && 
                Program.PartialErrorType == "Error" && 
                !string.IsNullOrEmpty(Program.PartialErrorMessage) && 
                Program.PartialErrorTickets.Count > 0)
            {
                MessageBox.Show(Program.PartialErrorMessage, "Fenvato Ticket Report");
                // Titles the dialog with the date range in ddMMM-ddMMM form.
                PartialRefundTicketDisplay partDisplay = new PartialRefundTicketDisplay(uxFromDate.Value.ToString("ddMMM") + "-" + uxToDate.Value.ToString("ddMMM"), Program.PartialErrorTickets);
                partDisplay.ShowDialog();
            }
            // Sends a terminal entry through Host once the search and any error dialog are
            // finished.
            Host.MakeTerminalEntry("i");
        }

        private void ReadAndUpdateOrganisationInfo(bool tryReadFirst)
        {
            uxStatusLabel.Text = "Updating organisation data. Please wait.";
            SetWaitStatus(true);

            // Tell the background worker to do its stuff
            OrganisationWorker.RunWorkerAsync(tryReadFirst);
        }

        private void OrganisationWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The boolean passed to RunWorkerAsync chooses between a plain Read, used on first
            // load, and an Update, used after the filter changes.
            bool tryReadFirst = (bool)e.Argument;
            if (tryReadFirst)
                organisationData.Read();
            else
                organisationData.Update();
        }

        private void OrganisationWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread. If the worker threw, the form is reenabled and keeps whatever
            // organisations it already had.
            if (e.Error != null)
            {
                MessageBox.Show("Organisation data could not be updated: " + e.Error.Message);
                uxStatusLabel.Text = "Organisation data could not be updated";
                SetWaitStatus(false);
                uxGenerateReport.Enabled = organisationData.Organisations.Count > 0;
                return;
            }
            // An empty organisation list combined with a non-empty PCC filter is treated as an
            // invalid PCC. The filter dialog is reopened, and if that starts another worker run,
            // the rest of this setup is left to that run's completion.
            if (organisationData.Organisations.Count <= 0 && organisationData.PccFilteredList != null && organisationData.PccFilteredList.Length >= 1)
            {
                // Invalid PCC entered into filter, raise screen again
                MessageBox.Show("Invalid PCC entered");
                uxUpdatePCCUserDataToolStripMenuItem_Click(null, null);
                if (OrganisationWorker.IsBusy)
                    return;
            }
            FillPccCombo();
            uxStatusLabel.Text = "Ready";
            SetWaitStatus(false);
            uxGenerateReport.Enabled = organisationData.Organisations.Count > 0;
        }

        /// <summary>
        /// Can be called from the search thread: Invoke runs RedrawGrid on the UI thread and waits
        /// for it. Any exception from Invoke, for example once the form is gone, is discarded.
        /// </summary>
        public void RefreshGrid()
        {
            try
            {
                RedrawGridCallback d = new RedrawGridCallback(this.RedrawGrid);
                this.Invoke(d);
            }
            catch { }
        }

        private void ColorCoding()
        {
            // Sorts by the first column so equal values sit together, then changes shade each time
            // that value changes, cycling through three grays. For example, first-column values A,
            // A, B, C, D get DarkGray, DarkGray, SlateGray, LightGray, DarkGray.
            DataGridViewColumn dc = dataGridView1.Columns[0];
            dataGridView1.Sort(dc, ListSortDirection.Ascending);
            int count = 0;
            Color[] myColors = { Color.DarkGray, Color.SlateGray, Color.LightGray };
            string checkValue = string.Empty;
            Color checkColor = myColors[count];
            if (dataGridView1.Rows.Count > 0)
            {
                // The first row's value seeds the comparison, so the first group keeps the first
                // color.
                checkValue = dataGridView1.Rows[0].Cells[0].Value.ToString();
            }

            foreach (DataGridViewRow dr in dataGridView1.Rows)
            {
                if (checkValue != dr.Cells[0].Value.ToString())
                {
                    count = count + 1;
                    if (count > 2)
                        count = 0;
                    checkColor = myColors[count];
                    checkValue = dr.Cells[0].Value.ToString();
                }
                dr.DefaultCellStyle.BackColor = checkColor;
            }
        }

        private void RedrawGrid()
        {
            // The collected tickets are bound only here, and column sizing and color coding are
            // redone after binding.
            if (searchResults.Count > 0)
            {
                // Update the grid
                ticketsBindingSource.DataSource = searchResults;
                dataGridView1.AutoResizeColumns();

                ColorCoding();

                // Update message
                uxStatusLabel.Text = "Ready";
            }
            else
            {
                // On an empty result, both the list and the binding source are cleared so the grid
                // shows no rows.
                searchResults.Clear();
                ticketsBindingSource.Clear();

                // Update message
                uxStatusLabel.Text = "Search completed";
            }

            if (searchResultsForTotals.Count > 0)
            {
                // Update the grid
                pccTotalsBindingSource.DataSource = searchResultsForTotals;
                dataGridViewTotals.AutoResizeColumns();
            }
            else
            {
                searchResultsForTotals.Clear();
                pccTotalsBindingSource.Clear();
            }

            // Also ends the busy state begun by the Generate click: the cancel button is hidden
            // and the controls are reenabled.
            uxStatusFilter.Text = dataGridView1.Rows.Count.ToString() + " records found";
            uxStatusFilter.Visible = true;

            uxCancelSearch.Visible = false;
            SetWaitStatus(false);
        }

        /// <summary>
        /// Marshals a batch of tickets to the UI thread. Exceptions from Invoke are discarded, as
        /// in RefreshGrid.
        /// </summary>
        public void UpdateGrid(Tickets tkts)
        {
            try
            {
                UpdateGridCallback d = new UpdateGridCallback(this.UpdateDataGrid);
                this.Invoke(d, new object[] { tkts });
            }
            catch { }
        }

        private void UpdateDataGrid(Tickets tkts)
        {
            // Null or empty batches are ignored. Rows are appended to searchResults only, so only
            // the count label changes until RedrawGrid binds them.
            if (null != tkts && tkts.Count > 0)
            {
                foreach (Ticket t in tkts)
                {
                    searchResults.Add(t);
                }
                uxStatusFilter.Text = searchResults.Count.ToString() + " records found";
            }
        }

        /// <summary>
        /// Marshals per-PCC totals to the UI thread, the same way UpdateGrid does.
        /// </summary>
        public void UpdateTotals(PccTotals totals)
        {
            try
            {
                UpdateTotalsCallback d = new UpdateTotalsCallback(this.UpdateTotalsDataGrid);
                this.Invoke(d, new object[] { totals });
            }
            catch { }
        }

        private void UpdateTotalsDataGrid(PccTotals totals)
        {
            // Totals are appended, so a PCC reported in two batches gets two rows.
            if (null != totals && totals.Count > 0)
            {
                foreach (PccTicketTotal pttotal in totals)
                {
                    searchResultsForTotals.Add(pttotal);
                }
            }
        }

        public void UpdateStatus(string status)
        {
            try
            {
                UpdateStatusCallback d = new UpdateStatusCallback(this.UpdateSearchStatus);
                this.Invoke(d, new object[] { status });
            }
            catch { }
        }

        private void UpdateSearchStatus(string status)
        {
            // Null or empty status text leaves the current label unchanged.
            if (null != status && status.Length > 0)
            {
                uxStatusLabel.Text = status;
            }
        }

        #region Printing
        private void printButton_Click(object sender, EventArgs e)
        {
            // Setting the page number to 0 tells PrintPage that a new job is starting, so it
            // rebuilds its layout state on the first page.
            m_pageNo = 0;
            using (PrintDialog printDialog = new PrintDialog())
            {
                if (printDialog.ShowDialog() == DialogResult.OK)
                {
                    printDocument.PrinterSettings = printDialog.PrinterSettings;
                    printDocument.Print();
                }
            }
        }

        private void printDocument_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            m_stringFormat = new StringFormat();
            m_stringFormat.Alignment = StringAlignment.Near;
            m_stringFormat.LineAlignment = StringAlignment.Center;
            m_stringFormat.Trimming = StringTrimming.EllipsisCharacter;

            m_totalWidth = 0;
            foreach (DataGridViewColumn GridCol in dataGridView1.Columns)
            {
                m_totalWidth += GridCol.Width;
            }

            m_pageNo = 1;
            m_newPage = true;
            m_rowPos = 0;
        }
               
        private void printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // tmpTop tracks the vertical position on this page, and tmpRowNo counts the rows drawn
            // on it for the footer's page estimate.
            int tmpWidth, i;
            double tmpRowNo = 0;
            int tmpTop = e.MarginBounds.Top;
            int tmpLeft = e.MarginBounds.Left;

            // First call of a job: resets the string format, the total column width, the row
            // position and the header text taken from the date pickers.
            if (m_pageNo == 0)
            {
                // We are printing a new space
                dataGrid1Printed = false;
                m_stringFormat = new StringFormat();
                m_stringFormat.Alignment = StringAlignment.Near;
                m_stringFormat.LineAlignment = StringAlignment.Center;
                m_stringFormat.Trimming = StringTrimming.EllipsisCharacter;

                m_totalWidth = 0;
                foreach (DataGridViewColumn GridCol in dataGridView1.Columns)
                {
                    m_totalWidth += GridCol.Width;
                }

                m_pageNo = 1;
                m_newPage = true;
                m_rowPos = 0;
                m_pageHeader = "Ticket Report for the period " + uxFromDate.Text + " to " + uxToDate.Text;
            }

            // The column layout is measured once, on page 1, and reused on the following ticket
            // pages.
            if (m_pageNo == 1)
            {
                m_columnLefts.Clear();
                m_columnWidths.Clear();
                m_pageHeight = 0;
                m_pageCount = 0;

                foreach (DataGridViewColumn GridCol in dataGridView1.Columns)
                {
                    // This reduces to column width × printable width ÷ total grid width, rounded
                    // down. For example, 100 px of a 2000 px grid on an 800 px margin gives 40.
                    tmpWidth = (int)(Math.Floor((double)GridCol.Width /
                                   m_totalWidth * m_totalWidth *
                                   ((double)e.MarginBounds.Width / m_totalWidth)));

                    // Each pass overwrites this value, so the row height used for every cell is
                    // the height measured for the last column's header plus 11.
                    m_pageHeight = Convert.ToInt32(e.Graphics.MeasureString(GridCol.HeaderText,
                            GridCol.InheritedStyle.Font, tmpWidth).Height) + 11;

                    // Columns are laid side by side from the left margin, each starting where the
                    // previous one ended.
                    m_columnLefts.Add(tmpLeft);
                    m_columnWidths.Add(tmpWidth);
                    tmpLeft += tmpWidth;
                }
            }

            while (!dataGrid1Printed && m_rowPos < dataGridView1.Rows.Count)
            {
                DataGridViewRow GridRow = dataGridView1.Rows[m_rowPos];

                // A row is drawn only if it fits above the bottom margin. Otherwise the page ends,
                // and the same row is retried on the next page.
                if (tmpTop + m_pageHeight < e.MarginBounds.Height + e.MarginBounds.Top)
                {
                    if (m_newPage)
                    {
                        // Draw data grid headings
                        e.Graphics.DrawString(m_pageHeader, new Font(dataGridView1.Font, FontStyle.Bold), Brushes.Black, e.MarginBounds.Left, (e.MarginBounds.Top - e.Graphics.MeasureString(m_pageHeader, new Font(dataGridView1.Font, FontStyle.Bold), e.MarginBounds.Width).Height) - 13);

                        tmpTop = e.MarginBounds.Top;
                        i = 0;
                        foreach (DataGridViewColumn GridCol in dataGridView1.Columns)
                        {
                            e.Graphics.FillRectangle(new SolidBrush(Color.LightGray),
                                new Rectangle((int)m_columnLefts[i], tmpTop,
                                (int)m_columnWidths[i], m_pageHeight));

                            e.Graphics.DrawRectangle(Pens.Black,
                                new Rectangle((int)m_columnLefts[i], tmpTop,
                                (int)m_columnWidths[i], m_pageHeight));

                            e.Graphics.DrawString(GridCol.HeaderText,
                                GridCol.InheritedStyle.Font,
                                new SolidBrush(GridCol.InheritedStyle.ForeColor),
                                new RectangleF((int)m_columnLefts[i], tmpTop,
                                (int)m_columnWidths[i], m_pageHeight), m_stringFormat);

                            i++;
                        }
                        m_newPage = false;
                    }

                    tmpTop += m_pageHeight;
                    i = 0;
                    foreach (DataGridViewCell Cel in GridRow.Cells)
                    {
                        string cellContent = string.Empty;
                        if (Cel.Value != null)
                            cellContent = Cel.Value.ToString();
                        e.Graphics.DrawString(cellContent,
                                Cel.InheritedStyle.Font,
                                new SolidBrush(Cel.InheritedStyle.ForeColor),
                                new RectangleF((int)m_columnLefts[i], tmpTop,
                                (int)m_columnWidths[i], m_pageHeight), m_stringFormat);

                        e.Graphics.DrawRectangle(Pens.Black, new Rectangle((int)m_columnLefts[i],
                                tmpTop, (int)m_columnWidths[i], m_pageHeight));
                        i++;
                    }
                    m_rowPos++;
                    tmpRowNo++;
                }
                else
                {
                    // Setting m_newPage makes the next page redraw the title and the column
                    // headings.
                    m_newPage = true;
                    e.HasMorePages = true;
                    break;
                }
            }

            // Once the ticket grid has finished on an earlier page, this page is used for the
            // totals grid, starting at the top margin.
            if (dataGrid1Printed)
                DrawGrid2(e, e.MarginBounds.Left, tmpTop);
            else
            {
                DrawFooter(e, tmpRowNo);
                m_pageNo++;
                // When the last ticket row is drawn, one more page is requested so the totals grid
                // starts on a fresh page.
                if (m_rowPos == dataGridView1.Rows.Count)
                {
                    e.HasMorePages = true;
                    dataGrid1Printed = true;
                }
            }
        }
        private void DrawGrid2(System.Drawing.Printing.PrintPageEventArgs e, int nLeft, int nTop)
        {
            int tmpWidth, i;
            double tmpRowNo = 0;

            // Runs once per job: restarts the row position at 0 and builds a column layout for the
            // totals grid. The widths are scaled by the ticket grid's total width, not the totals
            // grid's own.
            if (!drawGrid2Initialised)
            {
                m_newPage = true;
                m_rowPos = 0;
                m_columnLefts.Clear();
                m_columnWidths.Clear();

                foreach (DataGridViewColumn GridCol in dataGridViewTotals.Columns)
                {
                    tmpWidth = (int)(Math.Floor((double)GridCol.Width / m_totalWidth * m_totalWidth * ((double)e.MarginBounds.Width / m_totalWidth)));

                    m_columnLefts.Add(nLeft);
                    m_columnWidths.Add(tmpWidth);
                    nLeft += tmpWidth;
                }
                drawGrid2Initialised = true;
            }

            while (m_rowPos < dataGridViewTotals.Rows.Count)
            {
                DataGridViewRow GridRow = dataGridViewTotals.Rows[m_rowPos];

                // Uses the same fit test and row height as the ticket pages. A full page gets a
                // footer and requests another page.
                if (nTop + m_pageHeight < e.MarginBounds.Height + e.MarginBounds.Top)
                {
                    if (m_newPage)
                    {
                        // Draw Header
                        e.Graphics.DrawString(m_pageHeader, new Font(dataGridViewTotals.Font, FontStyle.Bold), Brushes.Black, e.MarginBounds.Left, (e.MarginBounds.Top - e.Graphics.MeasureString(m_pageHeader, new Font(dataGridViewTotals.Font, FontStyle.Bold), e.MarginBounds.Width).Height) - 13);
                        nTop = e.MarginBounds.Top;

                        i = 0;
                        foreach (DataGridViewColumn GridCol in dataGridViewTotals.Columns)
                        {
                            e.Graphics.FillRectangle(new SolidBrush(Color.LightGray), new Rectangle((int)m_columnLefts[i], nTop, (int)m_columnWidths[i], m_pageHeight));

                            e.Graphics.DrawRectangle(Pens.Black, new Rectangle((int)m_columnLefts[i], nTop, (int)m_columnWidths[i], m_pageHeight));

                            e.Graphics.DrawString(GridCol.HeaderText, GridCol.InheritedStyle.Font, new SolidBrush(GridCol.InheritedStyle.ForeColor), new RectangleF((int)m_columnLefts[i], nTop, (int)m_columnWidths[i], m_pageHeight), m_stringFormat);

                            i++;
                        }
                        m_newPage = false;
                    }

                    nTop += m_pageHeight;
                    i = 0;
                    foreach (DataGridViewCell Cel in GridRow.Cells)
                    {
                        string cellContent = string.Empty;
                        if (Cel.Value != null)
                            cellContent = Cel.Value.ToString();
                        e.Graphics.DrawString(cellContent,
                                Cel.InheritedStyle.Font,
                                new SolidBrush(Cel.InheritedStyle.ForeColor),
                                new RectangleF((int)m_columnLefts[i], nTop,
                                (int)m_columnWidths[i], m_pageHeight), m_stringFormat);

                        e.Graphics.DrawRectangle(Pens.Black, new Rectangle((int)m_columnLefts[i],
                                nTop, (int)m_columnWidths[i], m_pageHeight));
                        i++;
                    }
                    m_rowPos++;
                    tmpRowNo++;
                }
                else
                {
                    DrawFooter(e, tmpRowNo);
                    m_newPage = true;
                    m_pageNo++;
                    e.HasMorePages = true;
                    return;
                }
            }

            // Printing ends here. The initialisation flag is reset so the next job lays out the
            // totals grid again.
            DrawFooter(e, tmpRowNo);
            e.HasMorePages = false;
            drawGrid2Initialised = false;
        }

        private void DrawFooter(PrintPageEventArgs e, double nRowsPerPage)
        {
            // Guards against dividing by zero when a page held no rows.
            if (nRowsPerPage < 1.0)
                nRowsPerPage = 1;

            // Calculate the number of pages.
            if (m_pageCount == 0)
            {
                // The page count is estimated once per job from the row count of the first page,
                // then one is added for the page on which the totals start. For example, 120
                // ticket rows plus 5 totals rows at 40 rows per page give ceil(125 / 40) + 1 = 5.
                m_pageCount = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(dataGridView1.Rows.Count + dataGridViewTotals.Rows.Count) / nRowsPerPage));
                m_pageCount++;
            }

            // Write a footer with the current page index
            // ex."Page 1 of 10".
            string footer = string.Format("Page {0} of {1}", m_pageNo.ToString(), m_pageCount.ToString()).ToString();
            // The print date and time go 7 units below the bottom margin, and the page number is
            // centred 31 units below it.
            e.Graphics.DrawString(DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToShortTimeString(), dataGridView1.Font, Brushes.Black, e.MarginBounds.Left, e.MarginBounds.Top + e.MarginBounds.Height + 7);

            e.Graphics.DrawString(footer, dataGridView1.Font, Brushes.Black, e.MarginBounds.Left + (e.MarginBounds.Width - e.Graphics.MeasureString(footer, dataGridView1.Font, e.MarginBounds.Width).Width) / 2, e.MarginBounds.Top + e.MarginBounds.Height + 31);
        }
        #endregion

        private void dataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn newColumn = dataGridView1.Columns[e.ColumnIndex];
            // SortedColumn is null when the grid has not been sorted yet.
            DataGridViewColumn oldColumn = dataGridView1.SortedColumn;
            ListSortDirection sortDirection;

            // If oldColumn is null, then the DataGridView is not sorted.
            if (oldColumn != null)
            {
                // Same column already sorted ascending: keep ascending.
                if (oldColumn == newColumn && dataGridView1.SortOrder == SortOrder.Ascending)
                {
                    sortDirection = ListSortDirection.Ascending;
                }
                else
                {
                    // Sort a new column and remove the old SortGlyph.
                    sortDirection = ListSortDirection.Descending;
                    oldColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
                }
            }
            else
            {
                sortDirection = ListSortDirection.Descending;
            }
            // Sort the totals grid.
            try
            {
                // Only the totals grid is sorted here, always on its first column, using the
                // direction chosen above. Any exception from that sort is discarded.
                dataGridViewTotals.Sort(dataGridViewTotals.Columns[0], sortDirection);
            }
            catch { }

            // ColorCoding
            if (e.ColumnIndex == 0)
            {
                ColorCoding();
            }
        }

        private void reCalculateTotals()
        {
            // Rebuilds every per-PCC total from the tickets in searchResults. Amounts that are
            // null count as 0.
            int pcc_Set_Size = 1;
            int current_pcc_position = 0;
            if (searchResultsForTotals.Count >= 1)
            {
                for (int search_result_count = 0; search_result_count < searchResultsForTotals.Count; search_result_count++)
                {
                    // Each totals row is zeroed first, so repeated calls do not accumulate.
                    searchResultsForTotals[search_result_count].NonRef = 0;
                    searchResultsForTotals[search_result_count].Cash = 0;
                    searchResultsForTotals[search_result_count].CreditCard = 0;
                    searchResultsForTotals[search_result_count].Cheque = 0;
                    searchResultsForTotals[search_result_count].Inv = 0;
                    searchResultsForTotals[search_result_count].Misc = 0;
                    searchResultsForTotals[search_result_count].PS = 0;
                    searchResultsForTotals[search_result_count].CashRefunds = 0;
                    searchResultsForTotals[search_result_count].Total = 0;
                }

                pcc_Set_Size = searchResultsForTotals.Count;
            }

            double[] amount_totals = new double[pcc_Set_Size];
            for (int pcc_count = 0; pcc_count < pcc_Set_Size; pcc_count++)
            {
                amount_totals[pcc_count] = 0;
            }

            // Each ticket is matched to the totals row with the same PCC. If none matches, the
            // index from the previous ticket is reused, or 0 for the first.
            foreach (Ticket t in searchResults)
            {
                for (int pcc = 0; pcc < searchResultsForTotals.Count; pcc++)
                {
                    if (searchResultsForTotals[pcc].Pcc == t.PCC)
                    {
                        current_pcc_position = pcc;
                        break;
                    }
                }

                // A refund adds its RefundAmount to CashRefunds but its TotalFare to the overall
                // total, and skips the payment buckets. For example, a Cash ticket of 100 plus a
                // refund with TotalFare 50 and RefundAmount 30 gives Cash 100, CashRefunds 30 and
                // Total 150.
                if (t.TransactionType.Equals("RF - Refund"))
                {
                    searchResultsForTotals[current_pcc_position].CashRefunds = searchResultsForTotals[current_pcc_position].CashRefunds + (t.RefundAmount.HasValue? t.RefundAmount.Value : 0);
                    amount_totals[current_pcc_position] = amount_totals[current_pcc_position] + (t.TotalFare.HasValue? t.TotalFare.Value : 0);
                    continue;
                }

                // Forms of payment are matched exactly except credit cards, which match by a
                // case-insensitive "Credit Card" prefix. Any other value adds nothing, not even to
                // Total.
                switch (t.FormOfPayment)
                {
                    case "Non Ref":
                        searchResultsForTotals[current_pcc_position].NonRef = searchResultsForTotals[current_pcc_position].NonRef + (t.TotalFare.HasValue ? t.TotalFare.Value : 0);
                        amount_totals[current_pcc_position] = amount_totals[current_pcc_position] + (t.TotalFare.HasValue ? t.TotalFare.Value : 0);
                        break;
                    case "Cash":
                        if (t.TransactionType != "RF - Refund")
                        {
                            searchResultsForTotals[current_pcc_position].Cash = searchResultsForTotals[current_pcc_position].Cash + (t.TotalFare.HasValue ? t.TotalFare.Value : 0);
                            amount_totals[current_pcc_position] = amount_totals[current_pcc_position] + (t.TotalFare.HasValue ? t.TotalFare.Value : 0);
                        }
                        break;
                    case "Check":
                        searchResultsForTotals[current_pcc_position].Cheque = searchResultsForTotals[current_pcc_position].Cheque + (t.TotalFare.HasValue ? t.TotalFare.Value : 0);
                        amount_totals[current_pcc_position] = amount_totals[current_pcc_position] + (t.TotalFare.HasValue ? t.TotalFare.Value : 0);
                        break;
                    case "Invoice":
                        searchResultsForTotals[current_pcc_position].Inv = searchResultsForTotals[current_pcc_position].Inv + (t.TotalFare.HasValue ? t.TotalFare.Value : 0);
                        amount_totals[current_pcc_position] = amount_totals[current_pcc_position] + (t.TotalFare.HasValue ? t.TotalFare.Value : 0);
                        break;                    
                    case "MS":
                        searchResultsForTotals[current_pcc_position].Misc = searchResultsForTotals[current_pcc_position].Misc + (t.TotalFare.HasValue ? t.TotalFare.Value : 0);
                        amount_totals[current_pcc_position] = amount_totals[current_pcc_position] + (t.TotalFare.HasValue ? t.TotalFare.Value : 0);
                        break;
                    default:
                        if (t.FormOfPayment.StartsWith("Credit Card", StringComparison.OrdinalIgnoreCase))
                        {
                            if (t.TransactionType != "RF - Refund")
                            {
                                searchResultsForTotals[current_pcc_position].CreditCard = searchResultsForTotals[current_pcc_position].CreditCard + (t.TotalFare.HasValue ? t.TotalFare.Value : 0);
                                amount_totals[current_pcc_position] = amount_totals[current_pcc_position] + (t.TotalFare.HasValue ? t.TotalFare.Value : 0);
                            }
                        }
                        break;
                }
            }

            for (int total_count = 0; total_count < searchResultsForTotals.Count; total_count++)
            {
                // Total is the running sum for each PCC, including refund fares.
                searchResultsForTotals[total_count].Total = amount_totals[total_count];
            }
        }

        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            // Recomputes the totals from the tickets, then repaints the totals grid so the new
            // values show.
            reCalculateTotals();
            dataGridViewTotals.Refresh();
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Menu print shares the button's path, including resetting the page number.
            printButton_Click(null, null);
        }

        private void pDFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Exporter ex = new Exporter();
            // The PDF export gets the date range as ddMMM strings and the combo's display text.
            ex.ToPDF(dataGridView1, uxFromDate.Value.ToString("ddMMM"), uxToDate.Value.ToString("ddMMM"), uxPCC.Text);
        }

        private void setPCCToRemoveFromSONToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Program.IsSignedOnOrEmulating())
            {
                PCCFilterForm filterForm = new PCCFilterForm();
                filterForm.LabelOverride = "Enter PCCs to remove from the start of the SON fields (delimited by a space)";

                // The saved setting is a space-separated list. It is split so the dialog shows the
                // current entries.
                if (!string.IsNullOrEmpty(Fenvato.TicketReport.Properties.Settings.Default.PseudoRemovalList))
                {
                    filterForm.PccFilteredList = Fenvato.TicketReport.Properties.Settings.Default.PseudoRemovalList.Split(new char[] { ' ' });
                }

                filterForm.ShowDialog();
                if (filterForm.IsUpdateClicked)
                {
                    if (filterForm.PccFilteredList != null && filterForm.PccFilteredList.Length > 0)
                    {
                        string pcc_list = string.Empty;
                        bool first_time_round = true;
                        // Rejoins the entries with single spaces. For example, AB and CD become
                        // "AB CD". An empty or null result clears the setting.
                        foreach(string pcc in filterForm.PccFilteredList)
                        {
                            if (first_time_round)
                            {
                                first_time_round = false;
                                pcc_list = pcc;
                            }
                            else
                            {
                                pcc_list += " " + pcc;
                            }
                        }
                        Fenvato.TicketReport.Properties.Settings.Default.PseudoRemovalList = pcc_list;
                    }
                    else
                    {
                        Fenvato.TicketReport.Properties.Settings.Default.PseudoRemovalList = string.Empty;
                    }

                    // The setting is saved only when the dialog was confirmed.
                    Fenvato.TicketReport.Properties.Settings.Default.Save();
                }
            }
        }

        private void takeFOPFromTicketToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Takes effect at the next search, when the Generate click copies it into the monitor.
            fopFromTicketOverride = !fopFromTicketOverride;
        }
    }
}
