/*
 * Code-behind for the fare finder form. It pre-fills its fields from an existing AirfareSearch,
 * checks what the user typed, and hands a new search to the host's DisplayFares command. The
 * constructor formats the incoming date, up to three carriers and the first passenger type code
 * before it sets the data context. On Search, SearchButton_Click runs ValidateForm, then
 * CheckPassengerTypeCode, then hides the hosting window, builds criteria with GetSearchCriteria
 * and passes them to DoFareDisplay. The form expects its Parent to be a SmartpointWindow, as
 * FareFinder.ShowFareFinder arranges.
 */
using System;
using System.Collections.Generic;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Fenvato.TravelData;
using System.Text.RegularExpressions;
using System.Globalization;
using Fenvato.TravelData.Search;


namespace Fenvato.Smartpoint.Plugins.FareFinder
{
    /// <summary>
    /// Interaction logic for FareFinderForm.xaml
    /// </summary>
    public partial class FareFinderForm : UserControl 
    {
        public FareFinderForm(AirfareSearch fareSearch)
        {
            InitializeComponent();
            SearchCriteria = fareSearch;
            FormatStartDate();
            FormatAirVendors();
            FormatPassengerTypeCode();
            // The OneWay bindings in the XAML read SearchCriteria's origin, destination and fare
            // basis, StartDate and AirVendor1-3 from this control; none of them raises a change,
            // so the context is set once they are all assigned.
            this.DataContext = this;
            // FareFinder.ShowFareFinder reads this Width and Height to size its window, so they
            // must be set before the constructor returns.
            this.Width = GridContainer.Width;
            this.Height = GridContainer.Height;
        }

        public AirfareSearch SearchCriteria
        {
            get;
            set;
        }

        public string StartDate
        {
            get;
            private set;
        }

        public string AirVendor1
        {
            get;
            set;
        }

        public string AirVendor2
        {
            get;
            set;
        }

        public string AirVendor3
        {
            get;
            set;
        }

        public string PassengerTypeCode
        {
            get;
            private set;
        }

        private void FormatStartDate()
        {
            // MinValue marks an unset outbound date, and in that case StartDate stays null.
            if (this.SearchCriteria.OutboundDate != DateTime.MinValue)
            {
                // Produces a two-digit day, an upper-cased three-letter month and a two-digit
                // year, which is the same layout GetSearchCriteria parses back.
                this.StartDate = SearchCriteria.OutboundDate.ToString("ddMMMyy", CultureInfo.InvariantCulture).ToUpper();
            }
        }

        private void FormatAirVendors()
        {
            // Only the first three carriers are copied, and any further ones are dropped from the
            // form. With fewer carriers, the remaining AirVendor properties stay null.
            if (this.SearchCriteria.Carriers.Count > 0)
            {
                this.AirVendor1 = SearchCriteria.Carriers[0].Code;    
            }

            if (this.SearchCriteria.Carriers.Count > 1)
            {
                this.AirVendor2 = SearchCriteria.Carriers[1].Code;
            }

            if (this.SearchCriteria.Carriers.Count > 2)
            {
                this.AirVendor3 = SearchCriteria.Carriers[2].Code;
            }
        }

        private void FormatPassengerTypeCode()
        {
            if (this.SearchCriteria.PassengerTypeCodes.Count > 0)
            {
                // Written straight into PtcBox rather than through a bound property, and only the
                // first code is used.
                PtcBox.Text = SearchCriteria.PassengerTypeCodes[0];
            }
        }

        

