/*
 * Dialog form that emulates an office code on a host connection. The user enters a three- or
 * four-character code, and EmulateButton_Click sends "SEM/<code>/AG". The reply goes into the
 * terminal, or into a message box on error. On success the form saves the code and the "do not
 * display again" choice to user settings, closes its hosting window and updates the connection's
 * current code. It expects to be the Content of a Window, as AreaSwitcher.LaunchEmulationDialog
 * sets it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Fenvato.Smartpoint.Common;
using System.Windows.Documents;
using System.Text.RegularExpressions;

namespace Fenvato.Smartpoint.Plugins.AreaSwitcher
{
    /// <summary>
    /// Interaction logic for EmulationForm.xaml
    /// </summary>
    public partial class EmulationForm : UserControl
    {
        /// <summary>
        /// Passing null makes the form use the current terminal's connection.
        /// </summary>
        public EmulationForm():this(null)
        {
          
        }
        public EmulationForm(Connection connection)
        {
            InitializeComponent();

            if (connection != null)
            {
                this.HostConnection = connection;
            }
            else
            {
                this.HostConnection = App.UIHelper.CurrentTEControl.Connection;
            }

            // The grid's fixed size becomes the form's size, which LaunchEmulationDialog copies to
            // the window.
            this.Width = GridContainer.Width;
            this.Height = GridContainer.Height;

            var lastEmulatedPcc = Properties.Settings.Default.LastPccEmulated;
            if (!string.IsNullOrEmpty(lastEmulatedPcc))
            {
                this.PccBox.Text = lastEmulatedPcc;
            }

            // Selecting all on load lets typing replace the prefilled last code.
            this.Loaded += (d, e) => 
                { 
                    this.PccBox.SelectAll();
                    this.PccBox.Focus();
                };
            }
        
        public Fenvato.Smartpoint.Common.Connection  HostConnection { get; set;}

        private void EmulateButton_Click(object sender, RoutedEventArgs e)
        {
            // The code is trimmed and upper-cased before the check. For example, " qr7 " becomes
            // "QR7" and passes, while "QR" fails and only shows the format message.
            var pcc = PccBox.Text.Trim().ToUpper();
            if (!Regex.IsMatch(pcc, @"^[a-z0-9]{3,4}$", RegexOptions.IgnoreCase))
            {
                var translatedMsg = TranslationManager.Instance.Translate("GLOBALEMULATION_PCC_FORMAT_MESSAGE");
                App.UIHelper.ShowMessageDialog(translatedMsg.ToString());
                PccBox.Focus();
            }
            else
            { 
                var requestEntry = "SEM/" + PccBox.Text.Trim().ToUpper() + "/AG";
                var responseLines = this.HostConnection.SendEntry(requestEntry);

                var paragraph = new SmartParagraph();
                var hasError = false;
                var errorMessage = string.Empty;
                // Lines that are just ">" are dropped. From the first line containing INVALID
                // ACCOUNT onward, that line and every later line go into errorMessage, and lines
                // already added to the paragraph are then not shown.
                foreach (var line in responseLines)
                {
                    if (line.Trim() != ">")
                    {
                        if (!hasError && !line.ToUpper().Contains("INVALID ACCOUNT"))
                        {
                            paragraph.Inlines.Add(line);
                            paragraph.Inlines.Add(new LineBreak());
                        }
                        else
                        {
                            hasError = true;
                            errorMessage = errorMessage + line + Environment.NewLine;
                        }
                    }
                }

                // The Parent cast assumes the form is a Window's direct Content.
                var parentWindow = (Window)this.Parent;
                if (!hasError)
                {
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, paragraph, false);
                }
                else
                {
                    // On error the dialog stays open with an empty box, and no setting is saved.
                    App.UIHelper.ShowMessageDialog(errorMessage, parentWindow);
                    this.PccBox.Text = string.Empty;
                    this.PccBox.Focus();
                    return;
                }


                // Checking the box only ever turns the setting off; both settings are saved
                // together below.
                if (this.DoNotDisplayAgainCheckBox.IsChecked.HasValue)
                {
                    if (this.DoNotDisplayAgainCheckBox.IsChecked.Value)
                    {
                        Properties.Settings.Default.AutoDisplayEmulationWindow = false;
                    }
                }

                Properties.Settings.Default.LastPccEmulated = pcc;
                Properties.Settings.Default.Save();

                parentWindow.Close();

                // Outside switchable access the code is re-read from the host. Inside it, the code
                // is parsed from the SEM reply with GetCurrentPcc, which gives an empty string
                // when no line is ACTIVE.
                if (!App.UIHelper.IsInSwitchableAccess(App.UIHelper.CurrentTEControl))
                {
                    this.HostConnection.HostUserSettings.RefreshCurrentPcc();
                }
                else
                {
                    this.HostConnection.HostUserSettings.CurrentPcc = AreaSwitcher.GetCurrentPcc(responseLines.ToList ());   
                }

                App.UIHelper.GoToLastSOM(App.UIHelper.CurrentTEControl);
                }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Only a checked box writes and saves settings on cancel; the last emulated code is
            // left as it was.
            if (this.DoNotDisplayAgainCheckBox.IsChecked.HasValue)
            {
                if (this.DoNotDisplayAgainCheckBox.IsChecked.Value)
                {
                    Properties.Settings.Default.AutoDisplayEmulationWindow = false;
                    Properties.Settings.Default.Save();
                }
            }
            var parentWindow = (Window)this.Parent;
            parentWindow.Close();
        }

    }
}
