/*
 * Fills the calendar viewer's location autocomplete boxes, prefills origin and destination fields,
 * and formats dates. The location list is loaded once into a static cache. Each distinct location
 * becomes one autocomplete entry that can be found by its name, codes, city or country. Origin and
 * destination are prefilled either from the host's previous air search for the current terminal,
 * or from the last shopping values kept in static properties that other code sets.
 */
namespace Fenvato.Smartpoint.Plugins.CalendarViewer
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Controls;
    using Fenvato.Smartpoint.Plugins.CalendarViewer.Controls;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Search;

    public class CommonHelper
    {
        /// <summary>
        /// Cached location list shared by every call to LoadAutoCompleteTextBlockList; it is filled
        /// on first use and then reused.
        /// </summary>
        public static ReadOnlyCollection<IataLocation> LocationList;

        public static string LastShoppingOrigin { get; set; }

        public static string LastShoppingDestination { get; set; }

        public static string LastHotelLocation { get; set; }

        /// <summary>
        /// Returns the two-digit day followed by the upper-cased three-letter English month, so day
        /// 09 of January gives 09JAN. The culture is fixed to en-US so the month name does not
        /// follow the machine's locale.
        /// </summary>
        public static string GetDayMonth(DateTime date)
        {
            return date.ToString("ddMMM", CultureInfo.GetCultureInfo("en-US")).ToUpper();
        }

        internal static void LoadAutoCompleteTextBlockList(AutoCompleteTextBox autocompleteTextBox)
        {
            if (LocationList == null)
            {
                LocationList = IataLocation.Search(string.Empty, true);
            }

            // The display text reads Name, City, Country (Code).
            string format = "{0}, {1}, {2} ({3})";
            var result = from location in LocationList.OrderBy(location => location.CountryName)
                         select new
                         {
                             locationName = location.Name,
                             locationCity = location.CityName,
                             locationCountry = location.CountryName,
                             locationCode = location.Code,
                             locationCityCode = location.CityCode
                         };

            // Distinct compares the anonymous objects by all five values, so a location that
            // appears more than once in the list gives only one entry.
            var locationResult = result.Distinct();
            foreach (var res in locationResult)
            {
                string name = string.Format(format, res.locationName, res.locationCity, res.locationCountry, res.locationCode);
                // The keywords include the city code, which the display text leaves out.
                var keyWords = new string[] { res.locationName, res.locationCode, res.locationCityCode, res.locationCity, res.locationCountry };
                var autoCmpEntr = new AutoCompleteEntry(name, keyWords);
                if (!autocompleteTextBox.Contains(autoCmpEntr))
                {
                    autocompleteTextBox.AddItem(autoCmpEntr);
                }
            }
        }

        internal static void LoadWithPreviousAirLocations(Controls.AutoCompleteTextBox loadOrigin, Controls.AutoCompleteTextBox loadDestination)
        {
            AirAvailabilitySearch previousSearch = GetPreviousSearch(App.UIHelper.CurrentTEControl);
            // When no previous search is found, both boxes keep their current text.
            if (previousSearch != null)
            {
                if (loadOrigin != null)
                {
                    loadOrigin.Text = previousSearch.Origin.Code.ToUpper();
                }

                if (loadDestination != null)
                {
                    loadDestination.Text = previousSearch.Destination.Code.ToUpper();
                }
            }
        }

        internal static void LoadWithPreviousShoppingLocations(Controls.AutoCompleteTextBox loadOrigin, Controls.AutoCompleteTextBox loadDestination)
        {
            if (loadOrigin != null)
            {
                // These values stay null until other code sets the shopping properties, and null
                // is then written into the boxes.
                loadOrigin.Text = CommonHelper.LastShoppingOrigin;
            }

            if (loadDestination != null)
            {
                loadDestination.Text = CommonHelper.LastShoppingDestination;
            }
        }

        /// <summary>
        /// Asks the host for the terminal's previous air search under the key PreviosSearch. An
        /// exception, a missing key, a null value or a value of another type all yield null.
        /// </summary>
        internal static AirAvailabilitySearch GetPreviousSearch(TEControl terminal)
        {
            AirAvailabilitySearch previosSearch = null;
            try
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("Terminal", terminal);
                Dictionary<string, object> hostOutput = App.HostContainer.InvokePluginCommand("GetPreviousSearchAir", parameters);

                if (hostOutput.ContainsKey("PreviosSearch") && hostOutput["PreviosSearch"] != null)
                {
                    previosSearch = hostOutput["PreviosSearch"] as AirAvailabilitySearch;
                }
            }
            catch (Exception)
            {
            }

            return previosSearch;
        }
    }
}