        /// <summary>
        /// Collects the translated message for every failing field instead of stopping at the first
        /// one, and returns true only when the list is empty. Origin and destination are required
        /// and must be three letters. The date, carrier and PTC boxes may be blank.
        /// </summary>
        private bool ValidateForm(out List<string> errors)
        {
            errors = new List<string>();
            if (!Regex.IsMatch(this.OriginBox.Text.Trim(), "^[a-z]{3}$", RegexOptions.IgnoreCase))
            {
                errors.Add(TranslationManager.Instance.Translate("FARE_FINDER_ORIGIN_ERROR").ToString ());
            }
            if (!Regex.IsMatch(this.DestinationBox.Text.Trim(), "^[a-z]{3}$", RegexOptions.IgnoreCase))
            {
                errors.Add(TranslationManager.Instance.Translate("FARE_FINDER_DESTINATION_ERROR").ToString());
            }
            // The pattern checks shape only: 32JAN25 passes here, then fails TryParseExact in
            // GetSearchCriteria.
            if (this.DateBox.Text.Trim().Length != 0 && !Regex.IsMatch(this.DateBox.Text.Trim(), "^[0-9]{1,2}[a-z]{3}[0-9]{2}$", RegexOptions.IgnoreCase))
            {
                errors.Add(TranslationManager.Instance.Translate("FARE_FINDER_DATE_ERROR").ToString());
            }
            // A carrier code is two letters or digits in any case, so BA and U2 both pass.
            if (this.AirVendorBox1.Text.Trim().Length != 0 && !Regex.IsMatch(this.AirVendorBox1.Text.Trim(), "^[a-z0-9]{2}$", RegexOptions.IgnoreCase))
            {
                errors.Add(TranslationManager.Instance.Translate("FARE_FINDER_AIRLINE_ERROR").ToString());
            }
            if (this.AirVendorBox2.Text.Trim().Length != 0 && !Regex.IsMatch(this.AirVendorBox2.Text.Trim(), "^[a-z0-9]{2}$", RegexOptions.IgnoreCase))
            {
                errors.Add(TranslationManager.Instance.Translate("FARE_FINDER_AIRLINE_ERROR").ToString());
            }
            if (this.AirVendorBox3.Text.Trim().Length != 0 && !Regex.IsMatch(this.AirVendorBox3.Text.Trim(), "^[a-z0-9]{2}$", RegexOptions.IgnoreCase))
            {
                errors.Add(TranslationManager.Instance.Translate("FARE_FINDER_AIRLINE_ERROR").ToString());
            }
            //A PTC must either be missing or have 3 letters
            if (this.PtcBox.Text.Trim().Length != 0 && this.PtcBox.Text.Trim().Length != 3)
            {
                // Only the length is tested, so a code such as A1B is accepted.
                errors.Add(TranslationManager.Instance.Translate("FARE_FINDER_PTC_INVALID_ERROR").ToString());
            }
            

            return errors.Count == 0;

        }

        /// <summary>
        /// Runs only after ValidateForm passes. For a blank PTC it asks for confirmation. OK
        /// continues, and GetSearchCriteria then adds ADT. Cancel returns false and leaves the form
        /// visible for editing.
        /// </summary>
        private bool CheckPassengerTypeCode()
        {
            if (this.PtcBox.Text.Trim().Length == 0)
            {
                string message = TranslationManager.Instance.Translate("FARE_FINDER_PTC_MISSING_ERROR_1").ToString ()
                    + Environment.NewLine + TranslationManager.Instance.Translate("FARE_FINDER_PTC_MISSING_ERROR_2").ToString();

                MessageBoxResult result = MessageBox.Show(message, "Smartpoint", MessageBoxButton.OKCancel, MessageBoxImage.Question);
                if (result == MessageBoxResult.Cancel)
                {
                    return false;
                }
            }

            return true ;
        }

