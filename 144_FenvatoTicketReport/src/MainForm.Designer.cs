namespace Fenvato.TicketReport
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.microsoftExcelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pDFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showUsersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.uxUpdatePCCUserDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setDaySpanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setPCCToRemoveFromSONToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.takeFOPFromTicketToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.moreDetailsCheckbox = new System.Windows.Forms.CheckBox();
            this.currencybox = new System.Windows.Forms.TextBox();
            this.currencylabel = new System.Windows.Forms.Label();
            this.printButton = new LargeToolbarButton();
            this.searchModeCheckBox = new System.Windows.Forms.CheckBox();
            this.uxCancelSearch = new System.Windows.Forms.Button();
            this.uxGenerateReport = new System.Windows.Forms.Button();
            this.uxIncludeVoided = new System.Windows.Forms.CheckBox();
            this.uxToDate = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.uxFromDate = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.uxPCC = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.uxStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.uxStatusFilter = new System.Windows.Forms.ToolStripStatusLabel();
            this.uxStatusRemoveFilter = new System.Windows.Forms.ToolStripStatusLabel();
            this.OrganisationWorker = new System.ComponentModel.BackgroundWorker();
            this.dataGridViewTotals = new System.Windows.Forms.DataGridView();
            this.pccDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.currencyDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cashDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.creditCardDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.chequeDataGridViewTextBoxColumn = new Microsoft.EnhancedDataGridView.DataGridViewAutoFilterTextBoxColumn();
            this.nonRefDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.miscDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.invDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pSDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.totalDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cashRefundsDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pccTotalsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.ticketsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ticketNumberDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TicketNumberWCX = new Microsoft.EnhancedDataGridView.DataGridViewAutoFilterTextBoxColumn();
            this.ticketNumberWOCXDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.issueDateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pCCDataGridViewTextBoxColumn = new Microsoft.EnhancedDataGridView.DataGridViewAutoFilterTextBoxColumn();
            this.signOnDataGridViewTextBoxColumn = new Microsoft.EnhancedDataGridView.DataGridViewAutoFilterTextBoxColumn();
            this.carrierDataGridViewTextBoxColumn = new Microsoft.EnhancedDataGridView.DataGridViewAutoFilterTextBoxColumn();
            this.FareType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.formOfPaymentDataGridViewTextBoxColumn = new Microsoft.EnhancedDataGridView.DataGridViewAutoFilterTextBoxColumn();
            this.passengerNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.recordLocatorDataGridViewTextBoxColumn = new Microsoft.EnhancedDataGridView.DataGridViewAutoFilterTextBoxColumn();
            this.currencyDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.baseFareDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.taxDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.taxBreakupDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Fee = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OBTaxes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.totalFareDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.comAmountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AmountDue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.transactionTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.refundAmountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RefundType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.exchangeAmountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.printTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.formOfPaymentFreeTextDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.formOfPaymentTextDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.platingCarrierDataGridViewTextBoxColumn = new Microsoft.EnhancedDataGridView.DataGridViewAutoFilterTextBoxColumn();
            this.agencyPCCDataGridViewTextBoxColumn = new Microsoft.EnhancedDataGridView.DataGridViewAutoFilterTextBoxColumn();
            this.iATANumberDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fareBaseDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BookerSON = new Microsoft.EnhancedDataGridView.DataGridViewAutoFilterTextBoxColumn();
            this.InvoiceNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.menuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTotals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pccTotalsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ticketsBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolsToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportToolStripMenuItem,
            this.toolStripMenuItem2,
            this.exitToolStripMenuItem,
            this.printToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.microsoftExcelToolStripMenuItem,
            this.pDFToolStripMenuItem});
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            resources.ApplyResources(this.exportToolStripMenuItem, "exportToolStripMenuItem");
            // 
            // microsoftExcelToolStripMenuItem
            // 
            this.microsoftExcelToolStripMenuItem.Name = "microsoftExcelToolStripMenuItem";
            resources.ApplyResources(this.microsoftExcelToolStripMenuItem, "microsoftExcelToolStripMenuItem");
            this.microsoftExcelToolStripMenuItem.Click += new System.EventHandler(this.microsoftExcelToolStripMenuItem_Click);
            // 
            // pDFToolStripMenuItem
            // 
            this.pDFToolStripMenuItem.Name = "pDFToolStripMenuItem";
            resources.ApplyResources(this.pDFToolStripMenuItem, "pDFToolStripMenuItem");
            this.pDFToolStripMenuItem.Click += new System.EventHandler(this.pDFToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            resources.ApplyResources(this.printToolStripMenuItem, "printToolStripMenuItem");
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showUsersToolStripMenuItem,
            this.toolStripMenuItem1,
            this.uxUpdatePCCUserDataToolStripMenuItem,
            this.setDaySpanToolStripMenuItem,
            this.setPCCToRemoveFromSONToolStripMenuItem,
            this.takeFOPFromTicketToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            resources.ApplyResources(this.toolsToolStripMenuItem, "toolsToolStripMenuItem");
            // 
            // showUsersToolStripMenuItem
            // 
            this.showUsersToolStripMenuItem.Name = "showUsersToolStripMenuItem";
            resources.ApplyResources(this.showUsersToolStripMenuItem, "showUsersToolStripMenuItem");
            this.showUsersToolStripMenuItem.Click += new System.EventHandler(this.showUsersToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // uxUpdatePCCUserDataToolStripMenuItem
            // 
            this.uxUpdatePCCUserDataToolStripMenuItem.Name = "uxUpdatePCCUserDataToolStripMenuItem";
            resources.ApplyResources(this.uxUpdatePCCUserDataToolStripMenuItem, "uxUpdatePCCUserDataToolStripMenuItem");
            this.uxUpdatePCCUserDataToolStripMenuItem.Click += new System.EventHandler(this.uxUpdatePCCUserDataToolStripMenuItem_Click);
            // 
            // setDaySpanToolStripMenuItem
            // 
            this.setDaySpanToolStripMenuItem.Name = "setDaySpanToolStripMenuItem";
            resources.ApplyResources(this.setDaySpanToolStripMenuItem, "setDaySpanToolStripMenuItem");
            this.setDaySpanToolStripMenuItem.Click += new System.EventHandler(this.setDaySpanToolStripMenuItem_Click);
            // 
            // setPCCToRemoveFromSONToolStripMenuItem
            // 
            this.setPCCToRemoveFromSONToolStripMenuItem.Name = "setPCCToRemoveFromSONToolStripMenuItem";
            resources.ApplyResources(this.setPCCToRemoveFromSONToolStripMenuItem, "setPCCToRemoveFromSONToolStripMenuItem");
            this.setPCCToRemoveFromSONToolStripMenuItem.Click += new System.EventHandler(this.setPCCToRemoveFromSONToolStripMenuItem_Click);
            // 
            // takeFOPFromTicketToolStripMenuItem
            // 
            this.takeFOPFromTicketToolStripMenuItem.CheckOnClick = true;
            this.takeFOPFromTicketToolStripMenuItem.Name = "takeFOPFromTicketToolStripMenuItem";
            resources.ApplyResources(this.takeFOPFromTicketToolStripMenuItem, "takeFOPFromTicketToolStripMenuItem");
            this.takeFOPFromTicketToolStripMenuItem.Click += new System.EventHandler(this.takeFOPFromTicketToolStripMenuItem_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.moreDetailsCheckbox);
            this.groupBox1.Controls.Add(this.currencybox);
            this.groupBox1.Controls.Add(this.currencylabel);
            this.groupBox1.Controls.Add(this.printButton);
            this.groupBox1.Controls.Add(this.searchModeCheckBox);
            this.groupBox1.Controls.Add(this.uxCancelSearch);
            this.groupBox1.Controls.Add(this.uxGenerateReport);
            this.groupBox1.Controls.Add(this.uxIncludeVoided);
            this.groupBox1.Controls.Add(this.uxToDate);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.uxFromDate);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.uxPCC);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // moreDetailsCheckbox
            // 
            resources.ApplyResources(this.moreDetailsCheckbox, "moreDetailsCheckbox");
            this.moreDetailsCheckbox.Name = "moreDetailsCheckbox";
            this.moreDetailsCheckbox.UseVisualStyleBackColor = true;
            // 
            // currencybox
            // 
            resources.ApplyResources(this.currencybox, "currencybox");
            this.currencybox.Name = "currencybox";
            // 
            // currencylabel
            // 
            resources.ApplyResources(this.currencylabel, "currencylabel");
            this.currencylabel.Name = "currencylabel";
            // 
            // printButton
            // 
            resources.ApplyResources(this.printButton, "printButton");
            this.printButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.printButton.FlatAppearance.BorderSize = 0;
            this.printButton.Image = global::Fenvato.TicketReport.Properties.Resources.printer;
            this.printButton.Name = "printButton";
            this.printButton.UseVisualStyleBackColor = true;
            // 
            // searchModeCheckBox
            // 
            resources.ApplyResources(this.searchModeCheckBox, "searchModeCheckBox");
            this.searchModeCheckBox.Name = "searchModeCheckBox";
            this.searchModeCheckBox.UseVisualStyleBackColor = true;
            // 
            // uxCancelSearch
            // 
            resources.ApplyResources(this.uxCancelSearch, "uxCancelSearch");
            this.uxCancelSearch.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancelSearch.Name = "uxCancelSearch";
            this.uxCancelSearch.UseVisualStyleBackColor = true;
            this.uxCancelSearch.Click += new System.EventHandler(this.uxCancelSearch_Click);
            // 
            // uxGenerateReport
            // 
            resources.ApplyResources(this.uxGenerateReport, "uxGenerateReport");
            this.uxGenerateReport.Name = "uxGenerateReport";
            this.uxGenerateReport.UseVisualStyleBackColor = true;
            this.uxGenerateReport.Click += new System.EventHandler(this.uxGenerateReport_Click);
            // 
            // uxIncludeVoided
            // 
            resources.ApplyResources(this.uxIncludeVoided, "uxIncludeVoided");
            this.uxIncludeVoided.Name = "uxIncludeVoided";
            this.uxIncludeVoided.UseVisualStyleBackColor = true;
            // 
            // uxToDate
            // 
            this.uxToDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.uxToDate, "uxToDate");
            this.uxToDate.Name = "uxToDate";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // uxFromDate
            // 
            this.uxFromDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.uxFromDate, "uxFromDate");
            this.uxFromDate.Name = "uxFromDate";
            this.uxFromDate.ValueChanged += new System.EventHandler(this.uxFromDate_ValueChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // uxPCC
            // 
            this.uxPCC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uxPCC.FormattingEnabled = true;
            resources.ApplyResources(this.uxPCC, "uxPCC");
            this.uxPCC.Name = "uxPCC";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uxStatusLabel,
            this.toolStripStatusLabel1,
            this.uxStatusFilter,
            this.uxStatusRemoveFilter});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // uxStatusLabel
            // 
            this.uxStatusLabel.Name = "uxStatusLabel";
            resources.ApplyResources(this.uxStatusLabel, "uxStatusLabel");
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.Spring = true;
            // 
            // uxStatusFilter
            // 
            this.uxStatusFilter.Name = "uxStatusFilter";
            resources.ApplyResources(this.uxStatusFilter, "uxStatusFilter");
            // 
            // uxStatusRemoveFilter
            // 
            this.uxStatusRemoveFilter.IsLink = true;
            this.uxStatusRemoveFilter.Name = "uxStatusRemoveFilter";
            resources.ApplyResources(this.uxStatusRemoveFilter, "uxStatusRemoveFilter");
            this.uxStatusRemoveFilter.Click += new System.EventHandler(this.uxStatusRemoveFilter_Click);
            // 
            // OrganisationWorker
            // 
            this.OrganisationWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.OrganisationWorker_DoWork);
            this.OrganisationWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.OrganisationWorker_RunWorkerCompleted);
            // 
            // dataGridViewTotals
            // 
            this.dataGridViewTotals.AllowUserToAddRows = false;
            this.dataGridViewTotals.AllowUserToDeleteRows = false;
            this.dataGridViewTotals.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dataGridViewTotals, "dataGridViewTotals");
            this.dataGridViewTotals.AutoGenerateColumns = false;
            this.dataGridViewTotals.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTotals.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewTotals.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewTotals.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.pccDataGridViewTextBoxColumn1,
            this.currencyDataGridViewTextBoxColumn1,
            this.cashDataGridViewTextBoxColumn,
            this.creditCardDataGridViewTextBoxColumn,
            this.chequeDataGridViewTextBoxColumn,
            this.nonRefDataGridViewTextBoxColumn,
            this.miscDataGridViewTextBoxColumn,
            this.invDataGridViewTextBoxColumn,
            this.pSDataGridViewTextBoxColumn,
            this.totalDataGridViewTextBoxColumn,
            this.cashRefundsDataGridViewTextBoxColumn});
            this.dataGridViewTotals.DataSource = this.pccTotalsBindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTotals.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewTotals.Name = "dataGridViewTotals";
            this.dataGridViewTotals.ReadOnly = true;
            this.dataGridViewTotals.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dataGridViewTotals.RowTemplate.Height = 24;
            this.dataGridViewTotals.ShowEditingIcon = false;
            // 
            // pccDataGridViewTextBoxColumn1
            // 
            this.pccDataGridViewTextBoxColumn1.DataPropertyName = "Pcc";
            resources.ApplyResources(this.pccDataGridViewTextBoxColumn1, "pccDataGridViewTextBoxColumn1");
            this.pccDataGridViewTextBoxColumn1.Name = "pccDataGridViewTextBoxColumn1";
            this.pccDataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // currencyDataGridViewTextBoxColumn1
            // 
            this.currencyDataGridViewTextBoxColumn1.DataPropertyName = "Currency";
            resources.ApplyResources(this.currencyDataGridViewTextBoxColumn1, "currencyDataGridViewTextBoxColumn1");
            this.currencyDataGridViewTextBoxColumn1.Name = "currencyDataGridViewTextBoxColumn1";
            this.currencyDataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // cashDataGridViewTextBoxColumn
            // 
            this.cashDataGridViewTextBoxColumn.DataPropertyName = "Cash";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.Format = "N2";
            dataGridViewCellStyle3.NullValue = null;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.cashDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.cashDataGridViewTextBoxColumn, "cashDataGridViewTextBoxColumn");
            this.cashDataGridViewTextBoxColumn.Name = "cashDataGridViewTextBoxColumn";
            this.cashDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // creditCardDataGridViewTextBoxColumn
            // 
            this.creditCardDataGridViewTextBoxColumn.DataPropertyName = "CreditCard";
            resources.ApplyResources(this.creditCardDataGridViewTextBoxColumn, "creditCardDataGridViewTextBoxColumn");
            this.creditCardDataGridViewTextBoxColumn.Name = "creditCardDataGridViewTextBoxColumn";
            this.creditCardDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // chequeDataGridViewTextBoxColumn
            // 
            this.chequeDataGridViewTextBoxColumn.DataPropertyName = "Cheque";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Format = "N2";
            dataGridViewCellStyle4.NullValue = null;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.chequeDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
            this.chequeDataGridViewTextBoxColumn.FilteringEnabled = false;
            resources.ApplyResources(this.chequeDataGridViewTextBoxColumn, "chequeDataGridViewTextBoxColumn");
            this.chequeDataGridViewTextBoxColumn.Name = "chequeDataGridViewTextBoxColumn";
            this.chequeDataGridViewTextBoxColumn.ReadOnly = true;
            this.chequeDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // nonRefDataGridViewTextBoxColumn
            // 
            this.nonRefDataGridViewTextBoxColumn.DataPropertyName = "NonRef";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.Format = "N2";
            dataGridViewCellStyle5.NullValue = null;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.nonRefDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.nonRefDataGridViewTextBoxColumn, "nonRefDataGridViewTextBoxColumn");
            this.nonRefDataGridViewTextBoxColumn.Name = "nonRefDataGridViewTextBoxColumn";
            this.nonRefDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // miscDataGridViewTextBoxColumn
            // 
            this.miscDataGridViewTextBoxColumn.DataPropertyName = "Misc";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.Format = "N2";
            dataGridViewCellStyle6.NullValue = null;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.miscDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.miscDataGridViewTextBoxColumn, "miscDataGridViewTextBoxColumn");
            this.miscDataGridViewTextBoxColumn.Name = "miscDataGridViewTextBoxColumn";
            this.miscDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // invDataGridViewTextBoxColumn
            // 
            this.invDataGridViewTextBoxColumn.DataPropertyName = "Inv";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Format = "N2";
            dataGridViewCellStyle7.NullValue = null;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.invDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.invDataGridViewTextBoxColumn, "invDataGridViewTextBoxColumn");
            this.invDataGridViewTextBoxColumn.Name = "invDataGridViewTextBoxColumn";
            this.invDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // pSDataGridViewTextBoxColumn
            // 
            this.pSDataGridViewTextBoxColumn.DataPropertyName = "PS";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.Format = "N2";
            dataGridViewCellStyle8.NullValue = null;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.pSDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle8;
            resources.ApplyResources(this.pSDataGridViewTextBoxColumn, "pSDataGridViewTextBoxColumn");
            this.pSDataGridViewTextBoxColumn.Name = "pSDataGridViewTextBoxColumn";
            this.pSDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // totalDataGridViewTextBoxColumn
            // 
            this.totalDataGridViewTextBoxColumn.DataPropertyName = "Total";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle9.Format = "N2";
            dataGridViewCellStyle9.NullValue = null;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.totalDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle9;
            resources.ApplyResources(this.totalDataGridViewTextBoxColumn, "totalDataGridViewTextBoxColumn");
            this.totalDataGridViewTextBoxColumn.Name = "totalDataGridViewTextBoxColumn";
            this.totalDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // cashRefundsDataGridViewTextBoxColumn
            // 
            this.cashRefundsDataGridViewTextBoxColumn.DataPropertyName = "CashRefunds";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle10.Format = "N2";
            dataGridViewCellStyle10.NullValue = null;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.cashRefundsDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle10;
            resources.ApplyResources(this.cashRefundsDataGridViewTextBoxColumn, "cashRefundsDataGridViewTextBoxColumn");
            this.cashRefundsDataGridViewTextBoxColumn.Name = "cashRefundsDataGridViewTextBoxColumn";
            this.cashRefundsDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // pccTotalsBindingSource
            // 
            this.pccTotalsBindingSource.DataSource = new PccTotals();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.AutoGenerateColumns = false;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle11;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ticketNumberDataGridViewTextBoxColumn,
            this.TicketNumberWCX,
            this.ticketNumberWOCXDataGridViewTextBoxColumn,
            this.issueDateDataGridViewTextBoxColumn,
            this.pCCDataGridViewTextBoxColumn,
            this.signOnDataGridViewTextBoxColumn,
            this.carrierDataGridViewTextBoxColumn,
            this.FareType,
            this.formOfPaymentDataGridViewTextBoxColumn,
            this.passengerNameDataGridViewTextBoxColumn,
            this.recordLocatorDataGridViewTextBoxColumn,
            this.currencyDataGridViewTextBoxColumn,
            this.baseFareDataGridViewTextBoxColumn,
            this.taxDataGridViewTextBoxColumn,
            this.taxBreakupDataGridViewTextBoxColumn,
            this.Fee,
            this.OBTaxes,
            this.totalFareDataGridViewTextBoxColumn,
            this.comAmountDataGridViewTextBoxColumn,
            this.AmountDue,
            this.transactionTypeDataGridViewTextBoxColumn,
            this.refundAmountDataGridViewTextBoxColumn,
            this.RefundType,
            this.exchangeAmountDataGridViewTextBoxColumn,
            this.printTypeDataGridViewTextBoxColumn,
            this.formOfPaymentFreeTextDataGridViewTextBoxColumn,
            this.formOfPaymentTextDataGridViewTextBoxColumn,
            this.platingCarrierDataGridViewTextBoxColumn,
            this.agencyPCCDataGridViewTextBoxColumn,
            this.iATANumberDataGridViewTextBoxColumn,
            this.fareBaseDataGridViewTextBoxColumn,
            this.BookerSON,
            this.InvoiceNumber});
            this.dataGridView1.DataSource = this.ticketsBindingSource;
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle12;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowTemplate.Height = 24;
            this.dataGridView1.ShowEditingIcon = false;
            this.dataGridView1.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_ColumnHeaderMouseClick);
            // 
            // ticketsBindingSource
            // 
            this.ticketsBindingSource.DataSource = new Tickets();
            // 
            // ticketNumberDataGridViewTextBoxColumn
            // 
            this.ticketNumberDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ticketNumberDataGridViewTextBoxColumn.DataPropertyName = "TicketNumber";
            resources.ApplyResources(this.ticketNumberDataGridViewTextBoxColumn, "ticketNumberDataGridViewTextBoxColumn");
            this.ticketNumberDataGridViewTextBoxColumn.Name = "ticketNumberDataGridViewTextBoxColumn";
            this.ticketNumberDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // TicketNumberWCX
            // 
            this.TicketNumberWCX.DataPropertyName = "TicketNumberWCX";
            resources.ApplyResources(this.TicketNumberWCX, "TicketNumberWCX");
            this.TicketNumberWCX.Name = "TicketNumberWCX";
            this.TicketNumberWCX.ReadOnly = true;
            this.TicketNumberWCX.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // ticketNumberWOCXDataGridViewTextBoxColumn
            // 
            this.ticketNumberWOCXDataGridViewTextBoxColumn.DataPropertyName = "TicketNumberWOCX";
            resources.ApplyResources(this.ticketNumberWOCXDataGridViewTextBoxColumn, "ticketNumberWOCXDataGridViewTextBoxColumn");
            this.ticketNumberWOCXDataGridViewTextBoxColumn.Name = "ticketNumberWOCXDataGridViewTextBoxColumn";
            this.ticketNumberWOCXDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // issueDateDataGridViewTextBoxColumn
            // 
            this.issueDateDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.issueDateDataGridViewTextBoxColumn.DataPropertyName = "IssueDate";
            resources.ApplyResources(this.issueDateDataGridViewTextBoxColumn, "issueDateDataGridViewTextBoxColumn");
            this.issueDateDataGridViewTextBoxColumn.Name = "issueDateDataGridViewTextBoxColumn";
            this.issueDateDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // pCCDataGridViewTextBoxColumn
            // 
            this.pCCDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.pCCDataGridViewTextBoxColumn.DataPropertyName = "PCC";
            resources.ApplyResources(this.pCCDataGridViewTextBoxColumn, "pCCDataGridViewTextBoxColumn");
            this.pCCDataGridViewTextBoxColumn.Name = "pCCDataGridViewTextBoxColumn";
            this.pCCDataGridViewTextBoxColumn.ReadOnly = true;
            this.pCCDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // signOnDataGridViewTextBoxColumn
            // 
            this.signOnDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.signOnDataGridViewTextBoxColumn.DataPropertyName = "SignOn";
            resources.ApplyResources(this.signOnDataGridViewTextBoxColumn, "signOnDataGridViewTextBoxColumn");
            this.signOnDataGridViewTextBoxColumn.Name = "signOnDataGridViewTextBoxColumn";
            this.signOnDataGridViewTextBoxColumn.ReadOnly = true;
            this.signOnDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // carrierDataGridViewTextBoxColumn
            // 
            this.carrierDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.carrierDataGridViewTextBoxColumn.DataPropertyName = "Carrier";
            resources.ApplyResources(this.carrierDataGridViewTextBoxColumn, "carrierDataGridViewTextBoxColumn");
            this.carrierDataGridViewTextBoxColumn.Name = "carrierDataGridViewTextBoxColumn";
            this.carrierDataGridViewTextBoxColumn.ReadOnly = true;
            this.carrierDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // FareType
            // 
            this.FareType.DataPropertyName = "FareType";
            resources.ApplyResources(this.FareType, "FareType");
            this.FareType.Name = "FareType";
            this.FareType.ReadOnly = true;
            // 
            // formOfPaymentDataGridViewTextBoxColumn
            // 
            this.formOfPaymentDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.formOfPaymentDataGridViewTextBoxColumn.DataPropertyName = "FormOfPayment";
            resources.ApplyResources(this.formOfPaymentDataGridViewTextBoxColumn, "formOfPaymentDataGridViewTextBoxColumn");
            this.formOfPaymentDataGridViewTextBoxColumn.Name = "formOfPaymentDataGridViewTextBoxColumn";
            this.formOfPaymentDataGridViewTextBoxColumn.ReadOnly = true;
            this.formOfPaymentDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // passengerNameDataGridViewTextBoxColumn
            // 
            this.passengerNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.passengerNameDataGridViewTextBoxColumn.DataPropertyName = "PassengerName";
            resources.ApplyResources(this.passengerNameDataGridViewTextBoxColumn, "passengerNameDataGridViewTextBoxColumn");
            this.passengerNameDataGridViewTextBoxColumn.Name = "passengerNameDataGridViewTextBoxColumn";
            this.passengerNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // recordLocatorDataGridViewTextBoxColumn
            // 
            this.recordLocatorDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.recordLocatorDataGridViewTextBoxColumn.DataPropertyName = "RecordLocator";
            this.recordLocatorDataGridViewTextBoxColumn.FilteringEnabled = false;
            resources.ApplyResources(this.recordLocatorDataGridViewTextBoxColumn, "recordLocatorDataGridViewTextBoxColumn");
            this.recordLocatorDataGridViewTextBoxColumn.Name = "recordLocatorDataGridViewTextBoxColumn";
            this.recordLocatorDataGridViewTextBoxColumn.ReadOnly = true;
            this.recordLocatorDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // currencyDataGridViewTextBoxColumn
            // 
            this.currencyDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.currencyDataGridViewTextBoxColumn.DataPropertyName = "Currency";
            resources.ApplyResources(this.currencyDataGridViewTextBoxColumn, "currencyDataGridViewTextBoxColumn");
            this.currencyDataGridViewTextBoxColumn.Name = "currencyDataGridViewTextBoxColumn";
            this.currencyDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // baseFareDataGridViewTextBoxColumn
            // 
            this.baseFareDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.baseFareDataGridViewTextBoxColumn.DataPropertyName = "BaseFare";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.baseFareDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle13;
            resources.ApplyResources(this.baseFareDataGridViewTextBoxColumn, "baseFareDataGridViewTextBoxColumn");
            this.baseFareDataGridViewTextBoxColumn.Name = "baseFareDataGridViewTextBoxColumn";
            this.baseFareDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // taxDataGridViewTextBoxColumn
            // 
            this.taxDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.taxDataGridViewTextBoxColumn.DataPropertyName = "Tax";
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.taxDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle14;
            resources.ApplyResources(this.taxDataGridViewTextBoxColumn, "taxDataGridViewTextBoxColumn");
            this.taxDataGridViewTextBoxColumn.Name = "taxDataGridViewTextBoxColumn";
            this.taxDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // taxBreakupDataGridViewTextBoxColumn
            // 
            this.taxBreakupDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.taxBreakupDataGridViewTextBoxColumn.DataPropertyName = "TaxBreakup";
            resources.ApplyResources(this.taxBreakupDataGridViewTextBoxColumn, "taxBreakupDataGridViewTextBoxColumn");
            this.taxBreakupDataGridViewTextBoxColumn.Name = "taxBreakupDataGridViewTextBoxColumn";
            this.taxBreakupDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // Fee
            // 
            this.Fee.DataPropertyName = "Fee";
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Fee.DefaultCellStyle = dataGridViewCellStyle15;
            resources.ApplyResources(this.Fee, "Fee");
            this.Fee.Name = "Fee";
            this.Fee.ReadOnly = true;
            // 
            // OBTaxes
            // 
            this.OBTaxes.DataPropertyName = "OBTaxes";
            resources.ApplyResources(this.OBTaxes, "OBTaxes");
            this.OBTaxes.Name = "OBTaxes";
            this.OBTaxes.ReadOnly = true;
            // 
            // totalFareDataGridViewTextBoxColumn
            // 
            this.totalFareDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.totalFareDataGridViewTextBoxColumn.DataPropertyName = "TotalFare";
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.totalFareDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle16;
            resources.ApplyResources(this.totalFareDataGridViewTextBoxColumn, "totalFareDataGridViewTextBoxColumn");
            this.totalFareDataGridViewTextBoxColumn.Name = "totalFareDataGridViewTextBoxColumn";
            this.totalFareDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // comAmountDataGridViewTextBoxColumn
            // 
            this.comAmountDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.comAmountDataGridViewTextBoxColumn.DataPropertyName = "ComAmount";
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.comAmountDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle17;
            resources.ApplyResources(this.comAmountDataGridViewTextBoxColumn, "comAmountDataGridViewTextBoxColumn");
            this.comAmountDataGridViewTextBoxColumn.Name = "comAmountDataGridViewTextBoxColumn";
            this.comAmountDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // AmountDue
            // 
            this.AmountDue.DataPropertyName = "AmountDue";
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.AmountDue.DefaultCellStyle = dataGridViewCellStyle18;
            resources.ApplyResources(this.AmountDue, "AmountDue");
            this.AmountDue.Name = "AmountDue";
            this.AmountDue.ReadOnly = true;
            // 
            // transactionTypeDataGridViewTextBoxColumn
            // 
            this.transactionTypeDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.transactionTypeDataGridViewTextBoxColumn.DataPropertyName = "TransactionType";
            resources.ApplyResources(this.transactionTypeDataGridViewTextBoxColumn, "transactionTypeDataGridViewTextBoxColumn");
            this.transactionTypeDataGridViewTextBoxColumn.Name = "transactionTypeDataGridViewTextBoxColumn";
            this.transactionTypeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // refundAmountDataGridViewTextBoxColumn
            // 
            this.refundAmountDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.refundAmountDataGridViewTextBoxColumn.DataPropertyName = "RefundAmount";
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.refundAmountDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle19;
            resources.ApplyResources(this.refundAmountDataGridViewTextBoxColumn, "refundAmountDataGridViewTextBoxColumn");
            this.refundAmountDataGridViewTextBoxColumn.Name = "refundAmountDataGridViewTextBoxColumn";
            this.refundAmountDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // RefundType
            // 
            this.RefundType.DataPropertyName = "RefundType";
            resources.ApplyResources(this.RefundType, "RefundType");
            this.RefundType.Name = "RefundType";
            this.RefundType.ReadOnly = true;
            // 
            // exchangeAmountDataGridViewTextBoxColumn
            // 
            this.exchangeAmountDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.exchangeAmountDataGridViewTextBoxColumn.DataPropertyName = "ExchangeAmount";
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.exchangeAmountDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle20;
            resources.ApplyResources(this.exchangeAmountDataGridViewTextBoxColumn, "exchangeAmountDataGridViewTextBoxColumn");
            this.exchangeAmountDataGridViewTextBoxColumn.Name = "exchangeAmountDataGridViewTextBoxColumn";
            this.exchangeAmountDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // printTypeDataGridViewTextBoxColumn
            // 
            this.printTypeDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.printTypeDataGridViewTextBoxColumn.DataPropertyName = "PrintType";
            resources.ApplyResources(this.printTypeDataGridViewTextBoxColumn, "printTypeDataGridViewTextBoxColumn");
            this.printTypeDataGridViewTextBoxColumn.Name = "printTypeDataGridViewTextBoxColumn";
            this.printTypeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // formOfPaymentFreeTextDataGridViewTextBoxColumn
            // 
            this.formOfPaymentFreeTextDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.formOfPaymentFreeTextDataGridViewTextBoxColumn.DataPropertyName = "FormOfPaymentFreeText";
            resources.ApplyResources(this.formOfPaymentFreeTextDataGridViewTextBoxColumn, "formOfPaymentFreeTextDataGridViewTextBoxColumn");
            this.formOfPaymentFreeTextDataGridViewTextBoxColumn.Name = "formOfPaymentFreeTextDataGridViewTextBoxColumn";
            this.formOfPaymentFreeTextDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // formOfPaymentTextDataGridViewTextBoxColumn
            // 
            this.formOfPaymentTextDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.formOfPaymentTextDataGridViewTextBoxColumn.DataPropertyName = "FormOfPaymentText";
            resources.ApplyResources(this.formOfPaymentTextDataGridViewTextBoxColumn, "formOfPaymentTextDataGridViewTextBoxColumn");
            this.formOfPaymentTextDataGridViewTextBoxColumn.Name = "formOfPaymentTextDataGridViewTextBoxColumn";
            this.formOfPaymentTextDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // platingCarrierDataGridViewTextBoxColumn
            // 
            this.platingCarrierDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.platingCarrierDataGridViewTextBoxColumn.DataPropertyName = "PlatingCarrier";
            resources.ApplyResources(this.platingCarrierDataGridViewTextBoxColumn, "platingCarrierDataGridViewTextBoxColumn");
            this.platingCarrierDataGridViewTextBoxColumn.Name = "platingCarrierDataGridViewTextBoxColumn";
            this.platingCarrierDataGridViewTextBoxColumn.ReadOnly = true;
            this.platingCarrierDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // agencyPCCDataGridViewTextBoxColumn
            // 
            this.agencyPCCDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.agencyPCCDataGridViewTextBoxColumn.DataPropertyName = "AgencyPCC";
            resources.ApplyResources(this.agencyPCCDataGridViewTextBoxColumn, "agencyPCCDataGridViewTextBoxColumn");
            this.agencyPCCDataGridViewTextBoxColumn.Name = "agencyPCCDataGridViewTextBoxColumn";
            this.agencyPCCDataGridViewTextBoxColumn.ReadOnly = true;
            this.agencyPCCDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // iATANumberDataGridViewTextBoxColumn
            // 
            this.iATANumberDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.iATANumberDataGridViewTextBoxColumn.DataPropertyName = "IATANumber";
            resources.ApplyResources(this.iATANumberDataGridViewTextBoxColumn, "iATANumberDataGridViewTextBoxColumn");
            this.iATANumberDataGridViewTextBoxColumn.Name = "iATANumberDataGridViewTextBoxColumn";
            this.iATANumberDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // fareBaseDataGridViewTextBoxColumn
            // 
            this.fareBaseDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.fareBaseDataGridViewTextBoxColumn.DataPropertyName = "FareBase";
            resources.ApplyResources(this.fareBaseDataGridViewTextBoxColumn, "fareBaseDataGridViewTextBoxColumn");
            this.fareBaseDataGridViewTextBoxColumn.Name = "fareBaseDataGridViewTextBoxColumn";
            this.fareBaseDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // BookerSON
            // 
            this.BookerSON.DataPropertyName = "BookerSON";
            resources.ApplyResources(this.BookerSON, "BookerSON");
            this.BookerSON.Name = "BookerSON";
            this.BookerSON.ReadOnly = true;
            this.BookerSON.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // InvoiceNumber
            // 
            this.InvoiceNumber.DataPropertyName = "InvoiceNumber";
            resources.ApplyResources(this.InvoiceNumber, "InvoiceNumber");
            this.InvoiceNumber.Name = "InvoiceNumber";
            this.InvoiceNumber.ReadOnly = true;
            // 
            // MainForm
            // 
            this.AcceptButton = this.uxGenerateReport;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.uxCancelSearch;
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dataGridViewTotals);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTotals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pccTotalsBindingSource)).EndInit();
            this.pccTotalsBindingSource.Sort = "Pcc";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ticketsBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DateTimePicker uxFromDate;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox uxPCC;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker uxToDate;
        private System.Windows.Forms.Button uxGenerateReport;
        private System.Windows.Forms.CheckBox uxIncludeVoided;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uxUpdatePCCUserDataToolStripMenuItem;
        private System.Windows.Forms.BindingSource ticketsBindingSource;
        private System.Windows.Forms.ToolStripMenuItem showUsersToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel uxStatusLabel;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem microsoftExcelToolStripMenuItem;
        private System.ComponentModel.BackgroundWorker OrganisationWorker;
        private System.Windows.Forms.ToolStripStatusLabel uxStatusRemoveFilter;
        private System.Windows.Forms.ToolStripStatusLabel uxStatusFilter;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Button uxCancelSearch;
        private System.Windows.Forms.CheckBox searchModeCheckBox;
        private System.Windows.Forms.ToolStripMenuItem setDaySpanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private LargeToolbarButton printButton;
        private System.Windows.Forms.DataGridView dataGridViewTotals;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.BindingSource pccTotalsBindingSource;
        private System.Windows.Forms.TextBox currencybox;
        private System.Windows.Forms.Label currencylabel;
        private System.Windows.Forms.CheckBox moreDetailsCheckbox;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.ToolStripMenuItem pDFToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn pccDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn currencyDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn cashDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn creditCardDataGridViewTextBoxColumn;
        private Microsoft.EnhancedDataGridView.DataGridViewAutoFilterTextBoxColumn chequeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nonRefDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn miscDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn invDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pSDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cashRefundsDataGridViewTextBoxColumn;
        private System.Windows.Forms.ToolStripMenuItem setPCCToRemoveFromSONToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem takeFOPFromTicketToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn ticketNumberDataGridViewTextBoxColumn;
        private Microsoft.EnhancedDataGridView.DataGridViewAutoFilterTextBoxColumn TicketNumberWCX;
        private System.Windows.Forms.DataGridViewTextBoxColumn ticketNumberWOCXDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn issueDateDataGridViewTextBoxColumn;
        private Microsoft.EnhancedDataGridView.DataGridViewAutoFilterTextBoxColumn pCCDataGridViewTextBoxColumn;
        private Microsoft.EnhancedDataGridView.DataGridViewAutoFilterTextBoxColumn signOnDataGridViewTextBoxColumn;
        private Microsoft.EnhancedDataGridView.DataGridViewAutoFilterTextBoxColumn carrierDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn FareType;
        private Microsoft.EnhancedDataGridView.DataGridViewAutoFilterTextBoxColumn formOfPaymentDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn passengerNameDataGridViewTextBoxColumn;
        private Microsoft.EnhancedDataGridView.DataGridViewAutoFilterTextBoxColumn recordLocatorDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn currencyDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn baseFareDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn taxDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn taxBreakupDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn Fee;
        private System.Windows.Forms.DataGridViewTextBoxColumn OBTaxes;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalFareDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn comAmountDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn AmountDue;
        private System.Windows.Forms.DataGridViewTextBoxColumn transactionTypeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn refundAmountDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn RefundType;
        private System.Windows.Forms.DataGridViewTextBoxColumn exchangeAmountDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn printTypeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn formOfPaymentFreeTextDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn formOfPaymentTextDataGridViewTextBoxColumn;
        private Microsoft.EnhancedDataGridView.DataGridViewAutoFilterTextBoxColumn platingCarrierDataGridViewTextBoxColumn;
        private Microsoft.EnhancedDataGridView.DataGridViewAutoFilterTextBoxColumn agencyPCCDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn iATANumberDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fareBaseDataGridViewTextBoxColumn;
        private Microsoft.EnhancedDataGridView.DataGridViewAutoFilterTextBoxColumn BookerSON;
        private System.Windows.Forms.DataGridViewTextBoxColumn InvoiceNumber;
    }
}
