/*
 * Edits where three fields of an EMD receipt sit in the source text: EMD number, passenger name
 * and record locator, each given as a row, a starting character and a character count. The form
 * opens locked, and the correct password plus Set enables the group box and OK. On load, current
 * values come from Setting and each comma string is split into three boxes. On OK, every box must
 * hold one to three digits; the values are joined back into comma strings, saved through Setting
 * and reloaded before the form closes.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Fenvato.DocumentGenerator;

namespace Fenvato.DocumentConverter
{
    public partial class EmdReceipt : Form
    {
        public EmdReceipt()
        {
            InitializeComponent();
        }
       
        /// <summary>
        /// A wrong entry clears the box, returns focus to it and locks the group box and OK again,
        /// so a failed second try undoes an earlier unlock.
        /// </summary>
        private void btnSetPassword_Click(object sender, EventArgs e)
        {
            if (txtPassword.Text.Equals("ELSAVAN"))
            {
                gbEmdReceipt.Enabled = true;
                btnOK.Enabled = true;
            }
            else
            {
                gbEmdReceipt.Enabled = false;
                txtPassword.Text = string.Empty;
                txtPassword.Focus();
                btnOK.Enabled = false;
            }
        }

        /// <summary>
        /// Checks run in order: empty fields first, then digit format, so the empty-field message
        /// wins even when other boxes hold letters. Any exception from saving or reloading is shown
        /// in a message box.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtEmdCharNum != null && (txtEmdRowNo.Text == "" || txtEmdStartChar.Text == "" || txtEmdCharNum.Text == ""
                    || txtPaxRowNo.Text == "" || txtPaxStartChar.Text == "" || txtPaxCharNum.Text == ""
                    || txtRecRowNo.Text == "" || txtRecStartChar.Text == "" || txtRecCharNum.Text == ""))
                {
                    MessageBox.Show("Please provide values for all fields","Document Converter");
                }
                else if (!TextBoxValidation())
                {
                    MessageBox.Show("Please provide numeric values for all fields","Document Converter");
                }
                else
                {
                    // If the save reports false, the form stays open with the user's values. On
                    // success the settings are read back from storage before closing.
                    var res = EmdReceiptSaveSettings();
                    if (!res)
                        return;
                    Setting.EmdReceiptGetSetting();
                    Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,"Document Converter");
            }
        }
        
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Escape here closes the form without saving anything.
        /// </summary>
        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }
        private void Emd_Receipt_Load(object sender, EventArgs e)
        {
            // The status flag is set before the values are loaded.
            Setting.SettingWindowStatus = true;
            LoadEmdReceiptSettings();
        }
        
        private void txtTNRow_KeyPress(object sender, KeyPressEventArgs e)
        {
            ValidateData(e);
        }

        private void txtTNStartChar_KeyPress(object sender, KeyPressEventArgs e)
        {
            ValidateData(e);
        }

        private void txtTNCharNum_KeyPress(object sender, KeyPressEventArgs e)
        {
            ValidateData(e);
        }

        private void txtACRowNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            ValidateData(e);
        }

        private void txtACStartChar_KeyPress(object sender, KeyPressEventArgs e)
        {
            ValidateData(e);
        }

        private void txtACCharNum_KeyPress(object sender, KeyPressEventArgs e)
        {
            ValidateData(e);
        }

        private void txtPNRowNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            ValidateData(e);
        }

        private void txtPNStartChar_KeyPress(object sender, KeyPressEventArgs e)
        {
            ValidateData(e);
        }

        private void txtPNCharNum_KeyPress(object sender, KeyPressEventArgs e)
        {
            ValidateData(e);
        }

        /// <summary>
        /// Each stored string is read as start,count,row. For example "5,10,2" gives row 2, start 5
        /// and count 10. A string with fewer than two commas makes the index 2 lookup throw, and
        /// the Load handler does not catch it.
        /// </summary>
        private void LoadEmdReceiptSettings()
        {
            Setting.EmdReceiptGetSetting();

            txtEmdRowNo.Text = Setting.EMDNumber.Split(',')[2].Trim();
            txtEmdStartChar.Text = Setting.EMDNumber.Split(',')[0].Trim();
            txtEmdCharNum.Text = Setting.EMDNumber.Split(',')[1].Trim();
            txtPaxRowNo.Text = Setting.EMDPassengerName.Split(',')[2].Trim();
            txtPaxStartChar.Text = Setting.EMDPassengerName.Split(',')[0].Trim();
            txtPaxCharNum.Text = Setting.EMDPassengerName.Split(',')[1].Trim();
            txtRecRowNo.Text = Setting.RecordLocator.Split(',')[2].Trim();
            txtRecStartChar.Text = Setting.RecordLocator.Split(',')[0].Trim();
            txtRecCharNum.Text = Setting.RecordLocator.Split(',')[1].Trim();
             
        }
        /// <summary>
        /// Runs for key presses in all nine number boxes. A character passes only if it is a single
        /// digit or backspace; anything else is marked handled so it never reaches the box.
        /// Together with MaxLength 3, typed input stays at three digits at most.
        /// </summary>
        private static void ValidateData(KeyPressEventArgs e)
        {
            string tstring = e.KeyChar.ToString();
            if (!TextBoxValidation(tstring) && tstring != "\b")
            {
                // Keys.Cancel has a nonzero value, so this converts to true.
                e.Handled = Convert.ToBoolean(Keys.Cancel);
            }
        }

        /// <summary>
        /// Writes each string in the order start, count, row, matching the indexes
        /// LoadEmdReceiptSettings reads back. Changing one order without the other swaps the
        /// fields. Returns whatever the store reports.
        /// </summary>
        private bool EmdReceiptSaveSettings()
        {
            Setting.EMDNumber = txtEmdStartChar.Text.Trim() + "," + txtEmdCharNum.Text.Trim() + "," +
                                txtEmdRowNo.Text.Trim();
            Setting.EMDPassengerName = txtPaxStartChar.Text.Trim()+ "," + txtPaxCharNum.Text.Trim() + "," +
                                        txtPaxRowNo.Text.Trim();
            Setting.RecordLocator = txtRecStartChar.Text.Trim() + "," + txtRecCharNum.Text.Trim() + "," +
                                      txtRecRowNo.Text.Trim();

            var res = Setting.EmdReceiptSetSetting();
            return res;          
        }

        /// <summary>
        /// Tests one typed character at a time for ValidateData.
        /// </summary>
        private static bool TextBoxValidation(string textValue)
        {
            var isNum = Regex.IsMatch(textValue, @"^\d{1,3}$");
            return isNum;
        }

        /// <summary>
        /// Re-checks the full trimmed text of all nine boxes, since text can reach them without
        /// typing, for example by pasting. Stops at the first box that is not one to three digits.
        /// A value such as "0" passes, so zero is accepted.
        /// </summary>
        private bool TextBoxValidation()
        {
            if (!Regex.IsMatch(txtEmdRowNo.Text.Trim(), @"^\d{1,3}$")) return false;
            if (!Regex.IsMatch(txtEmdStartChar.Text.Trim(), @"^\d{1,3}$")) return false;
            if (!Regex.IsMatch(txtEmdCharNum.Text.Trim(), @"^\d{1,3}$")) return false;
            if (!Regex.IsMatch(txtPaxRowNo.Text.Trim(), @"^\d{1,3}$")) return false;
            if (!Regex.IsMatch(txtPaxStartChar.Text.Trim(), @"^\d{1,3}$")) return false;
            if (!Regex.IsMatch(txtPaxCharNum.Text.Trim(), @"^\d{1,3}$")) return false;
            if (!Regex.IsMatch(txtRecRowNo.Text.Trim(), @"^\d{1,3}$")) return false;
            if (!Regex.IsMatch(txtRecStartChar.Text.Trim(), @"^\d{1,3}$")) return false;
            if (!Regex.IsMatch(txtRecCharNum.Text.Trim(), @"^\d{1,3}$")) return false;
            return true;
        }
    }
}
