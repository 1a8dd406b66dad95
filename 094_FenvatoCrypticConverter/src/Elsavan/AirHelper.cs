/*
 * Turns the modifier text of cryptic air entries into settings on availability, fare display and
 * low-cost fare search objects. Each parser runs one regular expression over the modifiers string
 * it receives by reference, writes what it matched onto the search, and cuts the matched text out
 * so that parsers called later do not see it again. Single-search overloads wrap the search in a
 * one-item collection and pass it to the collection overload, and several connection parsers route
 * their results through SetConnectionsAllowed. Several patterns overlap, so the order in which a
 * caller runs the parsers decides which one claims a token. Bad input is reported with
 * InvalidCrypticEntryException or UnsupportedCrypticEntryException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.CrypticConverter.Common;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.CrypticConverter.Elsavan
{
    /// <summary>
    /// Holds only static members, so it keeps no state between calls; everything flows through the
    /// search objects and the modifiers string passed in.
    /// </summary>
    public class AirHelper
    {
        /// <summary>
        /// Maps a passenger type code onto pax. The code is upper-cased and tried against three
        /// shapes: three letters plus two digits (groups 1 to 3), one letter plus two digits
        /// (groups 4 to 6), and three letters alone (group 7). When none fits, pax is left as it
        /// was.
        /// </summary>
        private static void SetPTC(Person pax, String ptcCode, Boolean priceThisPtcOnly)
        {
            // The ^ anchors only the first alternative and the $ only the last, so the one-letter
            // form can be found anywhere in the code. For example CNN fails the first two shapes
            // and is taken by the third, while C05 is taken by the second.
            Regex regex = new Regex(@"^(([a-z]{3})([0-9]{2}))|(([a-z]{1})([0-9]{2}))|([a-z]{3})$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(ptcCode.ToUpper());
            if (match.Success)
            {
                // Any successful match sets Child, whichever shape matched; the specific code and
                // age below refine it.
                pax.PassengerType = PassengerType.Child;
                pax.OnlyPriceThisPassengerTypeCode = priceThisPtcOnly;
                if (match.Groups[1].Success)
                {
                    // For a code like ABC07 the three letters become the specific code and 07 the
                    // age. Two digits always fit a byte (0 to 99), so the age parse succeeds
                    // whenever this branch runs.
                    pax.SpecificPassengerTypeCode = match.Groups[2].ToString();
                    byte age;
                    if (Byte.TryParse(match.Groups[3].ToString(), out age))
                    {
                        pax.Age = age;
                    }
                }
                else if (match.Groups[4].Success)
                {
                    // Three single letters are widened to three-letter codes; any other letter
                    // keeps the whole matched text, so J05 stays J05. In both cases the two digits
                    // become the age.
                    switch (match.Groups[5].ToString())
                    {
                        case "C":
                            pax.SpecificPassengerTypeCode = "CNN";
                            break;
                        case "Y":
                            pax.SpecificPassengerTypeCode = "YTH";
                            break;
                        case "U":
                            pax.SpecificPassengerTypeCode = "UNN";
                            break;
                        default:
                            pax.SpecificPassengerTypeCode = match.Groups[4].ToString();
                            break;
                    }
                    byte age;
                    if (Byte.TryParse(match.Groups[6].ToString(), out age))
                    {
                        pax.Age = age;
                    }
                }
                else if (match.Groups[7].Success)
                {
                    // A bare three-letter code sets no age.
                    pax.SpecificPassengerTypeCode = match.Groups[7].ToString();
                }
            }
        }

        #region Availability parsers

        /// <summary>
        /// Sets various search options to default values
        /// </summary>
        /// <param name="search"></param>
        public static void SetAvailabilityDefaults(AirAvailabilitySearch search)
        {
            // Opens the time window over the whole day, 00:00 to 23:59, with no preferred
            // departure time.
            search.Time = new TimeSpan(0, 0, 0);
            search.TimeWindowStart = new TimeSpan(0, 0, 0);
            search.TimeWindowEnd = new TimeSpan(23, 59, 0);
            search.IncludeDirectFlights = true;
            // Nonstop, direct, online and interline all on, with count 3 and onlySpecificNumber
            // false, which allows one, two and three-or-more connections. This call also writes
            // IncludeDirectFlights, with the same value as the line above.
            SetConnectionsAllowed(search, true, true, true, true, 3, false);
            search.SortOrder = ResultSortOrder.ByDepartureTime;
            search.WidenSearch = true;
        }

        /// <summary>
        /// Parses carrier search modifiers
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetCarriers(AirAvailabilitySearch search, ref String modifiers)
        {
            // Wraps the single search in a one-item collection so the collection overload does the
            // work; modifiers is passed on by reference, so the removals reach the caller.
            SetCarriers(new Collection<AirAvailabilitySearch> { search }, ref modifiers);
        }

        /// <summary>
        /// Claims every carrier token, not just the first: each match adds one CarrierSearchItem to
        /// all legs and is cut out of modifiers.
        /// </summary>
        public static void SetCarriers(Collection<AirAvailabilitySearch> searchLegs, ref String modifiers)
        {
            // A token is two letters or digits at the start of the text or after a slash, with an
            // optional - or #, and no letter or digit after it. In /AA/BA-/LH# AA is included, BA
            // excluded and LH preferred.
            Regex regex = new Regex(@"(^|/)(([a-z0-9]{2})([-#]{0,1}))(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            int removed = 0;
            while (match.Success)
            {
                var carrier = match.Groups[3].ToString();
                CarrierSearchItem csi = new CarrierSearchItem(carrier);
                var sentModifier = match.Groups[4].ToString();
                if (sentModifier == String.Empty)
                {
                    csi.SearchType = CarrierSearchType.IncludeCarrier;
                }
                else if (sentModifier == "-")
                {
                    csi.SearchType = CarrierSearchType.ExcludeCarrier;
                }
                else if (sentModifier == "#")
                {
                    // YY# is not treated as a preferred carrier: it switches every leg to online
                    // connections only (interline off, up to three connections), and the item is
                    // still added below with no SearchType assigned here.
                    if (carrier == "YY")
                    {
                        SetConnectionsAllowed(searchLegs, true, true, true, false, 3, false);
                    }
                    else
                    {
                        csi.SearchType = CarrierSearchType.Preferred;
                    }
                }
                AddCarrierSearchItem(searchLegs, csi);
                // NextMatch keeps walking the original text, so each index is shifted left by the
                // characters already removed. For /AA/BA- the first pass removes /AA at 0 and
                // removed becomes 3; the /BA- found at 3 is then removed at 0.
                modifiers = modifiers.Remove(match.Index - removed, match.Length);
                removed += match.Length;
                match = match.NextMatch();
            }
        }

        /// <summary>
        /// Adds carrier search item
        /// </summary>
        /// <param name="searchLegs"></param>
        /// <param name="csi"></param>
        public static void AddCarrierSearchItem(Collection<AirAvailabilitySearch> searchLegs, CarrierSearchItem csi)
        {
            // Adds csi to each leg's list; an empty collection changes nothing.
            foreach (var s in searchLegs)
            {
                s.CarrierSearchItems.Add(csi);
            }
        }

        /// <summary>
        /// Parses carrier alliance search modifiers
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetCarrierAlliances(AirAvailabilitySearch search, ref String modifiers)
        {
            SetCarrierAlliances(new Collection<AirAvailabilitySearch> { search }, ref modifiers);
        }

        public static void SetCarrierAlliances(Collection<AirAvailabilitySearch> searchLegs, ref string modifiers)
        {
            Regex regex = new Regex(@"/(/\*[a-z]{1})(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                // The alliance code is added to every leg as an included carrier.
                var csi = new CarrierSearchItem(match.Groups[1].ToString());
                csi.SearchType = CarrierSearchType.IncludeCarrier;

                foreach (var s in searchLegs)
                {
                    s.CarrierSearchItems.Add(csi);
                }
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Sets connection counts allowed
        /// </summary>
        /// <param name="searchLegs"></param>
        /// <param name="includeNonStop"></param>
        /// <param name="includeDirect"></param>
        /// <param name="includeOnline"></param>
        /// <param name="includeInterline"></param>
        /// <param name="numberOfConnections"></param>
        /// <param name="onlySpecificNumber"></param>
        public static void SetConnectionsAllowed(Collection<AirAvailabilitySearch> searchLegs, bool includeNonStop, bool includeDirect, 
            bool includeOnline, bool includeInterline, int numberOfConnections, bool onlySpecificNumber)
        {
            // Applies the same settings leg by leg through the single-search overload.
            foreach (var s in searchLegs)
            {
                SetConnectionsAllowed(s, includeNonStop, includeDirect, includeOnline, includeInterline, numberOfConnections, onlySpecificNumber);
            }
        }

        /// <summary>
        /// Sets connection counts allowed
        /// </summary>
        /// <param name="search"></param>
        /// <param name="includeNonStop"></param>
        /// <param name="includeDirect"></param>
        /// <param name="includeOnline"></param>
        /// <param name="includeInterline"></param>
        /// <param name="numberOfConnections"></param>
        public static void SetConnectionsAllowed(AirAvailabilitySearch search, bool includeNonStop, bool includeDirect, 
            bool includeOnline, bool includeInterline, int numberOfConnections, bool onlySpecificNumber)
        {
            // The four kind flags are copied straight through; the three count flags are first
            // cleared, so each call replaces the earlier count settings rather than adding to
            // them.
            search.IncludeDirectNonstopFlights = includeNonStop;
            search.IncludeDirectFlights = includeDirect;
            search.IncludeOnlineConnections = includeOnline;
            search.IncludeInterlineConnections = includeInterline;
            search.AllowThreeConnectionsAndMore = false;
            search.AllowTwoConnections = false;
            search.AllowOneConnection = false;
            // Count 3 allows three or more, plus one and two unless onlySpecificNumber is set;
            // count 2 allows two, plus one unless onlySpecificNumber is set; count 1 allows one
            // only, whatever onlySpecificNumber says. Any other count, such as 0, leaves all three
            // cleared.
            if (numberOfConnections == 3)
            {
                search.AllowThreeConnectionsAndMore = true;
                if (!onlySpecificNumber)
                {
                    search.AllowTwoConnections = true;
                    search.AllowOneConnection = true;
                }
            }
            else if (numberOfConnections == 2)
            {
                search.AllowTwoConnections = true;
                if (!onlySpecificNumber)
                {
                    search.AllowOneConnection = true;
                }
            }
            else if (numberOfConnections == 1)
            {
                search.AllowOneConnection = true;
            }
        }

        /// <summary>
        /// Parses connections allowed modifiers
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetNumberOfConnectionsAllowed(AirAvailabilitySearch search, ref String modifiers)
        {
            SetNumberOfConnectionsAllowed(new Collection<AirAvailabilitySearch> { search }, ref modifiers);
        }

        public static void SetNumberOfConnectionsAllowed(Collection<AirAvailabilitySearch> searchLegs, ref String modifiers)
        {
            // Takes a single-dot option with an optional leading slash. The lookbehind and the
            // letter required right after the dot keep two-dot entries such as ..NO1 for
            // SetMultipleConnectionTypesAllowed. Only the first match is used.
            Regex regex = new Regex(@"/{0,1}(?<!\.)\.(C([123]{0,1})|D(0){0,1}|SI|SO|DI|DOX)(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                // C allows any connection count, online or interline; C1 to C3 allow that exact
                // count; D means nonstop and direct with no connections; D0 nonstop only; SI and
                // SO one interline or one online connection; DI and DOX two interline or two
                // online connections. For .C2 the legs allow exactly two connections and no
                // nonstop or direct flights.
                switch (match.Groups[1].ToString().ToUpper())
                {
                    case "C":
                        SetConnectionsAllowed(searchLegs, false, false, true, true, 3, false);
                        break;
                    case "C1":
                    case "C2":
                    case "C3":
                        // Group 2 is a single digit 1, 2 or 3 in these cases, so the parse cannot
                        // fail.
                        int count = int.Parse(match.Groups[2].ToString());
                        SetConnectionsAllowed(searchLegs, false, false, true, true, count, true);
                        break;
                    case "D":
                        SetConnectionsAllowed(searchLegs, true, true, false, false, 0, false);
                        break;
                    case "D0":
                        SetConnectionsAllowed(searchLegs, true, false, false, false, 0, false);
                        break;
                    case "SI":
                        SetConnectionsAllowed(searchLegs, false, false, false, true, 1, true);
                        break;
                    case "SO":
                        SetConnectionsAllowed(searchLegs, false, false, true, false, 1, true);
                        break;
                    case "DI":
                        SetConnectionsAllowed(searchLegs, false, false, false, true, 2, true);
                        break;
                    case "DOX":
                        SetConnectionsAllowed(searchLegs, false, false, true, false, 2, true);
                        break;
                }
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses multiple connection types allowed modifiers
        /// </summary>
        /// <param name="searchLegs"></param>
        /// <param name="modifiers"></param>
        public static void SetMultipleConnectionTypesAllowed(Collection<AirAvailabilitySearch> searchLegs, ref String modifiers)
        {
            // Two dots, then one to six of N, D, O, I, 1 and 2 in any order, such as ..NO1.
            // Repeated letters are folded by Distinct, so ..OO1 means the same as ..O1.
            Regex regex = new Regex(@"/{0,1}\.\.([NDOI12]{1,6})(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                var nonStop = false;
                var directFlight = false;
                var online = false;
                var interline = false;
                var oneConnection = false;
                var twoConnections = false;
                var connections = 0;
                var exactCountOnly = false;

                var connEntry = match.Groups[1].ToString().ToUpper();
                var connParts = connEntry.Distinct().ToList();
                foreach (var c in connParts)
                {
                    switch (c)
                    {
                        case 'N':
                            nonStop = true;
                            break;
                        case 'D':
                            directFlight = true;
                            break;
                        case 'O':
                            online = true;
                            break;
                        case 'I':
                            interline = true;
                            break;
                        case '1':
                            oneConnection = true;
                            break;
                        case '2':
                            twoConnections = true;
                            break;
                    }
                }
                if (oneConnection || twoConnections)
                {
                    if (!online && !interline)
                    {
                        throw new InvalidCrypticEntryException("MUST SPECIFY ONLINE AND/OR INTERLINE WITH NUMBER OF CONNECTIONS");
                    }
                }
                if (online || interline)
                {
                    if (!oneConnection && !twoConnections)
                    {
                        throw new InvalidCrypticEntryException("MUST SPECIFY NUMBER OF CONNECTIONS WITH ONLINE AND/OR INTERLINE");
                    }
                }
                // Both 1 and 2 give count 2, not exact, which allows one and two connections; 1
                // alone or 2 alone give that exact count; neither leaves count 0, so only nonstop
                // or direct can be allowed. Example: ..NO1 allows nonstop flights and exactly one
                // online connection.
                if (oneConnection && twoConnections)
                {
                    connections = 2;
                    exactCountOnly = false;
                }
                else if (oneConnection)
                {
                    connections = 1;
                    exactCountOnly = true;
                }
                else if (twoConnections)
                {
                    connections = 2;
                    exactCountOnly = true;
                }

                SetConnectionsAllowed(searchLegs, nonStop, directFlight, online, interline, connections, exactCountOnly);
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses cabin class allowed modifiers
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetCabinClass(AirAvailabilitySearch search, ref String modifiers)
        {
            SetCabinClass(new Collection<AirAvailabilitySearch> { search }, ref modifiers);
        }

        public static void SetCabinClass(Collection<AirAvailabilitySearch> searchLegs, ref string modifiers)
        {
            // Optional slash, a dash and one of five cabin words, then an optional #. With -BUSNS
            // the legs get Business and may be downgraded for low-cost fare searches; -BUSNS#
            // forbids that downgrade.
            Regex regex = new Regex(@"/{0,1}-(PREMF|FIRST|BUSNS|PREME|ECON)(#){0,1}(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                ClassOfService? cabin = null;
                // Upper-casing makes the switch agree with the case-insensitive pattern, so each
                // matched word hits one case.
                switch (match.Groups[1].ToString().ToUpper())
                {
                    case "PREMF":
                        cabin = ClassOfService.PremiumFirst;
                        break;
                    case "FIRST":
                        cabin = ClassOfService.First;
                        break;
                    case "BUSNS":
                        cabin = ClassOfService.Business;
                        break;
                    case "PREME":
                        cabin = ClassOfService.PremiumEconomy;
                        break;
                    case "ECON":
                        cabin = ClassOfService.Economy;
                        break;
                }
                if (cabin.HasValue)
                {
                    foreach (var s in searchLegs)
                    {
                        s.ClassOfService = cabin.Value;
                        if (match.Groups[2].Success)
                        {
                            s.AllowCabinDowngradeForLowCostFareSearch = false;
                        }
                        else
                        {
                            s.AllowCabinDowngradeForLowCostFareSearch = true;
                        }
                    }
                }
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses time and window modifiers
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetTimeAndWindow(AirAvailabilitySearch search, ref String modifiers)
        {
            SetTimeAndWindow(new Collection<AirAvailabilitySearch> { search }, ref modifiers);
        }

        public static void SetTimeAndWindow(Collection<AirAvailabilitySearch> searchLegs, ref String modifiers)
        {
            // Takes a time at the start of the text or after a dot: one or two digits with an
            // optional letter, or four digits, then an optional #. Only the first match is used.
            Regex regex = new Regex(@"(^|\.)(([0-9]{1,2}[a-z]{0,1})|[0-9]{4})(#){0,1}(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                var departure = match.Groups[2].ToString();
                var departureHour = 0;
                var departureMinute = 0;
                // Short forms are turned into four HHMM digits: a trailing P adds 12 to hours
                // below 12, a trailing A is dropped, then the hour is left-padded and the minutes
                // right-padded. Traces: 8A becomes 0800, 3P becomes 1500, 12P stays 1200, 10
                // becomes 1000; 1430 already has four digits and is used as is.
                if (departure.Length < 4)
                {
                    var am = departure.Substring(departure.Length - 1);
                    if (am == "A" || am == "P")
                    {
                        departure = departure.Substring(0, departure.Length - 1);
                        if (am == "P" && int.Parse(departure) < 12)
                        {
                            departure = (int.Parse(departure) + 12).ToString();
                        }
                    }
                    departure = departure.PadLeft(2, '0').PadRight(4, '0');
                }
                departureHour = int.Parse(departure.Substring(0, 2));
                departureMinute = int.Parse(departure.Substring(2, 2));
                // Any exception while building the TimeSpan values is reported as an invalid
                // departure time instead.
                try
                {
                    foreach (var s in searchLegs)
                    {
                        s.Time = new TimeSpan(departureHour, departureMinute, 0);
                    }
                }
                catch (Exception)
                {
                    throw new InvalidCrypticEntryException("DEPARTURE TIME IS INVALID");
                }

                // Only the first leg's SortOrder is read and the result goes to every leg, so
                // whatever sets the sort order must run before this parser for the arrival branch
                // to be taken.
                if (searchLegs.Count > 0 && searchLegs[0].SortOrder == ResultSortOrder.ByArrivalTime)
                {
                    // Arrival sorting moves the window end: two hours after the given time unless
                    // # asks for the exact time, set to 23:59 once the hour passes 23. With 1500
                    // the end becomes 17:00; with 2230 it becomes 23:59. The window start is not
                    // touched.
                    int arrivalHour = departureHour;
                    int arrivalMinute = departureMinute;
                    if (match.Groups[4].Captures.Count == 0)
                    {
                        arrivalHour += 2;
                    }
                    if (arrivalHour > 23)
                    {
                        arrivalHour = 23;
                        arrivalMinute = 59;
                    }
                    foreach (var s in searchLegs)
                    {
                        s.TimeWindowEnd = new TimeSpan(arrivalHour, arrivalMinute, 0);
                    }
                }
                else
                {
                    // Otherwise the window start moves: two hours before the given time unless #,
                    // set to 00:00 when the hour drops below zero. 0830 gives 06:30, 0100 gives
                    // 00:00 and 0800# gives 08:00. The window end keeps its value, for instance
                    // 23:59 from SetAvailabilityDefaults.
                    int windowHour = departureHour;
                    int windowMinute = departureMinute;
                    if (match.Groups[4].Captures.Count == 0)
                    {
                        windowHour -= 2;
                    }
                    if (windowHour < 0)
                    {
                        windowHour = 0;
                        windowMinute = 0;
                    }
                    foreach (var s in searchLegs)
                    {
                        s.TimeWindowStart = new TimeSpan(windowHour, windowMinute, 0);
                    }
                }

                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses period of day time window modifiers
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetPeriodOfDayTimeWindow(AirAvailabilitySearch search, ref String modifiers)
        {
            SetPeriodOfDayTimeWindow(new Collection<AirAvailabilitySearch> { search }, ref modifiers);
        }

        /// <summary>
        /// Parses period of day time window modifiers
        /// </summary>
        /// <param name="searchLegs"></param>
        /// <param name="modifiers"></param>
        public static void SetPeriodOfDayTimeWindow(Collection<AirAvailabilitySearch> searchLegs, ref String modifiers)
        {
            // Takes .M, .N or .E with an optional #, which is removed with the token but does not
            // change the window.
            Regex regex = new Regex(@"\.([MNE]{1})(#){0,1}(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            // TimeSpan.MinValue marks that no period was picked, so the legs are only written when
            // the switch set a value.
            TimeSpan departure = TimeSpan.MinValue;
            TimeSpan windowStart = TimeSpan.MinValue;
            TimeSpan windowEnd = TimeSpan.MinValue;

            if (match.Success)
            {
                switch (match.Groups[1].ToString())
                {
                    // Morning runs 00:01 to 10:00, noon 10:01 to 16:00 and evening 16:01 to 23:59;
                    // the preferred time is set to the start of each window.
                    case "M":
                        departure = new TimeSpan(0, 1, 0);
                        windowStart = new TimeSpan(0, 1, 0);
                        windowEnd = new TimeSpan(10, 0, 0);
                        break;
                    case "N":
                        departure = new TimeSpan(10, 1, 0);
                        windowStart = new TimeSpan(10, 1, 0);
                        windowEnd = new TimeSpan(16, 0, 0);
                        break;
                    case "E":
                        departure = new TimeSpan(16, 1, 0);
                        windowStart = new TimeSpan(16, 1, 0);
                        windowEnd = new TimeSpan(23, 59, 0);
                        break;
                }
                if (departure != TimeSpan.MinValue)
                {
                    foreach (var s in searchLegs)
                    {
                        s.Time = departure;
                        s.TimeWindowStart = windowStart;
                        s.TimeWindowEnd = windowEnd;
                    }
                }
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses airport search modifiers
        /// </summary>
        /// <param name="searchLeg"></param>
        /// <param name="modifiers"></param>
        public static void SetMultiAirportInclusion(AirAvailabilitySearch searchLeg, ref String modifiers)
        {
            SetMultiAirportInclusion(new Collection<AirAvailabilitySearch> { searchLeg }, ref modifiers);
        }

        public static void SetMultiAirportInclusion(Collection<AirAvailabilitySearch> searchLegs, ref String modifiers)
        {
            // M alone, or M followed by up to eight three-letter codes each with an optional dot,
            // such as M.LON.PAR. A bare M is also the last letter of a period token like .M, so
            // call order decides which parser claims it.
            Regex regex = new Regex(@"(/{0,1}M(\.{0,1}([a-z]{3})){0,8})(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                // With codes, only the leg ends whose city code equals the CityCode of a location
                // built from each code are made flexible; without codes, both ends of every leg
                // are.
                if (match.Groups[2].Success)
                {
                    // Group 3 repeats, so its Captures hold every listed code, not just the last
                    // one.
                    foreach (Capture cp in match.Groups[3].Captures)
                    {
                        var code = cp.Value.ToString();
                        IataLocation airport = new IataLocation(code.ToUpper(), LocationType.City);
                        if (airport != null)
                        {
                            foreach (var l in searchLegs)
                            {
                                if (l.Origin.CityCode.Equals(airport.CityCode, StringComparison.OrdinalIgnoreCase))
                                {
                                    l.AllowFactoryToDetermineCityOrAirportForOrigin = true;
                                }
                                if (l.Destination.CityCode.Equals(airport.CityCode, StringComparison.OrdinalIgnoreCase))
                                {
                                    l.AllowFactoryToDetermineCityOrAirportForDestination = true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    foreach (var l in searchLegs)
                    {
                        l.AllowFactoryToDetermineCityOrAirportForOrigin = true;
                        l.AllowFactoryToDetermineCityOrAirportForDestination = true;
                    }
                }
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        public static void SetConnectionPreference(AirAvailabilitySearch search, ref String modifiers)
        {
            // A dot, a code of one to three characters and + or -, repeatable, such as .LHR+.FRA+.
            // All matches are taken, and each match's order gives its connection point position.
            string regex = @"([\.]{1})(?<citycode>[a-zA-z]{1,3})(?<ind>[\+-]{1})";

            Regex r = new Regex(regex, RegexOptions.IgnoreCase);
            MatchCollection mcs = r.Matches(modifiers);
            if (mcs.Count > 0)
            {
                var legs = new Collection<AirAvailabilitySearch>();
                legs.Add(search);
                // Existing connection points are cleared, so the listed points replace any earlier
                // ones.
                foreach (var s in legs)
                {
                    s.ConnectionPoints.Clear();
                }

                int level = 0;
                int removed = 0;
                foreach (Match m in mcs)
                {
                    if (m.Success)
                    {
                        // The flag is reset and set again for each match, so the sign of the last
                        // match decides whether all listed points are excluded.
                        search.SpecifiedConnectionPointsShouldBeExcluded = false;
                        var eOrI = m.Groups["ind"].ToString();
                        if (eOrI == "-")
                        {
                            search.SpecifiedConnectionPointsShouldBeExcluded = true;
                        }
                        // level counts matches, so the first gets position 1, the second 2 and the
                        // third 3.
                        level++;
                        var cityAirPort = m.Groups["citycode"].ToString();
                        AddConnectionPreferenceItem(new Collection<AirAvailabilitySearch> { search }, cityAirPort, level);
                        // Each later match index is shifted left by the length already removed.
                        modifiers = modifiers.Remove(m.Index - removed, m.Length);
                        removed += m.Length;
                    }
                }

                // The number of matches becomes the exact connection count, online or interline,
                // with nonstop and direct off.
                SetConnectionsAllowed(search, false, false, true, true, level, true);

                // When only first-position points exist, as with the single match .LHR+, those
                // points are also allowed second and two connections are allowed, so .LHR+ permits
                // one or two connections through LHR. With .LHR+.FRA+ FRA is already second, so
                // the count stays exactly two.
                if (search.ConnectionPoints.Any(e => e.AllowAsFirstPoint) == true)
                {
                    if (search.ConnectionPoints.Any(e => e.AllowAsSecondPoint || e.AllowAsThirdPoint) == false)
                    {
                        foreach (var itm in search.ConnectionPoints)
                        {
                            itm.AllowAsSecondPoint = true;
                        }
                        search.AllowTwoConnections = true;
                    }
                }
            }
        }

        public static void AddConnectionPreferenceItem(Collection<AirAvailabilitySearch> searchLegs, string cityAirPort, int connectionNumber)
        {
             // One item is built and the same object is added to every leg in the collection, so a
             // later change to it, such as the second-position widening in
             // SetConnectionPreference, shows on each of them. The code is treated as an airport
             // location.
             ConnectionPointSearchItem search = new ConnectionPointSearchItem();
             search.Location = new IataLocation(cityAirPort, LocationType.Airport);

             // connectionNumber picks one position flag; a value outside 1 to 3 sets none of them.
             if (connectionNumber == 1)
             { 
                     search.AllowAsFirstPoint = true;  
             }
             if (connectionNumber == 2)
             { 
                     search.AllowAsSecondPoint = true;  
             }
             if (connectionNumber == 3)
             { 
                     search.AllowAsThirdPoint = true;  
             }

             foreach(var s in searchLegs)
             {
                 s.ConnectionPoints.Add(search);
             }
        }

        #endregion

        #region AirFare parsers

        /// <summary>
        /// Sets default values for fare display/low cost
        /// </summary>
        /// <param name="search"></param>
        public static void SetFareSearchDefaults(AirfareSearchCriteria search)
        {
            // Starts with published fares and both kinds of private fare included and each
            // narrowing filter off; the colon modifiers in SetPrivateOrPublicFareInclusion then
            // switch parts of this off.
            search.IncludePublishedFares = true;
            search.IncludeAgencyPrivateFares = true;
            search.IncludeAirlinePrivateFares = true;
            search.IncludeNetFaresOnly = false;
            search.IncludeOnlyFaresWithAccountCodeMatch = false;
            search.DisallowFaresWithRestrictions = false;
        }

        /// <summary>
        /// Parses currency search modifier
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetCurrency(AirfareSearchCriteria search, ref String modifiers)
        {
            // A colon and three letters, not after another colon, so a sell-currency token such as
            // ::EUR is left for SetSellCurrency. :NUC also fits this pattern, so SetDisplayInNUCs
            // has to run first for NUC to be read as that option rather than as a currency.
            Regex regex = new Regex(@"(?<!:):([a-z]{3})(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                var currency = match.Groups[1].ToString().ToUpper();
                search.Currency = new Currency(currency);
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses private or public fare search modifiers
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetPrivateOrPublicFareInclusion(AirfareSearchCriteria search, ref String modifiers)
        {
            // A colon and one letter with no letter after it, so longer colon tokens such as :NR,
            // :AP or :NUC are not claimed here.
            Regex regex = new Regex(@"(/){0,1}:([PNAGC]{1})(?![a-z])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                // P keeps both private kinds and drops published; N drops both private kinds and
                // leaves published as it was; A keeps airline private only; G keeps agency private
                // only; C asks for net fares only and drops published, leaving the private flags
                // as they were.
                switch (match.Groups[2].ToString().ToUpper())
                {
                    case "P":
                        search.IncludeAgencyPrivateFares = true;
                        search.IncludeAirlinePrivateFares = true;
                        search.IncludePublishedFares = false;
                        break;
                    case "N":
                        search.IncludeAgencyPrivateFares = false;
                        search.IncludeAirlinePrivateFares = false;
                        break;
                    case "A":
                        search.IncludePublishedFares = false;
                        search.IncludeAirlinePrivateFares = true;
                        search.IncludeAgencyPrivateFares = false;
                        break;
                    case "G":
                        search.IncludePublishedFares = false;
                        search.IncludeAirlinePrivateFares = false;
                        search.IncludeAgencyPrivateFares = true;
                        break;
                    case "C":
                        search.IncludePublishedFares = false;
                        search.IncludeNetFaresOnly = true;
                        break;
                }
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses plating carrier search modifiers
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetPlatingCarrier(AirfareSearchCriteria search, ref String modifiers)
        {
            // C and a two-character carrier at the start or after a slash, such as /CBA for
            // carrier BA; a letter right after the carrier stops the match.
            Regex regex = new Regex(@"(^|/)C([a-z0-9]{2})(?![a-z])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                search.PlatingCarrier = new AirVendor(match.Groups[2].ToString().ToUpper());
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses private fares PCC
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetPrivateFaresPCC(AirfareSearchCriteria search, ref String modifiers)
        {
            // An asterisk and three or four letters or digits. An asterisk with three letters is
            // also what SetPassengerTypeCodes and SetPassengerTypeCode take, and *DP10 from
            // SetDiscountOrIncreaseAmount fits as well, so call order decides which parser claims
            // such a token.
            Regex regex = new Regex(@"/{0,1}\*([a-z0-9]{3,4})(?![a-z])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                search.PrivateFarePcc = match.Groups[1].ToString().ToUpper();
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses penalty fare search modifiers
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetFarePenalty(AirfareSearchCriteria search, ref String modifiers)
        {
            // PE and two digits, optionally after a slash or a pipe, so PE25 gives 25. Two digits
            // always parse, so the check only guards the assignment.
            Regex regex = new Regex(@"(/|[|]){0,1}PE(?<Penalty>[0-9]{2})(?![a-z])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                int penaltyPercent = 0;
                bool success = int.TryParse(match.Groups["Penalty"].Value, out penaltyPercent);
                if (success)
                {
                    search.AllowedFarePenaltyPercentage = penaltyPercent;
                }

                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses no fare restrictions command
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetNoFareRestrictions(AirfareSearchCriteria search, ref String modifiers)
        {
            // :NR with an optional leading slash.
            Regex regex = new Regex(@"/{0,1}:NR(?![a-z])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                search.DisallowFaresWithRestrictions = true;
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses no advance purchase command
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetNoAdvancePurchase(AirfareSearchCriteria search, ref String modifiers)
        {
            // :AP only; a slash before it is not part of the match and stays in modifiers.
            Regex regex = new Regex(@":AP(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                search.DisallowAdvancePurchaseRestrictions = true;
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses carrier search modifiers for fare display
        /// </summary>
        /// <param name="fareDisplaySearch"></param>
        /// <param name="modifiers"></param>
        public static void SetCarriers(AirfareSearch fareDisplaySearch, ref String modifiers)
        {
            // Takes every /XX carrier token, each two letters or digits with no letter or digit
            // after it.
            Regex regex = new Regex(@"/([a-z0-9]{2})(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            int removed = 0;
            while (match.Success)
            {
                // The first match clears the carrier list, so the given carriers replace any
                // earlier ones; with no match the list is left alone. /AA/BA gives AA and BA,
                // upper-cased.
                if (removed == 0)
                {
                    fareDisplaySearch.Carriers.Clear();
                }
                var carrier = match.Groups[1].ToString();
                fareDisplaySearch.Carriers.Add(new AirVendor(carrier.ToUpper()));

                // Same left shift as the other multi-match loops, because NextMatch indexes the
                // original text.
                modifiers = modifiers.Remove(match.Index - removed, match.Length);
                removed += match.Length;
                match = match.NextMatch();
            }
        }

        /// <summary>
        /// Parses passenger type codes
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetPassengerTypeCodes(AirfareSearch search, ref String modifiers)
        {
            // An asterisk and either a three-letter code or a letter plus two digits, optionally
            // after a slash. Named groups are numbered after unnamed ones, so group 2 is the code
            // without the asterisk, kept in the case it was typed.
            Regex regex = new Regex(@"(?<PTC>(/){0,1}\*([a-z]{3}|[a-z]{1}[0-9]{2})(?![a-z]))", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            int removed = 0;
            while (match.Success)
            {
                if (removed == 0)
                {
                    search.PassengerTypeCodes.Clear();
                }
                search.PassengerTypeCodes.Add(match.Groups[2].ToString());
                modifiers = modifiers.Remove(match.Index - removed, match.Length);
                removed += match.Length;
                match = match.NextMatch();
            }
        }

        /// <summary>
        /// Parses one way or return search modifiers
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetOneWayOrReturn(AirfareSearch search, ref String modifiers)
        {
            // -OW or -RT; the lookahead leaves -RTW for SetRoundTheWorld.
            Regex regex = new Regex(@"-((OW)|(RT))(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                // Group 2 captures only for OW, so any other match here is RT.
                if (match.Groups[2].Captures.Count > 0)
                {
                    search.OneWayFaresOnly = true;
                    search.ReturnFaresOnly = false;
                }
                else
                {
                    search.ReturnFaresOnly = true;
                    search.OneWayFaresOnly = false;
                }
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses sell currency search modifier
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetSellCurrency(AirfareSearch search, ref String modifiers)
        {
            // Two colons and a three-letter currency, such as ::EUR.
            Regex regex = new Regex(@"::([a-z]{3})(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                search.SellCurrency = new Currency(match.Groups[1].ToString().ToUpper());
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses round the world search modifier
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetRoundTheWorld(AirfareSearch search, ref String modifiers)
        {
            Regex regex = new Regex(@"-RTW(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                search.RoundTheWorldSearch = true;
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses circle trip search modifier
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetCircleTrip(AirfareSearch search, ref String modifiers)
        {
            Regex regex = new Regex(@"-CTF(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                search.CircleTripSearch = true;
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses fare type search modifier
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetFareType(AirfareSearch search, ref String modifiers)
        {
            // @ and one to eight letters or digits. In @@ABC the second @ followed by ABC fits
            // this pattern, so SetPrivateFaresContractCode has to run first to keep contract codes
            // out of FareBasis.
            Regex regex = new Regex(@"@([a-z0-9]{1,8})(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                search.FareBasis = match.Groups[1].ToString().ToUpper();
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses booking code search modifier
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetBookingCode(AirfareSearch search, ref String modifiers)
        {
            // A dash and one letter with no letter or digit after it, so longer dash tokens such
            // as -OW or -ECON are not claimed.
            Regex regex = new Regex(@"-([a-z]{1})(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                search.BookingClass = match.Groups[1].ToString().ToUpper();
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses IATA (ALL) search modifier
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetAllIataFares(AirfareSearch search, ref String modifiers)
        {
            // Only strips /ALL from modifiers; no search property is changed.
            Regex regex = new Regex(@"/ALL(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses half round trip search modifier
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetHalfRoundTrip(AirfareSearch search, ref String modifiers)
        {
            // /2 alone; /20 or /2A is not matched.
            Regex regex = new Regex(@"/2(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                search.HalfRoundtripSearch = true;
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses travel date search modifier
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetTicketDate(AirfareSearch search, ref String modifiers)
        {
            // .T then a date as day, three-letter month and two-digit year, for example .T05JAN25.
            Regex regex = new Regex(@"\.T([0-9]{2}[a-z]{3}[0-9]{2})", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                DateTime date = DateTime.MinValue;
                // Parsed with the fixed ddMMMyy layout in the invariant culture; a date that does
                // not exist, such as 31FEB25, throws with the text and leaves modifiers unchanged.
                if (DateTime.TryParseExact(match.Groups[1].ToString().ToUpper(), "ddMMMyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                {
                    search.TicketDate = date;
                }
                else
                {
                    throw new InvalidCrypticEntryException("TICKET DATE IS INVALID: " + match.Groups[1].ToString().ToUpper());
                }
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses private fares PCC and account code search modifiers
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetPrivateFaresPccAndAccountCode(AirfareSearch search, ref String modifiers)
        {
            // Every part is optional, so this pattern can match empty text; empty matches are
            // skipped. PCC and account code are set only when their parts are present.
            Regex regex = new Regex(@"(-PRI){0,1}(\*([a-z0-9]{3,4})){0,1}(-([a-z0-9]{1,20})){0,1}(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            while (match.Success && match.Length == 0)
            {
                match = match.NextMatch();
            }
            if (match.Success)
            {
                // The PCC is stored as typed and the account code upper-cased; -PRI*AB12-CORP sets
                // both, while -PRI alone matches, sets nothing and is still removed. Any dash
                // followed by letters or digits fits the account-code part, so tokens such as -OW
                // or -RTW must be claimed by their own parsers before this one.
                if (match.Groups[2].Captures.Count > 0)
                {
                    search.PrivateFarePcc = match.Groups[3].ToString();
                }
                if (match.Groups[4].Captures.Count > 0)
                {
                    search.PrivateFareAccountCode = match.Groups[5].ToString().ToUpper();
                }
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses high low display search modifiers
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetHiLoDisplay(AirfareSearch search, ref String modifiers)
        {
            Regex regex = new Regex(@"/X(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                search.HighLowDisplay = true;
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses base fare only command
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetBaseFareOnly(AirfareSearch search, ref String modifiers)
        {
            Regex regex = new Regex(@"/B(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                search.BaseFaresOnly = true;
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses include taxes command
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetIncludeTaxes(AirfareSearch search, ref String modifiers)
        {
            Regex regex = new Regex(@"/T(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                search.IncludeTaxes = true;
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses NUC command
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetDisplayInNUCs(AirfareSearch search, ref String modifiers)
        {
            // A colon before it, as in ::NUC, stops the match.
            Regex regex = new Regex(@"(?<!:):NUC(?![a-z0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                search.DisplayInNucs = true;
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        #endregion

        #region LowCostFare parsers

        /// <summary>
        /// Parses passenger select modifiers
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        /// <param name="numberOfPaxSpecified"></param>
        public static void SetPassengerSelect(LowCostFareSearch search, ref String modifiers, int numberOfPaxSpecified, string command)
        {
            // P, optionally after a slash but not right after a dash, then one or more selections:
            // an optional dot, a one- or two-digit number, an optional -range and an optional * or
            // ** with a three to five character code. Group 1 goes to
            // StringHelper.ParseDotsAndDashesSelectionString to be split into items.
            Regex regex = new Regex(@"(?<!-)/{0,1}P((\.{0,1}[0-9]{1,2}(-[0-9]{1,2}){0,1}(\*{1,2}[a-z0-9]{3,5}){0,1}){1,})(?![a-z])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                var paxSelect = match.Groups[1].ToString();
                var paxSelectItems = StringHelper.ParseDotsAndDashesSelectionString(paxSelect);

                // The passenger list is rebuilt from scratch; if an item throws, the list keeps
                // the passengers added so far and modifiers is left unchanged.
                search.Passengers.Clear();
                int paxCounter = 0;

                foreach (var itm in paxSelectItems)
                {
                    Person p = new Person();
                    int selection = 0;
                    // An item with an asterisk carries a type code: ** means only that code is
                    // priced and is folded to one asterisk before splitting, so 2**C05 gives
                    // selection 2, code C05 and priceThisPtcOnly true.
                    if (itm.IndexOf("*") != -1)
                    {
                        // this is a pax type/special fare selection
                        var ptcCode = itm;
                        bool priceThisPtcOnly = false;
                        if (ptcCode.IndexOf("**") != -1)
                        {
                            priceThisPtcOnly = true;
                            ptcCode = ptcCode.Replace("**", "*");
                        }
                        string[] ptcCodeSplit = ptcCode.Split('*');
                        selection = int.Parse(ptcCodeSplit[0]);
                        string pax = ptcCodeSplit[1];
                        // The code after the asterisk goes through SetPTC, which marks the
                        // passenger as a child when the code fits one of its shapes.
                        SetPTC(p, pax, priceThisPtcOnly);
                    }
                    else
                    {
                        // this is a regular adult
                        p.PassengerType = PassengerType.Adult;
                        // A plain item must be a whole number, otherwise the entry is reported as
                        // unsupported together with the command text.
                        if (!int.TryParse(itm, out selection))
                        {
                            throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT", command);
                        }
                    }

                    paxCounter++;

                    // Selections must run 1, 2, 3 in order: item n must carry number n. P1.2*C05
                    // passes, while P2 or P1.3 throws.
                    if (selection != paxCounter)
                        throw new InvalidCrypticEntryException("PSGR SELECT MUST INCLUDE PSGR 1 AND BE SEQUENTIAL");

                    search.Passengers.Add(p);
                }

                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses passenger type code search modifiers
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetPassengerTypeCode(LowCostFareSearch search, ref String modifiers)
        {
            // The match must begin at the start of the text or right after a dash or asterisk.
            // Then come an optional slash, an asterisk, an optional second asterisk for
            // price-this-type-only, a code (three letters plus two digits, a letter plus one or
            // two digits, or three letters) and an optional /ACC.
            Regex regex = new Regex(@"(?<![^-\*]{1})(/){0,1}\*(\*){0,1}([a-z]{3}[0-9]{2}|[a-z]{1}[0-9]{1,2}|[a-z]{3})(/ACC){0,1}(?![a-z])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                // The one code is applied to every passenger already in the list, so
                // SetPassengerSelect has to run first when both are used; with an empty list
                // nothing is set but the token is still removed.
                foreach (Person p in search.Passengers)
                {
                    var priceThisPtcOnly = match.Groups[2].Success;
                    SetPTC(p, match.Groups[3].ToString(), priceThisPtcOnly);
                    if (match.Groups[4].Success)
                    {
                        p.AddAccompanyingAdult = true;
                    }
                }
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }
        
        /// <summary>
        /// Parses discount or increase amount search modifiers
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetDiscountOrIncreaseAmount(LowCostFareSearch search, ref String modifiers)
        {
            // An asterisk, one of seven two-letter codes and one to five digits, such as *DP10.
            // Both parts are stored as strings on every passenger, the code in the case typed.
            Regex regex = new Regex(@"(/){0,1}\*(DP|DB|DT|AD|ID|IP|IF)([0-9]{1,5})(?![a-z])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                foreach (Person p in search.Passengers)
                {
                    p.DiscountCode = match.Groups[2].ToString();
                    p.AmountOrPercent = match.Groups[3].ToString();
                }
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses segment selection modifiers
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        /// <returns></returns>
        public static Collection<int> GetSegmentSelections(ref String modifiers)
        {
            var selections = new Collection<int>();
            // S with one or more one- or two-digit numbers, each optionally after a dot or dash,
            // such as S1.3 or S1-3. SI and SO are not matched because a number must follow S.
            Regex regex = new Regex(@"/{0,1}S(((?<dotOrDash>\.{0,1}|-{0,1})[0-9]{1,2}){1,})(?![a-z])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                var segSelect = match.Groups[1].ToString();
                var segSelectsItems = StringHelper.ParseDotsAndDashesSelectionString(segSelect);
                int pselection = 0;
                foreach (var itm in segSelectsItems)
                {
                    pselection = 0;
                    // Each item returned by the splitter must parse as a whole number, otherwise
                    // the entry is rejected. With no match the returned collection is empty and
                    // modifiers is unchanged.
                    if (!int.TryParse(itm, out pselection))
                        throw new InvalidCrypticEntryException("SEGMENT SELECTION IS INVALID"); 
                    selections.Add(pselection);
                }

                modifiers = modifiers.Remove(match.Index, match.Length);
            }
            return selections;
        }

        /// <summary>
        /// Parses private fares account code
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetPrivateFaresAccountCode(AirfareSearchCriteria search, ref String modifiers)
        {
            // A dash and two to twenty letters or digits, optionally after a slash and with a
            // colon right after the dash. The lookbehind skips a dash right after TE, leaving
            // tokens like TE-GB for SetTaxExemptCodes. X-LHR from SetConnectionPoints fits this
            // pattern, so that parser has to run first.
            Regex regex = new Regex(@"/{0,1}(?<!TE)-(:){0,1}([a-z0-9]{2,20})(?![a-z])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                search.PrivateFareAccountCode = match.Groups[2].ToString().ToUpper();
                // A colon, as in -:CORP1, also limits results to fares matching the account code.
                if (match.Groups[1].Captures.Count > 0)
                {
                    search.IncludeOnlyFaresWithAccountCodeMatch = true;
                }
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses private fares contract code
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetPrivateFaresContractCode(LowCostFareSearch search, ref String modifiers)
        {
            // Two @ signs and one to eight letters or digits, upper-cased.
            Regex regex = new Regex(@"/{0,1}@@([a-z0-9]{1,8})(?![a-z])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                search.PrivateFareContractCode = match.Groups[1].ToString().ToUpper();
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses tax exemption codes
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetTaxExemptCodes(LowCostFareSearch search, ref String modifiers)
        {
            // TE alone exempts all taxes; TE-XX adds XX to the tax codes; TE-XX* adds XX to the
            // country codes instead. Exactly two letters are needed after the dash.
            Regex regex = new Regex(@"/{0,1}TE(-([a-z]{2})(\*){0,1}){0,1}(?![a-z])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                if (match.Groups[1].Success)
                {
                    var tax = match.Groups[2].ToString();
                    if (match.Groups[3].Success)
                    {
                        search.ExemptTaxCountryCodes.Add(tax);
                    }
                    else
                    {
                        search.ExemptTaxCodes.Add(tax);
                    }
                }
                else
                {
                    search.ExemptAllTaxes = true;
                }
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        public static void SetConnectionPoints(AirAvailabilitySearch legSearch, ref String modifiers)
        {
            // X- followed by one or two three-letter airports, each optionally ending in - or #,
            // the second after a dot, such as X-LHR#.FRA.
            var regex = new Regex(@"X-[A-Z]{3}[-#]?(\.[A-Z]{3}[-#]?)?", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            var match = regex.Match(modifiers);
            if (match.Success)
            {
                string matchstr = match.Value.Replace("X-", string.Empty);
                string evenMatchStr = matchstr;
                // With X- dropped, each dot-separated part is an airport with an optional
                // fourth-character flag, so LHR# gives airport LHR and flag #.
                foreach (string firstLeg in evenMatchStr.Split('.'))
                {
                    var restriction = string.Empty;
                    var airport = string.Empty;
                    if (firstLeg.Length == 4)
                    {
                        restriction = firstLeg[3].ToString();
                        airport = firstLeg.Substring(0, 3);
                    }
                    else
                    {
                        airport = firstLeg;
                    }
                    var cpSearch = new ConnectionPointSearchItem();
                    var location = new IataLocation(airport, LocationType.Airport);
                    cpSearch.Location = location;
                    // # makes the airport a first connection point that routing must use and
                    // allows one connection; - lists it as an excluded point in any position; no
                    // flag makes it an allowed first point with one connection. Points are added
                    // to any already on the leg, and the last part with # or - decides the leg's
                    // excluded flag.
                    if (restriction == "#")
                    {
                        legSearch.AllowOneConnection = true;
                        cpSearch.AllowAsFirstPoint = true;
                        legSearch.SpecifiedConnectionPointsShouldBeExcluded = false;
                        legSearch.SpecifiedRoutingOnlyUsingConnectionPoints = true;
                    }
                    else if (restriction == "-")
                    {
                        cpSearch.AllowAsFirstPoint = true;
                        cpSearch.AllowAsSecondPoint = true;
                        cpSearch.AllowAsThirdPoint = true;
                        legSearch.SpecifiedConnectionPointsShouldBeExcluded = true;
                    }
                    else
                    {
                        legSearch.AllowOneConnection = true;
                        cpSearch.AllowAsFirstPoint = true;
                    }
                    legSearch.ConnectionPoints.Add(cpSearch);
                }
                // Replace removes every copy of the matched text, not only the one at the match
                // position.
                modifiers = modifiers.Replace(match.Value, string.Empty);
            }
        }
        #endregion

        #region AirAvailability/AirFareSearch parsers

        /// <summary>
        /// Parses plus/minus +/- existing segment time modifiers
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetPlusMinusExistingTime(Collection<AirAvailabilitySearch> searchLegs, Collection<AirSegment> selectedSegments, ref String modifiers)
        {
            // DT or AT and one or two hours, optionally after a slash, such as DT3.
            Regex regex = new Regex(@"/{0,1}((DT)|(AT))([0-9]{1,2})(?![a-z])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                // Hours above 24, such as DT30, are rejected with the modifier text.
                var hours = Convert.ToInt32(match.Groups[4].ToString());
                if (hours < 0 || hours > 24)
                {
                    throw new InvalidCrypticEntryException("TIME PLUS/MINUS CANNOT BE LESS THAN 0 OR GREATER THAN 24: " + modifiers);
                }
                var counter = 0;
                AirSegment selectedSeg;
                // Legs are paired with selected segments by position; a leg without a matching
                // segment throws after the earlier legs have already been updated.
                foreach (var legSearch in searchLegs)
                {
                    if (counter > selectedSegments.Count - 1)
                    {
                        throw new InvalidCrypticEntryException("ERROR OCCURRED WHILE DETERMINING EXISTING SEGMENTS: " + modifiers);
                    }
                    selectedSeg = selectedSegments[counter];

                    TimeSpan time = TimeSpan.MinValue;
                    // DT centres the window on the segment's departure time of day; AT uses its
                    // arrival time and switches the leg to arrival-time sorting.
                    if (match.Groups[2].Success)
                    {
                        time = selectedSeg.StartDateTime.TimeOfDay;
                    }
                    else
                    {
                        time = selectedSeg.EndDateTime.TimeOfDay;
                        legSearch.SortOrder = ResultSortOrder.ByArrivalTime;
                    }

                    // The window is the time minus and plus the hours, held to 00:00 and 23:59. A
                    // departure at 07:30 with DT3 gives 04:30 to 10:30; with DT10 the start
                    // becomes 00:00 and the end 17:30; an arrival at 20:00 with AT6 ends at 23:59.
                    var windowStart = time.Subtract(new TimeSpan(hours, 0, 0));
                    if (windowStart.TotalHours < 0)
                    {
                        windowStart = new TimeSpan(0, 0, 0);
                    }
                    var windowEnd = time.Add(new TimeSpan(hours, 0, 0));
                    if (windowEnd.TotalHours > 24)
                    {
                        windowEnd = new TimeSpan(23, 59, 0);
                    }
                    
                    legSearch.Time = time;
                    legSearch.TimeWindowStart = windowStart;
                    legSearch.TimeWindowEnd = windowEnd;

                    counter++;
                }
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Parses maximum connection time modifiers
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetMaximumConnectionTime(LowCostFareSearch search, ref String modifiers)
        {
            // RMC and exactly four digits, stored as the number read, so RMC0130 gives 130. Values
            // from 1 to 2400 are accepted; RMC0000 or RMC2500 sets nothing and the token stays in
            // modifiers.
            Regex regex = new Regex(@"/{0,1}RMC([0-9]{4})(?![a-z])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                int minutes = Convert.ToInt32(match.Groups[1].ToString());
                if (minutes >= 1 && minutes <= 2400)
                {
                    search.RestrictConnectionTime = minutes;
                    modifiers = modifiers.Remove(match.Index, match.Length);
                }
            }
        }

        /// <summary>
        /// Parses restrict overnight itineraries connection time modifiers
        /// </summary>
        /// <param name="search"></param>
        /// <param name="modifiers"></param>
        public static void SetRestrictOvernightItineraries(LowCostFareSearch search, ref String modifiers)
        {
            // ROI and four digits, stored as the number read; 0 to 2400 is accepted, and a larger
            // value sets nothing and leaves the token in modifiers.
            Regex regex = new Regex(@"/{0,1}ROI([0-9]{4})", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                int minutes = Convert.ToInt32(match.Groups[1].ToString());
                if (minutes >= 0 && minutes <= 2400)
                {
                    search.RestrictOvernightConnectionTime = minutes;
                    modifiers = modifiers.Remove(match.Index, match.Length);
                }
            }
        }

        #endregion
    }
}
