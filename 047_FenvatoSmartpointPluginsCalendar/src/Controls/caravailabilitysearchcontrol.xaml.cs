/*
 * Collects pickup and drop-off locations and times for a car rental availability search over a
 * date range given at construction, then turns them into one host command. Enter in a text box or
 * the search button runs DoCarSearchCommand, which validates the fields, builds the command,
 * echoes it to the current terminal, sends it to the host and closes the hosting window. Tab and
 * Shift+Tab on the search button wrap focus back into the form.
 */
namespace Fenvato.Smartpoint.Plugins.CalendarViewer.Controls
{
    #region

    using System;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    #endregion

    /// <summary>
    ///   Interaction logic for CarAvailabilitySearchControl.xaml
    /// </summary>
    public partial class CarAvailabilitySearchControl : UserControl
    {
        #region Constructors and Destructors

        /// <summary>
        /// The dates are only stored here and read later when the command is built; both location
        /// boxes get the same autocomplete list, and only the pickup box gets the extra
        /// previous-locations call.
        /// </summary>
        public CarAvailabilitySearchControl(DateTime startDate, DateTime endDate)
        {
            InitializeComponent();
            StartDate = startDate;
            EndDate = endDate;
            // Focus is set in the Loaded handler so that it happens once the control is in the
            // visual tree.
            Loaded += CarAvailabilitySearchControl_Loaded;

            CommonHelper.LoadAutoCompleteTextBlockList(PickupLocationTextBox);
            CommonHelper.LoadAutoCompleteTextBlockList(DropOffLocationTextBox);
            CommonHelper.LoadWithPreviousAirLocations(null, PickupLocationTextBox);
        }

        #endregion

        #region Public Properties

        public DateTime StartDate { get; internal set; }

        public DateTime EndDate { get; internal set; }

        #endregion

        #region Methods

        private string BuildCarAvailabilityCommand()
        {
           // CAL<SD1-ED1><Car Loc>/ARR-<Pick Up>/DT-<Drop off>/DO-<Drop off Location>
            const string CarAvailability = "CAL{0}-{1}{2}/ARR-{3}/DT-{4}";

            string dayMonthPickup = CommonHelper.GetDayMonth(StartDate);
            string dayMonthDropOff = CommonHelper.GetDayMonth(EndDate);

            string pickupTime = PickupTimeTextBox.Text.Replace(":", string.Empty);
            string dropOffTime = DropOffTimeTextBox.Text.Replace(":", string.Empty);

            // needed to convert the location in case the user entered the location name espelled out. i.e. Los Angles Int (LAX)
            string pickupLocation = GetLocation(PickupLocationTextBox.Text);
            // Placeholders are filled in order: pickup day-month, drop-off day-month, pickup
            // location, pickup time, drop-off time, e.g. pickup "LAX" with times "09:00" and
            // "17:00" gives CAL<d1>-<d2>LAX/ARR-0900/DT-1700.
            var command = string.Format(CarAvailability, dayMonthPickup, dayMonthDropOff, pickupLocation, pickupTime, dropOffTime);

            // The comparison uses the raw text, so "lax" against "LAX" still appends "/DO-LAX".
            if (!string.IsNullOrEmpty(DropOffLocationTextBox.Text) && DropOffLocationTextBox.Text != PickupLocationTextBox.Text)
            {
                command = command + "/DO-" + GetLocation(DropOffLocationTextBox.Text);
            }

            return command;
        }

        private string GetLocation(string text)
        {
            string text2Process = text;
            if (Regex.Match(text2Process, @".*\([a-zA-Z]{3}\)").Success)
            {
                // Takes the three characters just before the last one, e.g. "Los Angeles Int
                // (LAX)" yields "LAX".
                text2Process = text2Process.Substring(text2Process.Length - 4, 3);
            }

            return text2Process.ToUpper();
        }

        private bool ValidateFields()
        {
            string pickupLocation = PickupLocationTextBox.Text;
            string dropOffLocation = DropOffLocationTextBox.Text;

            // Pickup is required; drop-off is checked only when entered, since an empty drop-off
            // means returning at the pickup location.
            bool valid = ValidateLocation(pickupLocation) &&
                         (string.IsNullOrEmpty(dropOffLocation) || ValidateLocation(dropOffLocation));

            valid = valid && ValidateTime(PickupTimeTextBox.Text);
            valid = valid && ValidateTime(DropOffTimeTextBox.Text);
            return valid;
        }

            //  pick up time: “2 digits 0-23”+ 0-59 2359 “2 digits 0-12+ 12am”
        private bool ValidateTime(string time)
        {
            bool isTimeValid = false;
            // Accepts four digits from 0000 to 2359, e.g. "1430"; the raw box text is tested,
            // before any colon is removed.
            if (Regex.IsMatch(time, "^((0[0-9])|(1[0-9])|(2[0-3]))([0-5][0-9])$"))
            {
                isTimeValid = true;
            }
            else if (Regex.IsMatch(time, "^((1[012])||([0-9]))([AP])$"))
            {
                isTimeValid = true;
            }

            return isTimeValid;
        }

        private bool ValidateLocation(string location)
        {
            bool isValid = true;
            // Only length is checked here; the text is not matched against known locations.
            if (string.IsNullOrEmpty(location) || location.Length < 3)
                isValid = false;

            return isValid;
        }

        private void DoCarSearchCommand()
        {
            // On failure nothing is shown and the window stays open for correction.
            if (ValidateFields())
            {
                string carModifyCommand = BuildCarAvailabilityCommand();
                App.UIHelper.AddMessageInTerminal(carModifyCommand, App.UIHelper.CurrentTEControl, false);
                App.HostContainer.SendHostCommand(carModifyCommand, App.UIHelper.CurrentTEControl, true);
                Window.GetWindow(this).Close();
            }
        }

        #endregion

        #region

        private void CarAvailabilitySearchControl_Loaded(object sender, RoutedEventArgs e)
        {
            PickupLocationTextBox.SetFocus();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                DoCarSearchCommand();
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DoCarSearchCommand();
        }

        private void SearchButton_KeyDown(object sender, KeyEventArgs e)
        {
            // Shift+Tab must be tested first because both branches match Tab; Handled stops WPF's
            // default focus move so the tab order wraps.
            if (e.Key == Key.Tab && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                DropOffTimeTextBox.Focus();
                e.Handled = true;
            }
            else if (e.Key == Key.Tab)
            {
                PickupLocationTextBox.SetFocus();
                e.Handled = true;
            }
        }
        #endregion
    }
}
