using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Fenvato.DocumentConverter
{
    /// <summary>
    /// This is the form class to handle the refund notice setting
    /// </summary>
    public partial class RefundNotice : Form
    {
        /// <summary>
        /// Constructor to handle control actions
        /// </summary>
        public RefundNotice()
        {
            // The settings group and the OK button start disabled and are enabled only by a
            // matching password.
            InitializeComponent();
        }

        /// <summary>
        /// It is the "Set" button click event to handle the authentication 
        /// for modifying the refund notice settings
        /// </summary>
        private void btnSetPassword_Click(object sender, EventArgs e)
        {
            // The match is exact and case-sensitive, with no trimming.
            if (txtPassword.Text.Equals("SETTINGS_PASSWORD_PLACEHOLDER"))
            {
                gbRefundNotice.Enabled = true;
                btnOK.Enabled = true;
            }
            else
            {
                // A wrong password locks the fields and OK again, even after an earlier correct
                // entry, and clears the box for a new try.
                gbRefundNotice.Enabled = false;
                txtPassword.Text = string.Empty;
                txtPassword.Focus();
                btnOK.Enabled = false;
            }
        }

        /// <summary>
        /// It is the click event of "OK" button which is used to save the refund notice settings
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            bool bSuccess = true;
            try
            {
                if (txtTNRow.Text == "" || txtTNStartChar.Text == "" || txtTNCharNum.Text == ""
                    || txtACRowNo.Text == "" || txtACStartChar.Text == "" || txtACCharNum.Text == ""
                    || txtPNRowNo.Text == "" || txtPNStartChar.Text == "" || txtPNCharNum.Text == "")
                {
                    MessageBox.Show("Please provide values for all fields", "Document Converter");
                }
                else if (!TextBoxValidation(txtTNRow.Text.Trim()) || !TextBoxValidation(txtTNStartChar.Text.Trim())
                    || !TextBoxValidation(txtTNCharNum.Text.Trim()) || !TextBoxValidation(txtACRowNo.Text.Trim())
                    || !TextBoxValidation(txtACStartChar.Text.Trim()) || !TextBoxValidation(txtACCharNum.Text.Trim())
                    || !TextBoxValidation(txtPNRowNo.Text.Trim()) || !TextBoxValidation(txtPNStartChar.Text.Trim())
                    || !TextBoxValidation(txtPNCharNum.Text.Trim()))
                {
                    MessageBox.Show("Please provide numeric values for all fields", "Document Converter");
                }
                else
                {
                    if (bSuccess)
                    {
                        // Save Settings
                        bSuccess = RefundNoticeSaveSettings();
                        // If saving fails, the form stays open and keeps the values that were
                        // entered.
                        if (bSuccess)
                        {
                            // The settings are read back after saving so that the values in use
                            // match what was stored. The form closes whatever this returns.
                            bSuccess = DocumentGenerator.Setting.RefundNoticeGetSetting();
                            Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from checking, saving or reloading is shown here, and the form
                // stays open.
                MessageBox.Show(ex.Message, "Document Converter");
            }
        }

        /// <summary>
        /// It is the "Cancel" button click event which is used to close the current window
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// It is the key down event to close the refund notice setting window based on 
        /// the escape key pressed
        /// </summary>
        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the window only while the password box has focus.
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        /// <summary>
        /// It is the refund notice form load method which is used to load the 
        /// refund notice settings and to set the SettingWindowStatus
        /// </summary>
        private void Refund_Notice_Load(object sender, EventArgs e)
        {
            // This is set every time the form loads, before the settings are read.
            DocumentGenerator.Setting.SettingWindowStatus = true;
            LoadRefundNoticeSettings();
        }

        /// <summary>
        /// It is a key press validation for ticket number rowno textbox to allow digits only
        /// </summary>
        private void txtTNRow_KeyPress(object sender, KeyPressEventArgs e)
        {
            string c = e.KeyChar.ToString();
            // Backspace is let through so that digits can still be deleted, since it is not a
            // digit and would otherwise be blocked.
            if (!TextBoxValidation(c) && c != ((char)Keys.Back).ToString())
            {
                // Keys.Cancel is a nonzero enum value, so this converts to true and marks the key
                // as handled, which stops the character from reaching the text box.
                e.Handled = Convert.ToBoolean(Keys.Cancel);
            }
        }

        /// <summary>
        /// It is a key press validation for ticket number startchar textbox to allow numbers only
        /// </summary>
        private void txtTNStartChar_KeyPress(object sender, KeyPressEventArgs e)
        {
            string c = e.KeyChar.ToString();
            if (!TextBoxValidation(c) && c != ((char)Keys.Back).ToString())
            {
                e.Handled = Convert.ToBoolean(Keys.Cancel);
            }
        }

        /// <summary>
        /// It is a key press validation for ticket number charnum textbox to allow numbers only
        /// </summary>
        private void txtTNCharNum_KeyPress(object sender, KeyPressEventArgs e)
        {
            string c = e.KeyChar.ToString();
            if (!TextBoxValidation(c) && c != ((char)Keys.Back).ToString())
            {
                e.Handled = Convert.ToBoolean(Keys.Cancel);
            }
        }

        /// <summary>
        /// It is a key press validation for Airline code rowno textbox to allow numbers only
        /// </summary>
        private void txtACRowNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            string c = e.KeyChar.ToString();
            if (!TextBoxValidation(c) && c != ((char)Keys.Back).ToString())
            {
                e.Handled = Convert.ToBoolean(Keys.Cancel);
            }
        }

        /// <summary>
        /// It is a key press validation for Airline code startchar textbox to allow numbers only
        /// </summary>
        private void txtACStartChar_KeyPress(object sender, KeyPressEventArgs e)
        {
            string c = e.KeyChar.ToString();
            if (!TextBoxValidation(c) && c != ((char)Keys.Back).ToString())
            {
                e.Handled = Convert.ToBoolean(Keys.Cancel);
            }
        }

        /// <summary>
        /// It is a key press validation for Airline code charnum textbox to allow numbers only
        /// </summary>
        private void txtACCharNum_KeyPress(object sender, KeyPressEventArgs e)
        {
            string c = e.KeyChar.ToString();
            if (!TextBoxValidation(c) && c != ((char)Keys.Back).ToString())
            {
                e.Handled = Convert.ToBoolean(Keys.Cancel);
            }
        }

        /// <summary>
        /// It is a key press validation for passenger name rowno textbox to allow numbers only
        /// </summary>
        private void txtPNRowNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            string c = e.KeyChar.ToString();
            if (!TextBoxValidation(c) && c != ((char)Keys.Back).ToString())
            {
                e.Handled = Convert.ToBoolean(Keys.Cancel);
            }
        }

        /// <summary>
        /// It is a key press validation for Passenger Name startchar textbox to allow numbers only
        /// </summary>
        private void txtPNStartChar_KeyPress(object sender, KeyPressEventArgs e)
        {
            string c = e.KeyChar.ToString();
            if (!TextBoxValidation(c) && c != ((char)Keys.Back).ToString())
            {
                e.Handled = Convert.ToBoolean(Keys.Cancel);
            }
        }

        /// <summary>
        /// It is a key press validation for passenger name charnum textbox to allow numbers only
        /// </summary>
        private void txtPNCharNum_KeyPress(object sender, KeyPressEventArgs e)
        {
            string c = e.KeyChar.ToString();
            if (!TextBoxValidation(c) && c != ((char)Keys.Back).ToString())
            {
                e.Handled = Convert.ToBoolean(Keys.Cancel);
            }
        }

        /// <summary>
        /// It is a method to load the saved refund notice settings
        /// </summary>
        private void LoadRefundNoticeSettings()
        {
            bool bSuccess = true;
            bSuccess = DocumentGenerator.Setting.RefundNoticeGetSetting();
            // If reading the settings fails, the boxes stay empty, and OK will then require every
            // field to be filled.
            if (bSuccess)
            {
                // Each stored setting is "start,length,row", so the row is index 2 and not 0; for
                // example "5,10,3" means row 3, from character 5, for 10 characters. Each value
                // must have at least three comma-separated parts or the indexing throws.
                txtTNRow.Text = DocumentGenerator.Setting.TicketNumber.Split(new char[] { ',' })[2].Trim();
                txtTNStartChar.Text = DocumentGenerator.Setting.TicketNumber.Split(new char[] { ',' })[0].Trim();
                txtTNCharNum.Text = DocumentGenerator.Setting.TicketNumber.Split(new char[] { ',' })[1].Trim();
                txtACRowNo.Text = DocumentGenerator.Setting.AirlineCode.Split(new char[] { ',' })[2].Trim();
                txtACStartChar.Text = DocumentGenerator.Setting.AirlineCode.Split(new char[] { ',' })[0].Trim();
                txtACCharNum.Text = DocumentGenerator.Setting.AirlineCode.Split(new char[] { ',' })[1].Trim();
                txtPNRowNo.Text = DocumentGenerator.Setting.PassengerName.Split(new char[] { ',' })[2].Trim();
                txtPNStartChar.Text = DocumentGenerator.Setting.PassengerName.Split(new char[] { ',' })[0].Trim();
                txtPNCharNum.Text = DocumentGenerator.Setting.PassengerName.Split(new char[] { ',' })[1].Trim();
            }
        }

        /// <summary>
        /// It is a method to save the refund notice settings
        /// </summary>
        private bool RefundNoticeSaveSettings()
        {
            bool bSuccess = true;
            // The order start, length, row must match the indexes read back in
            // LoadRefundNoticeSettings; for example start 5, length 10, row 3 is stored as
            // "5,10,3".
            DocumentGenerator.Setting.TicketNumber = txtTNStartChar.Text.Trim() + "," +
                txtTNCharNum.Text.Trim() + "," + txtTNRow.Text.Trim();
            DocumentGenerator.Setting.AirlineCode = txtACStartChar.Text.Trim() + "," +
                txtACCharNum.Text.Trim() + "," + txtACRowNo.Text.Trim();
            DocumentGenerator.Setting.PassengerName = txtPNStartChar.Text.Trim() + "," +
                txtPNCharNum.Text.Trim() + "," + txtPNRowNo.Text.Trim();
            bSuccess = DocumentGenerator.Setting.RefundNoticeSetSetting();
            return bSuccess;
        }

        /// <summary>
        /// It is a method to validate the row no,start char and char num of a particular value
        /// </summary>
        private bool TextBoxValidation(string textValue)
        {
            bool bSetting = true;
            // Between one and three digits with nothing else, which matches the MaxLength of 3 on
            // each box. It is also called with a single keystroke as a string.
            if (Regex.IsMatch(textValue, @"^\d{1,3}$"))
            {
                bSetting = true;
            }
            else
            {
                bSetting = false;
            }
            return bSetting;
        }
    }
}
