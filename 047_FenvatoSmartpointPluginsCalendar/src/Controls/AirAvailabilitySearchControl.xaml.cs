/*
 * Collects an origin, a destination and a one-way choice, and turns them into a single air
 * availability host command for the date range given at construction. A search starts from Enter
 * in a text box or from the button. Either way the fields are validated first, then the command is
 * built, echoed to the current terminal, sent to the host, and the window holding the control is
 * closed. Location text is cut down to an airport code when it ends in a three-letter code in
 * parentheses.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Fenvato.Smartpoint.Plugins.CalendarViewer.Controls
{
    /// <summary>
    /// Interaction logic for AirAvailabilitySearchControl.xaml
    /// </summary>
    public partial class AirAvailabilitySearchControl : UserControl
    {
        /// <summary>
        /// The dates are stored unchanged and used only when the command is built. Both boxes get
        /// their autocomplete lists and are then prefilled through CommonHelper from earlier air
        /// locations.
        /// </summary>
        public AirAvailabilitySearchControl(DateTime startDate, DateTime endDate)
        {
            this.InitializeComponent();

            StartDate = startDate;
            EndDate = endDate;

            this.Loaded += new System.Windows.RoutedEventHandler(this.AirAvailabilitySearchControl_Loaded);

            CommonHelper.LoadAutoCompleteTextBlockList(this.OriginTextBox);
            CommonHelper.LoadAutoCompleteTextBlockList(this.DestinationTextBox);

            CommonHelper.LoadWithPreviousAirLocations(this.OriginTextBox,this.DestinationTextBox);
        }

        public DateTime StartDate
        {
            get;
            internal set;
        }

        public DateTime EndDate
        {
            get;
            internal set;
        }

        /// <summary>
        /// The placeholders are start date, origin, destination, and for round trips the end date.
        /// With origin "Paris (cdg)", destination "nyc" and one-way ticked, the result is "A", then
        /// the start date, then "CDGNYC".
        /// </summary>
        private string BuildAirAvailabilityCommand()
        {
            string command = "A{0}{1}{2}";

            // Unticked means a round trip, so "++" and the end date are appended. The end date is
            // formatted either way but only used here.
            if (!(bool)this.IsOneWay.IsChecked)
            {
                command += "++{3}";
            }

            string formatStartDate = CommonHelper.GetDayMonth(this.StartDate);
            string formatEndDate = CommonHelper.GetDayMonth(this.EndDate);

            string originAirport = this.GetLocation(this.OriginTextBox.Text);
            string destinationAirport = this.GetLocation(this.DestinationTextBox.Text);

            string formatAirAvailability = string.Format(command, formatStartDate, originAirport, destinationAirport, formatEndDate);

            return formatAirAvailability;
        }

        /// <summary>
        /// For "Paris (cdg)" the length is 11, so Substring(7, 3) gives "cdg" and then "CDG". Text
        /// without the pattern, such as "nyc", is only upper-cased.
        /// </summary>
        private string GetLocation(string textLocation)
        {
            string location = textLocation;

            if (Regex.Match(location, ".*\\([a-zA-Z]{3}\\)").Success)
            {
                location = location.Substring(location.Length - 4, 3);
            }

            return location.ToUpper();
        }

        private bool ValidateFields()
        {
            string originAirport = this.OriginTextBox.Text.ToUpper();
            string destinAirport = this.DestinationTextBox.Text.ToUpper();

            bool isValid = this.ValidateLocation(originAirport) && this.ValidateLocation(destinAirport);

            return isValid;
        }

        /// <summary>
        /// This checks the raw box text and not the extracted code. A free-typed entry of three or
        /// more characters passes, and so does a longer description.
        /// </summary>
        private bool ValidateLocation(string location)
        {
            bool isValid = !string.IsNullOrEmpty(location) && location.Length >= 3;

            return isValid;
        }
        
        /// <summary>
        /// If validation fails nothing happens and the window stays open. The command is echoed to
        /// the terminal before it is sent to the same control.
        /// </summary>
        private void DoAirSearch()
        {
            if (this.ValidateFields())
            {
                string airAvailabilityCommand = this.BuildAirAvailabilityCommand();

                App.UIHelper.AddMessageInTerminal(airAvailabilityCommand, App.UIHelper.CurrentTEControl, false);
                App.HostContainer.SendHostCommand(airAvailabilityCommand, App.UIHelper.CurrentTEControl, true);
                Window.GetWindow(this).Close();
            }

        }
        
        private void AirAvailabilitySearchControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
             this.OriginTextBox.SetFocus();
        }
        
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
             if (e.Key == Key.Return)
            {
                this.DoAirSearch();
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.DoAirSearch();
        }

        /// <summary>
        /// Shift+Tab is tested first because the plain Tab branch would also match it. Marking the
        /// key handled keeps the default traversal from running, so focus cycles between the
        /// one-way box and the origin box.
        /// </summary>
        private void SearchButton_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.Tab)
                    && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                this.IsOneWay.Focus();
                e.Handled = true;
            }
            else if (e.Key == Key.Tab)
            {
                this.OriginTextBox.SetFocus();
                e.Handled = true;
            }
        }
    }
}
