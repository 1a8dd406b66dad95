/*
 * Reads a PCC from the box, checks its shape and sends an emulation entry over the terminal's
 * connection. The reply lines are sorted into display text or error text. On success the text goes
 * into the terminal, the do-not-show choice is saved, the host settings refresh the current PCC
 * and the hosting window closes. On failure the box is cleared for another try and the window
 * stays open. Result starts as canceled, so closing the window before any attempt reports a
 * cancel.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Fenvato.Smartpoint.Helpers.AreaSwitcher;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;

namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// Asks for the PCC to emulate in the terminal's current work area and sends the emulation
    /// entry; <see cref="Result"/> tells how it ended.
    /// </summary>
    public partial class EmulationForm : UserControl
    {
        /// <summary>
        /// The terminal whose connection receives the entry and whose content shows the reply.
        /// </summary>
        private readonly TEControl terminal;

        public EmulationForm(TEControl terminal)
        {
            InitializeComponent();
            this.terminal = terminal;
            // This default holds until a button sets Result, so a window closed by its own frame
            // before any attempt reads as canceled.
            this.Result = EmulationResult.OperationWasCanceled;
            // Selecting and focusing wait for Loaded, so the box is already in the visual tree
            // when it takes focus.
            this.Loaded += (s, e) =>
            {
                this.PccBox.SelectAll();
                this.PccBox.Focus();
            };
        }

        public EmulationResult Result { get; private set; }

        private void EmulateButton_Click(object sender, RoutedEventArgs e)
        {
            // Trimming and upper-casing happen before the check, so " ab1 " passes as "AB1" and
            // the entry is sent in upper case.
            string pcc = this.PccBox.Text.Trim().ToUpperInvariant();
            // For example "AB12" matches, while "AB" (too short), "ABCDE" (too long) and "A-1"
            // (hyphen) fail, and nothing is sent for them.
            if (!Regex.IsMatch(pcc, @"^[A-Z0-9]{3,4}$"))
            {
                UIHelper.Instance.ShowMessageDialog("The PCC has three or four letters or digits.");
                this.PccBox.Focus();
                return;
            }

            // With "AB12" the entry sent is SEM/AB12/AG, and the reply is read line by line.
            var response = this.terminal.Connection.SendEntry("SEM/" + pcc + "/AG");
            var paragraph = new SmartParagraph();
            string error = string.Empty;
            foreach (string line in response)
            {
                // A line that is only the SOM marker after trimming goes neither to the display
                // text nor to the error text.
                if (line.Trim() == CoreHelperSom)
                {
                    continue;
                }

                // Once a line contains INVALID, in any case, that line and every later line go to
                // the error text, even lines without the word. For example, the lines "A",
                // "INVALID PCC", "B" give the paragraph "A" and the error "INVALID PCC" followed
                // by "B".
                if (error.Length == 0 && line.IndexOf("INVALID", StringComparison.OrdinalIgnoreCase) < 0)
                {
                    paragraph.Inlines.Add(line);
                    paragraph.Inlines.Add(new LineBreak());
                }
                else
                {
                    error += line + Environment.NewLine;
                }
            }

            // On failure the built paragraph is dropped, so the terminal content is left untouched
            // and the window stays open with an empty box.
            if (error.Length > 0)
            {
                this.Result = EmulationResult.EmulationFailed;
                UIHelper.Instance.ShowMessageDialog(error);
                this.PccBox.Text = string.Empty;
                this.PccBox.Focus();
                return;
            }

            UIHelper.Instance.SetTerminalContent(this.terminal, paragraph, false);
            // IsChecked is a nullable bool, so the comparison with true treats an undetermined
            // state as not checked.
            if (this.DoNotDisplayAgainCheckBox.IsChecked == true)
            {
                Settings.Default.AutoDisplayEmulationWindow = false;
                Settings.Default.Save();
            }

            // Result is set before the window closes, so code that reads it after the close sees
            // success.
            this.Result = EmulationResult.EmulationSucceeded;
            this.terminal.Connection.HostUserSettings.RefreshCurrentPcc();
            // GetWindow gives null when the control is not hosted in a window, and the
            // null-conditional call then skips the close.
            Window.GetWindow(this)?.Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // This also overwrites a failure left by an earlier attempt, so cancelling after a
            // failed try reports a cancel.
            this.Result = EmulationResult.OperationWasCanceled;
            Window.GetWindow(this)?.Close();
        }

        private static string CoreHelperSom
        {
            // Read on every use, so each reply line is compared with whatever SOM value the core
            // helper holds at that moment.
            get { return Helpers.Core.CoreHelper.Instance.SOM; }
        }
    }
}
