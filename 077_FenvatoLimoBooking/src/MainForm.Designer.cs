namespace Fenvato.LimoBooking
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Controls
        internal System.Windows.Forms.ColumnHeader Number;
        internal System.Windows.Forms.ColumnHeader FlightNumber;
        internal System.Windows.Forms.ColumnHeader From;
        internal System.Windows.Forms.ColumnHeader To;
        internal System.Windows.Forms.ColumnHeader DepartDate;
        internal System.Windows.Forms.ColumnHeader DepartTime;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox uxGroup2;
        private System.Windows.Forms.GroupBox uxGroup3;
        private System.Windows.Forms.Button uxOK;
        private System.Windows.Forms.Button uxCancel;
        private System.Windows.Forms.GroupBox uxGroup4;
        private System.Windows.Forms.ColumnHeader ArriveDate;
        private System.Windows.Forms.ColumnHeader ArriveTime;
        private System.Windows.Forms.RadioButton uxLimo1;
        private System.Windows.Forms.RadioButton uxLimo2;
        private System.Windows.Forms.RadioButton uxLimo3;
        internal System.Windows.Forms.ListView uxSegments;
        internal System.Windows.Forms.CheckBox uxArrival;
        internal System.Windows.Forms.CheckBox uxDeparture;
        internal System.Windows.Forms.RadioButton uxOneLimo;
        internal System.Windows.Forms.RadioButton uxTwoLimos;
        internal System.Windows.Forms.RadioButton uxThreeLimos;
        internal DetailsControl uxDetailsLimo1;
        internal DetailsControl uxDetailsLimo3;
        internal DetailsControl uxDetailsLimo2;
        internal System.Windows.Forms.TextBox uxTicketCity;
        private System.Windows.Forms.Label label1;
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uxSegments = new System.Windows.Forms.ListView();
            this.Number = new System.Windows.Forms.ColumnHeader();
            this.FlightNumber = new System.Windows.Forms.ColumnHeader();
            this.From = new System.Windows.Forms.ColumnHeader();
            this.To = new System.Windows.Forms.ColumnHeader();
            this.DepartDate = new System.Windows.Forms.ColumnHeader();
            this.DepartTime = new System.Windows.Forms.ColumnHeader();
            this.ArriveDate = new System.Windows.Forms.ColumnHeader();
            this.ArriveTime = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.uxTicketCity = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.uxGroup2 = new System.Windows.Forms.GroupBox();
            this.uxArrival = new System.Windows.Forms.CheckBox();
            this.uxDeparture = new System.Windows.Forms.CheckBox();
            this.uxGroup3 = new System.Windows.Forms.GroupBox();
            this.uxOneLimo = new System.Windows.Forms.RadioButton();
            this.uxTwoLimos = new System.Windows.Forms.RadioButton();
            this.uxThreeLimos = new System.Windows.Forms.RadioButton();
            this.uxOK = new System.Windows.Forms.Button();
            this.uxCancel = new System.Windows.Forms.Button();
            this.uxGroup4 = new System.Windows.Forms.GroupBox();
            this.uxDetailsLimo3 = new Fenvato.LimoBooking.DetailsControl();
            this.uxDetailsLimo2 = new Fenvato.LimoBooking.DetailsControl();
            this.uxLimo1 = new System.Windows.Forms.RadioButton();
            this.uxLimo2 = new System.Windows.Forms.RadioButton();
            this.uxDetailsLimo1 = new Fenvato.LimoBooking.DetailsControl();
            this.uxLimo3 = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.uxGroup2.SuspendLayout();
            this.uxGroup3.SuspendLayout();
            this.uxGroup4.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxSegments
            // 
            this.uxSegments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Number,
            this.FlightNumber,
            this.From,
            this.To,
            this.DepartDate,
            this.DepartTime,
            this.ArriveDate,
            this.ArriveTime});
            this.uxSegments.FullRowSelect = true;
            this.uxSegments.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.uxSegments.HideSelection = false;
            this.uxSegments.Location = new System.Drawing.Point(6, 19);
            this.uxSegments.MultiSelect = false;
            this.uxSegments.Name = "uxSegments";
            this.uxSegments.Size = new System.Drawing.Size(453, 90);
            this.uxSegments.TabIndex = 0;
            this.uxSegments.UseCompatibleStateImageBehavior = false;
            this.uxSegments.View = System.Windows.Forms.View.Details;
            this.uxSegments.SelectedIndexChanged += new System.EventHandler(this.uxSegments_SelectedIndexChanged);
            // 
            // Number
            // 
            this.Number.Text = "#";
            this.Number.Width = 22;
            // 
            // FlightNumber
            // 
            this.FlightNumber.Text = "Flight";
            // 
            // From
            // 
            this.From.Text = "From";
            this.From.Width = 42;
            // 
            // To
            // 
            this.To.Text = "To";
            this.To.Width = 42;
            // 
            // DepartDate
            // 
            this.DepartDate.Text = "Departure";
            this.DepartDate.Width = 76;
            // 
            // DepartTime
            // 
            this.DepartTime.Text = "Time";
            this.DepartTime.Width = 67;
            // 
            // ArriveDate
            // 
            this.ArriveDate.Text = "Arrival";
            // 
            // ArriveTime
            // 
            this.ArriveTime.Text = "Time";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.uxTicketCity);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.uxSegments);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(465, 143);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "1) &Select segment:";
            // 
            // uxTicketCity
            // 
            this.uxTicketCity.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.uxTicketCity.Location = new System.Drawing.Point(75, 115);
            this.uxTicketCity.MaxLength = 3;
            this.uxTicketCity.Name = "uxTicketCity";
            this.uxTicketCity.Size = new System.Drawing.Size(38, 20);
            this.uxTicketCity.TabIndex = 2;
            this.uxTicketCity.Text = "DXB";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 118);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "&Ticketed in:";
            // 
            // uxGroup2
            // 
            this.uxGroup2.Controls.Add(this.uxArrival);
            this.uxGroup2.Controls.Add(this.uxDeparture);
            this.uxGroup2.Enabled = false;
            this.uxGroup2.Location = new System.Drawing.Point(12, 161);
            this.uxGroup2.Name = "uxGroup2";
            this.uxGroup2.Size = new System.Drawing.Size(465, 45);
            this.uxGroup2.TabIndex = 1;
            this.uxGroup2.TabStop = false;
            this.uxGroup2.Text = "2) Choose pickup on:";
            this.uxGroup2.EnabledChanged += new System.EventHandler(this.uxGroup2_EnabledChanged);
            // 
            // uxArrival
            // 
            this.uxArrival.AutoSize = true;
            this.uxArrival.Location = new System.Drawing.Point(85, 19);
            this.uxArrival.Name = "uxArrival";
            this.uxArrival.Size = new System.Drawing.Size(55, 17);
            this.uxArrival.TabIndex = 1;
            this.uxArrival.Text = "&Arrival";
            this.uxArrival.UseVisualStyleBackColor = true;
            this.uxArrival.CheckedChanged += new System.EventHandler(this.DepartureArrival_CheckedChanged);
            // 
            // uxDeparture
            // 
            this.uxDeparture.AutoSize = true;
            this.uxDeparture.Location = new System.Drawing.Point(6, 19);
            this.uxDeparture.Name = "uxDeparture";
            this.uxDeparture.Size = new System.Drawing.Size(73, 17);
            this.uxDeparture.TabIndex = 0;
            this.uxDeparture.Text = "&Departure";
            this.uxDeparture.UseVisualStyleBackColor = true;
            this.uxDeparture.CheckedChanged += new System.EventHandler(this.DepartureArrival_CheckedChanged);
            // 
            // uxGroup3
            // 
            this.uxGroup3.Controls.Add(this.uxOneLimo);
            this.uxGroup3.Controls.Add(this.uxTwoLimos);
            this.uxGroup3.Controls.Add(this.uxThreeLimos);
            this.uxGroup3.Enabled = false;
            this.uxGroup3.Location = new System.Drawing.Point(12, 212);
            this.uxGroup3.Name = "uxGroup3";
            this.uxGroup3.Size = new System.Drawing.Size(465, 46);
            this.uxGroup3.TabIndex = 2;
            this.uxGroup3.TabStop = false;
            this.uxGroup3.Text = "3) &Choose number required:";
            // 
            // uxOneLimo
            // 
            this.uxOneLimo.AutoSize = true;
            this.uxOneLimo.Checked = true;
            this.uxOneLimo.Location = new System.Drawing.Point(6, 19);
            this.uxOneLimo.Name = "uxOneLimo";
            this.uxOneLimo.Size = new System.Drawing.Size(56, 17);
            this.uxOneLimo.TabIndex = 0;
            this.uxOneLimo.TabStop = true;
            this.uxOneLimo.Text = "1 Limo";
            this.uxOneLimo.UseVisualStyleBackColor = true;
            this.uxOneLimo.CheckedChanged += new System.EventHandler(this.ShowHideLimoSelectors);
            // 
            // uxTwoLimos
            // 
            this.uxTwoLimos.AutoSize = true;
            this.uxTwoLimos.Location = new System.Drawing.Point(68, 19);
            this.uxTwoLimos.Name = "uxTwoLimos";
            this.uxTwoLimos.Size = new System.Drawing.Size(61, 17);
            this.uxTwoLimos.TabIndex = 1;
            this.uxTwoLimos.Text = "2 Limos";
            this.uxTwoLimos.UseVisualStyleBackColor = true;
            this.uxTwoLimos.CheckedChanged += new System.EventHandler(this.ShowHideLimoSelectors);
            // 
            // uxThreeLimos
            // 
            this.uxThreeLimos.AutoSize = true;
            this.uxThreeLimos.Location = new System.Drawing.Point(135, 19);
            this.uxThreeLimos.Name = "uxThreeLimos";
            this.uxThreeLimos.Size = new System.Drawing.Size(61, 17);
            this.uxThreeLimos.TabIndex = 2;
            this.uxThreeLimos.Text = "3 Limos";
            this.uxThreeLimos.UseVisualStyleBackColor = true;
            this.uxThreeLimos.CheckedChanged += new System.EventHandler(this.ShowHideLimoSelectors);
            // 
            // uxOK
            // 
            this.uxOK.Enabled = false;
            this.uxOK.Location = new System.Drawing.Point(321, 520);
            this.uxOK.Name = "uxOK";
            this.uxOK.Size = new System.Drawing.Size(75, 23);
            this.uxOK.TabIndex = 4;
            this.uxOK.Text = "Submit";
            this.uxOK.UseVisualStyleBackColor = true;
            this.uxOK.Click += new System.EventHandler(this.uxOK_Click);
            // 
            // uxCancel
            // 
            this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancel.Location = new System.Drawing.Point(402, 520);
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Size = new System.Drawing.Size(75, 23);
            this.uxCancel.TabIndex = 5;
            this.uxCancel.Text = "Cancel";
            this.uxCancel.UseVisualStyleBackColor = true;
            this.uxCancel.Click += new System.EventHandler(this.uxCancel_Click);
            // 
            // uxGroup4
            // 
            this.uxGroup4.AutoSize = true;
            this.uxGroup4.Controls.Add(this.uxDetailsLimo3);
            this.uxGroup4.Controls.Add(this.uxDetailsLimo2);
            this.uxGroup4.Controls.Add(this.uxLimo1);
            this.uxGroup4.Controls.Add(this.uxLimo2);
            this.uxGroup4.Controls.Add(this.uxDetailsLimo1);
            this.uxGroup4.Controls.Add(this.uxLimo3);
            this.uxGroup4.Enabled = false;
            this.uxGroup4.Location = new System.Drawing.Point(12, 264);
            this.uxGroup4.Name = "uxGroup4";
            this.uxGroup4.Size = new System.Drawing.Size(465, 250);
            this.uxGroup4.TabIndex = 3;
            this.uxGroup4.TabStop = false;
            this.uxGroup4.Text = "4) Enter Details - one per limo";
            // 
            // uxDetailsLimo3
            // 
            this.uxDetailsLimo3.AddArrival = false;
            this.uxDetailsLimo3.AddDeparture = false;
            this.uxDetailsLimo3.Location = new System.Drawing.Point(6, 42);
            this.uxDetailsLimo3.Name = "uxDetailsLimo3";
            this.uxDetailsLimo3.Size = new System.Drawing.Size(438, 189);
            this.uxDetailsLimo3.TabIndex = 5;
            this.uxDetailsLimo3.Visible = false;
            // 
            // uxDetailsLimo2
            // 
            this.uxDetailsLimo2.AddArrival = false;
            this.uxDetailsLimo2.AddDeparture = false;
            this.uxDetailsLimo2.Location = new System.Drawing.Point(6, 42);
            this.uxDetailsLimo2.Name = "uxDetailsLimo2";
            this.uxDetailsLimo2.Size = new System.Drawing.Size(438, 189);
            this.uxDetailsLimo2.TabIndex = 4;
            this.uxDetailsLimo2.Visible = false;
            // 
            // uxLimo1
            // 
            this.uxLimo1.AutoSize = true;
            this.uxLimo1.Checked = true;
            this.uxLimo1.Location = new System.Drawing.Point(6, 19);
            this.uxLimo1.Name = "uxLimo1";
            this.uxLimo1.Size = new System.Drawing.Size(63, 17);
            this.uxLimo1.TabIndex = 0;
            this.uxLimo1.TabStop = true;
            this.uxLimo1.Text = "Limo #&1";
            this.uxLimo1.UseVisualStyleBackColor = true;
            this.uxLimo1.CheckedChanged += new System.EventHandler(this.ShowHideLimoDetails);
            // 
            // uxLimo2
            // 
            this.uxLimo2.AutoSize = true;
            this.uxLimo2.Enabled = false;
            this.uxLimo2.Location = new System.Drawing.Point(75, 19);
            this.uxLimo2.Name = "uxLimo2";
            this.uxLimo2.Size = new System.Drawing.Size(63, 17);
            this.uxLimo2.TabIndex = 1;
            this.uxLimo2.Text = "Limo #&2";
            this.uxLimo2.UseVisualStyleBackColor = true;
            this.uxLimo2.CheckedChanged += new System.EventHandler(this.ShowHideLimoDetails);
            // 
            // uxDetailsLimo1
            // 
            this.uxDetailsLimo1.AddArrival = false;
            this.uxDetailsLimo1.AddDeparture = false;
            this.uxDetailsLimo1.Location = new System.Drawing.Point(6, 42);
            this.uxDetailsLimo1.Name = "uxDetailsLimo1";
            this.uxDetailsLimo1.Size = new System.Drawing.Size(438, 189);
            this.uxDetailsLimo1.TabIndex = 3;
            // 
            // uxLimo3
            // 
            this.uxLimo3.AutoSize = true;
            this.uxLimo3.Enabled = false;
            this.uxLimo3.Location = new System.Drawing.Point(144, 19);
            this.uxLimo3.Name = "uxLimo3";
            this.uxLimo3.Size = new System.Drawing.Size(63, 17);
            this.uxLimo3.TabIndex = 2;
            this.uxLimo3.Text = "Limo #&3";
            this.uxLimo3.UseVisualStyleBackColor = true;
            this.uxLimo3.CheckedChanged += new System.EventHandler(this.ShowHideLimoDetails);
            // 
            // MainForm
            // 
            this.AcceptButton = this.uxOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.uxCancel;
            this.ClientSize = new System.Drawing.Size(490, 551);
            this.Controls.Add(this.uxGroup4);
            this.Controls.Add(this.uxCancel);
            this.Controls.Add(this.uxOK);
            this.Controls.Add(this.uxGroup3);
            this.Controls.Add(this.uxGroup2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Text = "Limo Request";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.uxGroup2.ResumeLayout(false);
            this.uxGroup2.PerformLayout();
            this.uxGroup3.ResumeLayout(false);
            this.uxGroup3.PerformLayout();
            this.uxGroup4.ResumeLayout(false);
            this.uxGroup4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
