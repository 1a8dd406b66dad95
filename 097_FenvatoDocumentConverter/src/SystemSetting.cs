/*
 * Shows and edits the converter's stored settings on a password-gated form, using the static
 * members of Setting as the shared store. On load the form marks Setting.SettingWindowStatus true
 * and copies Setting's values into its controls; closing the form resets that flag. The path and
 * format controls stay disabled until the password button matches a fixed string. OK then checks
 * the scan frequency, writes every control back into Setting, persists it with SetSetting and
 * re-reads it with GetSetting before closing.
 */
using System;
using System.Windows.Forms;
using Fenvato.DocumentGenerator;

namespace Fenvato.DocumentConverter
{
    public partial class SystemSetting : Form
    {
        public SystemSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Unlocks the path group, the other-settings group and OK only on an exact, case-sensitive
        /// match; any other input locks them again and clears the box, so a wrong second try
        /// re-hides a form that was already unlocked.
        /// </summary>
        private void btnSetPassword_Click(object sender, EventArgs e)
        {
            if (txtPassword.Text.Equals("SETTINGS_PASSWORD_PLACEHOLDER"))
            {
                gbFilePath.Enabled = true;
                gbOthers.Enabled = true;
                btnOK.Enabled = true;
            }
            else
            {
                gbFilePath.Enabled = false;
                gbOthers.Enabled = false;
                txtPassword.Text = string.Empty;
                txtPassword.Focus();
                btnOK.Enabled = false;
            }
        }

        /// <summary>
        /// Runs the steps in order and stops at the first false: validate frequency, save, reload.
        /// Any exception, including an Enum.Parse failure inside SaveSettings, is shown as a
        /// message and leaves the form open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                bool IsValid = CheckScanFrequencyValue();
                if (!IsValid)
                    return;

                IsValid = SaveSettings();

                if (!IsValid)
                    return;

