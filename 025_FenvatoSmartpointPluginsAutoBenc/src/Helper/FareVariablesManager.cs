/*
 * Fills fare placeholders in a command template from two option view models, one for the filed
 * fare and one for the quoted fare. GetSegmentsFormat turns a template holding a segments
 * placeholder into one line per air segment, each built by ConvertSegmentToText.
 * ReplaceFareVariables swaps placeholders such as totals, taxes and currency for values looked up
 * through GetAvailableFare, where the quoted option's ShowSegments flag chooses real quoted values
 * or a not-found message and N/A.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fenvato.Smartpoint.Plugins.AutoBenchmarking.ViewModel;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.Helper
{
    public class FareVariablesManager
    {
        /// <summary>
        /// Text given to the quoted base fare, tax, currency and differential placeholders when the
        /// quoted option does not show segments.
        /// </summary>
        private const string NA = "N/A";

        /// <summary>
        /// Get the segments format
        /// </summary>
        /// <param name="entry">The argument Entry</param>
        /// <param name="optionVM">The option Viewmodel</param>
        /// <param name="filedFareVM">the filed fare viewmodel</param>
        /// <returns>the segment format</returns>
        public List<string> GetSegmentsFormat(string entry, OptionViewModel optionVM, OptionViewModel filedFareVM)
        {
            // Returned empty when the entry holds neither segments placeholder.
            var entryList = new List<string>();
            string formattedSegment;

            if (entry.Contains("%QUOTED FARE.SEGMENTS%"))
            {
                // Each segment yields its own copy of the whole entry, numbered from its position
                // in the list plus one. A copy replaces only the quoted placeholder, so a filed
                // placeholder in the same entry stays as text.
                var selectedSegmentList = optionVM.Segments.Select(s => s.Segment).ToList();
                foreach (var value in selectedSegmentList)
                {
                    formattedSegment = ConvertSegmentToText(value, selectedSegmentList.IndexOf(value) + 1);
                    var modifiedVariable = entry.Replace("%QUOTED FARE.SEGMENTS%", formattedSegment);
                    entryList.Add(modifiedVariable);
                }
            }

            // Checked separately from the quoted case, so an entry with both placeholders gets the
            // quoted lines first, then the filed lines.
            if (entry.Contains("%FILED FARE.SEGMENTS%"))
            {
                var selectedSegmentList = filedFareVM.Segments.Select(s => s.Segment).ToList();
                foreach (var value in selectedSegmentList)
                {
                    // Filed segments are numbered from 1 here, like quoted segments, which start
                    // at 1.
                    formattedSegment = ConvertSegmentToText(value, selectedSegmentList.IndexOf(value) + 1);
                    var modifiedVariable = entry.Replace("%FILED FARE.SEGMENTS%", formattedSegment);
                    entryList.Add(modifiedVariable);
                }
            }

            return entryList;
        }

        /// <summary>
        /// Builds one space-separated line: number, carrier code, flight number, booking class,
        /// upper-cased day and month, origin, destination, departure time, arrival time and fare
        /// basis. Segment 1 on carrier XX flight 123 class Y, leaving AAA at 18:00 on 5 March and
        /// reaching BBB at 07:30 the next day, gives 1 XX 123 Y 05MAR AAA BBB 1800 #0730 and then
        /// the fare basis, which adds nothing when null.
        /// </summary>
        private string ConvertSegmentToText(AirSegment segment, int i)
        {
            string dateChange = string.Empty;
            // Only the calendar dates are compared, so any arrival on a later day gets a hash
            // before its time, however short the flight.
            if (segment.EndDateTime.Date > segment.StartDateTime.Date)
                dateChange = "#";

            return i.ToString(CultureInfo.InvariantCulture) + " " + segment.Carrier.Code + " "
                    + segment.FlightNumber + " " + segment.BookingClass + " "
                    + segment.StartDateTime.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpper() + " "
                    + segment.Origin + " "
                    + segment.Destination + " "
                    + segment.StartDateTime.ToString("HHmm", CultureInfo.InvariantCulture) + " " + dateChange
                    + segment.EndDateTime.ToString("HHmm", CultureInfo.InvariantCulture) + " "
                    + Convert.ToString(segment.FareBasis);
        }

        /// <summary>
        /// Replace FareVariables with Fare
        /// </summary>
        /// <param name="entry">Variables to be Replaced</param>
        /// <param name="filedFare">Fortmatted FiledFare</param>
        /// <param name="option">Fortmatted Option</param>
        /// <returns>Replaced argument Entry</returns>
        public string ReplaceFareVariables(string entry, OptionViewModel filedFare, OptionViewModel option)
        {
            var resolvedEntry = entry;

            // The Where filter runs lazily against the current resolvedEntry, so each key is
            // tested after the earlier replacements. Keys not present are skipped, and each value
            // becomes text through its own ToString.
            foreach (var fareVariable in GetAvailableFare(filedFare, option).Where(fareVariable => resolvedEntry.Contains(fareVariable.Key)))
            {
                resolvedEntry = resolvedEntry.Replace(fareVariable.Key, fareVariable.Value.ToString());
            }
            return resolvedEntry;
        }

        /// <summary>
        /// To diplay Available Fare
        /// </summary>
        /// <param name="filedFare">Fortmatted FiledFare</param>
        /// <param name="option">Fortmatted Option</param>
        /// <returns>Dictioary Key Value pair with Available Fare</returns>
        private Dictionary<string, object> GetAvailableFare(OptionViewModel filedFare, OptionViewModel option)
        {
            Dictionary<string, object> fareVariables;
            // Filed values and both fare-number keys are the same in either branch; only the
            // quoted placeholders change.
            if (option.ShowSegments)
            {
                // Filed total minus quoted total, both converted with the invariant culture and
                // rounded to two decimals. Filed 512.40 and quoted 498.15 give 14.25, and a
                // cheaper filed fare gives a negative number. As a double, 14.20 would later print
                // as 14.2.
                var differentiaL = Math.Round(Convert.ToDouble(filedFare.TotalAmount, CultureInfo.InvariantCulture) - Convert.ToDouble(option.TotalAmount, CultureInfo.InvariantCulture), 2);
                fareVariables = new Dictionary<string, object>
                {
                    { "%FILED FARE.TOTAL FARE%", filedFare.TotalAmount },
                    { "%FILED FARE.BASE FARE%", filedFare.BaseAmount },
                    { "%FILED FARE.TAX%", filedFare.TaxAmount },
                    { "%FILED FARE.CURRENCY CODE%", filedFare.Currency },
                    { "%FARE NUMBER%", filedFare.FareNumber },
                    { "%FILED FARE.FARE NUMBER%", filedFare.FareNumber },
                    { "%QUOTED FARE.TOTAL FARE%", option.TotalAmount },
                    { "%QUOTED FARE.BASE FARE%", option.BaseAmount },
                    { "%QUOTED FARE.TAX%", option.TaxAmount },
                    { "%QUOTED FARE.CURRENCY CODE%", option.Currency },
                    { "%QUOTED FARE.PRICE DIFFERENTIAL%", differentiaL }
                };
            }
            else
            {
                fareVariables = new Dictionary<string, object>
                {
                    { "%FILED FARE.TOTAL FARE%", filedFare.TotalAmount},
                    { "%FILED FARE.BASE FARE%", filedFare.BaseAmount },
                    { "%FILED FARE.TAX%", filedFare.TaxAmount },
                    { "%FILED FARE.CURRENCY CODE%", filedFare.Currency },
                    { "%FARE NUMBER%", filedFare.FareNumber },
                    { "%FILED FARE.FARE NUMBER%", filedFare.FareNumber },
                    { "%QUOTED FARE.TOTAL FARE%", Smartpoint.Plugins.AutoBenchmarking.Properties.Resources.NO_FARE_FOUND_FOR_QUALIFIERS_USED },
                    { "%QUOTED FARE.BASE FARE%", NA },
                    { "%QUOTED FARE.TAX%", NA },
                    { "%QUOTED FARE.CURRENCY CODE%", NA },
                    { "%QUOTED FARE.PRICE DIFFERENTIAL%", NA }
                };
            }

            return fareVariables;
        }
    }
}
