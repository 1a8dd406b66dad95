using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;

using Fenvato.TravelData;
using Fenvato.TravelData.Factory;


namespace Fenvato.DesktopHelper
{
    /// <summary>
    /// This class represent some user settings which are stored on the mainframe host 
    /// which can be accessed via the HostCommunicator object that implements the IGds interface.
    /// </summary>
    public class HostUserSettings
    {
        //While HostUserSettings accepts the HostCommunicator, it is not 
        //obvious all HostCommunicator methods have been implemented via
        //the IGds interface. In particular, the method SendTerminalCommand
        //has been used to query the host. See method DoHmctQuery.
        //For flexibility purposes, the HMCT query was implemented using a 
        //higher-level terminal interface. If necessary, it could be converted to 
        //a terminal-style interface, as used by the DoLocalCityQuery() method.
        CommunicationFactory hostFactory;

        /// <summary>
        /// Set from the host by DoCurrentPccQuery, or directly through the CurrentPcc setter; a
        /// change of value clears the three private fares PCCs below.
        /// </summary>
        string currentPcc;
        string privateFaresPcc;
        string privateFaresPcc2;
        string privateFaresPcc3;

        /// <summary>
        /// Each flag records that its query has run, so the getters call the host only once. A
        /// query that finds nothing still sets its flag, and the value stays null until an explicit
        /// refresh.
        /// </summary>
        bool currentPccLoaded;
        bool hmctLoaded;
        bool privateFaresDataLoaded;
        bool localCityLoaded;

        IataLocation availabilityAssumedCity;
        IataLocation fareOriginAssumedCity;
        IataLocation localCity;
        /// <summary>
        /// Stays null when no HMCT line carries a TIME-12 or TIME-24 setting.
        /// </summary>
        Nullable<bool> isTwelveHoursTimeSetting = null;

        /// <summary>
        /// User settings on mainframe GDS.
        /// </summary>
        /// <param name="factory">HostCommunciator instance which can be used to
        /// access other settings. It contains an implementation of the IGds interface.</param>
        public HostUserSettings(CommunicationFactory factory)
        {
            // A null factory is accepted here; the failure only comes later, as an exception on
            // the first property that needs a host query.
            hostFactory = factory;
        }

        /// <summary>
        /// This user setting, if populated, is used to specify the city from which travels should start
        /// if a more specific origin has not been given.  This setting should be honored for Availability,
        /// Seat Map, Unassigned Seat, Fare Discovery, and other travel search products.
        /// </summary>
        public IataLocation AvailabilityAssumedCity
        {
            get {
                // This getter and FareOriginAssumedCity share one HMCT query; whichever is read
                // first loads both values.
                if (!hmctLoaded)
                    DoHmctQuery();

                return availabilityAssumedCity;
            }
        }

        /// <summary>
        /// This user setting, if populated, is used to specify the city from which fare prices
        /// should start when they aren't tied to a specific location. This setting should be
        /// honored for Fare Discpvery, Fare Preview, and Flexible Fares.
        /// </summary>
        public IataLocation FareOriginAssumedCity
        {
            get
            {
                if (!hmctLoaded)
                    DoHmctQuery();

                return fareOriginAssumedCity;
            }
        }

        /// <summary>
        /// The current PCC on the mainframe. This value can be initially set
        /// or overridden via this property.
        /// </summary>
        public string CurrentPcc
        {
            get {
                if (!currentPccLoaded)
                    DoCurrentPccQuery();

                return currentPcc;
            }
            set {
                // Compare against the previous value so that assigning the same PCC again keeps
                // the private fares data already loaded.
                string oldPcc = currentPcc;
                currentPcc = value;
                if (currentPcc != oldPcc)
                {
                    // Private fares PCCs belong to one PCC, so a change clears them and the next
                    // read sends HMCT again. hmctLoaded stays set, so the assumed cities are not
                    // queried again.
                    privateFaresDataLoaded = false;
                    privateFaresPcc = null;
                    privateFaresPcc2 = null;
                    privateFaresPcc3 = null;
                }
            }
        }

        /// <summary>
        ///  User's primary value (typically SEL's tie).
        /// </summary>
        public string PrivateFaresPcc
        {
            get 
            {
                // The private fares values and the time setting load together with the assumed
                // cities in DoHmctQuery; this flag can be cleared by the CurrentPcc setter on its
                // own.
                if (!privateFaresDataLoaded)
                    DoHmctQuery();

                return privateFaresPcc; 
            }
        }

        /// <summary>
        /// User's secondary value (typically GAS/GRU's tie).
        /// </summary>
        public string PrivateFaresPcc2
        {
            get 
            {
                if (!privateFaresDataLoaded)
                    DoHmctQuery();

                return privateFaresPcc2; 
            }
        }

        /// <summary>
        /// User's primary source (tertiary value).
        /// </summary>
        public string PrivateFaresPcc3
        {
            get
            {
                if (!privateFaresDataLoaded)
                    DoHmctQuery();

                return privateFaresPcc3;
            }
        }

        /// <summary>
        /// True indicates a time configuration of HH:MM A/P. False indicates HH:MM.
        /// Set to null if the value is unspecified
        /// </summary>
        public Nullable<bool> IsTwelveHoursTimeSetting
        {
            get
            {
                // The time setting is read in the same HMCT pass, so it follows the private fares
                // flag; after a PCC change, reading it also fetches HMCT again.
                if (!privateFaresDataLoaded)
                    DoHmctQuery();

                return isTwelveHoursTimeSetting;
            }
        }

