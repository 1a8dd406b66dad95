/*
 * Collects one hotel location and sends a hotel availability command for the construction-time
 * date range to the current terminal. The last location searched is kept in
 * CommonHelper.LastHotelLocation, which is read back when the next instance of this control is
 * built. This makes that value shared across instances. It is written only while building a
 * command, which happens only after validation passes. Enter in the location box and the button
 * both go through the same validate, build, send and close path.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Fenvato.Smartpoint.Plugins.CalendarViewer.Controls
{
    /// <summary>
    /// Interaction logic for HotelAvailabilitySearchControl.xaml
    /// </summary>
    public partial class HotelAvailabilitySearchControl : UserControl
    {
        public HotelAvailabilitySearchControl(DateTime startDate, DateTime endDate)
        {
            this.InitializeComponent();

            StartDate = startDate;
            EndDate = endDate;

            this.Loaded += new System.Windows.RoutedEventHandler(this.HotelAvailabilitySearchControl_Loaded);

            CommonHelper.LoadAutoCompleteTextBlockList(this.LocationTextBox);

            // A remembered hotel location wins. Otherwise the box is prefilled from earlier air
            // locations, with null passed in place of an origin box.
            string lastHotelLocation = this.GetLastHotelLocation();

            if (!string.IsNullOrEmpty(lastHotelLocation))
            {
                this.LocationTextBox.Text = lastHotelLocation;
            }
            else
            {
                CommonHelper.LoadWithPreviousAirLocations(null, this.LocationTextBox);
            }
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
        /// The format is "HOA", start date, "-", end date, the location code, then "/1". The end
        /// date is always included here, even when it equals the start date.
        /// </summary>
        private string BuildHotelAvailabilityCommand()
        {
            string command = "HOA{0}-{1}{2}/1";

            string formatStartDate = CommonHelper.GetDayMonth(this.StartDate);
            string formatEndDate = CommonHelper.GetDayMonth(this.EndDate);

            string destinationLocation = this.GetLocation();

            // Saving happens as a side effect of building. Because building runs only after
            // ValidateFields succeeds, a rejected entry is never remembered.
            this.SaveLastHotelLocation(destinationLocation);

            string formatHotelAvailability = string.Format(command, formatStartDate, formatEndDate, destinationLocation);

            return formatHotelAvailability;
        }

        private void SaveLastHotelLocation(string location)
        {
            CommonHelper.LastHotelLocation = location;
        }

        private string GetLastHotelLocation()
        {
            return CommonHelper.LastHotelLocation;
        }

        /// <summary>
        /// "Rome (fco)" yields "FCO" from the three characters before the closing parenthesis.
        /// Plain text such as "lon" is upper-cased to "LON".
        /// </summary>
        private string GetLocation()
        {
            string location = this.LocationTextBox.Text;

            if (Regex.Match(location, ".*\\([a-zA-Z]{3}\\)").Success)
            {
                location = location.Substring(location.Length - 4, 3);
            }

            return location.ToUpper();
        }

        /// <summary>
        /// Requires at least three characters of raw text. A description with a code in parentheses
        /// passes on its length alone.
        /// </summary>
        private bool ValidateFields()
        {
            string location = this.LocationTextBox.Text;

            bool isValid = !string.IsNullOrEmpty(location) && location.Length >= 3;

            return isValid;
        }

        private void DoSearchHotelCommand()
        {
            if (this.ValidateFields())
            {
                string hotelAvailabilityCommand = this.BuildHotelAvailabilityCommand();

                App.UIHelper.AddMessageInTerminal(hotelAvailabilityCommand, App.UIHelper.CurrentTEControl, false);
                App.HostContainer.SendHostCommand(hotelAvailabilityCommand, App.UIHelper.CurrentTEControl, true);
                Window.GetWindow(this).Close();
            }
        }

        private void HotelAvailabilitySearchControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.LocationTextBox.SetFocus();
        }

        private void LocationTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.DoSearchHotelCommand();
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.DoSearchHotelCommand();
        }

        /// <summary>
        /// Any Tab, with or without Shift, sends focus back to the location box. This keeps
        /// keyboard focus inside the two-element cycle.
        /// </summary>
        private void SearchButton_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                this.LocationTextBox.SetFocus();
                e.Handled = true;
            }
        }
    }
}
