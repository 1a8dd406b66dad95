/*
 * Edits and validates the three PCC and queue number pairs kept for one connection key, plus the
 * polling period, inside a WPF options dialog. The constructor makes sure the shared Settings
 * dictionary has an entry for the key, snapshots its six strings, and binds the control to that
 * same entry object, so UI edits land directly in the dictionary. Save runs IsValidInput, which
 * gathers every error at once; on success it saves, reloads queues if anything differs from the
 * snapshot, may start polling, and hides the host window.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using static Fenvato.Smartpoint.App;
using Fenvato.Smartpoint;


namespace Fenvato.Plugins.QueueCount
{	  
	/// <summary>
	/// Holds three PCC and queue pairs as plain strings; pair N is PCC N with Queue N, and the
	/// dialog requires both or neither of each pair to be filled.
	/// </summary>
	public sealed class ConnectionSetting
	{
        public string PCC1 { get; set; }
       
        public string PCC2 { get; set; }

        public string PCC3 { get; set; }

        public string Queue1 { get; set; }

        public string Queue2 { get; set; }

        public string Queue3 { get; set; }
	}
	
    /// <summary>
    /// Interaction logic for OptionsDialogControl.xaml
    /// </summary>
    public partial class OptionsDialogControl : UserControl
    {
        /// <summary>
        /// Filled by IsValidInput and rendered by ShowErrorMessages; it is cleared at the start of
        /// each validation, so it only ever holds the latest attempt's messages.
        /// </summary>
        private List<string> errorList;
         
        /// <summary>
        /// These six strings are snapshots taken once in the constructor; AreSettingsModified
        /// compares the live entry against them.
        /// </summary>
        private string originalPCC1;
        private string originalPCC2; 
        private string originalPCC3;
        private string originalQueue1; 
        private string originalQueue2;
        private string originalQueue3;

        public OptionsDialogControl(string connectionKey)
        {
            // Must run first, because GridContainer and the other named XAML elements are only
            // assigned by InitializeComponent.
            this.InitializeComponent();
            this.ConnectionKey = connectionKey;
            this.errorList = new List<string>();
            this.Width = GridContainer.Width;
            this.OptionsSettings = new Settings();
            this.ConnectionSettings = new ConnectionSetting();
            //Store the original values of the settings. They may be used for restoring the original settings
            //when closing the dialog, and to check wether something has changed (modified settings)
            this.StoreOriginalSettings();

            // Set last so the XAML bindings see the ConnectionSettings object chosen in
            // StoreOriginalSettings; that property raises no change notification, so a later
            // reassignment would not reach the bindings.
            this.DataContext = this;
        }

        public Settings OptionsSettings
        {
            get;
            set;
        }       

        public ConnectionSetting ConnectionSettings
        {
            get;
            set;
        }

        private void StoreOriginalSettings()
        {
            //We need to check if options exists for the current key.
            //If not, we need to create an empty new Option Setting so we can proceed.
            if (!this.OptionsSettings.ConnectionSettings.ContainsKey(this.ConnectionKey))
            {
                ConnectionSetting cs = new ConnectionSetting();
                // Adding an empty entry keeps every later indexer lookup with ConnectionKey from
                // throwing KeyNotFoundException.
                this.OptionsSettings.ConnectionSettings.Add(this.ConnectionKey, cs);
            }

            //Store the original ones
            this.originalPCC1 = this.OptionsSettings.ConnectionSettings[this.ConnectionKey].PCC1;
            this.originalPCC2 = this.OptionsSettings.ConnectionSettings[this.ConnectionKey].PCC2;
            this.originalPCC3 = this.OptionsSettings.ConnectionSettings[this.ConnectionKey].PCC3;
            this.originalQueue1 = this.OptionsSettings.ConnectionSettings[this.ConnectionKey].Queue1;
            this.originalQueue2 = this.OptionsSettings.ConnectionSettings[this.ConnectionKey].Queue2;
            this.originalQueue3 = this.OptionsSettings.ConnectionSettings[this.ConnectionKey].Queue3;

            //Store the settings into the plugin settings. This way we can bind it via code or xaml
            this.ConnectionSettings = this.OptionsSettings.ConnectionSettings[this.ConnectionKey];
        }

        private bool AreSettingsModified()
        {
            // Strings compare by value here, so typing a PCC and then restoring its old text
            // counts as unmodified; a null original compared to an empty string does count as a
            // change.
            return this.originalPCC1 != this.OptionsSettings.ConnectionSettings[this.ConnectionKey].PCC1
                                    || this.originalPCC2 != this.OptionsSettings.ConnectionSettings[this.ConnectionKey].PCC2
                                    || this.originalPCC3 != this.OptionsSettings.ConnectionSettings[this.ConnectionKey].PCC3
                                    || this.originalQueue1 != this.OptionsSettings.ConnectionSettings[this.ConnectionKey].Queue1
                                    || this.originalQueue2 != this.OptionsSettings.ConnectionSettings[this.ConnectionKey].Queue2
                                    || this.originalQueue3 != this.OptionsSettings.ConnectionSettings[this.ConnectionKey].Queue3;
                                    
        }

        private void HideWindow()
        {
            //Hide options window
            SmartpointWindow optionsWindow = (SmartpointWindow)this.Parent;                    
            // The control must be the direct content of a SmartpointWindow: another parent type
            // makes the cast throw, and a null parent fails at Hide.
            optionsWindow.Hide();
        }

        private void ShowErrorMessages()
        {
            // Clearing first stops a second failed save from stacking the previous messages under
            // the new ones.
            this.ErrorPanel.Children.Clear();
            this.ErrorPanel.Visibility = Visibility.Visible;

            this.errorList.ForEach(
                (err) =>
                {
                    this.ErrorPanel.Children.Add(new TextBlock() { Text = err + "\n", Foreground = Brushes.Red, Margin = new Thickness(3, 0, 3, 0) });
                });
        }

        private bool IsValidInput()
        {

            // Resetting and collapsing the panel here means a valid retry leaves no old errors on
            // screen.
            this.errorList.Clear();
            this.ErrorPanel.Children.Clear();
            this.ErrorPanel.Visibility = Visibility.Collapsed;
            // Every rule is checked, even after a failure, so the user sees all problems together
            // rather than one per save.
            bool result = true;

            //Validate PCC1
            if (!this.IsValidPcc(this.OptionsSettings.ConnectionSettings[this.ConnectionKey].PCC1))
            {
                result = false;
                this.errorList.Add("The first PCC must be a 3-or-4-char-length alpha-numerical value.");
            }

            //Validate PCC2
            if (!this.IsValidPcc(this.OptionsSettings.ConnectionSettings[this.ConnectionKey].PCC2))
            {
                result = false;
                this.errorList.Add("The second PCC must be a 3-or-4-char-length alpha-numerical value.");
            }


            //Validate PCC3
            if (!this.IsValidPcc(this.OptionsSettings.ConnectionSettings[this.ConnectionKey].PCC3))
            {
                result = false;
                this.errorList.Add("The third PCC must be a 3-or-4-char-length alpha-numerical value.");
            }

            //Validate Queue1 Queue number
            if (!string.IsNullOrEmpty(this.OptionsSettings.ConnectionSettings[this.ConnectionKey].PCC1) && string.IsNullOrEmpty(this.OptionsSettings.ConnectionSettings[this.ConnectionKey].Queue1))
            {
                result = false;
                this.errorList.Add("You must specify a queue number for the first PCC.");
            }

            // Together with the check above, this enforces both-or-neither: PCC1 "AB1" with an
            // empty Queue1 fails above, and an empty PCC1 with Queue1 "12" fails here.
            if (string.IsNullOrEmpty(this.OptionsSettings.ConnectionSettings[this.ConnectionKey].PCC1) && !string.IsNullOrEmpty(this.OptionsSettings.ConnectionSettings[this.ConnectionKey].Queue1))
            {
                result = false;
                this.errorList.Add("You must specify the frist PCC for the first queue.");
            }

            //Validate Queue2 queue number
            if (!string.IsNullOrEmpty(this.OptionsSettings.ConnectionSettings[this.ConnectionKey].PCC2) && string.IsNullOrEmpty(this.OptionsSettings.ConnectionSettings[this.ConnectionKey].Queue2))
            {
                result = false;
                this.errorList.Add("You must specify a queue number for the second PCC.");
            }

            if (string.IsNullOrEmpty(this.OptionsSettings.ConnectionSettings[this.ConnectionKey].PCC2) && !string.IsNullOrEmpty(this.OptionsSettings.ConnectionSettings[this.ConnectionKey].Queue2))
            {
                result = false;
                this.errorList.Add("You must specify the second PCC for the second queue.");
            }

            //Validate Queue3 queue number
            if (!string.IsNullOrEmpty(this.OptionsSettings.ConnectionSettings[this.ConnectionKey].PCC3) && string.IsNullOrEmpty(this.OptionsSettings.ConnectionSettings[this.ConnectionKey].Queue3))
            {
                result = false;
                this.errorList.Add("You must specify a queue number for the third PCC.");
            }

            if (string.IsNullOrEmpty(this.OptionsSettings.ConnectionSettings[this.ConnectionKey].PCC3) && !string.IsNullOrEmpty(this.OptionsSettings.ConnectionSettings[this.ConnectionKey].Queue3))
            {
                result = false;
                this.errorList.Add("You must specify the third PCC for the third queue.");
            }

            // The emptiness guard keeps an empty queue from also reporting "must be numeric";
            // empty queues are handled by the pairing rules.
            if (!string.IsNullOrEmpty(this.OptionsSettings.ConnectionSettings[this.ConnectionKey].Queue1) && !this.IsValidQueue(this.OptionsSettings.ConnectionSettings[this.ConnectionKey].Queue1))
            {
                result = false;
                this.errorList.Add("The first queue must be a numerical value.");
            }

            if (!string.IsNullOrEmpty(this.OptionsSettings.ConnectionSettings[this.ConnectionKey].Queue2) && !this.IsValidQueue(this.OptionsSettings.ConnectionSettings[this.ConnectionKey].Queue2))
            {
                result = false;
                this.errorList.Add("The second queue must be a numerical value.");
            }

            if (!string.IsNullOrEmpty(this.OptionsSettings.ConnectionSettings[this.ConnectionKey].Queue3) && !this.IsValidQueue(this.OptionsSettings.ConnectionSettings[this.ConnectionKey].Queue3))
            {
                result = false;
                this.errorList.Add("The third queue must be a numerical value.");
            }

            // IsChecked is a nullable bool, so reading Value assumes the checkbox is never left in
            // the indeterminate state.
            if (this.chkEnabledPoll.IsChecked.Value)
            {
                // This reads the text box directly rather than a bound settings value; an empty
                // box fails both this check and the numeric one, so both messages are added.
                if (string.IsNullOrEmpty(this.MinutesTextBox.Text))
                {
                    result = false;
                    this.errorList.Add("The number of minutes to read the queues poll must be set up.");
                }

                if (!this.IsValidPeriod(this.MinutesTextBox.Text))
                {
                    result = false;
                    this.errorList.Add("The minutes field must be numeric.");
                }
            }

            return result;

        }

        private bool IsValidPeriod(string minutes)
        {
            int period;
            // int.TryParse with default styles accepts surrounding spaces and a sign, so " 15" and
            // "-5" pass, while "1.5" or a value past Int32.MaxValue fails.
            return int.TryParse(minutes, out period);
        }

        private bool IsValidPcc(string pcc)
        {
            bool result = true;

            // A null or empty PCC counts as valid, so unused slots are allowed; pairing with its
            // queue is checked separately.
            if (!string.IsNullOrEmpty(pcc))
            {
                string pccRegex = "^[0-9a-zA-Z]{3,4}$"; //3-or-4-char-length alpha-numerical value.

                // Examples: "AB1" and "1A2B" match, "AB" and "ABCDE" do not, and any space or
                // punctuation fails.
                result = Regex.IsMatch(pcc, pccRegex);
            }
            return result;
        }

        private bool IsValidQueue(string queueNumber)
        {
            bool result = !string.IsNullOrEmpty(queueNumber);
            if (result)
            {
                int queueNum;
                // Only the parse result is kept; as with the period, "-3" and " 42 " are accepted
                // and "4a" is rejected.
                result = int.TryParse(queueNumber, out queueNum);
            }

            return result;
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // Validation comes first so invalid values are never passed to Save, although the
            // edits already sit in the bound entry object.
            if (this.IsValidInput())
            {
                //Saves settings
                this.OptionsSettings.Save(this.ConnectionKey);
                // The comparison runs after saving and against the constructor snapshot, so queues
                // are reloaded only when some PCC or queue string differs from what the dialog
                // opened with.
                if (this.AreSettingsModified())
                {
                    QueueCommand.LoadQueues.Execute(null, this);
                }

                if (this.OptionsSettings.EnableQueueCountPolling)
                {
                    // Polling is started from the saved setting, passing its Minutes value;
                    // nothing is executed here when polling is off.
                    QueueCommand.EnableQueuePolling.Execute(this.OptionsSettings.Minutes, this);
                }

                this.HideWindow();
            }
            else
            {
                // The window stays open on failure so the user can correct the fields shown in
                // red.
                this.ShowErrorMessages();
            }

        }

        //Hide window
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Edits made through the bindings already sit in the shared entry object and are not
            // rolled back here.
            this.HideWindow();
        }

        //Sets the connection key of corresponding countQueue connection. We need this so we can properly
        //set the settings of each dependent value
        public string ConnectionKey { get; set; }

    }
}
