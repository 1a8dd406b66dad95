/*
 * Turns the modifier part of cryptic air entries into settings on availability and fare search
 * objects. Most public Set methods follow one shape: build a case-insensitive regex, take its
 * first match in the ref string modifiers, copy the captured values onto the given search or onto
 * each leg of a collection, and cut the matched text out of modifiers so the remainder can be
 * passed to the next method. Single-search overloads wrap the search in a one-element Collection
 * and forward to the collection version. Several patterns accept overlapping text, so the order in
 * which callers run these methods decides which one consumes a token. Bad values raise
 * InvalidCrypticEntryException or UnsupportedCrypticEntryException.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.CrypticConverter.Common;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.CrypticConverter.Apollo
{
    /// <summary>
    /// Holds no fields; the only state these methods touch is the search objects passed in and the
    /// modifiers string passed by reference, which gets shorter as each recognised token is
    /// removed.
    /// </summary>
    public class AirHelper
    {
        static AirHelper()
        {
        }

        /// <summary>
        /// Reads a passenger type code in one of three shapes (three letters plus two digits, one
        /// letter plus two digits, or three letters) and writes it onto pax. A code that fits none
        /// of them leaves pax untouched. On any match PassengerType becomes Child and
        /// OnlyPriceThisPassengerTypeCode takes priceThisPtcOnly before the shape-specific fields
        /// are filled.
        /// </summary>
        private static void SetPTC(Person pax, string ptcCode, bool priceThisPtcOnly)
        {
            // Group layout: 1 wraps the letters-plus-age form, with the letters in 2 and the age
            // in 3; 4 wraps the one-letter form, with the letter in 5 and the age in 6; 7 is the
            // bare three-letter form. The ^ anchors only the first alternative and $ only the
            // last, and alternatives are tried left to right, so 'CNN05' is taken by the first
            // alternative.
            var regex = @"^(([a-z]{3})([0-9]{2}))|(([a-z]{1})([0-9]{2}))|([a-z]{3})$";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkValidPTC = new Regex(regex, regexOptions);
            var ptcCodeMatch = checkValidPTC.Match(ptcCode.ToUpper());
            if (ptcCodeMatch.Success)
            {
                pax.PassengerType = PassengerType.Child;
                pax.OnlyPriceThisPassengerTypeCode = priceThisPtcOnly;
                // Example: 'CNN05' sets SpecificPassengerTypeCode to 'CNN' and Age to 5. Two
                // digits always fit in a byte, so this TryParse cannot fail for a matched code.
                if (ptcCodeMatch.Groups[1].Success)
                {
                    pax.SpecificPassengerTypeCode = ptcCodeMatch.Groups[2].ToString();
                    byte age = 0;
                    if (byte.TryParse(ptcCodeMatch.Groups[3].ToString(), out age))
                    {
                        pax.Age = age;
                    }
                }
                else if (ptcCodeMatch.Groups[4].Success)
                {
                    string ptcGroup = ptcCodeMatch.Groups[5].ToString();
                    // The single letter is mapped: 'C05' gives 'CNN' with age 5, 'Y05' gives 'YTH'
                    // with age 5, and any other letter keeps the whole captured code, letter and
                    // digits together, as the specific code.
                    switch (ptcGroup)
                    {
                        case "C":
                            pax.SpecificPassengerTypeCode = "CNN";
                            break;
                        case "Y":
                            pax.SpecificPassengerTypeCode = "YTH";
                            break;
                        default:
                            pax.SpecificPassengerTypeCode = ptcCodeMatch.Groups[4].ToString();
                            break;
                    }
                    byte age = 0;
                    if (byte.TryParse(ptcCodeMatch.Groups[6].ToString(), out age))
                    {
                        pax.Age = age;
                    }
                }
                else if (ptcCodeMatch.Groups[7].Success)
                {
                    pax.SpecificPassengerTypeCode = ptcCodeMatch.Groups[7].ToString();
                }
            }
        }

        /// <summary>
        /// Converts a passenger reference into one running passenger number. A plain 'N' gives N; a
        /// pair 'A-B' gives A + B - 1, so '2-1' gives 2 and '1-3' gives 3. Only the first two
        /// hyphen-separated parts are read, so anything after a second hyphen is ignored.
        /// </summary>
        private static int GetAbsolutePassengerNumber(string paxNumberString)
        {
            int absolutePaxNumber = 0;
            string[] splitPaxNumberString = paxNumberString.Split('-');
            if (splitPaxNumberString.Length > 1)
            {
                int adultNumber = 0;
                if (!int.TryParse(splitPaxNumberString[0], out adultNumber))
                {
                    // Returning 0 for an unparsable part is the failure signal: SetPassengerSelect
                    // treats 0 as an unsupported format and throws.
                    return 0;
                }
                int childNumber = 0;
                if (!int.TryParse(splitPaxNumberString[1], out childNumber))
                {
                    return 0;
                }
                absolutePaxNumber = adultNumber + childNumber - 1;
            }
            else
            {
                // A plain '0' parses but still returns 0, so callers reject it exactly like
                // unparsable text.
                if (!int.TryParse(paxNumberString, out absolutePaxNumber))
                {
                    return 0;
                }
            }
            return absolutePaxNumber;
        }

        /// <summary>
        /// Resets a search to an all-day window (Time 00:00, window 00:00 to 23:59), allows every
        /// connection type and turns on WidenSearch. Running this after the modifier methods would
        /// overwrite what they set, so it belongs before them.
        /// </summary>
        public static void SetAvailabilityDefaults(AirAvailabilitySearch search)
        {
            search.Time = new TimeSpan(0, 0, 0);
            search.TimeWindowStart = new TimeSpan(0, 0, 0);
            search.TimeWindowEnd = new TimeSpan(23, 59, 0);
            search.IncludeDirectFlights = true;
            AirHelper.SetConnectionsAllowed(search, true, true, true, true, true, true, true);
            search.WidenSearch = true;
        }

        /// <summary>
        /// Copies seven flags onto one search. Callers in this class pass the booleans
        /// positionally, in the order nonstop, direct, online, interline, then one, two and
        /// three-or-more connections, so reordering the parameters would silently change every
        /// caller's meaning.
        /// </summary>
        public static void SetConnectionsAllowed(AirAvailabilitySearch search, bool includeNonStop, bool includeDirect, bool includeOnline, bool includeInterline, bool allowSingleConnections, bool allowDoubleConnections, bool allowTripleConnections)
        {
            search.IncludeDirectNonstopFlights = includeNonStop;
            search.IncludeDirectFlights = includeDirect;
            search.IncludeOnlineConnections = includeOnline;
            search.IncludeInterlineConnections = includeInterline;
            search.AllowThreeConnectionsAndMore = allowTripleConnections;
            search.AllowTwoConnections = allowDoubleConnections;
            search.AllowOneConnection = allowSingleConnections;
        }

        public static void SetAllCarriers(AirAvailabilitySearch search, ref string modifiers)
        {
            // Wraps the single search in a one-element collection so the collection overload does
            // the work; the new modifiers value flows back through the same ref parameter.
            AirHelper.SetAllCarriers(new Collection<AirAvailabilitySearch> { search }, ref modifiers);
        }

        /// <summary>
        /// An 'ALL' not followed by a letter or digit clears each leg's carrier list, so the search
        /// is no longer limited by carrier. Only the first occurrence is handled and removed.
        /// Nothing checks the character before 'ALL', so the tail of '+ALL' also matches; that
        /// token is consumed by SetAllIataFares, so call order decides which method takes it.
        /// </summary>
        public static void SetAllCarriers(Collection<AirAvailabilitySearch> searchLegs, ref string modifiers)
        {
            string regex = @"ALL(?![a-z0-9])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkAll = new Regex(regex, regexOptions);
            var allMatch = checkAll.Match(modifiers);
            if (allMatch.Success)
            {
                foreach (var leg in searchLegs)
                {
                    leg.CarrierSearchItems.Clear();
                }
                modifiers = modifiers.Remove(allMatch.Index, allMatch.Length);
            }
        }

        public static void SetCarriers(AirAvailabilitySearch search, ref string modifiers)
        {
            AirHelper.SetCarriers(new Collection<AirAvailabilitySearch> { search }, ref modifiers);
        }

        /// <summary>
        /// Handles '+' or '-' followed by one to three two-character carrier codes joined by dots,
        /// with an optional leading '/'. Example '-AA.BA' clears every leg, then adds 'AA' and 'BA'
        /// to each leg as ExcludeCarrier items. Only the first such token in modifiers is
        /// processed.
        /// </summary>
        public static void SetCarriers(Collection<AirAvailabilitySearch> searchLegs, ref string modifiers)
        {
            // Groups 3 and 5 are the optional '.XX' parts and groups 4 and 6 hold their codes. The
            // final lookahead stops a longer run from being split, so '+AAB' does not match at
            // all.
            string regex = @"/{0,1}([\+-])([a-z0-9]{2})(\.([a-z0-9]{2})){0,1}(\.([a-z0-9]{2})){0,1}(?![a-z0-9])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase;
            var checkCarriers = new Regex(regex, regexOptions);
            var carriersMatch = checkCarriers.Match(modifiers);
            if (carriersMatch.Success)
            {
                // Existing carrier items are dropped first, so this token replaces an earlier
                // carrier or alliance setting instead of extending it.
                foreach (var leg in searchLegs)
                {
                    leg.CarrierSearchItems.Clear();
                }

                string plusOrMinus = carriersMatch.Groups[1].ToString();
                CarrierSearchType carrierSearchType = CarrierSearchType.IncludeCarrier;
                // One sign governs all codes in the token; '+AA.BA' cannot mix include and
                // exclude.
                if (plusOrMinus == "-")
                {
                    carrierSearchType = CarrierSearchType.ExcludeCarrier;
                }

                string firstCarrier = carriersMatch.Groups[2].ToString();
                var csi = new CarrierSearchItem(firstCarrier);
                csi.SearchType = carrierSearchType;
                AddCarrierSearchItem(searchLegs, csi);

                // Captures.Count on the outer optional group tells whether the '.XX' part was
                // typed; the inner group is read only then.
                if (carriersMatch.Groups[3].Captures.Count > 0)
                {
                    string secondtCarrier = carriersMatch.Groups[4].ToString();
                    var csi2 = new CarrierSearchItem(secondtCarrier);
                    csi2.SearchType = carrierSearchType;
                    AddCarrierSearchItem(searchLegs, csi2);
                }

                if (carriersMatch.Groups[5].Captures.Count > 0)
                {
                    string thirdCarrier = carriersMatch.Groups[6].ToString();
                    var csi3 = new CarrierSearchItem(thirdCarrier);
                    csi3.SearchType = carrierSearchType;
                    AddCarrierSearchItem(searchLegs, csi3);
                }
                modifiers = modifiers.Remove(carriersMatch.Index, carriersMatch.Length);
            }
        }

        /// <summary>
        /// The same CarrierSearchItem object is added to each leg, so a later change to its
        /// SearchType through one leg is seen by all legs.
        /// </summary>
        public static void AddCarrierSearchItem(Collection<AirAvailabilitySearch> searchLegs, CarrierSearchItem csi)
        {
            foreach (var leg in searchLegs)
            {
                leg.CarrierSearchItems.Add(csi);
            }
        }

        public static void SetCarrierAlliances(AirAvailabilitySearch search, ref string modifiers)
        {
            AirHelper.SetCarrierAlliances(new Collection<AirAvailabilitySearch> { search }, ref modifiers);
        }

        /// <summary>
        /// Handles '+' or '-' followed by '/' and two characters, where '*' is also allowed. The
        /// code kept in the item includes the leading '/', because group 2 starts at the slash. '+'
        /// yields IncludePartners and '-' yields ExcludeCarrier.
        /// </summary>
        public static void SetCarrierAlliances(Collection<AirAvailabilitySearch> searchLegs, ref string modifiers)
        {
            string regex = @"(\+|-)(/[\*a-z0-9]{2})(?![a-z0-9])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkCarrierAlliances = new Regex(regex, regexOptions);
            var carrierAlliancesMatch = checkCarrierAlliances.Match(modifiers);
            if (carrierAlliancesMatch.Success)
            {
                var csi = new CarrierSearchItem(carrierAlliancesMatch.Groups[2].ToString());
                if (carrierAlliancesMatch.Groups[1].ToString() == "+")
                {
                    csi.SearchType = CarrierSearchType.IncludePartners;
                }
                else
                {
                    csi.SearchType = CarrierSearchType.ExcludeCarrier;
                }

                // Unlike SetCarriers, each leg's list is cleared and then holds only this single
                // shared item.
                foreach (var leg in searchLegs)
                {
                    leg.CarrierSearchItems.Clear();
                    leg.CarrierSearchItems.Add(csi);
                }
                modifiers = modifiers.Remove(carrierAlliancesMatch.Index, carrierAlliancesMatch.Length);
            }
        }

        public static void SetConnectionsAllowed(Collection<AirAvailabilitySearch> searchLegs, bool includeNonStop, bool includeDirect, bool includeOnline, bool includeInterline, bool allowSingleConnections, bool allowDoubleConnections, bool allowTripleConnections)
        {
            foreach (var leg in searchLegs)
            {
                // Each leg receives identical flags through the single-search overload.
                SetConnectionsAllowed(leg, includeNonStop, includeDirect, includeOnline, includeInterline, allowSingleConnections, allowDoubleConnections, allowTripleConnections);
            }
        }

        public static void SetNumberOfConnectionsAllowed(AirAvailabilitySearch search, ref string modifiers)
        {
            AirHelper.SetNumberOfConnectionsAllowed(new Collection<AirAvailabilitySearch> { search }, ref modifiers);
        }

        /// <summary>
        /// Reads a connection-count token that has to be the first thing in modifiers, optionally
        /// after '/', because the pattern is anchored with ^. If another token still precedes it,
        /// nothing matches, so it must run while the token is at the front.
        /// </summary>
        public static void SetNumberOfConnectionsAllowed(Collection<AirAvailabilitySearch> searchLegs, ref string modifiers)
        {
            string regex = @"^\/{0,1}(?!M[A-Z]{3})(D(0){0,1}|SI|SO|DI|DO)(?![a-z0-9])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkConnectionsAllowed = new Regex(regex, regexOptions);
            var connectionsAllowedMatch = checkConnectionsAllowed.Match(modifiers);
            if (connectionsAllowedMatch.Success)
            {
                // Flag order is nonstop, direct, online, interline, one, two, three: 'D' allows
                // nonstop and direct, 'D0' nonstop only, 'SO' and 'SI' one online or interline
                // connection, 'DO' and 'DI' two online or interline connections. Every case passes
                // false for three or more connections.
                switch (connectionsAllowedMatch.Groups[1].ToString().ToUpper())
                {
                    case "D":
                        SetConnectionsAllowed(searchLegs, true, true, false, false, false, false, false);
                        break;
                    case "D0":
                        SetConnectionsAllowed(searchLegs, true, false, false, false, false, false, false);
                        break;
                    case "SI":
                        SetConnectionsAllowed(searchLegs, false, false, false, true, true, false, false);
                        break;
                    case "SO":
                        SetConnectionsAllowed(searchLegs, false, false, true, false, true, false, false);
                        break;
                    case "DI":
                        SetConnectionsAllowed(searchLegs, false, false, false, true, false, true, false);
                        break;
                    case "DO":
                        SetConnectionsAllowed(searchLegs, false, false, true, false, false, true, false);
                        break;
                }
                // The matched text is removed only after the flags are applied; when no token is
                // found both legs and modifiers are left as they were.
                modifiers = modifiers.Remove(connectionsAllowedMatch.Index, connectionsAllowedMatch.Length);
            }
        }

        /// <summary>
        /// Reads '..' followed by up to six of the characters N, D, O, I, 1 and 2, each switching
        /// one flag on; Distinct folds repeats such as '..OO1'. Example '..OI1' allows online and
        /// interline routings with one connection and no nonstop or direct flights. Any flag not
        /// named ends up false, so this replaces earlier connection settings.
        /// </summary>
        public static void SetMultipleConnectionTypesAllowed(Collection<AirAvailabilitySearch> searchLegs, ref string modifiers)
        {
            string regex = @"/{0,1}\.\.([NDOI12]{1,6})(?![a-z0-9])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkMultipleConnectionsAllowed = new Regex(regex, regexOptions);
            var multipleConnectionsAllowedMatch = checkMultipleConnectionsAllowed.Match(modifiers);
            if (multipleConnectionsAllowedMatch.Success)
            {
                bool N = false;
                bool D = false;
                bool O = false;
                bool I = false;
                bool con1 = false;
                bool con2 = false;
                var connectionTypeSelections = multipleConnectionsAllowedMatch.Groups[1].ToString().ToUpper();
                // Characters are upper-cased before the switch, so a lower-case entry sets the
                // same flags as an upper-case one.
                var characterList = connectionTypeSelections.Distinct().ToList();
                foreach (var character in characterList)
                {
                    switch (character)
                    {
                        case 'N':
                            N = true;
                            break;
                        case 'D':
                            D = true;
                            break;
                        case 'O':
                            O = true;
                            break;
                        case 'I':
                            I = true;
                            break;
                        case '1':
                            con1 = true;
                            break;
                        case '2':
                            con2 = true;
                            break;
                    }
                }
                // A count needs a carrier kind and a carrier kind needs a count: '..1' alone or
                // '..O' alone throws InvalidCrypticEntryException, and modifiers still holds the
                // token because the removal below is never reached.
                if (con1 || con2)
                {
                    if (!O && !I)
                    {
                        throw new InvalidCrypticEntryException("MUST SPECIFY ONLINE AND/OR INTERLINE WITH NUMBER OF CONNECTIONS");
                    }
                }
                if (O || I)
                {
                    if (!con1 && !con2)
                    {
                        throw new InvalidCrypticEntryException("MUST SPECIFY NUMBER OF CONNECTIONS WITH ONLINE AND/OR INTERLINE");
                    }
                }
                // Three-or-more connections is always passed as false from this entry.
                SetConnectionsAllowed(searchLegs, N, D, O, I, con1, con2, false);
                modifiers = modifiers.Remove(multipleConnectionsAllowedMatch.Index, multipleConnectionsAllowedMatch.Length);
            }
        }

        public static void SetCabinClass(AirAvailabilitySearch search, ref string modifiers)
        {
            AirHelper.SetCabinClass(new Collection<AirAvailabilitySearch> { search }, ref modifiers);
        }

        /// <summary>
        /// Reads '¤' or '@' plus a cabin letter with an optional trailing '#', optionally after
        /// '/'. The letter picks the ClassOfService for every leg: P premium first, F first, C
        /// business, W premium economy, Y economy.
        /// </summary>
        public static void SetCabinClass(Collection<AirAvailabilitySearch> searchLegs, ref string modifiers)
        {
            string regex = @"/{0,1}[¤@](P|F|C|W|Y)(#){0,1}(?![a-z0-9])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkCabinClass = new Regex(regex, regexOptions);
            var cabinClassMatch = checkCabinClass.Match(modifiers);
            if (cabinClassMatch.Success)
            {
                ClassOfService? classOfService;
                classOfService = null;
                switch (cabinClassMatch.Groups[1].ToString().ToUpper())
                {
                    case "P":
                        classOfService = ClassOfService.PremiumFirst;
                        break;
                    case "F":
                        classOfService = ClassOfService.First;
                        break;
                    case "C":
                        classOfService = ClassOfService.Business;
                        break;
                    case "W":
                        classOfService = ClassOfService.PremiumEconomy;
                        break;
                    case "Y":
                        classOfService = ClassOfService.Economy;
                        break;
                }
                if (classOfService != null)
                {
                    foreach (var leg in searchLegs)
                    {
                        leg.ClassOfService = (ClassOfService)classOfService;
                        // Group 2 holds the '#' when present, which decides
                        // AllowCabinDowngradeForLowCostFareSearch for each leg.
                        if (cabinClassMatch.Groups[2].Success) //# means hard request first and then shop down
                        {
                            leg.AllowCabinDowngradeForLowCostFareSearch = false;
                        }
                        else //no # means shop down first and then request
                        {
                            leg.AllowCabinDowngradeForLowCostFareSearch = true;
                        }
                    }
                }

                // The token is removed whether or not a class was set.
                modifiers = modifiers.Remove(cabinClassMatch.Index, cabinClassMatch.Length);
            }

        }

        public static void SetTimeAndWindow(AirAvailabilitySearch search, ref string modifiers)
        {
            AirHelper.SetTimeAndWindow(new Collection<AirAvailabilitySearch> { search }, ref modifiers);
        }

        /// <summary>
        /// Parses a departure time that must stand at the start of modifiers or directly after a
        /// '.', optionally prefixed by 'A'. Accepted forms are one or two digits with A or P, such
        /// as '8P' or '10A', and four digits such as '0830'. Every leg gets the same Time; the
        /// window depends on whether 'A' was present.
        /// </summary>
        public static void SetTimeAndWindow(Collection<AirAvailabilitySearch> searchLegs, ref string modifiers)
        {
            string regex = @"/{0,1}(^|\.)(A){0,1}(([0-9]{1,2}[AP]{1})|([0-9]{4}))(?![a-z0-9])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkTimeAndWindow = new Regex(regex, regexOptions);
            var timeAndWindowMatch = checkTimeAndWindow.Match(modifiers);
            if (timeAndWindowMatch.Success)
            {
                // Group 3 holds only the time text; group 2 holds the optional 'A' that asks for a
                // window.
                string desiredDepartureTime = timeAndWindowMatch.Groups[3].ToString();
                int hourOfDeparture = 0;
                int minuteOfDeparture = 0;
                // Short forms are brought to HHMM: '8P' drops the P, adds 12 to give '20', then
                // pads to '2000'; '9A' becomes '9', then '09', then '0900'; '12P' stays '1200'
                // because only hours below 12 are shifted.
                if (desiredDepartureTime.Length < 4)
                {
                    string amPmChar = desiredDepartureTime.Substring(desiredDepartureTime.Length - 1);
                    if (amPmChar == "A" || amPmChar == "P")
                    {
                        desiredDepartureTime = desiredDepartureTime.Substring(0, desiredDepartureTime.Length - 1);
                        if (amPmChar == "P" && int.Parse(desiredDepartureTime) < 12)
                        {
                            desiredDepartureTime = (int.Parse(desiredDepartureTime) + 12).ToString();
                        }
                    }
                    desiredDepartureTime = desiredDepartureTime.PadLeft(2, '0').PadRight(4, '0');
                }
                // Four-digit input is read directly: '0830' gives hour 8 and minute 30.
                hourOfDeparture = int.Parse(desiredDepartureTime.Substring(0, 2));
                minuteOfDeparture = int.Parse(desiredDepartureTime.Substring(2, 2));

                // Any exception raised while building the TimeSpan is reported as
                // InvalidCrypticEntryException; legs set before the failure keep their new Time,
                // and modifiers still holds the token.
                try
                {
                    foreach (var leg in searchLegs)
                    {
                        leg.Time = new TimeSpan(hourOfDeparture, minuteOfDeparture, 0);
                    }
                }
                catch (Exception)
                {
                    throw new InvalidCrypticEntryException("DEPARTURE TIME IS INVALID");
                }

                int windowStartHour;
                int windowStartMinute;

                // With 'A' the results are sorted by departure time and the window runs from 15
                // minutes before the requested time up to 23:59. Example 08:10: minute -5 borrows
                // an hour, giving 07:55. For 00:10 the borrow gives hour -1, which is clamped to
                // 00:00.
                if (timeAndWindowMatch.Groups[2].Captures.Count > 0) //time and window ("A" is included)
                {
                    foreach (var leg in searchLegs)
                    {
                        leg.SortOrder = ResultSortOrder.ByDepartureTime;
                    }
                    windowStartHour = hourOfDeparture;
                    windowStartMinute = minuteOfDeparture - 15;
                    if (windowStartMinute < 0)
                    {
                        windowStartHour--;
                        windowStartMinute += 60;
                    }
                    if (windowStartHour < 0)
                    {
                        windowStartHour = 0;
                        windowStartMinute = 0;
                    }
                    int windowEndHour = 23;
                    int windowEndMinute = 59;
                    foreach (var leg in searchLegs)
                    {
                        leg.TimeWindowStart = new TimeSpan(windowStartHour, windowStartMinute, 0);
                        leg.TimeWindowEnd = new TimeSpan(windowEndHour, windowEndMinute, 0);
                    }
                }
                else //time only (no window)
                {
                    // Without 'A' the window opens two hours earlier: 08:30 gives 06:30, while
                    // 01:30 gives hour -1 and is clamped to 00:00. TimeWindowEnd and SortOrder are
                    // left untouched, for example keeping the 23:59 end from
                    // SetAvailabilityDefaults.
                    int departureHour = hourOfDeparture - 2;
                    int departureMinute = minuteOfDeparture;

                    if (departureHour < 0)
                    {
                        departureHour = 0;
                        departureMinute = 0;
                    }
                    foreach (var leg in searchLegs)
                    {
                        leg.TimeWindowStart = new TimeSpan(departureHour, departureMinute, 0);
                    }
                }


                modifiers = modifiers.Remove(timeAndWindowMatch.Index, timeAndWindowMatch.Length);
            }
        }

        public static void SetPeriodOfDayTimeWindow(AirAvailabilitySearch search, ref string modifiers)
        {
            AirHelper.SetPeriodOfDayTimeWindow(new Collection<AirAvailabilitySearch> { search }, ref modifiers);
        }

        /// <summary>
        /// Reads '.M', '.N' or '.E', optionally followed by '*', and sets time and window on each
        /// leg: M gives 00:01 to 10:00, N gives 10:01 to 16:00, E gives 16:01 to 23:59, with Time
        /// equal to the window start.
        /// </summary>
        public static void SetPeriodOfDayTimeWindow(Collection<AirAvailabilitySearch> searchLegs, ref string modifiers)
        {
            string regex = @"/{0,1}\.([MNE]{1})(\*){0,1}(?![a-z0-9])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkPeriodOfDay = new Regex(regex, regexOptions);
            var periodOfDayMatch = checkPeriodOfDay.Match(modifiers);

            // TimeSpan.MinValue marks that no period was chosen. The switch compares the captured
            // letter without upper-casing, so a lower-case letter passes the pattern, leaves the
            // legs as they are, and is still removed from modifiers.
            TimeSpan timeOfDeparture = TimeSpan.MinValue;
            TimeSpan timeWindowDepartureAfter = TimeSpan.MinValue;
            TimeSpan timeWindowDepartureBefore = TimeSpan.MinValue;

            if (periodOfDayMatch.Success)
            {
                switch (periodOfDayMatch.Groups[1].ToString())
                {
                    case "M":
                        timeOfDeparture = new TimeSpan(0, 1, 0);
                        timeWindowDepartureAfter = new TimeSpan(0, 1, 0);
                        timeWindowDepartureBefore = new TimeSpan(10, 0, 0);
                        break;
                    case "N":
                        timeOfDeparture = new TimeSpan(10, 1, 0);
                        timeWindowDepartureAfter = new TimeSpan(10, 1, 0);
                        timeWindowDepartureBefore = new TimeSpan(16, 0, 0);
                        break;
                    case "E":
                        timeOfDeparture = new TimeSpan(16, 1, 0);
                        timeWindowDepartureAfter = new TimeSpan(16, 1, 0);
                        timeWindowDepartureBefore = new TimeSpan(23, 59, 0);
                         break;
                }

                if (timeOfDeparture != TimeSpan.MinValue)
                {
                    foreach (var leg in searchLegs)
                    {
                        leg.Time = timeOfDeparture;
                        leg.TimeWindowStart = timeWindowDepartureAfter;
                        leg.TimeWindowEnd = timeWindowDepartureBefore;
                    }
                }
                modifiers = modifiers.Remove(periodOfDayMatch.Index, periodOfDayMatch.Length);
            }
        }

        public static void SetMultiAirportInclusion(AirAvailabilitySearch searchLeg, ref string modifiers)
        {
            AirHelper.SetMultiAirportInclusion(new Collection<AirAvailabilitySearch> { searchLeg }, ref modifiers);
        }

        //when you want to use a connection point multiple times
        public static void SetConnectionPoints(AirAvailabilitySearch legSearch, ref string modifiers)
        {
            // Reads 'X-' followed by one or two three-letter airports, each optionally followed by
            // '#' or '-', separated by '.', and adds one ConnectionPointSearchItem per airport to
            // this single leg. Example 'X-AAA#.BBB-' splits into 'AAA#' and 'BBB-'.
            string regex = @"X-[A-Z]{3}[-#]?(\.[A-Z]{3}[-#]?)?";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkMultiAirport = new Regex(regex, regexOptions);
            var multiAirportMatch = checkMultiAirport.Match(modifiers);
            if (multiAirportMatch.Success)
            {
                var cx = multiAirportMatch.Value.Replace("X-", string.Empty);

                var exclusiveIncludeChar = string.Empty;
                foreach (var airportEntry in cx.Split('.'))
                {
                    exclusiveIncludeChar = string.Empty;
                    var airportCode = string.Empty;

                    // Only an entry of exactly four characters carries a marker: its last
                    // character becomes the marker and the first three the airport; a plain
                    // three-letter entry gets an empty marker and takes the last branch.
                    if (airportEntry.Length == 4)
                    {
                        exclusiveIncludeChar = airportEntry[3].ToString();
                        airportCode = airportEntry.Substring(0, 3);
                    }
                    else
                    {
                        airportCode = airportEntry;
                    }
                    
                    
                var connectionPoint = new ConnectionPointSearchItem();
                var location = new IataLocation(airportCode, LocationType.Airport);

                    connectionPoint.Location = location;

                    // Marker '#' turns on one connection, allows the point as the first stop, and
                    // switches the leg to routing only through the specified points with exclusion
                    // off.
                    if (exclusiveIncludeChar == "#") //means enter stop once with this one
                    {
                        legSearch.AllowOneConnection = true;
                        connectionPoint.AllowAsFirstPoint = true;
                        legSearch.SpecifiedConnectionPointsShouldBeExcluded = false;
                        legSearch.SpecifiedRoutingOnlyUsingConnectionPoints = true;
                    }
                    else if (exclusiveIncludeChar == "-") //excludes certain airports its fine if it changes planes here
                    {
                        // Marker '-' allows the point in all three positions and switches the leg
                        // to exclude the specified points.
                        // SpecifiedConnectionPointsShouldBeExcluded is one flag per leg, so when
                        // '#' and '-' entries are mixed the later entry decides it.
                        connectionPoint.AllowAsFirstPoint = true;
                        connectionPoint.AllowAsSecondPoint = true;
                        connectionPoint.AllowAsThirdPoint = true;
                        legSearch.SpecifiedConnectionPointsShouldBeExcluded = true;
                    }
                    else
                    {
                        //treated just like the next one but an attempt
                        //to get mutliple legs to have the same connection point
                        legSearch.AllowOneConnection = true;
                        // With no marker the point may be used first and one connection is
                        // allowed, without changing the leg's exclusion or routing-only flags.
                        connectionPoint.AllowAsFirstPoint = true;
                    }

                    legSearch.ConnectionPoints.Add(connectionPoint);
                }

                // Replace removes every occurrence of the matched text, not only the matched
                // position, so a repeated identical token disappears as well.
                modifiers = modifiers.Replace(multiAirportMatch.Value, string.Empty);
            }
        }

        /// <summary>
        /// Reads 'M' at the start of modifiers or '/M', optionally followed by a three-letter city.
        /// With a city, only legs whose origin or destination city code equals it, ignoring case,
        /// let the factory choose between city and airport on that end. Without a city, both ends
        /// of each leg get the flag.
        /// </summary>
        public static void SetMultiAirportInclusion(Collection<AirAvailabilitySearch> searchLegs, ref string modifiers)
        {
            string regex = @"(/M|^M)([a-z]{3})?";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkMultiAirport = new Regex(regex, regexOptions);
            var multiAirportMatch = checkMultiAirport.Match(modifiers);
            if (multiAirportMatch.Success)
            {
                if (multiAirportMatch.Groups[2].Success)
                {
                    string cityCode = multiAirportMatch.Groups[2].Value.ToString();
                    // The city is upper-cased before building the location, and the comparison
                    // below ignores case as well.
                    var cityLocation = new IataLocation(cityCode.ToUpper(), LocationType.City);
                    foreach (var leg in searchLegs)
                    {
                        if (leg.Origin.CityCode.Equals(cityLocation.CityCode, StringComparison.OrdinalIgnoreCase))
                        {
                            leg.AllowFactoryToDetermineCityOrAirportForOrigin = true;
                        }
                        if (leg.Destination.CityCode.Equals(cityLocation.CityCode, StringComparison.OrdinalIgnoreCase))
                        {
                            leg.AllowFactoryToDetermineCityOrAirportForDestination = true;
                        }
                    }
                }
                else
                {
                    foreach (var leg in searchLegs)
                    {
                        leg.AllowFactoryToDetermineCityOrAirportForOrigin = true;
                        leg.AllowFactoryToDetermineCityOrAirportForDestination = true;
                    }

                }
                modifiers = modifiers.Remove(multiAirportMatch.Index, multiAirportMatch.Length);
            }
        }

        /// <summary>
        /// Builds one airport connection point and adds the same object to each leg. A
        /// connectionNumber of 1, 2 or 3 allows it as the first, second or third point; any other
        /// number adds it with none of those flags set by this method.
        /// </summary>
        public static void AddConnectionPreferenceItem(Collection<AirAvailabilitySearch> searchLegs, string CityAirPort, int connectionNumber)
        {
            var connection1 = new ConnectionPointSearchItem();
            connection1.Location = new IataLocation(CityAirPort, LocationType.Airport);
            if (connectionNumber == 1) connection1.AllowAsFirstPoint = true;
            if (connectionNumber == 2) connection1.AllowAsSecondPoint = true;
            if (connectionNumber == 3) connection1.AllowAsThirdPoint = true;

            foreach (var leg in searchLegs)
            {
                leg.ConnectionPoints.Add(connection1);
            }
        }

        public static void UpdateDepartureCity(AirAvailabilitySearch search, ref string modifiers)
        {
            // Takes the first 'B' followed by three letters anywhere in modifiers; there is no
            // boundary check on either side, so 'B' inside a longer run of letters also matches,
            // and call order against other tokens decides what it picks up.
            const string pattern = @"B(?<city>[A-Z]{3})";
            var regex = new Regex(pattern, RegexOptions.IgnoreCase);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                // The letters keep the case they were typed in; the origin is marked
                // city-preferred, so either an airport or a city code is accepted.
                search.Origin = new IataLocation(match.Groups["city"].Value, LocationType.AirportOrCityCityPreferred);
                //Remove matching portion from remaining modifiers
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        // Cryptic "1/O+18MAY/O"
        public static bool UpdateOppositeAvailability(AirAvailabilitySearch search, ref string modifiers)
        {
            // Returns whether an 'O' token was found so the caller can branch on it; on a match
            // the origin is replaced and the matched text cut out. The pattern has no boundary
            // checks and the trailing group is optional, so the first letter O anywhere in
            // modifiers is enough for a match.
            const string pattern = @"O(<date>\d{1,2}JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC)?";
            var regex = new Regex(pattern, RegexOptions.IgnoreCase);
            Match match = regex.Match(modifiers);
            if (match.Success)
            {
                search.Origin = new IataLocation(match.Groups["city"].Value, LocationType.City);
                //Remove matching portion from remaining modifiers
                modifiers = modifiers.Remove(match.Index, match.Length);
            }
            return match.Success;
        }

        /// <summary>
        /// Starts fare searches wide: published, agency private and airline private fares are all
        /// included, and no net-only, account-code or restriction filter is applied. Modifier
        /// methods such as SetPrivateOrPublicFareInclusion then narrow these flags.
        /// </summary>
        public static void SetFareSearchDefaults(AirfareSearchCriteria search)
        {
            search.IncludePublishedFares = true;
            search.IncludeAgencyPrivateFares = true;
            search.IncludeAirlinePrivateFares = true;
            search.IncludeNetFaresOnly = false;
            search.IncludeOnlyFaresWithAccountCodeMatch = false;
            search.DisallowFaresWithRestrictions = false;
        }

        public static void SetCurrency(AirfareSearchCriteria search, ref string modifiers)
        {
            // Reads ':' plus three letters as the fare currency, upper-cased. The lookbehind skips
            // a ':' that follows another ':', so '::XXX' is left for SetSellCurrency, and the
            // lookahead rejects longer runs. ':NUC' also fits, so it is consumed by whichever of
            // SetCurrency and SetDisplayInNUCs runs first.
            string regex = @"(?<!:):([a-z]{3})(?![a-z0-9])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkCurrency = new Regex(regex, regexOptions);
            var currencyMatch = checkCurrency.Match(modifiers);
            if (currencyMatch.Success)
            {
                search.Currency = new Currency(currencyMatch.Groups[1].ToString().ToUpper());
                modifiers = modifiers.Remove(currencyMatch.Index, currencyMatch.Length);
            }
        }

        public static void SetPrivateOrPublicFareInclusion(AirfareSearchCriteria search, ref string modifiers)
        {
            // Reads ':' plus one of P, N, A, G or C, not followed by a letter, so ':NUC' is not
            // taken here.
            string regex = @"(/){0,1}:([PNAGC]{1})(?![a-z])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkInclusion = new Regex(regex, regexOptions);
            var inclusionMatch = checkInclusion.Match(modifiers);
            if (inclusionMatch.Success)
            {
                switch (inclusionMatch.Groups[2].ToString().ToUpper())
                {
                    // P keeps both private kinds and drops published; N drops both private kinds
                    // but leaves published as it was; A keeps airline private only; G keeps agency
                    // private only; C drops published and asks for net fares only, leaving the
                    // private flags unchanged.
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
                modifiers = modifiers.Remove(inclusionMatch.Index, inclusionMatch.Length);
            }
        }

        public static void SetPlatingCarrier(AirfareSearchCriteria search, ref string modifiers)
        {
            // 'C' plus two characters, at the start of modifiers or after '/', names the plating
            // carrier, upper-cased. Only a following letter is rejected, so a digit right after
            // the code still allows the match.
            string regex = @"(^|/)C([a-z0-9]{2})(?![a-z])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkPlatingCarrier = new Regex(regex, regexOptions);
            var platingCarrierMatch = checkPlatingCarrier.Match(modifiers);
            if (platingCarrierMatch.Success)
            {
                search.PlatingCarrier = new AirVendor(platingCarrierMatch.Groups[2].ToString().ToUpper());
                modifiers = modifiers.Remove(platingCarrierMatch.Index, platingCarrierMatch.Length);
            }
        }

        public static void SetPrivateFaresPCC(AirfareSearchCriteria search, ref string modifiers)
        {
            // Reads '*' plus three or four characters, optionally preceded by '/' and '-', as the
            // private fare PCC, upper-cased. A type code such as '*CNN' or a discount such as
            // '*DP10' fits this pattern too, so call order decides which method consumes it.
            string regex = @"/{0,1}-{0,1}\*([a-z0-9]{3,4})(?![a-z])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkPriFaresPCC = new Regex(regex, regexOptions);
            var priFaresPCCMatch = checkPriFaresPCC.Match(modifiers);
            if (priFaresPCCMatch.Success)
            {
                search.PrivateFarePcc = priFaresPCCMatch.Groups[1].ToString().ToUpper();
                modifiers = modifiers.Remove(priFaresPCCMatch.Index, priFaresPCCMatch.Length);
            }
        }

        public static void SetFarePenalty(AirfareSearchCriteria search, ref string modifiers)
        {
            // Reads 'PE' plus exactly two digits, optionally after '/' or '|'. Example 'PE25' sets
            // AllowedFarePenaltyPercentage to 25; the range is 00 to 99.
            string regex = @"(/|[|]){0,1}PE(?<Penalty>[0-9]{2})(?![a-z])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkFarePenalty = new Regex(regex, regexOptions);
            Match farePenaltyMatch = checkFarePenalty.Match(modifiers);
            if (farePenaltyMatch.Success)
            {
                int allowedFarePenaltyPercentage = 0;
                // Two captured digits always parse, so the success branch is the one taken for any
                // match.
                bool success = int.TryParse(farePenaltyMatch.Groups["Penalty"].Value, out allowedFarePenaltyPercentage);
                if (success)
                {
                    search.AllowedFarePenaltyPercentage = allowedFarePenaltyPercentage;
                }
                modifiers = modifiers.Remove(farePenaltyMatch.Index, farePenaltyMatch.Length);
            }
        }

        public static void SetNoFareRestrictions(AirfareSearchCriteria search, ref string modifiers)
        {
            // 'NR' not followed by a letter turns on DisallowFaresWithRestrictions; nothing checks
            // the character before it, so a token ending in 'NR' also matches.
            string regex = @"/{0,1}NR(?![a-z])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkNRNormalFareRestrictions = new Regex(regex, regexOptions);
            var noRestrictionsMatch = checkNRNormalFareRestrictions.Match(modifiers);
            if (noRestrictionsMatch.Success)
            {
                search.DisallowFaresWithRestrictions = true;
                modifiers = modifiers.Remove(noRestrictionsMatch.Index, noRestrictionsMatch.Length);
            }
        }

        public static void SetNoAdvancePurchase(AirfareSearchCriteria search, ref string modifiers)
        {
            // 'AP' not followed by a letter or digit turns on DisallowAdvancePurchaseRestrictions;
            // like 'NR', the preceding character is not checked.
            string regex = @"/{0,1}AP(?![a-z0-9])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkAPRestrictions = new Regex(regex, regexOptions);
            var noAPMatch = checkAPRestrictions.Match(modifiers);
            if (noAPMatch.Success)
            {
                search.DisallowAdvancePurchaseRestrictions = true;
                modifiers = modifiers.Remove(noAPMatch.Index, noAPMatch.Length);
            }
        }

        public static void SetCarriers(AirfareSearch fareDisplaySearch, ref string modifiers)
        {
            // Reads every '+' or '*' followed by a two-character carrier code and replaces the
            // carrier list with all of them, upper-cased.
            string regex = @"(\+|\*)([a-z0-9]{2})(?![a-z0-9])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkCarriers = new Regex(regex, regexOptions);
            var carriersMatch = checkCarriers.Match(modifiers);
            int indexWasRemoved = 0;
            // Matches are found in the original text, which the Match object keeps, while
            // modifiers shrinks, so each index is shifted back by the total removed so far.
            // Example '+AA+BA': the first match at 0, length 3, is removed; the second match at 3
            // is then removed at 3 - 3 = 0.
            for (; (carriersMatch.Success); carriersMatch = carriersMatch.NextMatch())
            {
                // indexWasRemoved stays 0 only before the first removal, so the carrier list is
                // cleared once and then collects each code; with no match the list is left as it
                // was.
                if (indexWasRemoved == 0)
                {
                    fareDisplaySearch.Carriers.Clear();
                }
                var allianzCarrier = carriersMatch.Groups[2].ToString();
                fareDisplaySearch.Carriers.Add(new AirVendor(allianzCarrier.ToUpper()));
                modifiers = modifiers.Remove(carriersMatch.Index - indexWasRemoved, carriersMatch.Length);
                indexWasRemoved += carriersMatch.Length;
            }
        }

        public static void SetPassengerTypeCodes(AirfareSearch search, ref string modifiers)
        {
            // Reads every '-' followed by three letters, optionally after '/', and replaces
            // PassengerTypeCodes with all of them, using the same index-shifting loop as the fare
            // display SetCarriers. Tokens such as '-RTW', '-CTF' or '-PRI' also fit, so they
            // become type codes unless consumed before this runs.
            string regex = @"(/){0,1}-([a-z]{3})(?![a-z])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkPassengerTypeCode = new Regex(regex, regexOptions);
            var passengerTypeCodeMatch = checkPassengerTypeCode.Match(modifiers);
            int indexWasRemoved = 0;
            for (; (passengerTypeCodeMatch.Success); passengerTypeCodeMatch = passengerTypeCodeMatch.NextMatch())
            {
                if (indexWasRemoved == 0)
                {
                    search.PassengerTypeCodes.Clear();
                }
                search.PassengerTypeCodes.Add(passengerTypeCodeMatch.Groups[2].ToString());
                modifiers = modifiers.Remove(passengerTypeCodeMatch.Index - indexWasRemoved, passengerTypeCodeMatch.Length);
                indexWasRemoved += passengerTypeCodeMatch.Length;
            }
        }

        public static void SetOneWayOrReturn(AirfareSearch search, ref string modifiers)
        {
            // Reads ':OW' or ':RT'; group 2 is present only for OW. The two flags are always set
            // opposite to each other, so the later of two calls wins.
            var regex = @":((OW)|(RT))(?![a-z0-9])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkOneWayOrReturn = new Regex(regex, regexOptions);
            var oneWayOrReturnMatch = checkOneWayOrReturn.Match(modifiers);
            if (oneWayOrReturnMatch.Success)
            {
                if (oneWayOrReturnMatch.Groups[2].Captures.Count > 0) //OW
                {
                    search.OneWayFaresOnly = true;
                    search.ReturnFaresOnly = false;
                }
                else //RT
                {
                    search.ReturnFaresOnly = true;
                    search.OneWayFaresOnly = false;
                }

                modifiers = modifiers.Remove(oneWayOrReturnMatch.Index, oneWayOrReturnMatch.Length);
            }
        }

        public static void SetSellCurrency(AirfareSearch search, ref string modifiers)
        {
            // Two colons plus three letters set the sell currency, upper-cased; this is the form
            // SetCurrency deliberately skips.
            string regex = @"::([a-z]{3})(?![a-z0-9])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkSellCurrency = new Regex(regex, regexOptions);
            var sellCurrencyMatch = checkSellCurrency.Match(modifiers);
            if (sellCurrencyMatch.Success)
            {
                search.SellCurrency = new Currency(sellCurrencyMatch.Groups[1].ToString().ToUpper());
                modifiers = modifiers.Remove(sellCurrencyMatch.Index, sellCurrencyMatch.Length);
            }
        }

        public static void SetRoundTheWorld(AirfareSearch search, ref string modifiers)
        {
            // '-RTW' not followed by a letter or digit turns on RoundTheWorldSearch.
            const string regex = @"-RTW(?![a-z0-9])";
            const RegexOptions options = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkRoundTheWorld = new Regex(regex, options);
            var rtwMatch = checkRoundTheWorld.Match(modifiers);
            if (rtwMatch.Success)
            {
                search.RoundTheWorldSearch = true;
                modifiers = modifiers.Remove(rtwMatch.Index, rtwMatch.Length);
            }
        }

        public static void SetCircleTrip(AirfareSearch search, ref string modifiers)
        {
            // '-CTF' not followed by a letter or digit turns on CircleTripSearch.
            const string regex = @"-CTF(?![a-z0-9])";
            const RegexOptions options = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkCircleTrip = new Regex(regex, options);
            var ctfMatch = checkCircleTrip.Match(modifiers);
            if (ctfMatch.Success)
            {
                search.CircleTripSearch = true;
                modifiers = modifiers.Remove(ctfMatch.Index, ctfMatch.Length);
            }
        }

        public static void SetFareType(AirfareSearch search, ref string modifiers)
        {
            // Reads '@' plus one to eight characters as FareBasis, upper-cased. In '@@code' the
            // first '@' fails because the next character is '@', so the second '@' yields the code
            // and a lone '@' is left behind; call order against SetPrivateFaresContractCode
            // therefore matters, as it does with a cabin token like '@Y'.
            string regex = @"@([a-z0-9]{1,8})(?![a-z0-9])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkFareType = new Regex(regex, regexOptions);
            var fareTypeMatch = checkFareType.Match(modifiers);
            if (fareTypeMatch.Success)
            {
                search.FareBasis = fareTypeMatch.Groups[1].ToString().ToUpper();
                modifiers = modifiers.Remove(fareTypeMatch.Index, fareTypeMatch.Length);
            }
        }

        public static void SetBookingCode(AirfareSearch search, ref string modifiers)
        {
            // '-' plus exactly one letter, not followed by a letter or digit, becomes
            // BookingClass, upper-cased.
            string regex = @"-([a-z]{1})(?![a-z0-9])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkBookingCode = new Regex(regex, regexOptions);
            var bookingCodeMatch = checkBookingCode.Match(modifiers);
            if (bookingCodeMatch.Success)
            {
                search.BookingClass = bookingCodeMatch.Groups[1].ToString().ToUpper();
                modifiers = modifiers.Remove(bookingCodeMatch.Index, bookingCodeMatch.Length);
            }
        }

        public static void SetAllIataFares(AirfareSearch search, ref string modifiers)
        {
            // Consumes '+ALL' so that later patterns do not see it; no field of search is changed
            // here.
            string regex = @"\+ALL(?![a-z0-9])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkAllIataFares = new Regex(regex, regexOptions);
            var allIataMatch = checkAllIataFares.Match(modifiers);
            if (allIataMatch.Success)
            {
                modifiers = modifiers.Remove(allIataMatch.Index, allIataMatch.Length);
            }
        }

        public static void SetHalfRoundTrip(AirfareSearch search, ref string modifiers)
        {
            // '/2' not followed by a letter or digit turns on HalfRoundtripSearch.
            string regex = @"/2(?![a-z0-9])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkHalfRoundTrip = new Regex(regex, regexOptions);
            var halfRoundTripSearchMatch = checkHalfRoundTrip.Match(modifiers);
            if (halfRoundTripSearchMatch.Success)
            {
                search.HalfRoundtripSearch = true;
                modifiers = modifiers.Remove(halfRoundTripSearchMatch.Index, halfRoundTripSearchMatch.Length);
            }
        }

        public static void SetTicketDate(AirfareSearch search, ref string modifiers)
        {
            // Reads 'T' plus a two-digit day, three-letter month and two-digit year. The pattern
            // has no boundary check, so any 'T' followed by that shape counts, even inside a
            // longer token.
            string regex = @"T([0-9]{2}[a-z]{3}[0-9]{2})";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkTicketDate = new Regex(regex, regexOptions);
            var ticketDateMatch = checkTicketDate.Match(modifiers);
            if (ticketDateMatch.Success)
            {
                DateTime ticketDateTime = DateTime.MinValue;
                // Parsed exactly as ddMMMyy with invariant culture. Text that fits the pattern but
                // is not a real date, such as day 32 or an unknown month, leaves MinValue and
                // raises InvalidCrypticEntryException with the token still in modifiers.
                DateTime.TryParseExact(
                                        ticketDateMatch.Groups[1].ToString().ToUpper(),
                                        "ddMMMyy",
                                        System.Globalization.CultureInfo.InvariantCulture,
                                        System.Globalization.DateTimeStyles.None,
                                        out ticketDateTime);
                if (ticketDateTime != DateTime.MinValue)
                {
                    search.TicketDate = ticketDateTime;
                }
                else
                {
                    throw new InvalidCrypticEntryException("TICKET DATE IS INVALID: " + ticketDateMatch.Groups[1].ToString().ToUpper());
                }
                modifiers = modifiers.Remove(ticketDateMatch.Index, ticketDateMatch.Length);
            }
        }

        public static void SetPrivateFaresPccAndAccountCode(AirfareSearch search, ref string modifiers)
        {
            // Reads '-PRI', then an optional '-' with a 1 to 20 character account code, then an
            // optional '*' with a 3 to 4 character PCC. Example '-PRI-ABC*X1Y2' sets account code
            // 'ABC' and PCC 'X1Y2'; the account code is upper-cased and the PCC is stored as
            // typed.
            string regex = @"(-PRI){1}(-([a-z0-9]{1,20})){0,1}(\*([a-z0-9]{3,4})){0,1}(?![a-z0-9])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkPrivateFaresPccAndAccountCode = new Regex(regex, regexOptions);
            var privateFaresPccAndAccountCodeMatch = checkPrivateFaresPccAndAccountCode.Match(modifiers);
            if (privateFaresPccAndAccountCodeMatch.Success)
            {
                // Captures.Count on the outer optional groups 2 and 4 tells whether each part was
                // present; the values come from inner groups 3 and 5.
                if (privateFaresPccAndAccountCodeMatch.Groups[2].Captures.Count > 0)
                {
                    search.PrivateFareAccountCode = privateFaresPccAndAccountCodeMatch.Groups[3].ToString().ToUpper();
                }
                if (privateFaresPccAndAccountCodeMatch.Groups[4].Captures.Count > 0)
                {
                    search.PrivateFarePcc = privateFaresPccAndAccountCodeMatch.Groups[5].ToString();
                }
                modifiers = modifiers.Remove(privateFaresPccAndAccountCodeMatch.Index, privateFaresPccAndAccountCodeMatch.Length);
            }
        }

        public static void SetHiLoDisplay(AirfareSearch search, ref string modifiers)
        {
            // ':X' not followed by a letter or digit turns on HighLowDisplay.
            string regex = @":X(?![a-z0-9])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkHiLoDisplay = new Regex(regex, regexOptions);
            var HiLoDisplayMatch = checkHiLoDisplay.Match(modifiers);
            if (HiLoDisplayMatch.Success)
            {
                search.HighLowDisplay = true;
                modifiers = modifiers.Remove(HiLoDisplayMatch.Index, HiLoDisplayMatch.Length);
            }
        }

        public static void SetBaseFareOnly(AirfareSearch search, ref string modifiers)
        {
            // '/B' not followed by a letter or digit turns on BaseFaresOnly; a bare 'B' without
            // the slash is not taken here.
            string regex = @"/B(?![a-z0-9])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkBaseFareOnly = new Regex(regex, regexOptions);
            var baseFareOnlyMatch = checkBaseFareOnly.Match(modifiers);
            if (baseFareOnlyMatch.Success)
            {
                search.BaseFaresOnly = true;
                modifiers = modifiers.Remove(baseFareOnlyMatch.Index, baseFareOnlyMatch.Length);
            }
        }

        public static void SetIncludeTaxes(AirfareSearch search, ref string modifiers)
        {
            // '/T' not followed by a letter or digit turns on IncludeTaxes.
            string regex = @"/T(?![a-z0-9])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkIncludeTaxes = new Regex(regex, regexOptions);
            var includeTaxMatch = checkIncludeTaxes.Match(modifiers);
            if (includeTaxMatch.Success)
            {
                search.IncludeTaxes = true;
                modifiers = modifiers.Remove(includeTaxMatch.Index, includeTaxMatch.Length);
            }
        }

        public static void SetDisplayInNUCs(AirfareSearch search, ref string modifiers)
        {
            // ':NUC' not preceded by another ':' turns on DisplayInNucs; it must run before
            // SetCurrency or that method takes the same text as a currency.
            string regex = @"(?<!:):NUC(?![a-z0-9])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkDisplayInNUCs = new Regex(regex, regexOptions);
            var displayInNUCsMatch = checkDisplayInNUCs.Match(modifiers);
            if (displayInNUCsMatch.Success)
            {
                search.DisplayInNucs = true;
                modifiers = modifiers.Remove(displayInNUCsMatch.Index, displayInNUCsMatch.Length);
            }
        }

        /// <summary>
        /// Rebuilds search.Passengers from an 'N' token that lists passengers in order, each either
        /// a plain number (adult) or a number with '*' and a type code. Example 'N1+2*C05' gives an
        /// adult as passenger 1 and, through SetPTC, a 'CNN' passenger aged 5 as passenger 2.
        /// </summary>
        public static void SetPassengerSelect(LowCostFareSearch search, ref string modifiers, int numberOfPaxSpecified, string command)
        {
            // After 'N' come one or more entries: an optional '+', a number or 'A-B' pair, and
            // optionally '*' or '**' with a 3 to 5 character type code; the trailing lookahead
            // rejects a following letter.
            string regex = @"N((\+{0,1}[0-9]{1,2}(-[0-9]{1,2}){0,1}(\*{1,2}[a-z0-9]{3,5}){0,1}){1,})(?![a-z])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkPassengerSelect = new Regex(regex, regexOptions);
            var passengerSelectMatch = checkPassengerSelect.Match(modifiers);
            if (passengerSelectMatch.Success)
            {
                var paxNumberPTCSelect = passengerSelectMatch.Groups[1].ToString();
                // Splitting on '+' gives one piece per passenger; the empty piece from a leading
                // '+' is dropped.
                var paxNumberPTCs = paxNumberPTCSelect.Split(new string[] { "+" }, StringSplitOptions.RemoveEmptyEntries);
                // The list is cleared before parsing, so an exception part-way leaves
                // search.Passengers holding only the passengers added so far.
                search.Passengers.Clear();

                int previousPaxNumber = 0;

                foreach (var paxNumberPTC in paxNumberPTCs)
                {
                    Person newPax = new Person();
                    int currentPaxNumber = 0;
                    if (paxNumberPTC.IndexOf("*") != -1)
                    {
                        var paxToProcess = paxNumberPTC;
                        bool priceThisPtcOnly = false;
                        // '**' is collapsed to '*' so the split below always yields the number in
                        // part 0 and the code in part 1.
                        if (paxToProcess.IndexOf("**") != -1)
                        //** denotes the only passenger type
                        //code to price in the pricing command
                        {
                            priceThisPtcOnly = true;
                            paxToProcess = paxToProcess.Replace("**", "*");
                        }
                        var splitPassengerType = paxToProcess.Split('*');
                        var paxNumberString = splitPassengerType[0];
                        currentPaxNumber = GetAbsolutePassengerNumber(paxNumberString);
                        if (currentPaxNumber == 0)
                        {
                            throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT", command);
                        }
                        string ptcText = splitPassengerType[1];
                        // SetPTC leaves the new passenger with its default PassengerType if the
                        // code fits none of its shapes.
                        SetPTC(newPax, ptcText, priceThisPtcOnly);
                    }
                    else
                    {
                        // An entry without '*' is an adult; its number still goes through the same
                        // 'A-B' handling.
                        newPax.PassengerType = PassengerType.Adult;
                        currentPaxNumber = GetAbsolutePassengerNumber(paxNumberPTC);
                        if (currentPaxNumber == 0)
                        {
                            throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT", command);
                        }
                    }
                    // Numbers must run 1, 2, 3 in the order written: previousPaxNumber counts
                    // entries, so 'N1+3' fails on the second entry because 3 is not 2, and 'N2'
                    // fails on the first.
                    previousPaxNumber++;
                    if (currentPaxNumber != previousPaxNumber)
                    {
                        throw new InvalidCrypticEntryException("PSGR SELECT MUST INCLUDE PSGR 1 AND BE SEQUENTIAL");
                    }
                    search.Passengers.Add(newPax);

                }
                modifiers = modifiers.Remove(passengerSelectMatch.Index, passengerSelectMatch.Length);
            }
        }

        public static void SetPassengerTypeCode(LowCostFareSearch search, ref string modifiers)
        {
            // Reads '*' or '**' plus a type code of three letters, one letter and two digits, or
            // three letters and two digits. The lookbehind allows a match only at the start of
            // modifiers or right after '-' or '*'; '**' sets priceThisPtcOnly through group 2.
            string regex = @"(?<![^-\*]{1})(/){0,1}\*(\*){0,1}([a-z]{3}|[a-z]{1}[0-9]{2}|[a-z]{3}[0-9]{2})(?![a-z])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkPax = new Regex(regex, regexOptions);
            var paxMatch = checkPax.Match(modifiers);
            if (paxMatch.Success)
            {
                // The same code is applied to each passenger already in search.Passengers, so this
                // only has effect after passengers exist; with an empty list the token is still
                // removed.
                foreach (var pax in search.Passengers)
                {
                    var priceThisPtcOnly = paxMatch.Groups[2].Success;
                    SetPTC(pax, paxMatch.Groups[3].ToString(), priceThisPtcOnly);
                }
                modifiers = modifiers.Remove(paxMatch.Index, paxMatch.Length);
            }
        }

        public static void SetDiscountOrIncreaseAmount(LowCostFareSearch search, ref string modifiers)
        {
            // Reads '*' followed by one of the two-letter codes listed in the pattern and one to
            // five digits, optionally after '/'. Example '*DP10' stores DiscountCode 'DP' and
            // AmountOrPercent '10', kept as text, on each existing passenger.
            string regex = @"(/){0,1}\*(DP|DB|DT|AD|ID|IP|IF)([0-9]{1,5})(?![a-z])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkDiscountAmount = new Regex(regex, regexOptions);
            var discountAmountMatch = checkDiscountAmount.Match(modifiers);
            if (discountAmountMatch.Success)
            {
                foreach (var pax in search.Passengers)
                {
                    pax.DiscountCode = discountAmountMatch.Groups[2].ToString();
                    pax.AmountOrPercent = discountAmountMatch.Groups[3].ToString();
                }
                modifiers = modifiers.Remove(discountAmountMatch.Index, discountAmountMatch.Length);
            }
        }

        /// <summary>
        /// Collects segment numbers from an 'S' token such as 'S1+3', optionally after '/'. Returns
        /// an empty collection and leaves modifiers alone when no token is found.
        /// </summary>
        public static Collection<int> GetSegmentSelections(ref string modifiers)
        {
            var segmentSelectionList = new Collection<int>();
            string regex = @"/{0,1}S(((?<plusOrStar>\+{0,1}|\*{0,1})[0-9]{1,2}){1,})(?![a-z])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkSegmentSelect = new Regex(regex, regexOptions);
            var segmentSelectMatch = checkSegmentSelect.Match(modifiers);
            if (segmentSelectMatch.Success)
            {
                var segmentSelect = segmentSelectMatch.Groups[1].ToString();
                // StringHelper.ParsePlusesAndAstersisksSelectionString splits the selection; each
                // piece it returns must parse as an int, or InvalidCrypticEntryException is thrown
                // with the token still in modifiers.
                Collection<string> segmentSelectArray = StringHelper.ParsePlusesAndAstersisksSelectionString(segmentSelect);
                foreach (var segment in segmentSelectArray)
                {
                    var segmentAsInteger = 0;
                    if (!int.TryParse(segment, out segmentAsInteger))
                    {
                        throw new InvalidCrypticEntryException("SEGMENT SELECTION IS INVALID");
                    }
                    segmentSelectionList.Add(segmentAsInteger);
                }
                modifiers = modifiers.Remove(segmentSelectMatch.Index, segmentSelectMatch.Length);
            }
            return segmentSelectionList;
        }

        public static void SetPrivateFaresAccountCode(AirfareSearchCriteria search, ref string modifiers)
        {
            // Reads '-' plus an optional ':' and a 2 to 20 character account code, upper-cased;
            // with ':' only fares matching the account code are allowed. Any other hyphen-led run
            // of 2 to 20 characters, such as '-RTW' or '-PRI', fits too, so tokens handled
            // elsewhere must be removed before this runs.
            string regex = @"/{0,1}-(:){0,1}([a-z0-9]{2,20})(?![a-z])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkPrivateFaresAccountCode = new Regex(regex, regexOptions);
            var privateFaresAccountCodeMatch = checkPrivateFaresAccountCode.Match(modifiers);
            if (privateFaresAccountCodeMatch.Success)
            {
                search.PrivateFareAccountCode = privateFaresAccountCodeMatch.Groups[2].ToString().ToUpper();
                if (privateFaresAccountCodeMatch.Groups[1].Captures.Count > 0)
                {
                    search.IncludeOnlyFaresWithAccountCodeMatch = true;
                }
                modifiers = modifiers.Remove(privateFaresAccountCodeMatch.Index, privateFaresAccountCodeMatch.Length);
            }
        }

        public static void SetPrivateFaresContractCode(LowCostFareSearch search, ref string modifiers)
        {
            // '@@' or '¤¤' plus one to eight characters, optionally after '/', becomes the private
            // fare contract code, upper-cased.
            string regex = @"/{0,1}(@@|¤¤)([a-z0-9]{1,8})(?![a-z])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkPrivateFaresContractCode = new Regex(regex, regexOptions);
            var PrivateFaresContractCodeMatch = checkPrivateFaresContractCode.Match(modifiers);
            if (PrivateFaresContractCodeMatch.Success)
            {
                search.PrivateFareContractCode = PrivateFaresContractCodeMatch.Groups[2].ToString().ToUpper();
                modifiers = modifiers.Remove(PrivateFaresContractCodeMatch.Index, PrivateFaresContractCodeMatch.Length);
            }
        }

        public static void SetTaxExemptCodes(LowCostFareSearch search, ref string modifiers)
        {
            // Reads ':TE' alone or ':TE-' with two letters and an optional '*'. Without the suffix
            // every tax is exempted; with it the two letters go to one of the two lists below,
            // chosen by the '*'.
            string regex = @"/{0,1}:TE(-([a-z]{2})(\*){0,1}){0,1}(?![a-z])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkTaxExemptCodes = new Regex(regex, regexOptions);
            var taxExemptCodesMatch = checkTaxExemptCodes.Match(modifiers);
            if (taxExemptCodesMatch.Success)
            {
                // Group 1 is the whole '-XX' suffix, group 2 the two letters and group 3 the
                // optional '*'.
                if (taxExemptCodesMatch.Groups[1].Success)
                {
                    // :TE-MY*, will match "MY", and send down in XML

                    var taxAirportCodes = taxExemptCodesMatch.Groups[2].ToString();
                    if (taxExemptCodesMatch.Groups[3].Success)
                    {
                        //* means send those codes to the string of Alpha3Country codes format
                        //that you see in the TX_TAXCODEXMPCNT element in the XML

                        search.ExemptTaxCountryCodes.Add(taxAirportCodes);
                    }
                    else
                    {
                        //no * means send those codes to the string of Alpha2AirportCode
                        //that you see in the TX_TAXAIRPTCODXMP element in the XML

                        search.ExemptTaxCodes.Add(taxAirportCodes);
                    }

                }
                else
                {
                    // A bare ':TE' only sets ExemptAllTaxes and adds nothing to either code list.
                    search.ExemptAllTaxes = true;
                }
                modifiers = modifiers.Remove(taxExemptCodesMatch.Index, taxExemptCodesMatch.Length);
            }
        }

        /// <summary>
        /// Centres each leg's window on a time taken from the matching existing segment: 'D' plus
        /// hours uses the segment's departure time, 'A' plus hours uses its arrival time and sorts
        /// by departure time. Example departure 07:00 with 'D2' gives Time 07:00 and a window from
        /// 05:00 to 09:00.
        /// </summary>
        public static void SetPlusMinusExistingTime(Collection<AirAvailabilitySearch> searchLegs,
                                                        Collection<AirSegment> selectedSegments,
                                                        ref string modifiers)
        {
            string regex = @"\/{0,1}((D)|(A))(?<hours>[0-9]{1,2})(?![a-z])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkPlusOrMinusExistingTime = new Regex(regex, regexOptions);
            var plusOrMinusExistingTimeMatch = checkPlusOrMinusExistingTime.Match(modifiers);
            if (plusOrMinusExistingTimeMatch.Success)
            {
                // Hours come from one or two digits, so they are never negative; values 25 to 99
                // are rejected with the token left in modifiers. 'D0' also fits this pattern and
                // gives a zero-width window at the segment time.
                int hours = Convert.ToInt32(plusOrMinusExistingTimeMatch.Groups["hours"].ToString());
                if (hours < 0 || hours > 24)
                {
                    throw new InvalidCrypticEntryException("TIME PLUS/MINUS CANNOT BE LESS THAN 0 OR GREATER THAN 24: " + modifiers);
                }

                int existingSegmentSelectIndex = 0;
                //it is very important that this is in the exact order that the existing
                //itinerary is also in
                foreach (var leg in searchLegs)
                {
                    // Legs and selectedSegments are paired by position, so more legs than segments
                    // throws at the first unpaired leg, after the earlier legs have already been
                    // changed.
                    if (existingSegmentSelectIndex > selectedSegments.Count - 1)
                    {
                        throw new InvalidCrypticEntryException("ERROR OCCURRED WHILE DETERMINING EXISTING SEGMENTS: " + modifiers);
                    }
                    var selectedSegment = selectedSegments[existingSegmentSelectIndex];

                    TimeSpan depTimeOfDay = TimeSpan.MinValue;
                    if (plusOrMinusExistingTimeMatch.Groups[2].Success) //D
                    {
                        depTimeOfDay = selectedSegment.StartDateTime.TimeOfDay;
                    }
                    else //A
                    {
                        depTimeOfDay = selectedSegment.EndDateTime.TimeOfDay;
                        leg.SortOrder = ResultSortOrder.ByDepartureTime;
                    }

                    // The window is clamped at both ends: 01:00 with 2 hours gives -01:00, raised
                    // to 00:00; 23:00 with 2 hours gives 25 hours, lowered to 23:59.
                    TimeSpan windowStart = depTimeOfDay.Subtract(new TimeSpan(hours, 0, 0));
                    if (windowStart.TotalHours < 0)
                        windowStart = new TimeSpan(0, 0, 0);

                    TimeSpan windowEnd = depTimeOfDay.Add(new TimeSpan(hours, 0, 0));
                    if (windowEnd.TotalHours > 24)
                        windowEnd = new TimeSpan(23, 59, 0);

                    leg.Time = depTimeOfDay;

                    leg.TimeWindowStart = windowStart;
                    leg.TimeWindowEnd = windowEnd;

                    existingSegmentSelectIndex++;
                }
                modifiers = modifiers.Remove(plusOrMinusExistingTimeMatch.Index, plusOrMinusExistingTimeMatch.Length);
            }
        }

        public static void SetMaximumConnectionTime(LowCostFareSearch search, ref string modifiers)
        {
            // Reads 'RMC' plus four digits, stored as the integer they form, so '0130' becomes
            // 130. Only 1 to 2400 is accepted; '0000' or values above 2400 leave
            // RestrictConnectionTime unchanged and the token in modifiers.
            string regex = @"/{0,1}RMC([0-9]{4})(?![a-z])";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkMaximumConnectionTime = new Regex(regex, regexOptions);
            var maximumConnectionTimeMatch = checkMaximumConnectionTime.Match(modifiers);
            if (maximumConnectionTimeMatch.Success)
            {
                int maximumConnectionTimeRestriction = Convert.ToInt32(maximumConnectionTimeMatch.Groups[1].ToString());
                if (maximumConnectionTimeRestriction >= 1 && maximumConnectionTimeRestriction <= 2400)
                {
                    search.RestrictConnectionTime = maximumConnectionTimeRestriction;
                    modifiers = modifiers.Remove(maximumConnectionTimeMatch.Index, maximumConnectionTimeMatch.Length);
                }
            }
        }

        public static void SetRestrictOvernightItineraries(LowCostFareSearch search, ref string modifiers)
        {
            // Same shape as SetMaximumConnectionTime but 0 is allowed and there is no lookahead
            // after the digits, so 'ROI12345' takes the first four digits and leaves '5' in
            // modifiers. Out-of-range values keep both the search and the token unchanged.
            string regex = @"/{0,1}ROI([0-9]{4})";
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            var checkReturnOvernightItineraries = new Regex(regex, regexOptions);
            var returnOvernightItinerariesMatch = checkReturnOvernightItineraries.Match(modifiers);
            if (returnOvernightItinerariesMatch.Success)
            {
                int restrictOvernightConnectionTimeRestriction = Convert.ToInt32(returnOvernightItinerariesMatch.Groups[1].ToString());
                if (restrictOvernightConnectionTimeRestriction >= 0 && restrictOvernightConnectionTimeRestriction <= 2400)
                {
                    search.RestrictOvernightConnectionTime = restrictOvernightConnectionTimeRestriction;
                    modifiers = modifiers.Remove(returnOvernightItinerariesMatch.Index, returnOvernightItinerariesMatch.Length);
                }
            }
        }
    }
}
