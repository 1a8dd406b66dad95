/*
 * Collects hotel search criteria in a WPF user control, prefills them from an air segment and a
 * booking file, and turns them into a HotelSearch. Callers set Segment, and optionally
 * NextSegment, before calling LoadSegmentValues, which copies the city, arrival date, departure
 * date and seat count into the text boxes. Assigning BookingFile fills up to three rate access
 * codes from matching remarks. The load button fetches reference points for the typed city through
 * the current connection's factory and fills the reference point combo page by page.
 * GetHotelSearch first runs IsValidEntry, which reports any failure in a dialog, and only then
 * builds the search, giving each optional criterion a priority order as it is added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Fenvato.TravelData;
using System.Text.RegularExpressions;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;
using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpoint.Plugins.HotelAndCarSearch
{
    /// <summary>
    /// Interaction logic for HotelSearchControl.xaml
    /// </summary>
    public partial class HotelSearchControl : UserControl
    {
        /// <summary>
        /// Keyed by the short location code that DecodeHotelLocation accepts and valued by the
        /// translated display text; the empty key is the "any" entry, which GetHotelSearch treats
        /// as no location filter.
        /// </summary>
        private Dictionary<string, string> hotelLocations = new Dictionary<string, string>();
        private Dictionary<string, string> referencePoint = new Dictionary<string, string>();
        /// <summary>
        /// Backing field for BookingFile, so that assigning the property can trigger LoadRateCodes.
        /// </summary>
        private BookingFile bookingFile = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public HotelSearchControl()
        {
            InitializeComponent();
    
            // Sizes the control to the fixed size of its layout grid.
            this.Width = this.GridConatiner.Width;
            this.Height = this.GridConatiner.Height;
            // Dictionary raises no change notifications, so a binding to HotelLocations would not
            // see later additions; it is filled here, before DataContext is set.
            // LoadReferencePoints instead adds its item straight to the combo.
            LoadHotelLocations();
            LoadReferencePoints();
            // Makes the control its own binding source, exposing HotelLocations and ReferencePoint
            // to its markup.
            this.DataContext = this;
        }

        public Dictionary<string, string> ReferencePoint
        {
            get { return referencePoint; }
        }

        public Dictionary<string, string> HotelLocations
        {
            get { return hotelLocations; }
        }

        /// <summary>
        /// First Air segment from the booking file.
        /// </summary>
        public Segment Segment
        {
            // Read by LoadSegmentValues, which needs it set first.
            get;
            set;
        }

        /// <summary>
        /// Air segment followed by the open segment for hotel search.
        /// </summary>
        public Segment NextSegment
        {
            // Only its StartDateTime is used, as the departure date; when it is null, the
            // departure box keeps its current text.
            get;
            set;
        }

        /// <summary>
        /// Current Booking file.
        /// </summary>
        public BookingFile BookingFile
        {
            get
            {
                return bookingFile;
            }
            set
            {
                bookingFile = value;
                // Runs on every assignment, including a reassignment of the same file. Rate boxes
                // are overwritten only for codes that are found, so boxes beyond the number of
                // matches keep their earlier text.
                LoadRateCodes();
            }
        }


        /// <summary>
        /// Returns a new HotelSearch object built from the control content if valid, null otherwise.
        /// </summary>
        public HotelSearch GetHotelSearch()
        {
            // Stays null when validation fails; by then IsValidEntry has shown the message, so
            // callers only need to check for null.
            HotelSearch hotel = null;

            if (IsValidEntry())
            {
                hotel = new HotelSearch();
                hotel.Location = new IataLocation(CityTextBox.Text, LocationType.City);
                // Dates are five-character DDMMM text, as checked by IsValidEntry and produced by
                // formatedDate, e.g. "05MAR".
                hotel.CheckInDate = Common.GetFutureDateTime(this.ArrivalTextBox.Text);
                hotel.CheckOutDate = Common.GetFutureDateTime(this.DepartureTextBox.Text);
                // IsValidEntry checks that this parses as a byte; the XAML MaxLength of 1 keeps
                // it to one character.
                hotel.NumberOfAdults = Convert.ToByte(this.AdultNumberTextBox.Text);
              
                if (!String.IsNullOrEmpty(this.VendorCodeTextBox.Text))
                {
                    // Each optional criterion that is present reads
                    // hotel.MaximumPriorityOrderNumber afresh when it is reached, so reordering
                    // these blocks (chain, property name, rate codes, location) can change the
                    // numbers they receive.
                    hotel.ChainsPriorityOrder = hotel.MaximumPriorityOrderNumber + 1;
                    // Only the vendor code is upper-cased; the property name and the rate codes
                    // are passed as typed.
                    HotelVendor vendor = new HotelVendor(VendorCodeTextBox.Text.ToUpper());
                    hotel.Chains.Add(vendor);
                }

                if (!String.IsNullOrEmpty(this.PropertyNameTextBox.Text))
                {
                    hotel.PropertyNamePriorityOrder = hotel.MaximumPriorityOrderNumber + 1;
                    hotel.HotelNames.Add(PropertyNameTextBox.Text);
                }

                if (!String.IsNullOrEmpty(this.PropertyNumberTextBox.Text))
                {
                    // The property number gets no priority order of its own.
                    hotel.PropertyIdentifier = PropertyNumberTextBox.Text;
                }

                if (!String.IsNullOrEmpty(this.RateAccessCodeTextBox1.Text))
                {
                    hotel.MultiLevelRatePriorityOrder = hotel.MaximumPriorityOrderNumber + 1;
                    hotel.MultiLevelRateAccessCodes.Add(this.RateAccessCodeTextBox1.Text);
                }

                if (!String.IsNullOrEmpty(this.RateAccessCodeTextBox2.Text))
                {
                    // All rate codes share one priority order: the first non-empty box assigns it
                    // and later boxes only add their code. E.g. with box 1 empty and boxes 2 and 3
                    // filled, box 2 sets the order and box 3 reuses it.
                    if (hotel.MultiLevelRatePriorityOrder == 0)
                    {
                        hotel.MultiLevelRatePriorityOrder = hotel.MaximumPriorityOrderNumber + 1;
                    }
                    hotel.MultiLevelRateAccessCodes.Add(this.RateAccessCodeTextBox2.Text);
                }

                if (!String.IsNullOrEmpty(this.RateAccessCodeTextBox3.Text))
                {
                    if (hotel.MultiLevelRatePriorityOrder == 0)
                    {
                        hotel.MultiLevelRatePriorityOrder = hotel.MaximumPriorityOrderNumber + 1;
                    }
                    hotel.MultiLevelRateAccessCodes.Add(this.RateAccessCodeTextBox3.Text);
                }

                // An empty selected value is the "any" entry, keyed by the empty string in
                // LoadHotelLocations; it has to be skipped because DecodeHotelLocation throws for
                // it.
                if (!HotelLocationCombo.SelectedValue.ToString().Equals(string.Empty))
                {
                    hotel.LocationPriorityOrder = hotel.MaximumPriorityOrderNumber + 1;
                    hotel.HotelLocations.Add(DecodeHotelLocation(HotelLocationCombo.SelectedValue.ToString()));
                }

                // Index 0 is the "any" item that LoadReferencePoints and LoadButton_Click put
                // first. The reference point is sent as the item's display text, which is the
                // point name returned by the factory.
                if (ReferencePointCombo.SelectedIndex != 0)
                {
                    hotel.ReferencePoint = ((ComboBoxItem)ReferencePointCombo.SelectedValue).Content.ToString();
                }
            }


            return hotel;
        }

        /// <summary>
        /// Loads airSegment data into the control.
        /// </summary>
        public void LoadSegmentValues()
        {
            // The type comparison is exact, so a subtype of either class matches neither branch
            // and nothing is loaded; Segment must be set, or GetType throws.
            if (this.Segment.GetType().Equals(typeof(OpenAirSegment)))
            {
                LoadOpenAirSegment((OpenAirSegment)Segment);
            }
            else if (this.Segment.GetType().Equals(typeof(AirSegment)))
            {
                LoadAirSegment((AirSegment)Segment);
            }
        }

        #region Private methods
        /// <summary>
        /// Converts the string code used in hotel search control to HotelLocation enum.
        /// </summary>
        /// <param name="code">Key code of the hotel location.</param>
        /// <returns>Enum object of the hotel location.</returns>
        private HotelLocation DecodeHotelLocation(string code)
        {
            HotelLocation hotelLocation = HotelLocation.Unknown;

            // The keys are the same codes that LoadHotelLocations registers, apart from the empty
            // "any" key, which falls to the default case and throws. A new location needs a case
            // here and an entry there.
            switch (code)
            {
                case "A":
                    hotelLocation = HotelLocation.Airport;
                    break;
                case "BE":
                    hotelLocation = HotelLocation.Beach;
                    break;
                case "BU":
                    hotelLocation = HotelLocation.Business;
                    break;
                case "C":
                    hotelLocation = HotelLocation.City;
                    break;
                case "CO":
                    hotelLocation = HotelLocation.Country;
                    break;
                case "D":
                    hotelLocation = HotelLocation.Downtown;
                    break;
                case "EN":
                    hotelLocation = HotelLocation.Entertainment;
                    break;
                case "FI":
                    hotelLocation = HotelLocation.Financial;
                    break;
                case "HI":
                    hotelLocation = HotelLocation.Highway;
                    break;
                case "LA":
                    hotelLocation = HotelLocation.Lake;
                    break;
                case "MO":
                    hotelLocation = HotelLocation.Mountains;
                    break;
                case "R":
                    hotelLocation = HotelLocation.Resort;
                    break;
                case "S":
                    hotelLocation = HotelLocation.Suburb;
                    break;
                case "ES":
                    hotelLocation = HotelLocation.EastSuburb;
                    break;
                case "NS":
                    hotelLocation = HotelLocation.NorthSuburb;
                    break;
                case "SS":
                    hotelLocation = HotelLocation.SouthSuburb;
                    break;
                case "WS":
                    hotelLocation = HotelLocation.WestSuburb;
                    break;
                case "SH":
                    hotelLocation = HotelLocation.Shopping;
                    break;
                case "TH":
                    hotelLocation = HotelLocation.Theatre;
                    break;
                default:
                    throw new ArgumentException("Unhandled Hotel location argument.");
            }

            return hotelLocation;
        }

        /// <summary>
        /// Check validness of the control inputs.
        /// </summary>
        /// <returns>
        /// True if input data is valid, false otherwise.
        /// </returns>
        private bool IsValidEntry()
        {
            // Every check runs, and each failure overwrites message, so only the text of the last
            // failing check is shown. E.g. a two-letter city and an adult count of "x" both fail,
            // and the dialog shows only the adult-count message.
            bool isValid = true;

            string message = string.Empty;

            if (CityTextBox.Text.Length != 3)
            {
                isValid = false;
                message = TranslationManager.Instance.Translate("CITY_CODE_VALIDATION_MSG").ToString();
            }

            // Dates are checked only for a length of five, matching the DDMMM text that
            // formatedDate produces; an empty box left by a segment without a date fails here.
            if (ArrivalTextBox.Text.Length != 5)
            {
                isValid = false;
                message = TranslationManager.Instance.Translate("ARRIVAL_DATE_VALIDATION_MSG").ToString();
            }

            if (DepartureTextBox.Text.Length != 5)
            {
                isValid = false;
                message = TranslationManager.Instance.Translate("DEPARTURE_DATE_VALIDATION_MSG").ToString();
            }

            byte adults;
            // byte.TryParse accepts 0 to 255; a value that passes is parsed again by
            // Convert.ToByte in GetHotelSearch.
            if (!byte.TryParse(AdultNumberTextBox.Text, out adults))
            {
                isValid = false;
                message = TranslationManager.Instance.Translate("NUMBER_OF_ADULT_VALIDATION_MSG").ToString();
            }

            // Property name and property number are optional, and their limits apply only when
            // they are filled: a name of 2 to 12 characters and a number of exactly 4 or 5.
            if (!string.IsNullOrEmpty(PropertyNameTextBox.Text) &&
                (PropertyNameTextBox.Text.Length < 2 || PropertyNameTextBox.Text.Length > 12))
            {
                isValid = false;
                message = TranslationManager.Instance.Translate("PROPERTY_NAME_VALIDATION_MSG").ToString();
            }

            if (!string.IsNullOrEmpty(PropertyNumberTextBox.Text) &&
                (PropertyNumberTextBox.Text.Length != 4 && PropertyNumberTextBox.Text.Length != 5))
            {
                isValid = false;
                message = TranslationManager.Instance.Translate("PROPERTY_NUMBER_VALIDATION_MSG").ToString();
            }

            if (!isValid)
            {
                // The dialog is shown here, so GetHotelSearch returns null without reporting
                // anything itself.
                App.UIHelper.ShowMessageDialog(message);
            }
            return isValid;
        }

        private void LoadRateCodes()
        {
            // Runs from the BookingFile setter; a null file or a null remark list leaves the rate
            // boxes untouched.
            if (this.BookingFile != null && this.BookingFile.Remarks != null)
            {
                // The pattern comes from application settings, and an empty setting turns the
                // prefill off. Its first capture group must hold the rate code.
                string remarkPattern = Fenvato.Smartpoint.Plugins.HotelAndCarSearch.Properties.Settings.Default.HotelRateCodePattern;
                if (string.IsNullOrEmpty(remarkPattern))
                {
                    return;
                }
                Regex regPattern = new Regex(remarkPattern, RegexOptions.IgnoreCase);

                // Only remarks of category HH that match the pattern are considered, in the order
                // the booking file lists them.
                var remarks = from remark in this.BookingFile.Remarks
                              where remark.Category == "HH" && regPattern.IsMatch(remark.Text)
                              select remark;

                int rateCount = 0;
                foreach (var remark in remarks.ToList())
                {
                    Match match = regPattern.Match(remark.Text);
                    if (match.Success)
                    {
                        rateCount++;
                        string rateCode = match.Groups[1].ToString();
                        // The n-th matching remark fills box n. E.g. with four matches, the first
                        // three codes go to boxes 1 to 3 and the loop stops at the third, so the
                        // fourth is never read.
                        switch (rateCount)
                        {
                            case 1:
                                this.RateAccessCodeTextBox1.Text = rateCode;
                                break;
                            case 2:
                                this.RateAccessCodeTextBox2.Text = rateCode;
                                break;
                            case 3:
                                this.RateAccessCodeTextBox3.Text = rateCode;
                                break;
                            default:
                                break;
                        }
                        if (rateCount == 3)
                            break;
                    }
                }
            }
        }

        private void LoadReferencePoints()
        {
            // Seeds the reference point combo with only the "any" item; real points are added by
            // LoadButton_Click once a city has been entered.
            ComboBoxItem anyItem = new ComboBoxItem();
            anyItem.Content = TranslationManager.Instance.Translate("ANY_COMBO_ITEM").ToString();

            this.ReferencePointCombo.Items.Add(anyItem);
        }

        /// <summary>
        /// Load values to hotelLocations collection.
        /// </summary>
        private void LoadHotelLocations()
        {
            // The empty key means no location filter. Each non-empty key needs a matching case in
            // DecodeHotelLocation, or building the search throws. Display texts are translated
            // once, at construction, so they follow the language active at that time.
            hotelLocations.Add("", TranslationManager.Instance.Translate("ANY_COMBO_ITEM").ToString());
            hotelLocations.Add("A", TranslationManager.Instance.Translate("AIRPORT_COMBO_ITEM").ToString());
            hotelLocations.Add("BE", TranslationManager.Instance.Translate("BEACH_COMBO_ITEM").ToString());
            hotelLocations.Add("BU", TranslationManager.Instance.Translate("BUSINESS_COMBO_ITEM").ToString());
            hotelLocations.Add("C", TranslationManager.Instance.Translate("CITY_COMBO_ITEM").ToString());
            hotelLocations.Add("CO", TranslationManager.Instance.Translate("COUNTRY_COMBO_ITEM").ToString());
            hotelLocations.Add("D", TranslationManager.Instance.Translate("DOWNTOWN_COMBO_ITEM").ToString());
            hotelLocations.Add("EN", TranslationManager.Instance.Translate("ENTERTAINMENT_DISTRICT_COMBO_ITEM").ToString());
            hotelLocations.Add("FI", TranslationManager.Instance.Translate("FINANCIAL_AREA_COMBO_ITEM").ToString());
            hotelLocations.Add("HI", TranslationManager.Instance.Translate("HIGHWAY_COMBO_ITEM").ToString());
            hotelLocations.Add("LA", TranslationManager.Instance.Translate("LAKE_COMBO_ITEM").ToString());
            hotelLocations.Add("MO", TranslationManager.Instance.Translate("MOUNTAINS_COMBO_ITEM").ToString());
            hotelLocations.Add("R", TranslationManager.Instance.Translate("RESORT_COMBO_ITEM").ToString());
            hotelLocations.Add("S", TranslationManager.Instance.Translate("SUBURB_COMBO_ITEM").ToString());
            hotelLocations.Add("ES", TranslationManager.Instance.Translate("E_SUBURB_COMBO_ITEM").ToString());
            hotelLocations.Add("NS", TranslationManager.Instance.Translate("N_SUBURB_COMBO_ITEM").ToString());
            hotelLocations.Add("SS", TranslationManager.Instance.Translate("S_SUBURB_COMBO_ITEM").ToString());
            hotelLocations.Add("WS", TranslationManager.Instance.Translate("W_SUBURB_COMBO_ITEM").ToString());
            hotelLocations.Add("SH", TranslationManager.Instance.Translate("SHOPPING_AREA_COMBO_ITEM").ToString());
            hotelLocations.Add("TH", TranslationManager.Instance.Translate("THEATRE_DISTRICT_COMBO_ITEM").ToString());
        }

        /// <summary>
        /// Loads data from the given AirSegment.
        /// </summary>
        /// <param name="airSegment">AirSegment to be loaded.</param>
        private void LoadAirSegment(AirSegment airSegment)
        {
            // Arrival is the segment's EndDateTime at its destination, and departure is the
            // following segment's start.
            this.CityTextBox.Text = airSegment.Destination.Code;
            this.ArrivalTextBox.Text = formatedDate(airSegment.EndDateTime);
            if (NextSegment != null)
            {
                this.DepartureTextBox.Text = formatedDate(NextSegment.StartDateTime);
            }
            this.AdultNumberTextBox.Text = airSegment.NumberOfSeats.ToString();
        }

        /// <summary>
        /// Loads data from the given OpenAirSegment.
        /// </summary>
        /// <param name="openAirSegment">OpenAirSegment to be loaded.</param>
        private void LoadOpenAirSegment(OpenAirSegment openAirSegment)
        {
            // Open segments take Destination.CityCode where LoadAirSegment takes Destination.Code;
            // otherwise the same boxes are filled the same way.
            this.CityTextBox.Text = openAirSegment.Destination.CityCode;
            this.ArrivalTextBox.Text = formatedDate(openAirSegment.EndDateTime);
            if (NextSegment != null)
            {
                this.DepartureTextBox.Text = formatedDate(NextSegment.StartDateTime);
            }
            this.AdultNumberTextBox.Text = openAirSegment.NumberOfSeats.ToString();
        }

        /// <summary>
        /// Returns a string representation of the date in the format DDMMM.
        /// </summary>
        internal static string formatedDate(DateTime date)
        {
            // DateTime.MinValue marks a missing date and yields an empty string, which then fails
            // the five-character check in IsValidEntry.
            if (date != DateTime.MinValue)
            {
                // The day is zero-padded, and the month abbreviation is taken from en-US and
                // upper-cased, so the fifth of March gives "05MAR" whatever the user's culture.
                return date.Day.ToString("00") + date.ToString("MMM", new System.Globalization.CultureInfo("en-US")).ToUpper();
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion

        private void LoadButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ComboBoxItem anyItem = new ComboBoxItem();

                // Resets the combo to just the "any" item and selects it before the lookup, so a
                // selection made for an earlier city cannot survive. If the lookup fails, the
                // combo keeps only this item plus any points added before the failure.
                this.ReferencePointCombo.Items.Clear();
                anyItem.Content = TranslationManager.Instance.Translate("ANY_COMBO_ITEM").ToString();
                this.ReferencePointCombo.Items.Add(anyItem);
                this.ReferencePointCombo.SelectedIndex = 0;

                // If the connection's factory is not an ElsavanFactory, this cast throws, and the
                // catch below shows it as a dialog message.
                ElsavanFactory factory = (ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;

                // The typed code is upper-cased and treated as an airport; a null CityCode means
                // the code was not recognised, and the thrown message is shown exactly as written.
                IataLocation iataLocation = new IataLocation(CityTextBox.Text.ToUpper(), LocationType.Airport);
                if (iataLocation.CityCode == null)
                    throw new Exception("INVALID CITY/AIRPORT CODE");

                HotelReferencePointResponse response = factory.GetHotelReferencePoints(iataLocation);
                foreach (HotelReferencePoint point in response.ReferencePoints)
                {
                    anyItem = new ComboBoxItem();
                    anyItem.Content = point.Name;

                    this.ReferencePointCombo.Items.Add(anyItem);
                }

                // Results are paged: each further request is built from the previous response, and
                // the loop runs until the factory reports no more points, appending each page
                // after the ones before it.
                while (response.MoreReferencePointsAvailable == true)
                {
                    response = factory.GetAdditionalHotelReferencePoints(response);
                    foreach(HotelReferencePoint point in response.ReferencePoints)
                    {
                        anyItem = new ComboBoxItem();
                        anyItem.Content = point.Name;

                        this.ReferencePointCombo.Items.Add(anyItem);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure ends here, including factory errors and the cast above, and is
                // shown as a dialog with the exception's message; nothing is rethrown.
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
            
        }
    }
}