        private AirfareSearch GetSearchCriteria()
        {
            // Builds a new search from the boxes alone and leaves the SearchCriteria passed to the
            // constructor unchanged.
            AirfareSearch search = new AirfareSearch();
            //Include all types of fares (we don't worry about false positives as those can be weeded 
            //out in display AFTER the fact (The incidence of tariff corruption is too high).

            search.IncludePublishedFares = true;
            search.IncludeAgencyPrivateFares = true;
            search.IncludeAirlinePrivateFares = true;

            //If no date has been entered, don't be too fussy about the rest of the search components...
            search.ValidateSearch = false;

            // Both ends are sent upper-cased as city locations.
            search.Origin = new IataLocation(OriginBox.Text.Trim().ToUpper(), LocationType.City);
            search.Destination = new IataLocation(DestinationBox.Text.Trim().ToUpper(), LocationType.City);
            if (!string.IsNullOrEmpty(DateBox.Text.Trim())) 
            {
                //Let's do date validation here.
                DateTime outboundDate;
                // Parsed with the same format and culture that FormatStartDate writes, or with a
                // one-digit day, so a pre-filled date round-trips. If parsing fails, the error is shown by the caller.
                bool success = DateTime.TryParseExact(DateBox.Text.Trim(), new string[] { "ddMMMyy", "dMMMyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out outboundDate);
                if (success) 
                {
                    search.OutboundDate = outboundDate;
                }else
                {
                    // Reached for text that matches the ValidateForm pattern but is not a real
                    // date. SearchButton_Click catches it, shows the message and shows the window
                    // again.
                    throw new Exception(TranslationManager.Instance.Translate("FARE_FINDER_DATE_ERROR").ToString ());
                }
            
            }
            // A blank box gives an empty fare basis rather than null.
            search.FareBasis = this.FareBasisBox.Text.Trim().ToUpper();

            if (string.IsNullOrEmpty(this.PtcBox.Text.Trim()))
            {
                search.PassengerTypeCodes.Add("ADT");
            }
            else
            {
                search.PassengerTypeCodes.Add(this.PtcBox.Text.Trim().ToUpper());
            }

            // Blank carrier boxes are skipped, so filling only the third box gives a one-element
            // Carriers list.
            if (!string.IsNullOrEmpty(AirVendorBox1.Text.Trim()))
            {
                search.Carriers.Add(new AirVendor(AirVendorBox1.Text.Trim().ToUpper()));
            }

            if (!string.IsNullOrEmpty(AirVendorBox2.Text.Trim()))
            {
                search.Carriers.Add(new AirVendor(AirVendorBox2.Text.Trim().ToUpper()));
            }

            if (!string.IsNullOrEmpty(AirVendorBox3.Text.Trim()))
            {
                search.Carriers.Add(new AirVendor(AirVendorBox3.Text.Trim().ToUpper()));
            }


            return search;
        }

        private void SearchButton_Click(object sender, RoutedEventArgs e)
        {

            //Perform some basic validation first...
            List<string> errors;
            if (!ValidateForm(out errors))
            {
                
                string errorsHeading = TranslationManager.Instance.Translate("FARE_FINDER_ERRORS_HEADING").ToString ();
                App.UIHelper.ShowMessageDialog ( errorsHeading, errors, MessageBoxImage.Exclamation );

                return;
            }

            if (!CheckPassengerTypeCode())
            {
                return;
            }

            
            // The cast relies on the form being the Content of a SmartpointWindow, and any other
            // parent throws here.
            SmartpointWindow parent = (SmartpointWindow)base.Parent;

            //Ok, validation done... we can now initiate the fare search...
            parent.Hide();

            AirfareSearch airfareSearch = null;
            // The window is already hidden at this point. If building the criteria fails, a
            // dialog is shown and the window is shown again.
            try
            {
                airfareSearch = this.GetSearchCriteria();
            }catch (Exception ex)
            {
                //In this case we just pop a dialog.
                App.UIHelper.ShowMessageDialog(ex.Message);
                parent.Show();
                return;
            }

            // GetSearchCriteria either returns a new object or throws, so reaching here means a
            // search was built.
            if (airfareSearch != null)
            {
                this.DoFareDisplay(airfareSearch);
            }
        }

        /// <summary>
        /// Passes the search to the host under the SearchCriteria key. The window stays hidden
        /// after this call, whether the command succeeds or its exception is shown in a dialog.
        /// </summary>
        private void DoFareDisplay(AirfareSearch search)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("SearchCriteria", search);
            
            try
            {
                App.HostContainer.InvokePluginCommand("DisplayFares", parameters, null);
            }
            catch (Exception ex)
            {
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }
    }
}
