namespace Fenvato.LimoBooking
{
    partial class DetailsControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uxNameLabel = new System.Windows.Forms.Label();
            this.uxPhone = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.uxDepartureAddress = new System.Windows.Forms.TextBox();
            this.uxDepartureAddressLabel = new System.Windows.Forms.Label();
            this.uxDepartureTimeLabel = new System.Windows.Forms.Label();
            this.uxDepartureLabel = new System.Windows.Forms.Label();
            this.uxDepartureTime = new System.Windows.Forms.DateTimePicker();
            this.uxDepartureInfoLabel = new System.Windows.Forms.Label();
            this.uxDepartureInfo = new System.Windows.Forms.TextBox();
            this.uxArrivalInfo = new System.Windows.Forms.TextBox();
            this.uxArrivalInfoLabel = new System.Windows.Forms.Label();
            this.uxArrivalTime = new System.Windows.Forms.DateTimePicker();
            this.uxArrivalLabel = new System.Windows.Forms.Label();
            this.uxArrivalTimeLabel = new System.Windows.Forms.Label();
            this.uxArrivalAddress = new System.Windows.Forms.TextBox();
            this.uxArrivalAddressLabel = new System.Windows.Forms.Label();
            this.uxName = new System.Windows.Forms.TextBox();
            this.uxArrivalCharacters = new System.Windows.Forms.Label();
            this.uxDepartureCharacters = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // uxNameLabel
            // 
            this.uxNameLabel.AutoSize = true;
            this.uxNameLabel.Location = new System.Drawing.Point(3, 6);
            this.uxNameLabel.Name = "uxNameLabel";
            this.uxNameLabel.Size = new System.Drawing.Size(38, 13);
            this.uxNameLabel.TabIndex = 0;
            this.uxNameLabel.Text = "Name:";
            // 
            // uxPhone
            // 
            this.uxPhone.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.uxPhone.Location = new System.Drawing.Point(276, 3);
            this.uxPhone.Name = "uxPhone";
            this.uxPhone.Size = new System.Drawing.Size(113, 20);
            this.uxPhone.TabIndex = 3;
            this.uxPhone.TextChanged += new System.EventHandler(this.UpdateCharacters);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(229, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Phone:";
            // 
            // uxDepartureAddress
            // 
            this.uxDepartureAddress.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.uxDepartureAddress.Location = new System.Drawing.Point(54, 60);
            this.uxDepartureAddress.Name = "uxDepartureAddress";
            this.uxDepartureAddress.Size = new System.Drawing.Size(335, 20);
            this.uxDepartureAddress.TabIndex = 6;
            this.uxDepartureAddress.TextChanged += new System.EventHandler(this.UpdateCharacters);
            // 
            // uxDepartureAddressLabel
            // 
            this.uxDepartureAddressLabel.AutoSize = true;
            this.uxDepartureAddressLabel.Location = new System.Drawing.Point(3, 60);
            this.uxDepartureAddressLabel.Name = "uxDepartureAddressLabel";
            this.uxDepartureAddressLabel.Size = new System.Drawing.Size(48, 13);
            this.uxDepartureAddressLabel.TabIndex = 5;
            this.uxDepartureAddressLabel.Text = "Address:";
            // 
            // uxDepartureTimeLabel
            // 
            this.uxDepartureTimeLabel.AutoSize = true;
            this.uxDepartureTimeLabel.Location = new System.Drawing.Point(3, 86);
            this.uxDepartureTimeLabel.Name = "uxDepartureTimeLabel";
            this.uxDepartureTimeLabel.Size = new System.Drawing.Size(33, 13);
            this.uxDepartureTimeLabel.TabIndex = 7;
            this.uxDepartureTimeLabel.Text = "Time:";
            // 
            // uxDepartureLabel
            // 
            this.uxDepartureLabel.AutoSize = true;
            this.uxDepartureLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uxDepartureLabel.Location = new System.Drawing.Point(3, 40);
            this.uxDepartureLabel.Name = "uxDepartureLabel";
            this.uxDepartureLabel.Size = new System.Drawing.Size(110, 13);
            this.uxDepartureLabel.TabIndex = 4;
            this.uxDepartureLabel.Text = "Departure Pick-up";
            // 
            // uxDepartureTime
            // 
            this.uxDepartureTime.CustomFormat = "HH:mm";
            this.uxDepartureTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.uxDepartureTime.Location = new System.Drawing.Point(54, 86);
            this.uxDepartureTime.Name = "uxDepartureTime";
            this.uxDepartureTime.ShowUpDown = true;
            this.uxDepartureTime.Size = new System.Drawing.Size(86, 20);
            this.uxDepartureTime.TabIndex = 8;
            this.uxDepartureTime.Value = new System.DateTime(2008, 12, 17, 0, 0, 0, 0);
            this.uxDepartureTime.ValueChanged += new System.EventHandler(this.uxDepartureTime_ValueChanged);
            // 
            // uxDepartureInfoLabel
            // 
            this.uxDepartureInfoLabel.AutoSize = true;
            this.uxDepartureInfoLabel.Location = new System.Drawing.Point(148, 89);
            this.uxDepartureInfoLabel.Name = "uxDepartureInfoLabel";
            this.uxDepartureInfoLabel.Size = new System.Drawing.Size(28, 13);
            this.uxDepartureInfoLabel.TabIndex = 9;
            this.uxDepartureInfoLabel.Text = "Info:";
            // 
            // uxDepartureInfo
            // 
            this.uxDepartureInfo.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.uxDepartureInfo.Location = new System.Drawing.Point(182, 86);
            this.uxDepartureInfo.Name = "uxDepartureInfo";
            this.uxDepartureInfo.Size = new System.Drawing.Size(207, 20);
            this.uxDepartureInfo.TabIndex = 10;
            this.uxDepartureInfo.TextChanged += new System.EventHandler(this.UpdateCharacters);
            // 
            // uxArrivalInfo
            // 
            this.uxArrivalInfo.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.uxArrivalInfo.Location = new System.Drawing.Point(182, 158);
            this.uxArrivalInfo.Name = "uxArrivalInfo";
            this.uxArrivalInfo.Size = new System.Drawing.Size(207, 20);
            this.uxArrivalInfo.TabIndex = 17;
            this.uxArrivalInfo.TextChanged += new System.EventHandler(this.UpdateCharacters);
            // 
            // uxArrivalInfoLabel
            // 
            this.uxArrivalInfoLabel.AutoSize = true;
            this.uxArrivalInfoLabel.Location = new System.Drawing.Point(148, 161);
            this.uxArrivalInfoLabel.Name = "uxArrivalInfoLabel";
            this.uxArrivalInfoLabel.Size = new System.Drawing.Size(28, 13);
            this.uxArrivalInfoLabel.TabIndex = 16;
            this.uxArrivalInfoLabel.Text = "Info:";
            // 
            // uxArrivalTime
            // 
            this.uxArrivalTime.CustomFormat = "HH:mm";
            this.uxArrivalTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.uxArrivalTime.Location = new System.Drawing.Point(54, 158);
            this.uxArrivalTime.Name = "uxArrivalTime";
            this.uxArrivalTime.ShowUpDown = true;
            this.uxArrivalTime.Size = new System.Drawing.Size(86, 20);
            this.uxArrivalTime.TabIndex = 15;
            this.uxArrivalTime.Value = new System.DateTime(2008, 12, 12, 12, 0, 0, 0);
            // 
            // uxArrivalLabel
            // 
            this.uxArrivalLabel.AutoSize = true;
            this.uxArrivalLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uxArrivalLabel.Location = new System.Drawing.Point(3, 112);
            this.uxArrivalLabel.Name = "uxArrivalLabel";
            this.uxArrivalLabel.Size = new System.Drawing.Size(93, 13);
            this.uxArrivalLabel.TabIndex = 11;
            this.uxArrivalLabel.Text = "Arrival Drop-off";
            // 
            // uxArrivalTimeLabel
            // 
            this.uxArrivalTimeLabel.AutoSize = true;
            this.uxArrivalTimeLabel.Location = new System.Drawing.Point(3, 158);
            this.uxArrivalTimeLabel.Name = "uxArrivalTimeLabel";
            this.uxArrivalTimeLabel.Size = new System.Drawing.Size(33, 13);
            this.uxArrivalTimeLabel.TabIndex = 14;
            this.uxArrivalTimeLabel.Text = "Time:";
            // 
            // uxArrivalAddress
            // 
            this.uxArrivalAddress.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.uxArrivalAddress.Location = new System.Drawing.Point(54, 132);
            this.uxArrivalAddress.Name = "uxArrivalAddress";
            this.uxArrivalAddress.Size = new System.Drawing.Size(335, 20);
            this.uxArrivalAddress.TabIndex = 13;
            this.uxArrivalAddress.TextChanged += new System.EventHandler(this.UpdateCharacters);
            // 
            // uxArrivalAddressLabel
            // 
            this.uxArrivalAddressLabel.AutoSize = true;
            this.uxArrivalAddressLabel.Location = new System.Drawing.Point(3, 132);
            this.uxArrivalAddressLabel.Name = "uxArrivalAddressLabel";
            this.uxArrivalAddressLabel.Size = new System.Drawing.Size(48, 13);
            this.uxArrivalAddressLabel.TabIndex = 12;
            this.uxArrivalAddressLabel.Text = "Address:";
            // 
            // uxName
            // 
            this.uxName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.uxName.Location = new System.Drawing.Point(47, 3);
            this.uxName.Name = "uxName";
            this.uxName.Size = new System.Drawing.Size(176, 20);
            this.uxName.TabIndex = 1;
            this.uxName.TextChanged += new System.EventHandler(this.UpdateCharacters);
            // 
            // uxArrivalCharacters
            // 
            this.uxArrivalCharacters.Location = new System.Drawing.Point(148, 112);
            this.uxArrivalCharacters.Name = "uxArrivalCharacters";
            this.uxArrivalCharacters.Size = new System.Drawing.Size(241, 17);
            this.uxArrivalCharacters.TabIndex = 19;
            this.uxArrivalCharacters.Text = "(74 characters left)";
            this.uxArrivalCharacters.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // uxDepartureCharacters
            // 
            this.uxDepartureCharacters.Location = new System.Drawing.Point(148, 40);
            this.uxDepartureCharacters.Name = "uxDepartureCharacters";
            this.uxDepartureCharacters.Size = new System.Drawing.Size(241, 17);
            this.uxDepartureCharacters.TabIndex = 20;
            this.uxDepartureCharacters.Text = "(74 characters left)";
            this.uxDepartureCharacters.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // DetailsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxDepartureCharacters);
            this.Controls.Add(this.uxArrivalCharacters);
            this.Controls.Add(this.uxName);
            this.Controls.Add(this.uxArrivalInfo);
            this.Controls.Add(this.uxArrivalInfoLabel);
            this.Controls.Add(this.uxArrivalTime);
            this.Controls.Add(this.uxArrivalLabel);
            this.Controls.Add(this.uxArrivalTimeLabel);
            this.Controls.Add(this.uxArrivalAddress);
            this.Controls.Add(this.uxArrivalAddressLabel);
            this.Controls.Add(this.uxDepartureInfo);
            this.Controls.Add(this.uxDepartureInfoLabel);
            this.Controls.Add(this.uxDepartureTime);
            this.Controls.Add(this.uxDepartureLabel);
            this.Controls.Add(this.uxDepartureTimeLabel);
            this.Controls.Add(this.uxDepartureAddress);
            this.Controls.Add(this.uxDepartureAddressLabel);
            this.Controls.Add(this.uxPhone);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.uxNameLabel);
            this.Name = "DetailsControl";
            this.Size = new System.Drawing.Size(407, 192);
            this.Load += new System.EventHandler(this.DetailsControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.Label uxNameLabel;
        internal System.Windows.Forms.TextBox uxPhone;
        internal System.Windows.Forms.Label label2;
        internal System.Windows.Forms.TextBox uxDepartureAddress;
        internal System.Windows.Forms.Label uxDepartureAddressLabel;
        internal System.Windows.Forms.Label uxDepartureTimeLabel;
        internal System.Windows.Forms.Label uxDepartureLabel;
        internal System.Windows.Forms.DateTimePicker uxDepartureTime;
        internal System.Windows.Forms.Label uxDepartureInfoLabel;
        internal System.Windows.Forms.TextBox uxDepartureInfo;
        internal System.Windows.Forms.TextBox uxArrivalInfo;
        internal System.Windows.Forms.Label uxArrivalInfoLabel;
        internal System.Windows.Forms.DateTimePicker uxArrivalTime;
        internal System.Windows.Forms.Label uxArrivalLabel;
        internal System.Windows.Forms.Label uxArrivalTimeLabel;
        internal System.Windows.Forms.TextBox uxArrivalAddress;
        internal System.Windows.Forms.Label uxArrivalAddressLabel;
        internal System.Windows.Forms.TextBox uxName;
        private System.Windows.Forms.Label uxArrivalCharacters;
        private System.Windows.Forms.Label uxDepartureCharacters;
    }
}
