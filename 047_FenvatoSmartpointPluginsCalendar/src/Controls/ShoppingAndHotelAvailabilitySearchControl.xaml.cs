/*
 * Takes origin and destination and sends two host commands from one action: an air shopping
 * request to the top terminal control and a hotel availability request at the destination to the
 * bottom one. Each command is sent after its terminal control is made visible and the command is
 * echoed there. Both commands adapt to whether the start and end dates are equal, dropping the
 * return or checkout part when they are. Building the shopping command records the origin and
 * destination codes in CommonHelper, which is the source this control's constructor prefills from.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Fenvato.Smartpoint.Plugins.CalendarViewer.Controls
{
    /// <summary>
    /// Interaction logic for ShoppingAndHotelAvailabilitySearchControl.xaml
    /// </summary>
    public partial class ShoppingAndHotelAvailabilitySearchControl : UserControl
    {
        public ShoppingAndHotelAvailabilitySearchControl(DateTime startDate, DateTime endDate)
        {
            this.InitializeComponent();

            StartDate = startDate;
            EndDate = endDate;

            this.Loaded += new System.Windows.RoutedEventHandler(this.ShoppingAndHotelAvailabilitySearchControl_Loaded);

            CommonHelper.LoadAutoCompleteTextBlockList(this.OriginTextBox);
            CommonHelper.LoadAutoCompleteTextBlockList(this.DestinationTextBox);

            // Prefills from the shopping origin and destination that BuildAirShoppingCommand
            // stored on an earlier search.
            CommonHelper.LoadWithPreviousShoppingLocations(this.OriginTextBox, this.DestinationTextBox);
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
        /// The hotel request goes to the bottom terminal control. The air request in
        /// AirShoppingExecution goes to the top one, so the two results land in separate terminals.
        /// </summary>
        private void HotelSearchExecution()
        {
            string hotelAvailabilityCommand = this.BuildHotelAvailabilityCommand();
            TEControl reservationContainer = App.UIHelper.GetBottomTEControl(true);
            App.UIHelper.EnsureTEControlIsVisible(reservationContainer);
            App.UIHelper.AddMessageInTerminal(hotelAvailabilityCommand, reservationContainer, false);
            App.HostContainer.SendHostCommand(hotelAvailabilityCommand, reservationContainer, true);
        }

        private void AirShoppingExecution()
        {
            string airShoppingCommand = this.BuildAirShoppingCommand();
            TEControl reservationContainer = App.UIHelper.GetTopTEControl(true);
            App.UIHelper.EnsureTEControlIsVisible(reservationContainer);
            App.UIHelper.AddMessageInTerminal(airShoppingCommand, reservationContainer, false);
            App.HostContainer.SendHostCommand(airShoppingCommand, reservationContainer, true);
        }

        /// <summary>
        /// Placeholders are origin, start date, destination, end date. For differing dates the
        /// return leg appends the end date and the origin again. For "Paris (cdg)" to "nyc" that
        /// gives "FSCDG", start, "NYC", end, "CDG". For equal dates it stops after "NYC".
        /// </summary>
        private string BuildAirShoppingCommand()
        {
            string command = "FS{0}{1}{2}";

            if (StartDate != EndDate)
            {
                command += "{3}{0}";
            }

            string formatStartDate = CommonHelper.GetDayMonth(this.StartDate);
            string formatEndDate = CommonHelper.GetDayMonth(this.EndDate);

            string originAirport = this.GetLocation(this.OriginTextBox.Text);
            string destinationAirport = this.GetLocation(this.DestinationTextBox.Text);

            // Both codes are stored before the command is sent. The next instance of this control
            // prefills from them even if the host rejects the request.
            CommonHelper.LastShoppingOrigin = originAirport;
            CommonHelper.LastShoppingDestination = destinationAirport;

            string formatAirAvailability = string.Format(command, originAirport, formatStartDate, destinationAirport, formatEndDate);

            return formatAirAvailability;
        }

        /// <summary>
        /// For differing dates the result is "HOA", start, "-", end, destination code, "/1". For
        /// equal dates the "-{1}" part is skipped, so only the start date appears. The end date is
        /// still passed to Format but is not referenced.
        /// </summary>
        private string BuildHotelAvailabilityCommand()
        {
            string command = "HOA{0}";

            if (StartDate != EndDate)
            {
                command += "-{1}";
            }

            command += "{2}/1";

            string formatStartDate = CommonHelper.GetDayMonth(this.StartDate);
            string formatEndDate = CommonHelper.GetDayMonth(this.EndDate);

            string destinationLocation = this.GetLocation(this.DestinationTextBox.Text);

            string formatHotelAvailability = string.Format(command, formatStartDate, formatEndDate, destinationLocation);

            return formatHotelAvailability;
        }

        /// <summary>
        /// "Paris (cdg)" has length 11, so Substring(7, 3) gives "cdg", returned as "CDG".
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

        /// <summary>
        /// Both boxes must hold at least three characters of raw text. If either fails, no command
        /// is sent.
        /// </summary>
        private bool ValidateFields()
        {
            string originAirport = this.OriginTextBox.Text;
            string destinAirport = this.DestinationTextBox.Text;

            bool isValid = this.ValidateLocation(originAirport) && this.ValidateLocation(destinAirport);

            return isValid;
        }

        private bool ValidateLocation(string location)
        {
            bool isValid = !string.IsNullOrEmpty(location) && location.Length >= 3;

            return isValid;
        }

        /// <summary>
        /// The air shopping command is sent before the hotel command. The window closes only after
        /// both have been sent.
        /// </summary>
        private void DoAirShoppingAndSearchHotelCommands()
        {
            if (this.ValidateFields())
            {
                this.AirShoppingExecution();

                this.HotelSearchExecution();

                Window.GetWindow(this).Close();
            }
        }

        private void ShoppingAndHotelAvailabilitySearchControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.OriginTextBox.SetFocus();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.DoAirShoppingAndSearchHotelCommands();
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.DoAirShoppingAndSearchHotelCommands();
        }

        /// <summary>
        /// Shift+Tab is tested first because the plain Tab branch would also match it. Shift+Tab
        /// goes back to the destination box and Tab wraps to the origin box. Setting Handled stops
        /// the default focus move.
        /// </summary>
        private void SearchButton_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.Tab)
                    && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                this.DestinationTextBox.SetFocus();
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
