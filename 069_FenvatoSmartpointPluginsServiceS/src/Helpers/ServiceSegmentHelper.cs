using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text.RegularExpressions;
using Fenvato.Smartpoint.CommonLibrary.Helpers;
using Fenvato.Smartpoint.CommonLibrary.Model;
using Fenvato.Smartpoint.Plugins.ServiceSegments.ViewModels;

namespace Fenvato.Smartpoint.Plugins.ServiceSegments.Helpers
{
    /// <summary>
    /// Service segment Helper class
    /// </summary>
    internal class ServiceSegmentHelper
    {
        /// <summary>
        /// Shared limit for the override text, both when validating typed input and when trimming a
        /// fee description.
        /// </summary>
        internal const int REASON_CODE_OVERRIDE_DESCRIPTION_MAX_LENGTH = 25;

        /// <summary>
        /// Validates the segment date i.e. whether dateToParse is in specified valid format.             
        /// </summary>
        /// <param name="dateToParse">The date to parse.</param>
        /// <returns>
        ///   <c>true</c> if [is valid segment date] [the specified date to parse]; otherwise, <c>false</c>.
        /// </returns>
        internal bool ValidateSegmentDate(string dateToParse)
        {
            // An empty date is valid because the date field is optional.
            if (string.IsNullOrEmpty(dateToParse))
            {
                return true;
            }

            DateTime dateValue;
            string[] format = { "ddMMM" };

            // Only a two-digit day plus an English month abbreviation passes, for example "05MAR";
            // "5MAR" fails the "dd" part.
            return DateTime.TryParseExact(dateToParse, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateValue);
        }        

        /// <summary>
        /// Validates the length of the reason code override description.
        /// </summary>
        /// <param name="reasonCodeOverrideDescription">The reason code override description.</param>
        /// <returns>true for valid input , otherwise false</returns>
        internal bool ValidateReasonCodeOverrideDescription(string reasonCodeOverrideDescription)
        {
            if(string.IsNullOrEmpty(reasonCodeOverrideDescription))
                return true;
            return reasonCodeOverrideDescription.Length <= REASON_CODE_OVERRIDE_DESCRIPTION_MAX_LENGTH;
        }

        /// <summary>
        /// Gets the city location model based on the Selected city.
        /// </summary>
        /// <param name="selectedCity">The selected city.</param>
        /// <param name="existingCity">The existing city.</param>
        /// <param name="citiesList">The cities list.</param>
        /// <returns>The city location model</returns>
        internal CityLocationModel GetCityLocationModel(string selectedCity, CityLocationModel existingCity, ObservableCollection<CityLocationModel> citiesList)
        {
            CityLocationModel cityLocationModel = null;
            // Only the first three characters are used for the lookup, so "LHR London" searches
            // for "LHR".
            if (!string.IsNullOrEmpty(selectedCity) && selectedCity.Length >= 3)
            {
                cityLocationModel = CommonLibrary.Helpers.Common.FindLocation(selectedCity.Substring(0, 3), citiesList);
            }
            // Returns null when no city was found, whether or not one was already set, since both
            // branches return the lookup result.
            if (cityLocationModel == null && existingCity == null)
                return null;
            else
                return cityLocationModel;
        }

        /// <summary>
        /// Gets the reason code description for the Override field in the View
        /// </summary>
        /// <param name="selectedReasonCode">The selected reason code.</param>
        /// <returns>The reason code description</returns>
        internal string GetReasonCodeOverideDescription(ReasonCodeViewModel selectedReasonCode)
        {
            string reasonCodeOverrideDescription=string.Empty;
            if (selectedReasonCode != null && selectedReasonCode.AirlineEmdDetail != null)
            {
                // Anything except letters, digits and spaces is removed before trimming, so
                // "Seat-Fee (1)" becomes "SeatFee 1".
                string updatedFreeDescription = Regex.Replace(selectedReasonCode.AirlineEmdDetail.FeeDescription, "[^A-Za-z0-9 ]", "");
                // A cleaned description of 30 characters is cut to its first 25.
                reasonCodeOverrideDescription = updatedFreeDescription.Length > REASON_CODE_OVERRIDE_DESCRIPTION_MAX_LENGTH
                    ? updatedFreeDescription.Substring(0, REASON_CODE_OVERRIDE_DESCRIPTION_MAX_LENGTH)
                    : updatedFreeDescription;
            }
            return reasonCodeOverrideDescription;
        }
    }
}
