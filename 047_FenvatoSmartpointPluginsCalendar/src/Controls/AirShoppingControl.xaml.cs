/*
 * A WPF dialog control that collects an origin and a destination, combines them with its start and
 * end dates into an air-shopping host command, sends that command to the current terminal, and
 * closes its window. The constructor fills both text boxes from CommonHelper's autocomplete lists
 * and previous locations. Enter in a text box and the button click both go through
 * DoAirShoppingCommand, which validates the fields before building the command. Building the
 * command also stores the resolved locations in CommonHelper's last-shopping fields. Tab on the
 * search button wraps focus back to the origin box.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;


namespace Fenvato.Smartpoint.Plugins.CalendarViewer.Controls
{
    /// <summary>
    /// Interaction logic for AirShoppingControl.xaml
    /// </summary>
    public partial class AirShoppingControl : UserControl
    {
        public DateTime StartDate { get; internal set; }
        public DateTime EndDate { get; internal set; }
        
        public AirShoppingControl(DateTime startDate, DateTime endDate)
        {
            InitializeComponent();
            this.StartDate = startDate;
            this.EndDate = endDate;

            this.Loaded += new RoutedEventHandler(AirShoppingControl_Loaded);

            CommonHelper.LoadAutoCompleteTextBlockList(OriginTextBox);
            CommonHelper.LoadAutoCompleteTextBlockList(DestinationTextBox);

            CommonHelper.LoadWithPreviousShoppingLocations(OriginTextBox, DestinationTextBox);
        }

        private string BuildAirShoppingCommand()
        {
            // {0} is the payment mode, {1} the origin, {2} the start date and {3} the destination.
            // A round trip appends the return date {4} and then the origin {1} again, giving FS +
            // mode + origin + start + destination + return + origin.
            string strAirShoppingCommand = "FS{0}{1}{2}{3}";

            if (!IsOneWay.IsChecked.Value)
            {
                strAirShoppingCommand += "{4}{1}";
            }

            // The mode is the displayed text of DestinationComboBox's selected item.
            string modePayment = DestinationComboBox.SelectionBoxItem.ToString();
            string ticketingDate = CommonHelper.GetDayMonth(this.StartDate);
            string returnDate = CommonHelper.GetDayMonth(this.EndDate);
            string origin = GetLocation(this.OriginTextBox.Text);
            string destination = GetLocation(this.DestinationTextBox.Text);
            CommonHelper.LastShoppingOrigin = origin;
            CommonHelper.LastShoppingDestination = destination;
           
            string command = string.Format(strAirShoppingCommand, modePayment, origin, ticketingDate, destination, returnDate);

            return command;
        }

        private string GetLocation(string textLocation)
        {
            var location = textLocation;

            // The code is taken as the three characters before the final one, so it must sit
            // directly before a closing parenthesis at the end. For example, "Paris (CDG)" has
            // length 11, and Substring(7, 3) gives "CDG". Text without a code is only upper-cased,
            // so "lhr" becomes "LHR".
            if (Regex.Match(location, @".*\([a-zA-Z]{3}\)").Success)
            {
                location = location.Substring(location.Length - 4, 3);
            }

            return location.ToUpper();
        }

        private bool ValidateFields()
        {
            string fromTextBox = OriginTextBox.Text;
            string toTextBox = DestinationTextBox.Text;

            bool validationPassed = ValidateLocation(fromTextBox) && ValidateLocation(toTextBox);

            return validationPassed;
        }

        private bool ValidateLocation(string location)
        {
            // Only a minimum length of three is checked, so "Lo" fails and "London" passes as
            // "LONDON".
            return !string.IsNullOrEmpty(location) && location.Length >= 3;
        }

        private void DoAirShoppingCommand()
        {
            if (ValidateFields())
            {
                string command = BuildAirShoppingCommand();

                // The command is echoed in the terminal before it is sent. The window closes only
                // after a valid send, and invalid input leaves the dialog open with no message.
                App.UIHelper.AddMessageInTerminal(command, App.UIHelper.CurrentTEControl, false);

                App.HostContainer.SendHostCommand(command, App.UIHelper.CurrentTEControl, true);
                
                Window.GetWindow(this).Close();
            }
        }

        void AirShoppingControl_Loaded(object sender, RoutedEventArgs e)
        {
            OriginTextBox.SetFocus();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                DoAirShoppingCommand();
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DoAirShoppingCommand();
        }

        /// <summary>
        /// Jump from bottom to top
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchButton_KeyDown(object sender, KeyEventArgs e)
        {
            // Shift+Tab is tested first because the plain Tab branch would also match it. Setting
            // Handled stops WPF's default focus traversal.
            if (e.Key == Key.Tab && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                IsOneWay.Focus();
                e.Handled = true;
            }
            else if (e.Key == Key.Tab)
            {
                OriginTextBox.SetFocus();
                e.Handled = true;
            }
        }
    }
}
