using System;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Built and filled only inside this assembly. Other code sees read-only values.
    /// </summary>
    public sealed class HomeCityInformation
    {
        internal HomeCityInformation()
        {
        }

        public IataLocation AvailabilityAssumedCity { get; internal set; }
        public IataLocation FareOriginAssumedCity { get; internal set; }
        public IataLocation LocalCity { get; internal set; }
        public string PrivateFaresPcc { get; internal set; }
        public string PrivateFaresPcc2 { get; internal set; }
        public string PrivateFaresPcc3 { get; internal set; }
        /// <summary>
        /// Nullable, so null means the setting was not given, which is different from false.
        /// </summary>
        public bool? IsTwelveHoursTimeSetting { get; internal set; }

        /// <summary>
        /// Reads the host's HMCT screen (the user's profile) into <paramref name="homeCity"/>: the
        /// assumed cities, the private fares PCCs and the time setting. Nothing is cleared before
        /// parsing, so a value the screen does not give keeps the one homeCity holds.
        /// </summary>
        internal static void ReadHmctScreen(ReadOnlyCollection<string> outputLines, HomeCityInformation homeCity)
        {
            // Line 1 of the response holds both assumed cities, e.g. "... AVAIL-BOS  FARE/RULE-NYC
            // ...". Each three-letter code is optional, so either city can stay unset.
            if (outputLines.Count >= 2)
            {
                //and the availability assumed origin

                string assumedBookingCityPattern = @"^(.*)(AVAIL-)([a-z]{3}){0,1}(\s){1,}(FARE\/RULE-)([a-z]{3}){0,1}(\s){1,}(.*)$";
                Regex assumedBookingCityRegex = new Regex(assumedBookingCityPattern, RegexOptions.IgnoreCase);
                Match assumedBookingCityMatch = assumedBookingCityRegex.Match(outputLines[1]);
                if (assumedBookingCityMatch.Success)
                {
                    // An empty capture for group 3 means AVAIL- had no city code, and the previous
                    // value is kept.
                    if (assumedBookingCityMatch.Groups[3].Captures.Count > 0)
                    {
                        string avAssumedCity = assumedBookingCityMatch.Groups[3].ToString();
                        homeCity.AvailabilityAssumedCity = new IataLocation(avAssumedCity, LocationType.City);
                    }

                    //Determine if fare foorigin is separate
                    if (assumedBookingCityMatch.Groups[6].Captures.Count > 0)
                    {
                        string fareFoOrigin = assumedBookingCityMatch.Groups[6].ToString();
                        homeCity.FareOriginAssumedCity = new IataLocation(fareFoOrigin, LocationType.City);
                    }
                }
            }

            //initialize the index to a value we know will not be valid
            int privateSec = -1;


            //Update the index if we have enough lines to potentially find private faes
            //This will ensure we don't access the index we are looking for when it doesn't exist.
            //The HMCT data can be either 8 or 9 lines, depending on the value of the
            //"ITIN CORPORATE CONTEXT" property.
            if (outputLines.Count >= 8)
            {
                // The index we need to access will either be on the 6th or 7th index of the results.
                // we need to evaluate these two possibilities to find the correct one.
                if (outputLines[6].Trim().StartsWith("PRIVATE FARES", StringComparison.OrdinalIgnoreCase))
                {
                    // Line 6 or line 7, depending on whether the response has 8 or 9 lines.
                    privateSec = 6;
                }
                else if (outputLines[7].Trim().StartsWith("PRIVATE FARES", StringComparison.OrdinalIgnoreCase))
                {
                    privateSec = 7;
                }
            }

            // if the private section value is defined and meets the parameters, capture 
            // the provacy context data found at this index.
            if (privateSec >= 0)
            {
                // Group 2 is the PCC inside the parentheses, read as the primary value. Group 5 is
                // an optional second PCC after "1G*" or "1V*", read as the secondary value.
                string pseudoPattern = @"^(.*)PSEUDO CITIES:  \(\s{0,1}([a-z0-9]{3,4})\)(\s+(1G|1V){0,1}\*([a-z0-9]{3,4})){0,1}(.*)$";
                Regex pseudoRegex = new Regex(pseudoPattern, RegexOptions.IgnoreCase);
                Match pseudoMatch = pseudoRegex.Match(outputLines[privateSec]);
                if (pseudoMatch.Success)
                {
                    if (pseudoMatch.Groups[2].Captures.Count > 0)
                    {
                        homeCity.PrivateFaresPcc = pseudoMatch.Groups[2].ToString();
                    }
                    if (pseudoMatch.Groups[5].Captures.Count > 0)
                    {
                        homeCity.PrivateFaresPcc2 = pseudoMatch.Groups[5].ToString();
                    }
                }
            }

            // The tertiary PCC comes from the line after the PRIVATE FARES line, e.g. "FD:
            // 1G*ABC".
            int privateNext = privateSec + 1;
            // When privateSec is -1, privateNext is 0, so this guard is what stops line 0 from
            // being parsed as the FD line.
            if (privateSec >= 0 && outputLines.Count > privateNext)
            {
                string pattern = @"^(.*)FD:  1[GV]{1}\*\s{0,1}([a-z0-9]{3,4})(.*)$";
                Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
                Match match = regex.Match(outputLines[privateNext]);
                if (match.Success)
                {
                    if (match.Groups[2].Captures.Count > 0)
                    {
                        homeCity.PrivateFaresPcc3 = match.Groups[2].ToString();
                    }
                }
            }

            // Find the time configuration value in the HMCT
            if (outputLines.Count >= 2)
            {
                // Scans every line, not only the private fares section; the result replaces any
                // earlier value, including with null.
                homeCity.IsTwelveHoursTimeSetting = GetTimeConfiguration(outputLines);
            }
        }

        /// <summary>
        /// Gets the user's Time configuration from the HMCT
        /// response. The return is true if the HMCT has a time configuration
        /// set to 12 hours, false if the HMCT has time configuration set to 24
        /// hours, or null if we were unable to find a time configuration.
        /// </summary>
        /// <returns>A setting indicating the Time configuration for the user</returns>
        private static Nullable<bool> GetTimeConfiguration(ReadOnlyCollection<string> lines)
        {
            Nullable<bool> configuration = null;

            // Does not stop at the first match: when several lines match, the last one decides the
            // result.
            foreach (string line in lines)
            {
                //Search for a line containing "TIME:", as found in the HMCT for users with a Time configuration.
                if (line.Contains("TIME"))
                {
                    //The text for Presentation documents is prefixed with one space while the AVCT feature uses
                    //an extra space, so match against them both.  Then, set the flag based on the configuration
                    string twelveHrPattern = @" TIME:     TIME-(12|24)";
                    Regex timeRegex = new Regex(twelveHrPattern);
                    Match match = timeRegex.Match(line);

                    if (match.Success && match.Groups[1].Value.Equals("12")) 
                    {
                        configuration = true;
                    } 
                    else if (match.Success && match.Groups[1].Value.Equals("24"))
                    {                       
                        configuration = false;
                    }
                }
            }

            return configuration;
        }

        /// <summary>
        /// Reads the local city from the host's @LT screen; null when its first line gives none.
        /// </summary>
        internal static IataLocation ReadLocalTimeScreen(ReadOnlyCollection<string> outputLines)
        {
            IataLocation localCity = null;
            // Only the first output line is checked, against the Travel Locator format first and
            // then the SITA format.
            if (outputLines.Count >= 1)
            {
                string localPattern = @"^^(LOCAL TIME IN)(\s){1}([a-z]{3})(\s){2}(.*)$";
                Regex localRegex = new Regex(localPattern, RegexOptions.IgnoreCase);
                Match localMatch = localRegex.Match(outputLines[0]);

                // If the host has support for the Travel Locator service, 
                // the local city can be captured within the @LT output
                if (localMatch.Success)
                {
                    if (localMatch.Groups[3].Captures.Count > 0)
                    {
                        string localCityCode = localMatch.Groups[3].ToString();
                        localCity = new IataLocation(localCityCode, LocationType.City);
                    }
                }
                else
                {
                    //This alternative pattern will catch the SITA response line
                    //which has the form of : 
                    //1214P 10SEP BOS SITA2 NMC BOSAA N558WW --AA SB NMC SITA2 DCC  217   0.89

                    const string sitaPattern = @"^([0-9]{4}(A|P))\s([0-9]{1,2}[a-z]{3})\s([a-z]{3}).*$";
                    Regex sitaRegex = new Regex(sitaPattern, RegexOptions.IgnoreCase);
                    Match sitaMatch = sitaRegex.Match(outputLines[0]);
                    if (sitaMatch.Success && sitaMatch.Groups[4].Captures.Count > 0)
                    {
                        string localCityCode = sitaMatch.Groups[4].ToString();
                        localCity = new IataLocation(localCityCode, LocationType.City);
                    }
                }
            }

            return localCity;
        }
    }
}
