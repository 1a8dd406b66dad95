using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fenvato.DocumentConverter
{
    public partial class EmdReceipt : Form
    {
        private Button btnSetPassword;
        private Label lblPassword;
        private TextBox txtPassword;
        private GroupBox gbEmdReceipt;
        private Button btnCancel;
        private Button btnOK; 
        private Label lblNumChar;
        private Label lblStartChar;
        private Label lblRowNo;
        private Label lblPaxName;
        private Label lblAircode;
        private Label lblTicketNum;
        private TextBox txtRecCharNum;
        private TextBox txtRecStartChar;
        private TextBox txtRecRowNo;
        private TextBox txtPaxCharNum;
        private TextBox txtPaxStartChar;
        private TextBox txtPaxRowNo;
        private TextBox txtEmdCharNum;
        private TextBox txtEmdStartChar;
        private TextBox txtEmdRowNo;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnSetPassword = new System.Windows.Forms.Button();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.gbEmdReceipt = new System.Windows.Forms.GroupBox();
            this.txtRecCharNum = new System.Windows.Forms.TextBox();
            this.txtRecStartChar = new System.Windows.Forms.TextBox();
            this.txtRecRowNo = new System.Windows.Forms.TextBox();
            this.txtPaxCharNum = new System.Windows.Forms.TextBox();
            this.txtPaxStartChar = new System.Windows.Forms.TextBox();
            this.txtPaxRowNo = new System.Windows.Forms.TextBox();
            this.txtEmdCharNum = new System.Windows.Forms.TextBox();
            this.txtEmdStartChar = new System.Windows.Forms.TextBox();
            this.txtEmdRowNo = new System.Windows.Forms.TextBox();
            this.lblNumChar = new System.Windows.Forms.Label();
            this.lblStartChar = new System.Windows.Forms.Label();
            this.lblRowNo = new System.Windows.Forms.Label();
            this.lblPaxName = new System.Windows.Forms.Label();
            this.lblAircode = new System.Windows.Forms.Label();
            this.lblTicketNum = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.gbEmdReceipt.SuspendLayout();
            this.SuspendLayout();
            
            this.btnSetPassword.Location = new System.Drawing.Point(184, 10);
            this.btnSetPassword.Name = "btnSetPassword";
            this.btnSetPassword.Size = new System.Drawing.Size(44, 23);
            this.btnSetPassword.TabIndex = 5;
            this.btnSetPassword.Text = "&Set";
            this.btnSetPassword.UseVisualStyleBackColor = true;
            this.btnSetPassword.Click += new System.EventHandler(this.btnSetPassword_Click);
            
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(7, 12);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(56, 13);
            this.lblPassword.TabIndex = 3;
            this.lblPassword.Text = "Password:";
            
            this.txtPassword.Location = new System.Drawing.Point(69, 12);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(100, 20);
            this.txtPassword.TabIndex = 4;
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPassword_KeyDown);
            
            this.gbEmdReceipt.Controls.Add(this.txtRecCharNum);
            this.gbEmdReceipt.Controls.Add(this.txtRecStartChar);
            this.gbEmdReceipt.Controls.Add(this.txtRecRowNo);
            this.gbEmdReceipt.Controls.Add(this.txtPaxCharNum);
            this.gbEmdReceipt.Controls.Add(this.txtPaxStartChar);
            this.gbEmdReceipt.Controls.Add(this.txtPaxRowNo);
            this.gbEmdReceipt.Controls.Add(this.txtEmdCharNum);
            this.gbEmdReceipt.Controls.Add(this.txtEmdStartChar);
            this.gbEmdReceipt.Controls.Add(this.txtEmdRowNo);
            this.gbEmdReceipt.Controls.Add(this.lblNumChar);
            this.gbEmdReceipt.Controls.Add(this.lblStartChar);
            this.gbEmdReceipt.Controls.Add(this.lblRowNo);
            this.gbEmdReceipt.Controls.Add(this.lblPaxName);
            this.gbEmdReceipt.Controls.Add(this.lblAircode);
            this.gbEmdReceipt.Controls.Add(this.lblTicketNum);
            this.gbEmdReceipt.Enabled = false;
            this.gbEmdReceipt.Location = new System.Drawing.Point(10, 48);
            this.gbEmdReceipt.Name = "gbEmdReceipt";
            this.gbEmdReceipt.Size = new System.Drawing.Size(371, 181);
            this.gbEmdReceipt.TabIndex = 6;
            this.gbEmdReceipt.TabStop = false;
            this.gbEmdReceipt.Text = "EMD Receipt";
            
            this.txtRecCharNum.Location = new System.Drawing.Point(285, 125);
            this.txtRecCharNum.MaxLength = 3; 
            this.txtRecCharNum.Name = "txtRecCharNum";
            this.txtRecCharNum.Size = new System.Drawing.Size(32, 20);
            this.txtRecCharNum.TabIndex = 14;
            this.txtRecCharNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPNCharNum_KeyPress);
            
            this.txtRecStartChar.Location = new System.Drawing.Point(204, 124);
            this.txtRecStartChar.MaxLength = 3; 
            this.txtRecStartChar.Name = "txtRecStartChar";
            this.txtRecStartChar.Size = new System.Drawing.Size(32, 20);
            this.txtRecStartChar.TabIndex = 13;
            this.txtRecStartChar.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPNStartChar_KeyPress);
            
            this.txtRecRowNo.Location = new System.Drawing.Point(127, 124);
            this.txtRecRowNo.MaxLength = 3;
            this.txtRecRowNo.Name = "txtRecRowNo";
            this.txtRecRowNo.Size = new System.Drawing.Size(32, 20);
            this.txtRecRowNo.TabIndex = 12;
            this.txtRecRowNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPNRowNo_KeyPress);

            this.txtPaxCharNum.Location = new System.Drawing.Point(285, 93);
            this.txtPaxCharNum.MaxLength = 3; 
            this.txtPaxCharNum.Name = "txtPaxCharNum";
            this.txtPaxCharNum.Size = new System.Drawing.Size(32, 20);
            this.txtPaxCharNum.TabIndex = 11;
            this.txtPaxCharNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtACCharNum_KeyPress);
            
            this.txtPaxStartChar.Location = new System.Drawing.Point(204, 92);
            this.txtPaxStartChar.MaxLength = 3; 
            this.txtPaxStartChar.Name = "txtPaxStartChar";
            this.txtPaxStartChar.Size = new System.Drawing.Size(32, 20);
            this.txtPaxStartChar.TabIndex = 10;
            this.txtPaxStartChar.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtACStartChar_KeyPress);

            this.txtPaxRowNo.Location = new System.Drawing.Point(127, 92);
            this.txtPaxRowNo.MaxLength = 3;
            this.txtPaxRowNo.Name = "txtPaxRowNo";
            this.txtPaxRowNo.Size = new System.Drawing.Size(32, 20);
            this.txtPaxRowNo.TabIndex = 9;
            this.txtPaxRowNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtACRowNo_KeyPress);

            this.txtEmdCharNum.Location = new System.Drawing.Point(285, 61);
            this.txtEmdCharNum.MaxLength = 3; 
            this.txtEmdCharNum.Name = "txtEmdCharNum";
            this.txtEmdCharNum.Size = new System.Drawing.Size(32, 20);
            this.txtEmdCharNum.TabIndex = 8;
            this.txtEmdCharNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTNCharNum_KeyPress);
            
            this.txtEmdStartChar.Location = new System.Drawing.Point(204, 60);
            this.txtEmdStartChar.MaxLength = 3; 
            this.txtEmdStartChar.Name = "txtEmdStartChar";
            this.txtEmdStartChar.Size = new System.Drawing.Size(32, 20);
            this.txtEmdStartChar.TabIndex = 7;
            this.txtEmdStartChar.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTNStartChar_KeyPress);

            this.txtEmdRowNo.Location = new System.Drawing.Point(127, 60);
            this.txtEmdRowNo.MaxLength = 3;
            this.txtEmdRowNo.Name = "txtEmdRowNo";
            this.txtEmdRowNo.Size = new System.Drawing.Size(32, 20);
            this.txtEmdRowNo.TabIndex = 6;
            this.txtEmdRowNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTNRow_KeyPress);

            this.lblNumChar.AutoSize = true;
            this.lblNumChar.Location = new System.Drawing.Point(272, 32);
            this.lblNumChar.Name = "lblNumChar";
            this.lblNumChar.Size = new System.Drawing.Size(90, 13);
            this.lblNumChar.TabIndex = 5;
            this.lblNumChar.Text = "No. of Characters";

            this.lblStartChar.AutoSize = true;
            this.lblStartChar.Location = new System.Drawing.Point(174, 32);
            this.lblStartChar.Name = "lblStartChar";
            this.lblStartChar.Size = new System.Drawing.Size(92, 13);
            this.lblStartChar.TabIndex = 4;
            this.lblStartChar.Text = "Starting Character";
            
            this.lblRowNo.AutoSize = true;
            this.lblRowNo.Location = new System.Drawing.Point(119, 32);
            this.lblRowNo.Name = "lblRowNo";
            this.lblRowNo.Size = new System.Drawing.Size(49, 13);
            this.lblRowNo.TabIndex = 3;
            this.lblRowNo.Text = "Row No.";
            
            this.lblPaxName.AutoSize = true;
            this.lblPaxName.Location = new System.Drawing.Point(6, 125);
            this.lblPaxName.Name = "lblPaxName";
            this.lblPaxName.Size = new System.Drawing.Size(81, 13);
            this.lblPaxName.TabIndex = 2;
            this.lblPaxName.Text = "Record Locator";
            
            this.lblAircode.AutoSize = true;
            this.lblAircode.Location = new System.Drawing.Point(6, 94);
            this.lblAircode.Name = "lblAircode";
            this.lblAircode.Size = new System.Drawing.Size(88, 13);
            this.lblAircode.TabIndex = 1;
            this.lblAircode.Text = "Passenger Name";
            
            this.lblTicketNum.AutoSize = true;
            this.lblTicketNum.Location = new System.Drawing.Point(6, 63);
            this.lblTicketNum.Name = "lblTicketNum";
            this.lblTicketNum.Size = new System.Drawing.Size(71, 13);
            this.lblTicketNum.TabIndex = 0;
            this.lblTicketNum.Text = "EMD Number";

            this.btnCancel.Location = new System.Drawing.Point(333, 235);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(48, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(279, 235);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(48, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(393, 265);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gbEmdReceipt);
            this.Controls.Add(this.btnSetPassword);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EmdReceipt";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EMD Receipt";
            this.Load += new System.EventHandler(this.Emd_Receipt_Load);
            this.gbEmdReceipt.ResumeLayout(false);
            this.gbEmdReceipt.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
