using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Globalization;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Enterprise.Highlighting.Helpers
{
    /// <summary>
    /// Class to store all useful extension methods to help with the code readability.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Parses the string enum code to a Elsavan cabin code.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The Elsavan cabin code.</returns>
        public static string ParseToElsavanCabinCode(this string value)
        {
            // Codes outside F, W, J and Y, including null, are returned unchanged.
            switch (value)
            {
                case "F":
                    return "FIRST";
                case "W":
                    return "PREME";
                case "J":
                    return "BUSNS";
                case "Y":
                    return "ECON";
                default:
                    return value;
            }
        }

        /// <summary>
        /// Parses the string enum code to a Elsavan cabin description.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The Elsavan cabin description.</returns>
        public static string ParseToElsavanCabinDescription(this string value)
        {
            switch (value)
            {
                case "F":
                    return "First";
                case "W":
                    return "Prem Econ";
                case "J":
                    return "Business";
                case "Y":
                    return "Economy";
                default:
                    return value;
            }
        }

        /// <summary>
        /// Parses the string enum code to a Apollo cabin code.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The Apollo cabin code.</returns>
        public static string ParseToApolloCabinCode(this string value)
        {
            // Only J changes, becoming C; every other code, including null, passes through
            // unchanged.
            return value == "J" ? "C" : value;
        }

        /// <summary>
        /// Gets the destination by analyzing the route.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The city of the destination.</returns>
        public static string GetDestination(this LowCostFareSearch value)
        {
            // Throws if Routing is empty. Origin and destination are compared by airport or city
            // code as given, with case significant.
            var originCity = value.Routing.First().Origin.Code;
            var destinationCity = value.Routing.Last().Destination.Code;
            if (!originCity.Equals(destinationCity))
            {
                // One-way trips pick the longest stop of at least 12 hours before the final leg,
                // falling back to the last destination. Round trips pick the longest stop of any
                // length.
                return CalculateDestination(value.Routing, originCity, new TimeSpan(12, 0, 0), true);
            }
            else
            {
                return CalculateDestination(value.Routing, originCity, new TimeSpan(0), false);
            }
        }

        /// <summary>
        /// Calculates the destination by analyzing the difference in times between the arrival and the departure.
        /// </summary>
        /// <param name="segments">The list of segments.</param>
        /// <param name="originCity">The origin city.</param>
        /// <param name="duration">The duration.</param>
        /// <param name="different">if set to <c>true</c> [different].</param>
        private static string CalculateDestination(Collection<AirAvailabilitySearch> segments, string originCity, TimeSpan duration, bool different)
        {
            var starttime = new DateTime();
            var destination = string.Empty;
            var minute = new TimeSpan(0);
            var start = false;
            foreach (var segment in segments)
            {
                // The first segment only seeds the fallback destination, its arrival code. Later
                // segments that leave the origin city are measured as stop times.
                if (start)
                {
                    var origin = segment.Origin.Code;
                    if (!originCity.Equals(origin))
                    {
                        // Stop time is this departure minus the previous segment's departure, not
                        // its arrival. If Time is null, the previous stop time is reused.
                        if (segment.Time != null)
                            minute = DateTime.ParseExact(segment.DepartureDate.ToString("yyyyMMdd") + segment.Time.Value.Hours.ToString("00") + segment.Time.Value.Minutes.ToString("00"), "yyyyMMddHHmm", new DateTimeFormatInfo()) - starttime;

                        // Using >= means a later stop of equal length replaces an earlier one.
                        // Raising duration makes any later stop need to be at least as long.
                        if (minute >= duration)
                        {
                            destination = segment.Origin.Code;
                            duration = minute;
                        }
                    }
                }
                else
                {
                    destination = segment.Destination.Code;
                    start = true;
                }

                if (segment.Time != null)
                    starttime = DateTime.ParseExact(segment.DepartureDate.ToString("yyyyMMdd") + segment.Time.Value.Hours.ToString("00") + segment.Time.Value.Minutes.ToString("00"), "yyyyMMddHHmm", new DateTimeFormatInfo());

            }
            // For one-way trips, if the last measured stop is shorter than the current threshold,
            // the final destination wins over any chosen stop. For example, a 14-hour stop
            // followed by a 2-hour gap gives 2 < 14, so the last destination is returned.
            if (different && minute < duration)
                return segments.Last().Destination.Code;
            return destination;
        }
    }
}
