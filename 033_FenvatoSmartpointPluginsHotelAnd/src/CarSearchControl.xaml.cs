/*
 * Fills a car-rental search form from flight segments and booking remarks, lists vendor rental
 * locations in two combo boxes, checks the entries and turns them into a CarAvailabilitySearch. A
 * caller sets Segment (and optionally NextSegment), then BookingFile, which may replace the CD
 * text box with a checkbox list. It then calls LoadSegmentValues, and GetCarSearch when the user
 * searches. The combo boxes hold all shared meaning in each item's Tag: an empty string marks
 * "Any" or a spacer row, a CarPickupLocation marks a group header, and a CarVendorLocation marks a
 * specific rental location.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using System.Text.RegularExpressions;
using System.Linq;
using System.Collections.Generic;

namespace Fenvato.Smartpoint.Plugins.HotelAndCarSearch
{
    /// <summary>
    /// Interaction logic for CarSearchControl.xaml
    /// </summary>
    public partial class CarSearchControl : UserControl
    {
        /// <summary>
        /// Backing field for BookingFile; assigned only through the property so that each
        /// assignment also runs LoadCdNumbers.
        /// </summary>
        private BookingFile bookingFile;
        public CarSearchControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Departure segment object used to populate control values
        /// </summary>
        public Segment Segment { get; set; }

        /// <summary>
        /// Arrival segment object used to populate control values
        /// </summary>
        public Segment NextSegment { get; set; }

        /// <summary>
        /// Booking file used to retrieve list of CD numbers in RM lines
        /// </summary>
        public BookingFile BookingFile
        {
            get { return bookingFile; }
            set
            {
                bookingFile = value;
                // The field is assigned first because LoadCdNumbers reads the BookingFile
                // property.
                LoadCdNumbers(); //load user CD numbers when file is set
            }
        }

        /// <summary>
        /// Stays null until LoadCdNumbers finds a matching remark; it is then built in code and
        /// placed in GridContainer where CD_Number_TextBox was, and GetCarSearch tests which of the
        /// two the grid contains.
        /// </summary>
        public ListBox DiscountNumberList { get; set; }

        /// <summary>
        /// Load the control with segment values
        /// </summary>
        public void LoadSegmentValues()
        {
            // With no Segment nothing is changed, and the fields keep their current text.
            if (Segment != null)
            {
                // Arrival fills the pick-up city, date and time; departure fills the drop-off
                // fields from NextSegment or, without one, from Segment.
                LoadArrivalAirSegment();
                LoadDepartureAirSegment();
                // Pick-up fields are locked to match the checked box; clicks on their wrappers
                // show a hint instead (see the PreviewMouseLeftButtonDown handlers).
                City_TextBox.IsEnabled = false;
                Date_TextBox.IsEnabled = false;
                Time_TextBox.IsEnabled = false;
                Use_Arrival_Flight_Details_Checkbox.IsChecked = true;
                // Vendor is cleared before the lists are loaded, so both combo boxes list
                // locations for every vendor.
                Vendor_TextBox.Text = string.Empty;
                CD_Number_TextBox.Text = string.Empty;
                // An empty vendor code means no vendor filter; each call also resets its combo box
                // to "Any" at index 0.
                LoadLocations(City_TextBox.Text, Location_ComboBox, string.Empty);
                LoadLocations(City_DropOff_TextBox.Text, Location_DropOff_ComboBox, string.Empty);
            }
        }

        /// <summary>
        /// Use the values in the control to create a car availability search object
        /// </summary>
        /// <returns></returns>
        public CarAvailabilitySearch GetCarSearch()
        {
            // Stays null when ValidInput fails, so callers must check for null; ValidInput has
            // already shown the user a message.
            CarAvailabilitySearch carSearch = null;
            System.Windows.Controls.ComboBoxItem cbi_Location = new System.Windows.Controls.ComboBoxItem();
            // The new item is replaced at once; SelectedItem is null when nothing is selected,
            // which the ?. tests below allow for.
            cbi_Location = (System.Windows.Controls.ComboBoxItem)Location_ComboBox.SelectedItem;
            System.Windows.Controls.ComboBoxItem cbi_LocationDropoff = new System.Windows.Controls.ComboBoxItem();
            cbi_LocationDropoff = (System.Windows.Controls.ComboBoxItem)Location_DropOff_ComboBox.SelectedItem;
            if (ValidInput())
            {
                // The type test is exact, so an OpenAirSegment or an unchecked box both take the
                // parameterless constructor.
                if (Use_Arrival_Flight_Details_Checkbox.IsChecked.Value && Segment != null && Segment.GetType().Equals(typeof(AirSegment)))
                {
                    AirSegment airSegment = (AirSegment)Segment;
                    carSearch = new CarAvailabilitySearch(airSegment);
                }
                else
                {
                    carSearch = new CarAvailabilitySearch();
                }

                //Load Pickup info values
                DateTime date = Common.GetFutureDateTime(Date_TextBox.Text);
                // ValidInput has ensured four digits, e.g. "0730" gives hour 7 and minute 30.
                int hour = Int32.Parse(Time_TextBox.Text.Substring(0, 2));
                int minute = Int32.Parse(Time_TextBox.Text.Substring(2, 2));
                // Example: a date of 15JAN with "0730" yields 15 January at 07:30:00.
                carSearch.PickupDateTime = new DateTime(date.Year, date.Month, date.Day, hour, minute, 0);

                //Load Dropoff info values
                DateTime dateDropoff = Common.GetFutureDateTime(Date_DropOff_TextBox.Text);
                int hourDropoff = Int32.Parse(Time_DropOff_TextBox.Text.Substring(0, 2));
                int minuteDropoff = Int32.Parse(Time_DropOff_TextBox.Text.Substring(2, 2));
                carSearch.DropOffDateTime = new DateTime(dateDropoff.Year, dateDropoff.Month, dateDropoff.Day, hourDropoff, minuteDropoff, 0);

                //Load Pickup location values
                if (cbi_Location?.Tag is CarVendorLocation)
                {
                    CarVendorLocation carVendorLocation_pickup = (CarVendorLocation)cbi_Location.Tag;
                    carSearch.Location = carVendorLocation_pickup.City;
                    carSearch.SpecificLocations.Add(carVendorLocation_pickup);
                }
                else
                {
                    carSearch.Location = new IataLocation(City_TextBox.Text, LocationType.City);
                    if (cbi_Location?.Tag is CarPickupLocation)
                    {
                        carSearch.LocationType = (CarPickupLocation)cbi_Location.Tag;
                    }
                }

                //Load Dropoff location values
                if (City_TextBox.Text != City_DropOff_TextBox.Text || cbi_LocationDropoff?.Tag is CarVendorLocation)
                {
                    if (!(cbi_LocationDropoff?.Tag is CarVendorLocation)) //don't load drop-off if it's only a geographical dropoff location
                    {
                        carSearch.DropOffLocation = new IataLocation(City_DropOff_TextBox.Text, LocationType.City);
                    }
                    else
                    {
                        CarVendorLocation carVendorLocation_dropoff = (CarVendorLocation)cbi_LocationDropoff.Tag;
                        carSearch.DropOffLocation = carVendorLocation_dropoff.City;
                    }
                }

                //Load Vendor
                if (Vendor_TextBox.Text != "" && carSearch.SpecificLocations.Count == 0)
                {
                   carSearch.CarRentalVendors.Add(new CarRentalVendor(Vendor_TextBox.Text));
                }

                //Load CD Number
                if (GridContainer.Children.Contains(CD_Number_TextBox))
                {
                    // A typed CD number is used only together with a vendor code.
                    if(CD_Number_TextBox.Text != "" && Vendor_TextBox.Text != "") //contructs object
                    {
                    FrequentCarRenterOrCorporateDiscount corporateDiscount = new FrequentCarRenterOrCorporateDiscount();
                    corporateDiscount.CorporateDiscountNumber = CD_Number_TextBox.Text;
                    corporateDiscount.Vendor = new CarRentalVendor(Vendor_TextBox.Text);
                    carSearch.FrequentRenterOrCorporateDiscountIdentifiers.Add(corporateDiscount);
                    }
                }
                else if (GridContainer.Children.Contains(DiscountNumberList))
                {
                    // Each item is cast to CheckBox; LoadCdNumbers adds only CheckBox items.
                    foreach(CheckBox discountCheckBox in DiscountNumberList.Items)
                    {
                        if (discountCheckBox.IsChecked.Value)
                        {
                            // The Tag joins vendor and number; the first two characters are taken
                            // as the vendor, e.g. "AB998877" gives vendor "AB" and number
                            // "998877". Tags of two characters or fewer are skipped.
                            string discountNumber = discountCheckBox.Tag.ToString();
                            if (discountNumber.Length > 2)
                            {
                                FrequentCarRenterOrCorporateDiscount corporateDiscount = new FrequentCarRenterOrCorporateDiscount();
                                corporateDiscount.CorporateDiscountNumber = discountNumber.Substring(2);
                                corporateDiscount.Vendor = new CarRentalVendor(discountNumber.Substring(0, 2));
                                carSearch.FrequentRenterOrCorporateDiscountIdentifiers.Add(corporateDiscount);
                            }
                        }
                    }
                }

            }
            // Null when validation failed.
            return carSearch;
        }

        /// <summary>
        /// Used to retrieve the selected dropoff value -- this can be used to check remote and offsite usage.
        /// </summary>
        /// <returns></returns>
        public CarVendorLocation GetDropoffVendorLocation()
        {
            // Returns null when "Any", a group header or a separator is selected, or nothing is.
            CarVendorLocation carVendorLocation = null;
            System.Windows.Controls.ComboBoxItem cbi_LocationDropOff = new System.Windows.Controls.ComboBoxItem();
            cbi_LocationDropOff = (System.Windows.Controls.ComboBoxItem)Location_DropOff_ComboBox.SelectedItem;
            // Any Tag other than a CarVendorLocation, including the empty string of "Any" or
            // spacers and the category of a header, returns null.
            if (cbi_LocationDropOff?.Tag != null && cbi_LocationDropOff.Tag is CarVendorLocation){
                carVendorLocation = (CarVendorLocation)cbi_LocationDropOff.Tag;
            }
            return carVendorLocation;
        }

        /// <summary>
        /// Scans the booking remarks for CD numbers using a configurable pattern whose first two
        /// groups are taken as vendor and number, and lists each match as a checkbox.
        /// </summary>
        private void LoadCdNumbers()
        {
            if (BookingFile != null && BookingFile.Remarks != null)
            {
                //Continue if Regex pattern is specified
                String configuredPattern = Plugins.HotelAndCarSearch.Properties.Settings.Default.CarCdNumberPattern;
                // With no configured pattern the CD text box stays in place and nothing is listed.
                if(string.IsNullOrEmpty(configuredPattern)){
                    return;
                }
                // Case is ignored for the whole configured pattern.
                var pattern = new Regex(configuredPattern,RegexOptions.IgnoreCase);

                //Continue if CD Numbers exist in RM-lines
                var cd_matches = BookingFile.Remarks.Where(remark => 
                      remark.Category == "HC" && pattern.IsMatch(remark.Text));
                // The swap from text box to list happens only when at least one remark matches.
                if (cd_matches.ToList().Count > 0)
                {
                    //change UI from textbox to list -- when cd numbers are found
                    this.DiscountNumberList = new ListBox();
                    this.DiscountNumberList.Height = 60;
                    this.DiscountNumberList.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    this.DiscountNumberList.Margin = new System.Windows.Thickness(92, 273, 0, 0);
                    this.DiscountNumberList.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    this.DiscountNumberList.Width = 196;
                    // Removing the text box is what later sends GetCarSearch down the
                    // checkbox-list path.
                    this.GridContainer.Children.Remove(this.CD_Number_TextBox);
                    this.GridContainer.Children.Add(this.DiscountNumberList);
                }

                foreach (var remark in cd_matches.ToList())
                {
                    var regexMatch = pattern.Match(remark.Text);
                    if (regexMatch.Success)
                    {
                        // A group the pattern does not define or did not capture gives an empty
                        // string.
                        var vendor = regexMatch.Groups[1].ToString();
                        var discountNumber = regexMatch.Groups[2].ToString();
                        CheckBox discountNumberItem = new CheckBox() { Content = vendor + " " + discountNumber };
                        // GetCarSearch splits this Tag at index 2, so the vendor group must be
                        // exactly two characters for vendor and number to separate correctly.
                        discountNumberItem.Tag = vendor + discountNumber; //recombine so application layer doesn't have to parse
                        this.DiscountNumberList.Items.Add(discountNumberItem);
                    }
                }
            }
        }


        /// <summary>
        /// Runs the checks in a fixed order; each is guarded by validInput, so only the first
        /// failure shows a message and the rest are skipped.
        /// </summary>
        private bool ValidInput()
        {
            bool validInput = true;

            //City Box
            if (validInput && !Regex.IsMatch(City_TextBox.Text, "^[a-z]{3}$", RegexOptions.IgnoreCase))
            {
                App.UIHelper.ShowMessageDialog("Please enter a three-letter Pick-up location code");
                validInput = false;
            }

            //Date Box
            if (validInput && !Regex.IsMatch(Date_TextBox.Text, "^[0-9]{2}[a-z]{3}$", RegexOptions.IgnoreCase))
            {
                App.UIHelper.ShowMessageDialog("Please enter a five-character Pick-up date (e.g. 15JAN)");
                validInput = false;
            }

            //Time Box
            if (validInput)
            {
                // The pattern test runs first, so Parse only sees four digits; "2400" fails the
                // 2359 bound and "1275" fails the minute bound.
                if (!Regex.IsMatch(Time_TextBox.Text, "^[0-9]{4}$", RegexOptions.IgnoreCase) || Int32.Parse(Time_TextBox.Text) > 2359 || Int32.Parse(Time_TextBox.Text.Substring(2, 2)) > 59)
                {
                    App.UIHelper.ShowMessageDialog("Please enter a four-digit Pick-up time (e.g. 0730)");
                    validInput = false;
                }
            }

            //City Dropoff Box
            if (validInput && !Regex.IsMatch(City_DropOff_TextBox.Text, "^[a-z]{3}$", RegexOptions.IgnoreCase))
            {
                App.UIHelper.ShowMessageDialog("Please enter a three-letter Drop-off location code");
                validInput = false;
            }

            //Date Dropoff Box
            if (validInput && !Regex.IsMatch(Date_DropOff_TextBox.Text, "^[0-9]{2}[a-z]{3}$", RegexOptions.IgnoreCase))
            {
                App.UIHelper.ShowMessageDialog("Please enter a five-character Drop-off date (e.g. 15JAN)");
                validInput = false;
            }

            //Time Dropoff Box
            if (validInput)
            {
                if (!Regex.IsMatch(Time_DropOff_TextBox.Text, "^[0-9]{4}$", RegexOptions.IgnoreCase) || Int32.Parse(Time_DropOff_TextBox.Text) > 2359 || Int32.Parse(Time_DropOff_TextBox.Text.Substring(2, 2)) > 59)
                {
                    App.UIHelper.ShowMessageDialog("Please enter a four-digit Drop-off time (e.g. 0730)");
                    validInput = false;
                }
            }

            //Pick-up Location Box
            if (validInput && Location_ComboBox.SelectedValue?.ToString().Length > 0 && Location_ComboBox.SelectedValue.ToString().Length < 3)
            {
                App.UIHelper.ShowMessageDialog("Please choose a specific drop-off location");
                validInput = false;
            }

            //Get the selected pick-up and drop-off locations
            System.Windows.Controls.ComboBoxItem cbi_Location = new System.Windows.Controls.ComboBoxItem();
            cbi_Location = (System.Windows.Controls.ComboBoxItem)Location_ComboBox.SelectedItem;
            System.Windows.Controls.ComboBoxItem cbi_LocationDropOff = new System.Windows.Controls.ComboBoxItem();
            cbi_LocationDropOff = (System.Windows.Controls.ComboBoxItem)Location_DropOff_ComboBox.SelectedItem;

            //Compare current selected location against ActiveVendor of Control
            if (validInput && (cbi_Location != null || cbi_LocationDropOff != null))
            {
                bool isWrongPickupVendor = false;
                bool isWrongDropoffVendor = false;
                CarVendorLocation carVendorLocation_pickup = null;
                if (cbi_Location?.Tag is CarVendorLocation)
                {
                    carVendorLocation_pickup = (CarVendorLocation)cbi_Location.Tag;
                    if (!carVendorLocation_pickup.Vendor.Code.Equals(
                        Vendor_TextBox.Text.Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        isWrongPickupVendor = true;
                    }
                }

                CarVendorLocation carVendorLocation_dropoff = null;
                if (cbi_LocationDropOff?.Tag is CarVendorLocation)
                {
                    carVendorLocation_dropoff = (CarVendorLocation)cbi_LocationDropOff.Tag;
                    if (!carVendorLocation_dropoff.Vendor.Code.Equals(
                        Vendor_TextBox.Text.Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        isWrongDropoffVendor = true;
                    }
                }
                if (isWrongPickupVendor || isWrongDropoffVendor)
                {
                    App.UIHelper.ShowMessageDialog("Vendor code is required and must match\nvendor-specific location selected.");
                    validInput = false;
                }
            }

            //Vendor box
            if (validInput && Vendor_TextBox.Text.Length > 0 && Vendor_TextBox.Text.Length!=2)
            {
                App.UIHelper.ShowMessageDialog("Vendor code must be two characters");
                validInput = false;
            }
            
            return validInput;
        }

        /// <summary>
        /// Two-digit day plus upper-case English month abbreviation, e.g. 5 March gives "05MAR",
        /// the form ValidInput accepts; the fixed culture keeps the month letters independent of
        /// the user's settings.
        /// </summary>
        private string formatedDate(DateTime date)
        {
            return date.Day.ToString("00") + date.ToString("MMM", new System.Globalization.CultureInfo("en-US")).ToUpper();
        }

        /// <summary>
        /// 24-hour time as four digits, e.g. 9:05 gives "0905".
        /// </summary>
        private string formatedTime(DateTime date)
        {
            int hour = date.Hour;
            return hour.ToString("00") + date.Minute.ToString("00");
        }

        /// <summary>
        /// Fills the pick-up fields from where and when Segment lands; the type tests are exact, so
        /// other segment types change only the checkbox label.
        /// </summary>
        private void LoadArrivalAirSegment()
        {
            if (Segment == null)
                return;

            // The label is reset on each call, so the flight suffix is never appended twice.
            string checkboxText = TranslationManager.Instance.Translate("USE_ARRIVAL_FLIGHT_DETAILS_CHECKBOX").ToString();
            if (Segment.GetType().Equals(typeof(OpenAirSegment)))
            {
                OpenAirSegment arrivalSegment = (OpenAirSegment)Segment;
                City_TextBox.Text = arrivalSegment.Destination.Code;
                Date_TextBox.Text = formatedDate(arrivalSegment.EndDateTime);
                Time_TextBox.Text = formatedTime(arrivalSegment.EndDateTime);
            }
            else if (Segment.GetType().Equals(typeof(AirSegment)))
            {
                AirSegment arrivalSegment = (AirSegment)Segment;
                City_TextBox.Text = arrivalSegment.Destination.Code;
                Date_TextBox.Text = formatedDate(arrivalSegment.EndDateTime);
                Time_TextBox.Text = formatedTime(arrivalSegment.EndDateTime);
                // The flight number is padded to four digits, e.g. carrier "AB" with flight 12
                // gives "AB0012".
                checkboxText = checkboxText + " " + arrivalSegment.Carrier.Code + arrivalSegment.FlightNumber.ToString("0000");
            }
            Use_Arrival_Flight_Details_Checkbox.Content = checkboxText;
        }

        /// <summary>
        /// Fills the drop-off fields: with no NextSegment the car is returned at the arrival city
        /// one day after landing, e.g. landing 14MAR at 1820 gives 15MAR and 1820; otherwise at the
        /// next flight's origin and departure time.
        /// </summary>
        private void LoadDepartureAirSegment()
        {
            if (Segment == null)
                return;

            if (NextSegment == null)
            {
                if (Segment.GetType().Equals(typeof(OpenAirSegment)))
                {
                    OpenAirSegment departureSegment = (OpenAirSegment)Segment;
                    City_DropOff_TextBox.Text = departureSegment.Destination.Code;
                    Date_DropOff_TextBox.Text = formatedDate(departureSegment.EndDateTime.AddDays(1));
                    Time_DropOff_TextBox.Text = formatedTime(departureSegment.EndDateTime.AddDays(1));
                    return;
                }
                else if (Segment.GetType().Equals(typeof(AirSegment)))
                {
                    AirSegment departureSegment = (AirSegment)Segment;
                    City_DropOff_TextBox.Text = departureSegment.Destination.Code;
                    Date_DropOff_TextBox.Text = formatedDate(departureSegment.EndDateTime.AddDays(1));
                    Time_DropOff_TextBox.Text = formatedTime(departureSegment.EndDateTime.AddDays(1));
                    return;
                }
            }
            else
            {
                if (NextSegment.GetType().Equals(typeof(OpenAirSegment)))
                {
                    OpenAirSegment departureSegment = (OpenAirSegment)NextSegment;
                    City_DropOff_TextBox.Text = departureSegment.Origin.Code;
                    Date_DropOff_TextBox.Text = formatedDate(departureSegment.StartDateTime);
                    Time_DropOff_TextBox.Text = formatedTime(departureSegment.StartDateTime);
                    return;
                }
                else if (NextSegment.GetType().Equals(typeof(AirSegment)))
                {
                    AirSegment departureSegment = (AirSegment)NextSegment;
                    City_DropOff_TextBox.Text = departureSegment.Origin.Code;
                    Date_DropOff_TextBox.Text = formatedDate(departureSegment.StartDateTime);
                    Time_DropOff_TextBox.Text = formatedTime(departureSegment.StartDateTime);
                }
            }
        }

        /// <summary>
        /// Rebuilds a combo box: "Any" always comes first and is selected before the remote
        /// request, so it remains even when the request fails. A vendor filter is applied only for
        /// a two-character code.
        /// </summary>
        private void LoadLocations(string locationCode, System.Windows.Controls.ComboBox comboBoxObject, string vendorCode)
        {
            try
            {
                System.Windows.Controls.ComboBoxItem cboItem = new System.Windows.Controls.ComboBoxItem();
                comboBoxObject.Items.Clear();
                cboItem.Content = TranslationManager.Instance.Translate("ANY_COMBO_ITEM").ToString();
                cboItem.Tag = string.Empty;
                comboBoxObject.Items.Add(cboItem);
                comboBoxObject.SelectedIndex = 0;

                // The shown code expects the current connection's communication factory to be this
                // type; another type makes the cast throw into the general catch below.
                ElsavanFactory gf = (ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;

                //load the city/airport box -- draws from SearchManager
                IataLocation iataLocation = new IataLocation(locationCode.ToUpper(), LocationType.AirportOrCityAirportPreferred);
                // A null CityCode means the code did not resolve; the exception ends in the
                // general catch, which shows its message.
                if (iataLocation.CityCode == null)
                {
                    throw new Exception("INVALID CITY/AIRPORT CODE");
                }
                CarRentalLocationsSearch carRentalLocationsSearch = new CarRentalLocationsSearch();
                carRentalLocationsSearch.Location = iataLocation;
                if (!string.IsNullOrEmpty(vendorCode) && vendorCode.Length == 2)
                {
                    CarRentalVendor vendor = new CarRentalVendor(vendorCode);
                    carRentalLocationsSearch.Vendor = vendor;
                }
                // Requires Segment to be set; otherwise the resulting exception ends in the
                // general catch below.
                carRentalLocationsSearch.StartDate = this.Segment.StartDateTime;
                CarRentalLocationsResponse locations = gf.GetCarRentalLocations(carRentalLocationsSearch);

                //logic to group and encode by location groups
                string groupCode = string.Empty;
                // A header is written whenever GroupCode differs from the previous item's, so a
                // group code that recurs after another group gets a second header.
                bool isFirstItem = true;
                for (int i = 0; i < locations.VendorLocations.Count; i++)
                {
                    CarVendorLocation vendorLocation = locations.VendorLocations[i];

                    string lastGroupCode = vendorLocation.GroupCode;
                    if (lastGroupCode != groupCode) //write group header (code, code2)
                    {
                        // A blank spacer row separates groups but is not placed before the first
                        // one.
                        if (!isFirstItem)
                        {
                            cboItem = new System.Windows.Controls.ComboBoxItem();
                            cboItem.Content = string.Empty; 
                            cboItem.Tag = string.Empty;
                            comboBoxObject.Items.Add(cboItem);
                        }
                        else{
                            isFirstItem = false;
                        }
                        
                        cboItem = new System.Windows.Controls.ComboBoxItem();
                        //"-- SLC CITY LOCATIONS------------------";
                        cboItem.Content = "-- " + vendorLocation.City.Code + " " + GetLocationCategoryDescription(vendorLocation.Category, vendorLocation.PrimeLocation).PadRight(35, '-');
                        // The header's Tag is its category, which GetCarSearch uses as a pick-up
                        // category filter.
                        cboItem.Tag = vendorLocation.Category;
                        comboBoxObject.Items.Add(cboItem);
                        groupCode = lastGroupCode;
                    }

                    string headingCode = string.Empty;
                    string delimitedString = string.Empty;
                    headingCode = GetCompassHeadingCode(vendorLocation.Direction.CompassHeading);
                    // Each row starts with the vendor code, which the SelectionChanged handlers
                    // read back as the first two characters; the address is padded to 30 and the
                    // distance to 4 so columns line up.
                    delimitedString = vendorLocation.Vendor.Code + " - " + vendorLocation.Address.PadRight(30) + " " +
                        vendorLocation.Direction.Distance.ToString().PadLeft(4) + headingCode;

                    cboItem = new System.Windows.Controls.ComboBoxItem();
                    cboItem.Content = delimitedString;
                    cboItem.Tag = vendorLocation;
                    comboBoxObject.Items.Add(cboItem);
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing LoadLocations method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing LoadLocations method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing LoadLocations method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception ex)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogError(ex, ex.ToString());
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }

        /// <summary>
        /// Off-airport and terminal locations share labels split by the prime flag; DefaultForCity
        /// and any unlisted value give an empty label.
        /// </summary>
        private string GetLocationCategoryDescription(CarPickupLocation location, bool isPrimeLocation)
        {
            switch (location)
            {
                case CarPickupLocation.DefaultForCity:
                    return string.Empty;

                case CarPickupLocation.OffAirport:
                    if (isPrimeLocation)
                        return "AIRPORT MAIN LOCATIONS";
                    else
                        return "AIRPORT SECONDARY LOCATIONS";

                case CarPickupLocation.AirportTerminal:
                    if (isPrimeLocation)
                        return "AIRPORT MAIN LOCATIONS";
                    else
                        return "AIRPORT SECONDARY LOCATIONS";

                case CarPickupLocation.City:
                    return "CITY LOCATIONS";

                case CarPickupLocation.Port:
                    return "PORT LOCATIONS";

                case CarPickupLocation.TrainStation:
                    return "RAIL LOCATIONS";

                case CarPickupLocation.NorthSuburban:
                    return "NORTH SUBURBAN LOCATIONS";

                case CarPickupLocation.EastSuburban:
                    return "EAST SUBURBAN LOCATIONS";

                case CarPickupLocation.SouthSuburban:
                    return "SOUTH SUBURBAN LOCATIONS";

                case CarPickupLocation.WestSuburban:
                    return "WEST SUBURBAN LOCATIONS";

                case CarPickupLocation.Resort:
                    return "RESORT LOCATIONS";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Every code is two characters, so the distance column ends evenly; AnyDirection and
        /// unlisted values give two spaces.
        /// </summary>
        private string GetCompassHeadingCode(CompassHeading compassHeading)
        {
            switch (compassHeading)
            {
                case CompassHeading.AnyDirection:
                    return "  ";
                case CompassHeading.North:
                    return "N ";
                case CompassHeading.Northeast:
                    return "NE";
                case CompassHeading.East:
                    return "E ";
                case CompassHeading.Southeast:
                    return "SE";
                case CompassHeading.South:
                    return "S ";
                case CompassHeading.Southwest:
                    return "SW";
                case CompassHeading.West:
                    return "W ";
                case CompassHeading.Northwest:
                    return "NW";
                default:
                    return "  ";
            }
        }

        /// <summary>
        /// Only explains why the locked pick-up box ignores input; e.Handled is not set, so the
        /// event continues.
        /// </summary>
        private void CityBoxWrapper_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!City_TextBox.IsEnabled)
            {
                string message = TranslationManager.Instance.Translate("DESELECT_USE_ARRIVAL_FLIGHT_CHECKBOX_MESSAGE").ToString();
                App.UIHelper.ShowMessageDialog(message, MessageBoxImage.Asterisk);
            }
        }

        private void DateBoxWrapper_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!Date_TextBox.IsEnabled)
            {
                string message = TranslationManager.Instance.Translate("DESELECT_USE_ARRIVAL_FLIGHT_CHECKBOX_MESSAGE").ToString();
                App.UIHelper.ShowMessageDialog(message, MessageBoxImage.Asterisk);
            }        
        }

        private void TimeBoxWrapper_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!Time_TextBox.IsEnabled)
            {
                string message = TranslationManager.Instance.Translate("DESELECT_USE_ARRIVAL_FLIGHT_CHECKBOX_MESSAGE").ToString();
                App.UIHelper.ShowMessageDialog(message, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Reloads only for a complete three-character code; the vendor box text filters only when
        /// it is two characters long.
        /// </summary>
        private void City_TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (City_TextBox.Text.Length == 3)
            {
                LoadLocations(City_TextBox.Text.ToUpper(), Location_ComboBox, Vendor_TextBox.Text);
            }
        }

        private void City_DropOff_TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (City_DropOff_TextBox.Text.Length == 3)
            {
                LoadLocations(City_DropOff_TextBox.Text, Location_DropOff_ComboBox, Vendor_TextBox.Text);
            }
        }

        /// <summary>
        /// Checking overwrites any typed pick-up values with the arrival flight's; unchecking keeps
        /// the values and unlocks them. Drop-off fields are not touched.
        /// </summary>
        private void Use_Arrival_Flight_Details_Checkbox_Click(object sender, RoutedEventArgs e)
        {
            if (Use_Arrival_Flight_Details_Checkbox.IsChecked.Value)
            {
                LoadArrivalAirSegment();
                City_TextBox.IsEnabled = false;
                Date_TextBox.IsEnabled = false;
                Time_TextBox.IsEnabled = false;
            }
            else
            {
                City_TextBox.IsEnabled = true;
                Date_TextBox.IsEnabled = true;
                Time_TextBox.IsEnabled = true;
            }
        }

        /// <summary>
        /// Picking a specific pick-up location narrows a drop-off list still on "Any" to that
        /// vendor and fills the vendor box. Reloading resets the drop-off box to "Any", whose
        /// string Tag makes its own handler do nothing.
        /// </summary>
        private void Location_ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            System.Windows.Controls.ComboBoxItem cbi_Location = new System.Windows.Controls.ComboBoxItem();
            cbi_Location = (System.Windows.Controls.ComboBoxItem)Location_ComboBox.SelectedItem;

            //if index 0 IS focused, then reload items based on what vendor is BOX not COMBO
            if (cbi_Location != null && cbi_Location.Tag is CarVendorLocation)
            {
                if (Location_DropOff_ComboBox.SelectedIndex == 0)
                {
                    LoadLocations(City_DropOff_TextBox.Text, Location_DropOff_ComboBox,
                        cbi_Location.Content.ToString().Substring(0, 2));
                }

                //pluck the vendor out of the cbi_Location
                string vendor = cbi_Location.Content.ToString().Substring(0, 2);
                // Fills the box only when the two leading characters are letters or digits.
                if (Regex.IsMatch(vendor, "^[a-z0-9]{2}$", RegexOptions.IgnoreCase))//prime the vendor box
                {
                    Vendor_TextBox.Text = vendor;
                }
            }
        }

        /// <summary>
        /// Mirror of the pick-up handler: a specific drop-off location narrows a pick-up list still
        /// on "Any" and fills the vendor box.
        /// </summary>
        private void Location_DropOff_ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            System.Windows.Controls.ComboBoxItem cbi_LocationDropOff = new System.Windows.Controls.ComboBoxItem();
            cbi_LocationDropOff = (System.Windows.Controls.ComboBoxItem)Location_DropOff_ComboBox.SelectedItem;

            //if index 0 IS focused, then reload items based on what vendor is BOX not COMBO
            if (cbi_LocationDropOff != null && cbi_LocationDropOff.Tag is CarVendorLocation)
            {
                if (Location_ComboBox.SelectedIndex == 0)
                {
                    LoadLocations(City_TextBox.Text.ToUpper(), Location_ComboBox,
                        cbi_LocationDropOff.Content.ToString().Substring(0, 2));
                }

                //pluck the vendor out of the cbi_Location
                string vendor = cbi_LocationDropOff.Content.ToString().Substring(0, 2);
                if (Regex.IsMatch(vendor, "^[a-z0-9]{2}$", RegexOptions.IgnoreCase))//prime the vendor box
                {
                    Vendor_TextBox.Text = vendor;
                }
            }
        }

        /// <summary>
        /// Skipped when focus moves to a Button, so clicking a button never first triggers a
        /// location reload, or leaves the program, which gives it back to the box on return.
        /// Reloading happens only for a complete two-character vendor code.
        /// </summary>
        private void Vendor_TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (e.NewFocus != null && !e.NewFocus.GetType().Equals(typeof(Button)) && Vendor_TextBox.Text.Length == 2)
            {
                // Both SelectionChanged handlers and this one are detached during the reloads, so
                // resetting the lists cannot overwrite the vendor box or start cross reloads, and
                // a focus change from a message dialog cannot re-enter here.
                Location_DropOff_ComboBox.SelectionChanged -= new SelectionChangedEventHandler(Location_DropOff_ComboBox_SelectionChanged);
                Location_ComboBox.SelectionChanged -= new SelectionChangedEventHandler(Location_ComboBox_SelectionChanged);
                Vendor_TextBox.PreviewLostKeyboardFocus -= new KeyboardFocusChangedEventHandler(Vendor_TextBox_PreviewLostKeyboardFocus);
                // Only lists still on "Any" are reloaded, so a chosen specific location is kept.
                if (Location_DropOff_ComboBox.SelectedIndex == 0)
                {
                    LoadLocations(City_DropOff_TextBox.Text, Location_DropOff_ComboBox, Vendor_TextBox.Text.ToUpper());
                }

                if (Location_ComboBox.SelectedIndex == 0)
                {
                    LoadLocations(City_TextBox.Text.ToUpper(), Location_ComboBox, Vendor_TextBox.Text.ToUpper());
                }
                // The handlers are attached again after both reloads finish.
                Vendor_TextBox.PreviewLostKeyboardFocus += new KeyboardFocusChangedEventHandler(Vendor_TextBox_PreviewLostKeyboardFocus);
                Location_DropOff_ComboBox.SelectionChanged += new SelectionChangedEventHandler(Location_DropOff_ComboBox_SelectionChanged);
                Location_ComboBox.SelectionChanged += new SelectionChangedEventHandler(Location_ComboBox_SelectionChanged);
            }
        }
    }
}
