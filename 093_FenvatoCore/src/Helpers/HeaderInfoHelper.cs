/*
 * Builds a one-line stay header from a location label and the check-in and check-out days. With
 * useLocationFormat, a non-US country gives "C" plus the country code, and a US or blank country
 * gives the state code. Without that flag, or when that step yields nothing, the city code is
 * used, then the state code. A non-blank address prefix replaces the location part entirely.
 */
using System;
using System.Globalization;

namespace Fenvato.Core.Helpers
{
    public static class HeaderInfoHelper
    {
        public static string CompileHeaderInfo(string cityCode, string stateCode, string countryCode, string cityName, string addressPrefixs, DateTime checkinDate, DateTime checkoutDate, bool useLocationFormat = false)
        {
            // Abbreviated weekday, a space, the day without a leading zero and the month
            // abbreviation: a Monday on day 3 of March becomes "MON 3MAR" once upper-cased.
            const string localeCheckinAndCheckOutFormat = "ddd dMMM";

            var checkin = checkinDate.ToString(localeCheckinAndCheckOutFormat, CultureInfo.InvariantCulture).ToUpper();
            var checkout = checkoutDate.ToString(localeCheckinAndCheckOutFormat, CultureInfo.InvariantCulture).ToUpper();
            string normalLocation = null;
            if (useLocationFormat)
            {
                // A blank country counts as local, so the state code is tried.
                var isLocalCountry = string.IsNullOrWhiteSpace(countryCode) || string.Equals(countryCode, "US", StringComparison.InvariantCultureIgnoreCase);
                if (!isLocalCountry
                    && !string.IsNullOrWhiteSpace(countryCode))
                {
                    // Country codes should be applied to non-local / non-US country
                    // Prefix: "C"
                    normalLocation = "C" + countryCode;
                }
                else if (isLocalCountry
                    && !string.IsNullOrWhiteSpace(stateCode))
                {
                    normalLocation = stateCode;
                }
            }

            if (string.IsNullOrWhiteSpace(normalLocation))
            {
                // Also reached when the location format found nothing, for example a US address
                // with no state code.
                normalLocation = !string.IsNullOrWhiteSpace(cityCode)
                    ? cityCode
                    : stateCode;
            }

            var locationName = string.Empty;
            if (string.IsNullOrWhiteSpace(addressPrefixs))
            {
                // Both a location code and a city name are required: "ABC" with "Springfield"
                // gives "ABC-SPRINGFIELD IN MON 3MAR/OUT WED 5MAR"; otherwise only the dates are
                // shown.
                locationName = string.IsNullOrEmpty(normalLocation) || string.IsNullOrEmpty(cityName)
                    ? string.Format("IN {0}/OUT {1}", checkin, checkout)
                    : string.Format("{0}-{1} IN {2}/OUT {3}", normalLocation, cityName.ToUpper(), checkin, checkout);
            }
            else
            {
                // The prefix is inserted as given, without upper-casing.
                locationName = string.Format("{0} IN {1}/OUT {2}", addressPrefixs, checkin, checkout);
            }

            return locationName;
        }
    }
}