        /// <summary>
        /// Returns a collection of PCCs related to the user's private fares specification.
        /// The first item in the list is the third tier (mandator).
        /// The second item in the list is the second tier (typically SEL's tie).
        /// The third item in the list is the first tier (typically GAS/GRU's tie).
        /// </summary>
        public List<string> PrivateFaresPccList
        {
            get
            {
                // The order is tertiary, secondary, primary. Empty or null values are skipped, so
                // the list holds zero to three items and an index does not always map to a fixed
                // tier.
                List<string> pccs = new List<string>();
                if (!string.IsNullOrEmpty(PrivateFaresPcc3))
                    pccs.Add(PrivateFaresPcc3);

                if (!string.IsNullOrEmpty(PrivateFaresPcc2))
                    pccs.Add(PrivateFaresPcc2);

                if (!string.IsNullOrEmpty(PrivateFaresPcc))
                    pccs.Add(PrivateFaresPcc);

                return pccs;
            }
        }

        /// <summary>
        /// The local city determined by the @LT command.
        /// </summary>
        public IataLocation LocalCity
        {
            get {
                if (!localCityLoaded)
                    DoLocalCityQuery();

                return localCity;
            }
        }

        /// <summary>
        /// Returns the value in AvailabilityAssumedCity, if not null.
        /// Otherwise, returns the LocalCity.
        /// </summary>
        public IataLocation DefaultAvailabilityOriginCity
        {
            get
            {
                if (!hmctLoaded)
                    DoHmctQuery();

                // Falls back to LocalCity, which can send a second host command (@LT) when the
                // HMCT profile gives no availability city.
                return (AvailabilityAssumedCity != null ? AvailabilityAssumedCity : LocalCity);
            }
        }

        /// <summary>
        /// Returns the value in FareOriginAssumedCity, if not null.
        /// Otherwise, returns the LocalCity.
        /// </summary>
        public IataLocation DefaultFareDisplayOriginCity
        {
            get
            {
                if (!hmctLoaded)
                    DoHmctQuery();

                // Same fallback as DefaultAvailabilityOriginCity, but keyed on the fare origin
                // city.
                return (FareOriginAssumedCity != null ? FareOriginAssumedCity : LocalCity);
            }
        }

        /// <summary>
        /// Queries the host for the current PCC and stores it in the CurrentPcc
        /// property. Will overwrite the value if it has already be retrieved.
        /// </summary>
        public void RefreshCurrentPcc()
        {
            DoCurrentPccQuery();
        }

        /// <summary>
        /// Queries the host for the HMCT user profile and populates several properties. Will overwrite
        /// a profile if it has already been retrieved.
        /// </summary>
        public void RefreshHmct()
        {
            DoHmctQuery();
        }

        private void DoCurrentPccQuery()
        {
            if (hostFactory == null)
                throw new Exception("Communication Factory not specified for DoCurrentPccQuery");

            // This goes through the CurrentPcc setter, so a refreshed PCC that differs from the
            // old one also clears the private fares data.
            this.CurrentPcc = hostFactory.GetCurrentPcc();
            currentPccLoaded = true;
        }

        private void DoHmctQuery()
        {
            if (hostFactory == null)
                throw new Exception("Communication Factory not specified for HMCT query");

            // Nothing is cleared before parsing. When a refresh finds no match, each field keeps
            // its earlier value.
            ReadOnlyCollection<string> outputLines = hostFactory.SendTerminalCommand("HMCT");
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
                        availabilityAssumedCity = new IataLocation(avAssumedCity, LocationType.City);
                    }

                    //Determine if fare foorigin is separate
                    if (assumedBookingCityMatch.Groups[6].Captures.Count > 0)
                    {
                        string fareFoOrigin = assumedBookingCityMatch.Groups[6].ToString();
                        fareOriginAssumedCity = new IataLocation(fareFoOrigin, LocationType.City);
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
                        privateFaresPcc = pseudoMatch.Groups[2].ToString();
                    }
                    if (pseudoMatch.Groups[5].Captures.Count > 0)
                    {
                        privateFaresPcc2 = pseudoMatch.Groups[5].ToString();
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
                        privateFaresPcc3 = match.Groups[2].ToString();
                    }
                }
            }

            // Find the time configuration value in the HMCT
            if (outputLines.Count >= 2)
            {
                // Scans every line, not only the private fares section; the result replaces any
                // earlier value, including with null.
                this.isTwelveHoursTimeSetting = GetTimeConfiguration(outputLines);
            }

            // Both flags are set even when the response had too few lines, so a short or empty
            // reply is not retried automatically.
            hmctLoaded = true;
            privateFaresDataLoaded = true;
        }

        /// <summary>
        /// Gets the user's Time configuration from the HMCT
        /// response. The return is true if the HMCT has a time configuration
        /// set to 12 hours, false if the HMCT has time configuration set to 24
        /// hours, or null if we were unable to find a time configuration.
        /// </summary>
        /// <returns>A setting indicating the Time configuration for the user</returns>
        private Nullable<bool> GetTimeConfiguration(ReadOnlyCollection<string> lines)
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

        private void DoLocalCityQuery()
        {
            if (hostFactory == null)
                throw new Exception("Communication Factory not specified for @LT query");

            ReadOnlyCollection<string> outputLines = hostFactory.SendTerminalCommand("@LT");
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
            // Set even when neither pattern matched, which leaves LocalCity null until a new
            // instance is created.
            localCityLoaded = true;
        }
    }
}
