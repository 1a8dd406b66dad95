/*
 * Builds and runs air availability and Focalpoint shopping searches from an
 * AirAvailabilityAndFsViewModel. A search either sends a host cryptic entry to a terminal control,
 * or hands an AirAvailabilitySearch object to a plugin through CoreHelper.InvokePluginCommand. The
 * plugin path stores the matching cryptic text in the terminal's command history. It then runs the
 * outbound leg in one terminal and, for round trips, the return leg in the bottom terminal. The
 * three public search methods and GetPreviousAirAvailabilitySearch first check a flag in
 * CoreHelper general storage saying whether the matching plugin exists, and return false or null
 * when it is absent. CreateAirEntry holds all the per-GDS formatting of the entry text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Fenvato.CrypticConverter.Translation;
using Fenvato.Smartpoint.CommonLibrary.Controls.CalendarViewer.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Controls.Search.Helpers
{
    public static class AirAvailabilityAndFsSearchHelper
    {
        /// <summary>
        /// Runs the search through the plugin rather than the host; the cryptic entry is built only
        /// so it can be stored in command history. One-way searches run in the given terminal.
        /// Round trips put the outbound leg in the top terminal and the return leg, with origin and
        /// destination swapped, in the bottom terminal. Returns true only when every leg that runs
        /// is reported as successful; a missing view model, plugin or terminal gives false. Both
        /// city selections must already be set, as their IataCode values are read without a check.
        /// </summary>
        public static bool ObjectAirAvailabilitySearch(AirAvailabilityAndFsViewModel viewModel, TEControl terminal)
        {
            if (viewModel != null)
            {
                if (IsAirAvailabilityPluginPresent() && terminal != null)
                {
                    string enteredCryptic = CreateAirEntry(terminal.CurrentGds, viewModel.OneWayIsChecked, string.IsNullOrEmpty(viewModel.BookingCode), viewModel.StartDate, viewModel.EndDate, viewModel.CityComboControlVmOrigin.SelectedCity.IataCode, viewModel.CityComboControlVMDestination.SelectedCity.IataCode, viewModel.SelectedAirline, viewModel.BookingCode, viewModel.SelectedPassengers);

                    terminal.AddToCommandHistory(enteredCryptic, true);
                    AirAvailabilitySearch currentAirSearch = CreateAirAvailabilitySearch(viewModel, false);
                    TEControl topTECOntrol = null;
                    if (viewModel.OneWayIsChecked)
                    {
                        topTECOntrol = terminal;
                    }
                    else
                    {
                        topTECOntrol = UIHelper.Instance.GetTopTEControl(true);
                    }
                    UIHelper.Instance.EnsureTEControlIsVisible(topTECOntrol);
                    // Outbound leg; its result is combined with the return leg's result below.
                    bool firstResult = GetAirAvailabilitySearch(currentAirSearch, topTECOntrol);

                    // Starts true so a one-way search is judged on the outbound leg alone.
                    bool secondResult = true;
                    if (!viewModel.OneWayIsChecked)
                    {
                        AirAvailabilitySearch returnTripAirSearch = CreateAirAvailabilitySearch(viewModel, true);
                        TEControl bottomTEControl = UIHelper.Instance.GetBottomTEControl(false);
                        UIHelper.Instance.EnsureTEControlIsVisible(bottomTEControl);
                        secondResult = GetAirAvailabilitySearch(returnTripAirSearch, bottomTEControl);
                    }

                    if (firstResult && secondResult)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Sends the air availability entry to the terminal.
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="terminal"></param>
        /// <returns>True if the entry was sent</returns>
        public static bool AirAvailabilitySearch(AirAvailabilityAndFsViewModel viewModel, TEControl terminal)
        {
            // Unlike ObjectAirAvailabilitySearch, the entry goes straight to the host through
            // SendHostCommand, and a round trip is one entry, with its /R return part, sent to the
            // top terminal. The GDS used for formatting comes from the passed terminal even when
            // the entry is sent to the top one. Returns false, without sending, when either city
            // is unselected.
            if ((viewModel != null) && IsAirAvailabilityPluginPresent())
            {
                if (terminal != null)
                {
                    TEControl topTEControl = viewModel.OneWayIsChecked ? terminal : UIHelper.Instance.GetTopTEControl(true);
                    UIHelper.Instance.EnsureTEControlIsVisible(topTEControl);
                    if ((viewModel.CityComboControlVmOrigin.SelectedCity != null) && (viewModel.CityComboControlVMDestination.SelectedCity != null))
                    {
                        string airEntry = CreateAirEntry(terminal.CurrentGds, viewModel.OneWayIsChecked, string.IsNullOrEmpty(viewModel.BookingCode), viewModel.StartDate, viewModel.EndDate, viewModel.CityComboControlVmOrigin.SelectedCity.IataCode, viewModel.CityComboControlVMDestination.SelectedCity.IataCode, viewModel.SelectedAirline, viewModel.BookingCode, viewModel.SelectedPassengers);
                        try
                        {
                            CoreHelper.Instance.SendHostCommand(airEntry, topTEControl, true, Resources.AIR_AVAILABILITY_SEARCH_TITLE);
                            return true;
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The entry text comes from the view model, formatted for the GDS of the control's
        /// connection. The shopping title is set as the entry's source label only when the control
        /// has none. The label is cleared after the send, so it does not carry over to later
        /// entries. Returns true once the command has been passed to SendHostCommand.
        /// </summary>
        public static bool FocalpointShoppingSearch(AirAvailabilityAndFsViewModel viewModel, TEControl control)
        {
            if ((viewModel != null) && IsFocalpointShoppingPluginPresent())
            {
                if (control != null)
                {
                    string shoppingEntry = viewModel.CreateShoppingEntry(control.Connection.ConnectionType.Gds);
                    if (string.IsNullOrEmpty(control.SourceUIForCrytpicEntry))
                        control.SourceUIForCrytpicEntry = Resources.FOCALPOINT_SHOPPING_SEARCH_TITLE;
                    CoreHelper.Instance.SendHostCommand(shoppingEntry, control, true);
                    control.SourceUIForCrytpicEntry = string.Empty;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A plugin counts as present only when its key is in general storage and the stored value
        /// is true; checking Contains first keeps an absent key from being read.
        /// </summary>
        public static bool IsAirAvailabilityPluginPresent()
        {
            ReadOnlyCollection<object> keys = CoreHelper.Instance.GetAllKeysFromGeneralStorage();
            return keys.Contains(AFSConstants.AVAILABILITY_PLUGIN_EXISTS_KEY) && (bool) CoreHelper.Instance.GetObjectFromGeneralStorage(AFSConstants.AVAILABILITY_PLUGIN_EXISTS_KEY);
        }

        /// <summary>
        /// Same test as IsAirAvailabilityPluginPresent, for the shopping plugin's key.
        /// </summary>
        public static bool IsFocalpointShoppingPluginPresent()
        {
            ReadOnlyCollection<object> keys = CoreHelper.Instance.GetAllKeysFromGeneralStorage();
            return keys.Contains(AFSConstants.FS_SHOPPING_PLUGIN_EXISTS_KEY) && (bool)CoreHelper.Instance.GetObjectFromGeneralStorage(AFSConstants.FS_SHOPPING_PLUGIN_EXISTS_KEY);
        }

        /// <summary>
        /// Asks the availability plugin for the last search it ran for the current terminal
        /// control. Returns null when the plugin is absent, when nothing is returned under the
        /// result key, or when the stored value is not an AirAvailabilitySearch, since it is read
        /// with as.
        /// </summary>
        public static AirAvailabilitySearch GetPreviousAirAvailabilitySearch()
        {
            if (IsAirAvailabilityPluginPresent())
            {
                // SmartPoint Plugin Parameters.
                Dictionary<string, object> pluginParameters = null;
                // Dictionary object to receive the plugin's response.
                Dictionary<string, object> pluginResults = null;
                // Create plugin search Parameters, passing all the necessary data.
                pluginParameters = new Dictionary<string, object>();
                pluginParameters.Add(AFSConstants.PLUGIN_CONTROL_PROPERTY_NAME, UIHelper.Instance.CurrentTEControl);
                // Invoke plugr search function.
                pluginResults = CoreHelper.Instance.InvokePluginCommand(AFSConstants.PLUGIN_INVOKE_PREV_AVAILABILITY_SEARCH, pluginParameters);
                if ((pluginResults != null) && pluginResults.ContainsKey(AFSConstants.PLUGIN_PREV_AVAILABILITY_SEARCH_RESULT) && (pluginResults[AFSConstants.PLUGIN_PREV_AVAILABILITY_SEARCH_RESULT] != null))
                {
                    return pluginResults[AFSConstants.PLUGIN_PREV_AVAILABILITY_SEARCH_RESULT] as AirAvailabilitySearch;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the entry in this order: date, origin and destination codes, an optional time,
        /// class and passenger options, then carrier. Round trips add a /R return part with the
        /// cities reversed, and the whole entry is prefixed with 0. Callers pass allowSimilarClass
        /// as true exactly when bookingCode is empty. Example for Apollo, one way, DEN to ORD, no
        /// time, carrier or booking code, 2 passengers: the leg DATEDENORD gets CLSGIVEN, the
        /// filler BaaPH1, 2 and a slash put in front. The result is 0CLSGIVENBaaPH12/DATEDENORD,
        /// where DATE is what ToDDMMMFormatString returns.
        /// </summary>
        public static string CreateAirEntry(string CurrentGds, bool isOneWay, bool allowSimilarClass, DateTime startDate, DateTime endDate, string originCode, string destinationCode, AirVendor carrier, string bookingCode, int passengers)
        {
            string firstPartAirEntry = string.Empty;
            string secondPart = string.Empty;
            Gds gds = CrypticTranslator.GetHost(CurrentGds);
            firstPartAirEntry += startDate.ToDDMMMFormatString();
            firstPartAirEntry += originCode;
            firstPartAirEntry += destinationCode;
            // A midnight time of day means no time was chosen. The time is then left out, and
            // Worldspan gets a trailing hyphen instead. Sabre puts a slash before an actual time.
            if (startDate.TimeOfDay != TimeSpan.Zero)
            {
                if (gds == Gds.Sabre)
                {
                    firstPartAirEntry += "/";
                }
                firstPartAirEntry += startDate.TimeOfDay.ToHHMMFormatString();
            }
            else
            {
                if (gds == Gds.Worldspan)
                {
                    firstPartAirEntry += "-";
                }
            }
            // The carrier part is built once and appended to both legs. Its prefix is /X for
            // Sabre, | for Worldspan and /H for every other host, and the code XX is replaced with
            // BAFSConstants.ANY_CARRIER_CODE.
            if ((carrier != null) && !string.IsNullOrEmpty(carrier.Code))
            {
                if (gds == Gds.Sabre)
                {
                    secondPart += "/X";
                }
                else if (gds == Gds.Worldspan)
                {
                    secondPart += "|";
                }
                else
                {
                    secondPart += "/H";
                }
                secondPart += carrier.Code == "XX" ? BAFSConstants.ANY_CARRIER_CODE : carrier.Code;
            }

            // Class and passenger options are added only when a booking code is given or there is
            // more than one passenger. Sabre appends /S, the count and the code. Worldspan appends
            // |F, the code and the count, and only when a code exists. Apollo puts its option in
            // front of the whole leg instead of after it.
            if (!string.IsNullOrEmpty(bookingCode) || passengers > 1)
            {
                if (gds == Gds.Sabre)
                {
                    firstPartAirEntry += "/S" + passengers + bookingCode;
                }
                else if (gds == Gds.Apollo)
                {
                    // With a booking code, Apollo gets /C plus the code plus the count; code Y and
                    // 2 passengers put /CY2/ ahead of the leg.
                    if (!string.IsNullOrEmpty(bookingCode) && !allowSimilarClass)
                    {
                        string classAndPassenger = "/C" + bookingCode;
                        if (passengers >= 1)
                        {
                            classAndPassenger += passengers;
                        }
                        firstPartAirEntry = classAndPassenger + "/" + firstPartAirEntry;
                    }
                    else if (passengers >= 1)
                    {
                        // adding filler 'BaaPH1'(B-Booking code) if none is added by user
                        string bookingCode1 = string.IsNullOrEmpty(bookingCode) ? "BaaPH1" : bookingCode;
                        firstPartAirEntry = "CLSGIVEN" + bookingCode1 + passengers + "/" + firstPartAirEntry;
                    }
                }
                if (gds == Gds.Worldspan)
                {
                    if (!string.IsNullOrEmpty(bookingCode))
                    {
                        firstPartAirEntry += "|F" + bookingCode + passengers;
                    }
                }
            }

            // The carrier part goes after the class options, so for Sabre with carrier AA, booking
            // code Y and 1 passenger the first leg ends /S1Y/XAA.
            firstPartAirEntry += secondPart;
            string secondPartAirEntry = string.Empty;

            // The return leg follows the first leg's rules with the end date and the cities
            // swapped, and is joined to it with /R.
            if (!isOneWay)
            {
                secondPartAirEntry += endDate.ToDDMMMFormatString();
                secondPartAirEntry += destinationCode;
                secondPartAirEntry += originCode;
                if (endDate.TimeOfDay != TimeSpan.Zero)
                {
                    if (gds == Gds.Sabre)
                    {
                        secondPartAirEntry += "/";
                    }
                    // Hours and minutes are each padded to two digits, so 9:05 becomes 0905.
                    secondPartAirEntry += endDate.TimeOfDay.Hours.ToString("D2") + endDate.TimeOfDay.Minutes.ToString("D2");
                }
                else
                {
                    if (gds == Gds.Worldspan)
                    {
                        secondPartAirEntry += "-";
                    }
                }
                if (!string.IsNullOrEmpty(bookingCode) || passengers > 1)
                {
                    if (gds == Gds.Sabre)
                    {
                        secondPartAirEntry += "/S" + passengers + bookingCode;
                    }
                    else if (gds == Gds.Apollo)
                    {
                        if (!string.IsNullOrEmpty(bookingCode) && !allowSimilarClass)
                        {
                            string classAndPassenger = "/C" + bookingCode;
                            if (passengers >= 1)
                            {
                                classAndPassenger += passengers;
                            }
                            secondPartAirEntry = classAndPassenger + "/" + secondPartAirEntry;
                        }
                        else if (passengers >= 1)
                        {
                            // adding filler 'BaaPH1'(B-Booking code) if none is added by user
                            string bookingCode1 = "BaaPH1";
                            if (!string.IsNullOrEmpty(bookingCode))
                                bookingCode1 = bookingCode;

                            secondPartAirEntry = "CLSGIVEN" + bookingCode1 + passengers + "/" + secondPartAirEntry;

                        }
                    }
                    else if (gds == Gds.Worldspan)
                    {
                        if (!string.IsNullOrEmpty(bookingCode))
                        {
                            secondPartAirEntry += "|F" + bookingCode + passengers;
                        }
                    }
                }
                secondPartAirEntry += secondPart;
                secondPartAirEntry = "/R" + secondPartAirEntry;
            }
            firstPartAirEntry += secondPartAirEntry;
            // The leading 0 is added last, after any Apollo prefix, so it always starts the entry.
            firstPartAirEntry = "0" + firstPartAirEntry;
            return firstPartAirEntry;
        }

        #region Private Methods

        /// <summary>
        /// Builds the plugin's search object for one leg; a return leg uses EndDate and swaps
        /// origin and destination. The time window runs from the chosen time to 23:59. A date with
        /// no time (midnight) therefore covers the whole day, and a start of 08:00 covers 08:00 to
        /// 23:59.
        /// </summary>
        private static AirAvailabilitySearch CreateAirAvailabilitySearch(AirAvailabilityAndFsViewModel viewModel, bool returnTrip)
        {
            AirAvailabilitySearch search = new AirAvailabilitySearch();
            if (returnTrip)
            {
                search.DepartureDate = viewModel.EndDate.Date;
                search.Time = viewModel.EndDate.TimeOfDay;
                search.TimeWindowStart = viewModel.EndDate.TimeOfDay;
                search.Destination = new IataLocation(viewModel.CityComboControlVmOrigin.SelectedCity.IataCode, LocationType.City);
                search.Origin = new IataLocation(viewModel.CityComboControlVMDestination.SelectedCity.IataCode, LocationType.City);
            }
            else
            {
                search.DepartureDate = viewModel.StartDate.Date;
                search.Time = viewModel.StartDate.TimeOfDay;
                search.TimeWindowStart = viewModel.StartDate.TimeOfDay;
                search.Origin = new IataLocation(viewModel.CityComboControlVmOrigin.SelectedCity.IataCode, LocationType.City);
                search.Destination = new IataLocation(viewModel.CityComboControlVMDestination.SelectedCity.IataCode, LocationType.City);
            }
            search.TimeWindowEnd = new TimeSpan(23, 59, 0);
            search.NumberOfPassengers = viewModel.SelectedPassengers;

            if (viewModel.SelectedCabin != null)
            {
                search.ClassOfService = viewModel.SelectedCabin.Class;
            }
            if (!string.IsNullOrEmpty(viewModel.BookingCode))
            {
                // Only the first character of the booking code is kept, so YB gives Y.
                search.SpecificClass = viewModel.BookingCode[0];
            }

            if (viewModel.SelectedAirline != null)
            {
                // Unlike CreateAirEntry, the carrier code is passed as is, with no XX replacement.
                search.CarrierSearchItems.Add(new CarrierSearchItem(viewModel.SelectedAirline.Code));
            }
            return search;

        }

        /// <summary>
        /// Passes the terminal control and the search to the availability plugin. The result is the
        /// negation of the boolean the plugin stores under the result key, so a stored false counts
        /// as success. A missing result dictionary, key or value gives false.
        /// </summary>
        private static bool GetAirAvailabilitySearch(AirAvailabilitySearch search, TEControl control)
        {
            Dictionary<string, object> pluginParameters = null;
            // Dictionary object to receive the plugin's response.
            Dictionary<string, object> pluginResults = null;
            // Create plugin search Parameters, passing all the necessary data.
            pluginParameters = new Dictionary<string, object>();
            pluginParameters.Add(AFSConstants.PLUGIN_CONTROL_PROPERTY_NAME, control);
            pluginParameters.Add(AFSConstants.PLUGIN_SEARCH_PROPERTY_NAME, search);
            // Invoke plugr search function.
            pluginResults = CoreHelper.Instance.InvokePluginCommand(AFSConstants.PLUGIN_INVOKE_AVAILABILITY_SEARCH, pluginParameters);
            if ((pluginResults != null) && pluginResults.ContainsKey(AFSConstants.PLUGIN_AVAILABILITY_SEARCH_RESULT) && (pluginResults[AFSConstants.PLUGIN_AVAILABILITY_SEARCH_RESULT] != null))
            {
                return !((bool)pluginResults[AFSConstants.PLUGIN_AVAILABILITY_SEARCH_RESULT]);
            }
            return false;
        }

        #endregion Private Methods
    }
}