                // Re-reading after the save loads Setting with the values just persisted; the
                // returned flag is not checked before closing.
                IsValid = Setting.GetSetting();
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Document Converter");
            }
        }

        /// <summary>
        /// Returns true only for a positive integer. "15" passes; "0" or "-1" return false with no
        /// message, so OK silently does nothing; "" asks for a value; "ab" throws in
        /// Convert.ToInt32 and lands in the catch. The box's MaxLength of 2 caps accepted values at
        /// 99.
        /// </summary>
        private bool CheckScanFrequencyValue()
        {
            try
            {
                if (txtScanFrequency.Text.Length != 0)
                {
                    if (Convert.ToInt32(txtScanFrequency.Text) > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    MessageBox.Show("Please enter Scan Frequency", "Basic System Settings");
                    txtScanFrequency.Focus();
                    return false;
                }
            }
            catch 
            {
                MessageBox.Show("Please enter an interger", "Basic System Settings");
                txtScanFrequency.Focus();
                return false;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The flag is set before LoadSettings so it is already true even if loading throws.
        /// </summary>
        private void SystemSetting_Load(object sender, EventArgs e)
        {
            Setting.SettingWindowStatus = true;
            LoadSettings();
        }

        /// <summary>
        /// Resets the open-window flag and closes the form.
        /// </summary>
        private void UnloadForm(object sender, FormClosedEventArgs e)
        {
            Setting.SettingWindowStatus = false;
            this.Close();
        }
        
        private void btnLogo_Click(object sender, EventArgs e)
        {

            // RestoreDirectory puts the process's current directory back after the dialog, so
            // later relative paths are unaffected by browsing.
            openFileDialog1.InitialDirectory = System.Environment.CurrentDirectory;
            openFileDialog1.RestoreDirectory = true;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txtPsgerRecieptLogo.Text = openFileDialog1.FileName;
            }
        }

        private void btnLogDirectiry_Click(object sender, EventArgs e)
        {
            if (fbLogDirectory.ShowDialog() == DialogResult.OK)
            {
                txtLog.Text = fbLogDirectory.SelectedPath;
            }
        }

        private void btnMIRArchiveDirectory_Click(object sender, EventArgs e)
        {
            if (fbMIRArchiveDirectory.ShowDialog() == DialogResult.OK)
            {
                txtInputDirectory.Text = fbMIRArchiveDirectory.SelectedPath;
            }
        }

        private void btnOutputDirectory_Click(object sender, EventArgs e)
        {
            if (fbOutputDirectory.ShowDialog() == DialogResult.OK)
            {
                txtOutputDirectory.Text = fbOutputDirectory.SelectedPath;
            }
        }

        private void btnInputMIRDirectory_Click(object sender, EventArgs e)
        {
            if (fbInputMIRDirectory.ShowDialog() == DialogResult.OK)
            {
                txtInputDcDirectory.Text = fbInputMIRDirectory.SelectedPath;
            }
        }

        /// <summary>
        /// Fires for OK, Cancel and Escape closes alike, so the flag set in SystemSetting_Load is
        /// always cleared on close.
        /// </summary>
        private void SystemSetting_FormClosed(object sender, FormClosedEventArgs e)
        {
            Setting.SettingWindowStatus = false;
        }

        /// <summary>
        /// Escape closes the form even before the password is entered, with nothing saved.
        /// </summary>
        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void btnUnconvertedMIRDir_Click(object sender, EventArgs e)
        {
            if (fbUnconvertedFile.ShowDialog() == DialogResult.OK)
            {
                txtItineraryDirectory.Text = fbUnconvertedFile.SelectedPath;
            }
        }

        /// <summary>
        /// Copies every control into Setting, then persists it; the return value is SetSetting's
        /// result.
        /// </summary>
        private bool SaveSettings()
        {
            bool IsValid = true;
            Setting.InputDCDirectory = txtInputDcDirectory.Text;
            Setting.OutputDirectory = txtOutputDirectory.Text;
            Setting.InputDirectory = txtInputDirectory.Text;
            Setting.LogDirectory = txtLog.Text;
            Setting.UnconverterMIRDirectory = txtItineraryDirectory.Text;
            Setting.LogoPath = txtPsgerRecieptLogo.Text;
            Setting.ViewTrip = txtViewTrip.Text;
            Setting.URL = txtURL.Text;
            // Enum.Parse needs the combo text to name a FileFormat member; a list with no
            // selection has empty text, which throws, and the fields assigned above keep their new
            // values while SetSetting is never reached.
            Setting.AgentCoupon = (EnumDocumentConverter.FileFormat)Enum.Parse(typeof(EnumDocumentConverter.FileFormat), cmbAgentCoupon.Text);
            Setting.PaxReceipt = (EnumDocumentConverter.FileFormat)Enum.Parse(typeof(EnumDocumentConverter.FileFormat), cmbPaxReceipt.Text);
            Setting.CCCF = (EnumDocumentConverter.FileFormat)Enum.Parse(typeof(EnumDocumentConverter.FileFormat), cmbCCCF.Text);
            Setting.Refund = (EnumDocumentConverter.FileFormat)Enum.Parse(typeof(EnumDocumentConverter.FileFormat), cmbRefund.Text);
            Setting.AuditCoupon = (EnumDocumentConverter.FileFormat)Enum.Parse(typeof(EnumDocumentConverter.FileFormat), cmdAudit.Text);
            Setting.ExchangeAuthorization = (EnumDocumentConverter.FileFormat)Enum.Parse(typeof(EnumDocumentConverter.FileFormat), cmbExchangeAuthorization.Text);
            Setting.RefundAuthorization = (EnumDocumentConverter.FileFormat)Enum.Parse(typeof(EnumDocumentConverter.FileFormat), cmbRefundAuthorization.Text);
            Setting.EmdReceipt = (EnumDocumentConverter.FileFormat)Enum.Parse(typeof(EnumDocumentConverter.FileFormat), cmdEmdReceipt.Text);
            // Stored as the raw text already checked by CheckScanFrequencyValue.
            Setting.DCDirectoryScanFrequency = txtScanFrequency.Text;
            // The checkbox is stored as the literal text "true" or "false", which LoadSettings
            // reads back with Convert.ToBoolean.
            if (chkPaxLogo.Checked)
            {
                Setting._paxLogo = "true";
            }
            else
            {
                Setting._paxLogo = "false";
            }
            IsValid = Setting.SetSetting();
            return IsValid;
        }

        /// <summary>
        /// Fills the controls only when GetSetting reports success; otherwise they keep their
        /// designer defaults, leaving the format lists unselected.
        /// </summary>
        private void LoadSettings()
        {
            bool IsValid = true;
            IsValid = Setting.GetSetting();
            if (IsValid)
            {
                txtInputDcDirectory.Text = Setting.InputDCDirectory;
                txtOutputDirectory.Text = Setting.OutputDirectory;
                txtInputDirectory.Text = Setting.InputDirectory;
                txtLog.Text = Setting.LogDirectory;
                txtPsgerRecieptLogo.Text = Setting.LogoPath;
                txtURL.Text = Setting.URL;
                // Setting Text on a drop-down list selects the item whose text matches the enum
                // name, such as "PDF"; a name not in the list leaves no selection.
                cmbAgentCoupon.Text = Setting.AgentCoupon.ToString();
                cmbPaxReceipt.Text = Setting.PaxReceipt.ToString();
                cmbCCCF.Text = Setting.CCCF.ToString();
                cmdEmdReceipt.Text = Setting.EmdReceipt.ToString();
                cmdAudit.Text = Setting.AuditCoupon.ToString();
                cmbExchangeAuthorization.Text = Setting.ExchangeAuthorization.ToString();
                cmbRefundAuthorization.Text = Setting.RefundAuthorization.ToString();
                cmbRefund.Text = Setting.Refund.ToString();
                txtViewTrip.Text = Setting.ViewTrip.ToString();
                txtItineraryDirectory.Text = Setting.UnconverterMIRDirectory.ToString();
                txtScanFrequency.Text = Setting.DCDirectoryScanFrequency;
                // Convert.ToBoolean accepts "true" or "false" in any case after trimming; any
                // other text throws here, during form load.
                chkPaxLogo.Checked = Convert.ToBoolean(Setting._paxLogo.ToString().Trim());
            }
        } 
    }
}
