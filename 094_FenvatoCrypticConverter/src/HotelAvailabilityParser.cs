/*
 * Translates a cryptic hotel availability entry (HOA, HOI or HOU) into a HotelSearch object.
 * Separate methods recognise hotel description (HOD/HOS), HOC and HOV entries and return the
 * parsed number through out parameters. GetSearchObject matches the whole entry against one
 * positional pattern for dates, location or reference point and property identifier, then passes
 * the unmatched tail to LoadQualifiers, which calls a fixed sequence of setters. Each setter finds
 * its own slash-prefixed qualifier in the shared CrypticCommand text, stores the values on
 * HotelSearch and cuts the matched text out, so later setters see only what earlier ones left.
 * Priority orders are looked up in the untouched Command, and ValidateSearch rejects any text that
 * no setter consumed, along with several qualifier combinations that may not appear together.
 */
namespace Fenvato.CrypticConverter
{
    using System;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory.Elsavan;
    using Fenvato.TravelData.Helpers;
    using Fenvato.TravelData.Search;

    /// <summary>
    /// Utility class to perform conversion of Cryptic Type Entry for Hotel Availability to Send To Front-End
    /// </summary>
    class HotelAvailabilityParser
    {        
        /// <summary>
        /// Cryptic Command to be Convert
        /// </summary>
        private string Command { get; set; }

        /// <summary>
        /// Works as a Copy of the Cryptic request which would not be manipulated
        /// </summary>
        public string OriginalCrypticCommand { get; set; }
        /// <summary>
        /// Cryptic Command for Individual segment
        /// </summary>
        public string CrypticCommand { get; set; }
        /// <summary>
        /// HotelSearch request Object
        /// </summary>
        public HotelSearch HotelSearch { get; set; }

        #region Methods

        /// <summary>
        /// Resets all per-entry state before parsing. Command and OriginalCrypticCommand keep the
        /// full entry, while CrypticCommand is later cut down to the qualifier tail, so one
        /// instance holds the state of only one entry at a time. A wrong prefix throws
        /// ArgumentException, and bad content throws InvalidCrypticEntryException or
        /// UnsupportedCrypticEntryException. The prefix test ignores case but the pattern does not.
        /// A lower-case entry therefore passes the test, fails the match and comes back with only
        /// IgnoreTravelScreenPreferences set.
        /// </summary>
        internal HotelSearch GetSearchObject(string command)
        {
            // Command stays unchanged for the whole parse because GetPriorityOrder splits it to
            // rank each qualifier.
            Command = command;
            CrypticCommand = command;
            OriginalCrypticCommand = CrypticCommand;
            // A new search object on every call, so values from an earlier entry never carry over.
            HotelSearch = new HotelSearch();
            HotelSearch.IgnoreTravelScreenPreferences = false;

            if (!command.StartsWith("HOA", StringComparison.OrdinalIgnoreCase) && !command.StartsWith("HOI", StringComparison.OrdinalIgnoreCase) && !command.StartsWith("HOU", StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Can only translate entries starting with HOA, HOI OR HOU");
            }

            // Setters read groups by number, counted from opening parentheses. Group 1 is the
            // check-in day and month (2 the day, 3 the month). Group 4 is the optional check-out
            // part including its hyphen (5 its alternation, 6 to 8 a second date, 9 and 10 a night
            // count). Group 11 is the run of letters and spaces for location or reference point.
            // Group 12 is the optional id block, with 13 the double slash and 14 the id. Group 15
            // is the rest. Inserting a group anywhere shifts every later number.
            string hotelRegex = @"^HO[AIU]";
            hotelRegex += "(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC){1}){0,1}";
            hotelRegex += "(-";
            hotelRegex += "(";
            hotelRegex += "(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC))";
            hotelRegex += "|";
            hotelRegex += "(([0-9]{1,2})NT)";
            hotelRegex += ")";
            hotelRegex += "){0,1}";
            // The run may be empty. The location setter then does nothing, because it acts only on
            // lengths it recognises.
            hotelRegex += @"([A-Z\s]*){0,1}";
            // The id is tried only after the letter run stops, so in HOA03APRLHR//AB123 group 11
            // is LHR and group 14 is AB123. Without the double slash, leading letters of an id
            // join group 11: HOA03APRLHRAB123 gives LHRAB there.
            hotelRegex += "((//){0,1}([A-Z0-9]{4,5})){0,1}";
            // Everything the earlier groups did not take becomes group 15 and is parsed as
            // qualifiers.
            hotelRegex += "(.*)$";
            Regex hotelMatcher = new Regex(hotelRegex);
            Match match = hotelMatcher.Match(CrypticCommand);

            // Traced example: HOA03APR-2NTLHR/N-HILTON gives group 1 03APR, group 4 -2NT, group 11
            // LHR, no id and group 15 /N-HILTON. The search gets check-in from 03APR, check-out
            // two days later, airport LHR and one hotel name.
            if (match.Success)
            {
                // Check-in must be set first, because a night count in the check-out part is added
                // to the check-in date.
                SetCheckInDate(match);
                SetCheckOutDate(match);
                SetLocationOrReferencePoint(match);
                SetPropertyIdentifier(match);
                // LoadQualifiers returns the text no setter consumed. ValidateSearch rejects that
                // text if it is not empty, then checks combinations across the filled search.
                string modifiers = LoadQualifiers(match);
                ValidateSearch(HotelSearch, modifiers);
            }
            // A successful match that breaks no rule returns the populated search.
            return HotelSearch;
        }

        internal bool CheckHODcommand(string command, out string lineOrSegmentOrPropertyNumber, out HotelDescriptionRequestType requestType)
        {
            string regex = @"(^(HOD|HOD/|HOS|HODS)(([0-9A-Z]{4,5}|[0-9A-Z]{1,3})))$";
            Regex matcher = new Regex(regex, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = matcher.Match(command);
            if (match.Success)
            {
                requestType = HotelDescriptionRequestType.SearchByLineNumber;
                // Group 3 is the argument after the prefix. It is assigned before classification,
                // so the out value is filled even when the method returns false below.
                lineOrSegmentOrPropertyNumber = match.Groups[3].Captures[0].Value;
                // HOS and HODS select a segment number whatever form the argument has.
                if (match.Groups[2].Value == "HODS" || match.Groups[2].Value == "HOS")
                {
                    requestType = HotelDescriptionRequestType.SearchBySegmentNumber;
                }
                else if (match.Groups[3].Captures[0].Value.Length > 3)
                {
                    // Four or five characters can only be a property id.
                    requestType = HotelDescriptionRequestType.SearchByPropertyId;
                }
                else if (match.Groups[3].Captures[0].Value.Length == 2 && match.Groups[3].Captures[0].Value.All(char.IsLetter))
                {
                    // Exactly two letters, such as AB in HOD/AB, is a chain code.
                    requestType = HotelDescriptionRequestType.SearchByChainCode;
                }
                else if (match.Groups[3].Captures[0].Value.All(char.IsDigit))
                {
                    // One to three digits is a result line number.
                    requestType = HotelDescriptionRequestType.SearchByLineNumber;
                }
                else
                {
                    // Other short arguments are not classified, for example A1 (mixed) or ABC
                    // (three letters). The out values set above are still returned with false.
                    return false;
                }
                return true;
            }

            // C# requires both out values to be assigned, so a non-matching entry reports
            // line-number type with "0".
            requestType = HotelDescriptionRequestType.SearchByLineNumber;
            lineOrSegmentOrPropertyNumber = "0";
            return false;
        }

        /// <summary>
        /// Accepts exactly HOC followed by one to three digits, upper case only, with nothing after
        /// them.
        /// </summary>
        internal bool CheckHOCcommand(string command, out int lineNumber)
        {
            string regex = @"(^(HOC)([0-9]{1,3}))$";
            Regex matcher = new Regex(regex, RegexOptions.Compiled);
            Match match = matcher.Match(command);
            if (match.Success)
            {
                // At most three digits, so int.Parse cannot fail or overflow here. HOC15 yields
                // 15.
                lineNumber = int.Parse(match.Groups[3].Captures[0].Value);
                return true;
            }

            lineNumber = 0;
            return false;
        }

        /// <summary>
        /// Same shape as CheckHOCcommand but for HOV: HOV7 yields 7 and true, and anything else
        /// yields 0 and false.
        /// </summary>
        internal bool CheckHOVcommand(string command, out int lineNumber)
        {
            string regex = @"(^(HOV)([0-9]{1,3}))$";
            Regex matcher = new Regex(regex, RegexOptions.Compiled);
            Match match = matcher.Match(command);
            if (match.Success)
            {
                // Three digits at most, so int.Parse always succeeds.
                lineNumber = int.Parse(match.Groups[3].Captures[0].Value);
                return true;
            }

            lineNumber = 0;
            return false;
        }

        /// <summary>
        /// Sets check-In date in the HotelSearch
        /// </summary>
        /// <param name="match">Regex Match for the Segment</param>
        private void SetCheckInDate(Match match)
        {
            //Set Check-In Date
            if (match.Groups[1].Captures.Count > 0)
            {
                // Group 1 exists only when a day and month follow the prefix. A DateTime.MinValue
                // result from CustomConverter.ToDateTime is treated as an unparseable date and
                // rejected below.
                HotelSearch.CheckInDate = CustomConverter.ToDateTime(match.Groups[1].Captures[0].Value);

                if (HotelSearch.CheckInDate == DateTime.MinValue)
                {
                    throw new InvalidCrypticEntryException("INVALID CHECK-IN DATE");
                }
            }
        }

        /// <summary>
        /// Sets Check-Out date in the Hotel Search
        /// </summary>
        /// <param name="match">Regex Match for the Segment</param>
        private void SetCheckOutDate(Match match)
        {
            //Set Check-Out Date
            if (match.Groups[4].Captures.Count > 0)
            {
                // Group 4 still holds its hyphen, for example -05APR or -04NT.
                string result = match.Groups[4].Captures[0].Value.ToUpper();

                //HOA03APRNYC-04NT111QQ1305
                //With the NT pattern the check out date is the check in date plus the number of nights
                if (result.Contains("NT"))
                {
                    // No month name contains NT, so this branch is only the night-count form.
                    // Traced: -04NT becomes 04, parses as 4, and a 03APR check-in checks out four
                    // days later.
                    result = result.Replace("-", string.Empty).Replace("NT", string.Empty);
                    int noOfNights = 1;
                    // The pattern allows only one or two digits here, so TryParse succeeds. A
                    // failed TryParse would set 0, replacing the initial 1.
                    int.TryParse(result, out noOfNights);
                    HotelSearch.CheckOutDate = HotelSearch.CheckInDate.AddDays(noOfNights);
                }
                else if (!string.IsNullOrEmpty(result))
                {
                    // Date form: -05APR loses its hyphen and is converted like the check-in date.
                    result = result.Replace("-", string.Empty);
                    HotelSearch.CheckOutDate = CustomConverter.ToDateTime(result);
                }

                // Applies to both forms: a check-out that comes out as DateTime.MinValue, whether
                // parsed or computed, is rejected.
                if (HotelSearch.CheckOutDate == DateTime.MinValue)
                {
                    throw new InvalidCrypticEntryException("INVALID CHECK-OUT DATE");
                }                
            }
        }

        /// <summary>
        /// Sets Location or Reference Point in the Hotel Search
        /// </summary>
        /// <param name="match">Regex Match for the Segment</param>
        private void SetLocationOrReferencePoint(Match match)
        {
            //Set Loaction or Reference Point
            if (match.Groups[11].Captures.Count > 0)
            {
                //3 Letter Code Find IATA Location or Airport Code for 3 Letter Code
                string locationOrReferencePoint = match.Groups[11].Captures[0].Value;
                //HOA01AUGLASSFO
                //SFO treated as Search Location.SearchQualifier:Location'
                if (locationOrReferencePoint.Length == 3)
                {
                    // Exactly three characters are taken as an IATA airport code, for example LHR
                    // in HOA03APRLHR.
                    HotelSearch.Location = new IataLocation(locationOrReferencePoint, LocationType.Airport);
                }
                else if (locationOrReferencePoint.Length > 3)
                {
                    // Longer runs, which may contain spaces, become a free-text reference point.
                    // An /R- qualifier handled later by SetReferencePoint overwrites it.
                    HotelSearch.ReferencePoint = locationOrReferencePoint;
                }
                else if(locationOrReferencePoint.Length == 1 || locationOrReferencePoint.Length == 2)
                {
                    // One or two characters are rejected. An empty run (no location given) matches
                    // no branch and leaves both values unset.
                    throw new InvalidCrypticEntryException("INVALID CITY/AIRPORT CODE");
                }
            }
        }
        
        /// <summary>
        /// Sets Hotel property identifier, if any
        /// </summary>
        /// <param name="match">Regex Match for the Segment</param>
        private void SetPropertyIdentifier(Match match)
        {
            //Set HotelPropertyId
            if (match.Groups[14].Captures.Count > 0)
            {
                // The four or five character id, whether or not the double slash came before it.
                HotelSearch.PropertyIdentifier = match.Groups[14].Captures[0].Value;
            }
        }

        /// <summary>
        /// Extracts Qualifiers from Hotel Availability Command
        /// </summary>
        /// <param name="hotelMatch">Regex Match of the Hotel Availability</param>
        /// <returns>The part of the command that was not recognised</returns>
        private string LoadQualifiers(Match hotelMatch)
        {
            // Stays empty when the entry has no tail, so the leftover check in ValidateSearch
            // passes.
            string modifiers = string.Empty;

            // Group.Length is the length of the last capture, so an empty tail skips every setter.
            // The rate defaults from SetRateRange are then not applied either.
            if (hotelMatch.Groups[15].Length > 0)
            {
                //Assign reamining part of the Command to Modifiers
                CrypticCommand = hotelMatch.Groups[15].Captures[0].Value;
                // Call order matters because each setter removes its text and some patterns also
                // fit pieces of other qualifiers. SetChains accepts a slash plus any two letters
                // or digits, so /CD-, /D5, /V1, /AAA, /NTM, /PC-, /FG-, /CH-, /CR-, /RA- and /RC-
                // must already be gone. SetNumberOfPersons takes any digit from 1 to 9 and runs
                // last. SetRateRange runs before SetCurrency, so /V with digits is a rate and /V
                // with letters a currency.
                SetNameDescription();
                SetPropertyType();
                SetRoomAndBedTypeCode();
                SetRateCategories();
                SetAmenities();
                SetDistanceSearch();
                SetRateRange();
                SetCurrency();
                SetMultilevelRateAccesCode();
                SetTransportation();
                SetReferencePoint();
                SetCorporateDiscountNumber();
                SetAaaRating();
                SetNtmRating();
                SetPostalCode();
                SetFrequetGuestIdentifiers();
                SetNumberOfChildren();
                SetNumberOfCrib();
                SetNumberOfRollawaysAdult();
                SetNumberOfRollawaysChild();
                SetChains();
                SetHotelLocation();
                SetNumberOfPersons();
                // Whatever remains after all setters. Any leftover, even a single stray slash,
                // makes ValidateSearch throw.
                modifiers = CrypticCommand;
            }

            return modifiers;
        }

        /// <summary>
        /// Validates the Hotel Search and the remaining unrecognised modifiers
        /// </summary>
        /// <param name="search">Hotel Search to validate</param>
        /// <param name="modifiers">Remaining part of the Command</param>
        private void ValidateSearch(HotelSearch search, string modifiers)
        {
            // The exception carries the leftover text and the unmodified entry from
            // OriginalCrypticCommand, for example INVALID OR UNSUPPORTED FORMAT: /XYZ.
            if (modifiers.Length != 0)
            {
                throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT: " + modifiers, OriginalCrypticCommand);
            }

            // /N-A+B parses into two names, but only one is accepted.
            if (search.HotelNames.Count > 1)
            {
                throw new InvalidCrypticEntryException("MAXIMUM OF ONE HOTEL NAME ALLOWED");
            }

            // /L-A+C parses into two locations, but only one is accepted.
            if (search.HotelLocations.Count > 1)
            {
                throw new InvalidCrypticEntryException("MAXIMUM OF ONE HOTEL LOCATION ALLOWED");
            }

            // A location code that converted to HotelLocation.Unknown is rejected here rather than
            // when it was parsed.
            if (search.HotelLocations.Any(hotelLocation => hotelLocation == HotelLocation.Unknown))
            {
                throw new InvalidCrypticEntryException("INVALID SEARCH QUALIFIER - LOCATION");
            }

            // A /P- property type and a /B- room and bed code may not appear together.
            if (search.PropertyTypes.Count > 0 && !string.IsNullOrEmpty(search.RoomAndBedTypeCode))
            {
                throw new InvalidCrypticEntryException("PROPERTY TYPE AND BED TYPE CANNOT BE SPECIFIED TOGETHER");
            }

            // The cast to object makes this a reference null check, unaffected by any == operator
            // DistanceIndication may define. A postal code combined with /D is rejected.
            if (search.PostalCode != null && (object)search.DistanceSearch != null)
            {
                throw new InvalidCrypticEntryException("DISTANCE/DIRECTION QUALIFIER NOT ALLOWED WITH POSTAL CODE");
            }
        }

        ///<summary>
        /// Sets the number of persons
        /// </summary>
        private void SetNumberOfPersons()
        {
            // Takes the first digit from 1 to 9 left in the tail, with an optional slash before
            // it: /2 sets two adults. The pattern matches any such digit, so this setter is called
            // last, after every qualifier containing digits has been removed.
            if (!string.IsNullOrEmpty(CrypticCommand))
            {
                string regex = @"/?([1-9]{1})";
                Regex matcher = new Regex(regex, RegexOptions.Compiled);
                Match match = matcher.Match(CrypticCommand);

                if (match.Success)
                {
                    string result = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;

                    //Set 
                    //NumberOfPersons
                    if (!string.IsNullOrEmpty(result))
                    {
                        if (!result.Contains("/"))
                        {
                            result = match.Groups[1].Captures[0].Value;
                        }
                        // Replace removes every occurrence. In /2/2 both copies are removed and
                        // the count is still 2.
                        CrypticCommand = CrypticCommand.Replace(result, string.Empty);
                        result = result.Replace("/", string.Empty);

                        byte noOfPersons;
                        // A single digit always parses into a byte, so the count lies between 1
                        // and 9.
                        byte.TryParse(result, out noOfPersons);

                        HotelSearch.NumberOfAdults = noOfPersons;
                    }
                }
            }
        }
        
        /// <summary>
        /// Sets the chains expressed in the cryptic to the Search Object
        /// </summary>
        private void SetChains()
        {
            // Reads a slash, a two-character chain code and further two-letter codes joined by +.
            // /HI+MC adds HI and MC, and only the first code may contain digits. Upper-casing
            // happens before Replace, so a qualifier written in lower case is not removed and
            // later surfaces as unsupported.
            if (!string.IsNullOrEmpty(CrypticCommand))
            {
                string regex = "/[a-zA-Z0-9]{2}(\\+[A-Za-z]{2})*";
                Regex matcher = new Regex(regex, RegexOptions.Compiled);
                Match match = matcher.Match(CrypticCommand);

                if (match.Success)
                {
                    string result = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;
                    //Set
                    // Chains
                    if (!string.IsNullOrEmpty(result))
                    {
                        // Priority is the position of this qualifier among the slash- or
                        // @-separated pieces of the full entry, as computed by GetPriorityOrder.
                        HotelSearch.ChainsPriorityOrder = GetPriorityOrder(result);
                        CrypticCommand = CrypticCommand.Replace(result, string.Empty);
                        result = result.Replace("/", string.Empty);
                        // Split always yields at least one element. Each code becomes a
                        // HotelVendor, added in entry order.
                        foreach (string chainCode in result.Split('+'))
                        {
                            HotelVendor chain = new HotelVendor(chainCode);
                            HotelSearch.Chains.Add(chain);                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the names of properties extracted from the Cryptic
        /// </summary>
        private void SetNameDescription()
        {
            // /N-HILTON+GRAND PLAZA yields the names HILTON and GRAND PLAZA. Spaces are allowed
            // inside names, names are stored upper-cased, and ValidateSearch later rejects more
            // than one.
            if (!string.IsNullOrEmpty(CrypticCommand))
            {
                string regex = "/N-[A-Za-z0-9 ]+(\\+[A-Za-z0-9 ]+)*";
                Regex matcher = new Regex(regex, RegexOptions.Compiled);
                Match match = matcher.Match(CrypticCommand);

                if (match.Success)
                {
                    string result = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;
                    //Set Hotel Names
                    if (!string.IsNullOrEmpty(result))
                    {
                        HotelSearch.PropertyNamePriorityOrder = GetPriorityOrder(result);
                        CrypticCommand = CrypticCommand.Replace(result, string.Empty);
                        // Only the /N- marker is stripped. Splitting on + then gives one entry per
                        // name.
                        result = result.Replace("/N-", string.Empty);
                        string[] names = result.Split('+');
                        for (int counter = 0; counter < names.Length; counter++)
                        {
                            HotelSearch.HotelNames.Add(names[counter]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets hotel locations                
        /// </summary>
        private void SetHotelLocation()
        {
            // Accepts either a single letter after a slash (/C, /A, /R or /S) or, after /L-, a
            // list of one- or two-letter codes joined by +, such as /L-A+C. The regex scans left
            // to right, so whichever form appears first in the tail is taken.
            if (!string.IsNullOrEmpty(CrypticCommand))
            {
                string regex = "(/[CARS])|(/L-[a-zA-Z]{1,2}(\\+[a-zA-Z]{1,2})*)";
                Regex matcher = new Regex(regex, RegexOptions.Compiled);
                Match match = matcher.Match(CrypticCommand);

                if (match.Success)
                {
                    string result = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;

                    //Set
                    // Locations
                    if (!string.IsNullOrEmpty(result))
                    {
                        // Removing before computing priority does not change the result, because
                        // priority is looked up in Command, not CrypticCommand.
                        CrypticCommand = CrypticCommand.Replace(result, string.Empty);
                        HotelSearch.LocationPriorityOrder = GetPriorityOrder(result);

                        if (result.Contains("/L-"))
                        {
                            // Each listed code is converted separately. The single-letter form
                            // below goes through the same conversion after its slash is dropped.
                            result = result.Replace("/L-", string.Empty);

                            foreach (string location in result.Split('+'))
                            {
                                HotelLocation hotelLocation = Fenvato.TravelData.Helpers.Converters.ConvertToHotelLocation(location);
                                HotelSearch.HotelLocations.Add(hotelLocation);
                            }
                        }
                        else
                        {
                            HotelLocation hotelLocation = Fenvato.TravelData.Helpers.Converters.ConvertToHotelLocation(result.Replace("/", string.Empty));
                            HotelSearch.HotelLocations.Add(hotelLocation);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Sets the Property Type to be sent in th HotelSearch object
        /// </summary>
        private void SetPropertyType()
        {
            //PropertyType
            if (!string.IsNullOrEmpty(CrypticCommand))
            {
                // Codes of two or three characters joined by +: /P-HO+MO gives Hotel and Motel. No
                // match.Success test is needed, because a failed match has no captures and leaves
                // result empty. An unknown code throws ArgumentException from GetHotelPropertyType
                // rather than an InvalidCrypticEntryException.
                string regex = "/P-([A-Za-z0-9]{2,3})(\\+([A-Za-z0-9]{2,3}))*";
                Regex matcher = new Regex(regex, RegexOptions.Compiled);
                Match match = matcher.Match(CrypticCommand);

                string result = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;

                if (!string.IsNullOrEmpty(result))
                {
                    HotelSearch.PropertyTypePriorityOrder = GetPriorityOrder(result);
                    CrypticCommand = CrypticCommand.Replace(result, string.Empty);

                    result = result.Replace("/P-", string.Empty);
                    string[] arr = result.Split('+');

                    for (int counter = 0; counter < arr.Length; counter++)
                    {
                        HotelPropertyType modifier = GetHotelPropertyType(arr[counter]);
                        HotelSearch.PropertyTypes.Add(modifier);
                    }
                }
            }
        }

        /// <summary>
        /// Gets Hotel Property type based on Fenvato Defined Cryptic property type Code
        /// </summary>
        /// <param name="propertyTypeCode">Fenvato Property Type Code</param>
        /// <returns>HotelPropertyType enumeration</returns>
        private HotelPropertyType GetHotelPropertyType(string propertyTypeCode)
        {
            // The Hotel starting value is never returned for an unknown code, because the default
            // case throws. CO and APT both mean Condo.
            HotelPropertyType modifier = HotelPropertyType.Hotel;
            switch (propertyTypeCode)
            {
                case "HO":
                    modifier = HotelPropertyType.Hotel;
                    break;
                case "MO":
                    modifier = HotelPropertyType.Motel;
                    break;
                case "SU":
                    modifier = HotelPropertyType.Suites;
                    break;
                case "CO":
                case "APT":
                    modifier = HotelPropertyType.Condo;
                    break;
                case "RE":
                    modifier = HotelPropertyType.Resort;
                    break;
                default:
                    throw new ArgumentException("Unsupported Property Type Code.");
            }
            return modifier;
        }

        /// <summary>
        /// Sets Room And Bed Type Code
        /// </summary>
        private void SetRoomAndBedTypeCode()
        {
            if (!string.IsNullOrEmpty(CrypticCommand))
            {
                // Accepts a letter-or-star, digit, letter-or-star triple such as A1K or *2*, or
                // three letters. The code after /B- is stored, and ValidateSearch rejects it
                // alongside a property type.
                string regex = @"/B-(([a-zA-Z\*][0-9][a-zA-Z\*])|([a-zA-Z]{3}))";
                Regex matcher = new Regex(regex, RegexOptions.Compiled);
                Match match = matcher.Match(CrypticCommand);

                if (match.Success)
                {
                    string result = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;
                    CrypticCommand = CrypticCommand.Replace(result, string.Empty);
                    //Set
                    //RoomAndBedTypeCode
                    if (!string.IsNullOrEmpty(result))
                    {
                        // Priority is taken from the upper-cased text including /B-, then the
                        // marker is stripped for the stored code.
                        HotelSearch.RoomTypePriorityOrder = GetPriorityOrder(result);
                        HotelSearch.RoomAndBedTypeCode = result.Replace("/B-", string.Empty);
                    }
                }
            }
        }
        /// <summary>
        /// Sets Rate Categories        
        /// </summary>
        public void SetRateCategories()
        {
            // /C-COR+GOV gives Corporate and Government. Each code is mapped through
            // GetRateCategory and stored in its ToCode form. /C- needs a hyphen right after C, so
            // it never takes the /CD- corporate discount qualifier.
            if (!string.IsNullOrEmpty(CrypticCommand))
            {
                string regex = "/C-[A-Za-z0-9]{1,3}(\\+[A-Za-z0-9]{1,3})*";
                Regex matcher = new Regex(regex, RegexOptions.Compiled);
                Match match = matcher.Match(CrypticCommand);

                if (match.Success)
                {
                    string result = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;
                    //Set 
                    // HotelRateCategory
                    if (!string.IsNullOrEmpty(result))
                    {
                        HotelSearch.RateCategoryPriorityOrder = GetPriorityOrder(result);
                        CrypticCommand = CrypticCommand.Replace(result, string.Empty);
                        result = result.Replace("/C-", string.Empty);
                        string[] arr = result.Split('+');
                        for (int counter = 0; counter < arr.Length; counter++)
                        {
                            HotelRateCategory rateCategory = GetRateCategory(arr[counter]);
                            HotelSearch.RateCategories.Add(rateCategory.ToCode());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets Rate Category based on Fenvato Defined Cryptic Rate Category Code
        /// </summary>
        /// <param name="rateCategoryCode">Fenvato Rate Category Code</param>
        /// <returns>HotelRateCategory enumeration</returns>
        private HotelRateCategory GetRateCategory(string rateCategoryCode)
        {
            // Most categories have both a one-letter and a three-letter code. R, RAC and Z all
            // leave the Standard starting value, and any other code throws ArgumentException.
            HotelRateCategory rateCategory = HotelRateCategory.Standard;
            switch (rateCategoryCode)
            {
                case "A":
                case "ASC":
                    rateCategory = HotelRateCategory.Association;
                    break;
                case "B":
                case "CLB":
                    rateCategory = HotelRateCategory.HotelClubMembers;
                    break;
                case "R":
                case "RAC":
                    rateCategory = HotelRateCategory.Standard;
                    break;
                case "C":
                case "COR":
                    rateCategory = HotelRateCategory.Corporate;
                    break;
                case "G":
                case "GOV":
                    rateCategory = HotelRateCategory.Government;
                    break;
                case "M":
                case "MIL":
                    rateCategory = HotelRateCategory.Military;
                    break;
                case "S":
                case "SEN":
                    rateCategory = HotelRateCategory.SeniorCitizen;
                    break;
                case "L":
                case "SPL":
                    rateCategory = HotelRateCategory.Special;
                    break;
                case "W":
                case "WKD":
                    //Weekend rate is sent as Weekends
                    rateCategory = HotelRateCategory.Weekend;
                    break;
                case "P":
                case "PKG":
                    rateCategory = HotelRateCategory.Package;
                    break;
                case "F":
                case "FMP":
                    rateCategory = HotelRateCategory.FamilyPlan;
                    break;
                case "T":
                case "TUR":
                    rateCategory = HotelRateCategory.Tour;
                    break;
                case "V":
                case "CNV":
                    rateCategory = HotelRateCategory.Convention;
                    break;
                case "I":
                case "TVL":
                    rateCategory = HotelRateCategory.TravelIndustry;
                    break;
                case "Z":
                    break;
                default:
                    throw new ArgumentException("Unhandled Rate Category Argument.");
            }
            return rateCategory;
        }

        /// <summary>
        /// Sets applicable Hotel amenities
        /// </summary>
        private void SetAmenities()
        {
            // Three- or four-character codes joined by +: /F-POO+HSI gives IndoorOrOutdoorPool and
            // Internet.
            if (!string.IsNullOrEmpty(CrypticCommand))
            {
                string regex = "/F-[a-z0-9A-Z]{3,4}(\\+[a-z0-9A-Z]{3,4})*";
                Regex matcher = new Regex(regex, RegexOptions.Compiled);
                Match match = matcher.Match(CrypticCommand);

                if (match.Success)
                {
                    string result = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;

                    //Set
                    //Amenity Codes
                    if (!string.IsNullOrEmpty(result))
                    {
                        HotelSearch.AmenityPriorityOrder = GetPriorityOrder(result);
                        CrypticCommand = CrypticCommand.Replace(result, string.Empty);
                        result = result.Replace("/F-", string.Empty);
                        string[] arr = result.Split('+');
                        for (int counter = 0; counter < arr.Length; counter++)
                        {
                            HotelAmenity amenity = GetHotelAmenity(arr[counter]);
                            HotelSearch.Amenities.Add(amenity);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets Hotel amenteies based on Fenvato Defined Cryptic Hotel Amenity Code
        /// </summary>
        /// <param name="hotelAmenityCode">Fenvato Hotel Amenity Code</param>
        /// <returns>HotelAmenity enumeration</returns>
        private HotelAmenity GetHotelAmenity(string hotelAmenityCode)
        {
            // No starting value: every code either maps or throws. CAR and PAR both give Parking,
            // and BAR, HAIR and BEA all give Barber.
            HotelAmenity modifier;
            switch (hotelAmenityCode)
            {
                case "AIR":
                    modifier = HotelAmenity.AirCondition;
                    break;
                case "BAB":
                    modifier = HotelAmenity.Childcare;
                    break;
                case "BAR":
                case "HAIR":
                case "BEA":
                    modifier = HotelAmenity.Barber;
                    break;
                case "CAB":
                    modifier = HotelAmenity.CableTV;
                    break;
                case "CAR":
                    modifier = HotelAmenity.Parking;
                    break;
                case "CON":
                    modifier = HotelAmenity.ConciergeDesk;
                    break;
                case "ENT":
                    modifier = HotelAmenity.Entertainment;
                    break;
                case "FAM":
                    modifier = HotelAmenity.FamilyPlan;
                    break;
                case "GOL":
                    modifier = HotelAmenity.Golf;
                    break;
                case "HAN":
                    modifier = HotelAmenity.HandicapFacility;
                    break;
                case "HEA":
                    modifier = HotelAmenity.HealthClub;
                    break;
                case "KIT":
                    modifier = HotelAmenity.Kitchen;
                    break;
                case "LAU":
                    modifier = HotelAmenity.LaundryAndOrValet;
                    break;
                case "MEE":
                    modifier = HotelAmenity.MeetingRoom;
                    break;
                case "MIN":
                    modifier = HotelAmenity.MiniBar;
                    break;
                case "MOV":
                    modifier = HotelAmenity.Movies;
                    break;
                case "NOS":
                    modifier = HotelAmenity.NonsmokingRoom;
                    break;
                case "PAR":
                    modifier = HotelAmenity.Parking;
                    break;
                case "PET":
                    modifier = HotelAmenity.SmallPetsAllowed;
                    break;
                case "POO":
                    modifier = HotelAmenity.IndoorOrOutdoorPool;
                    break;
                case "IND":
                    modifier = HotelAmenity.IndoorPool;
                    break;
                case "OUT":
                    modifier = HotelAmenity.OutdoorPool;
                    break;
                case "RES":
                    modifier = HotelAmenity.Restaurant;
                    break;
                case "ROO":
                    modifier = HotelAmenity.RoomService;
                    break;
                case "SAU":
                    modifier = HotelAmenity.Sauna;
                    break;
                case "SEC":
                    modifier = HotelAmenity.SecretaryService;
                    break;
                case "TEN":
                    modifier = HotelAmenity.TennisCourt;
                    break;
                case "WET":
                    modifier = HotelAmenity.WetBar;
                    break;
                case "FIRE":
                    modifier = HotelAmenity.FireSafety;
                    break;
                case "HSI":
                    modifier = HotelAmenity.Internet;
                    break;
                default :
                    throw new ArgumentException("Unsupported Amenity code.");
            }
            return modifier;
        }

        /// <summary>
        /// Sets Distance Search String To enter in the Hotel Search.
        /// </summary>
        private void SetDistanceSearch()
        {
            // Groups: 2 is the range form, with 3 the lower number, 4 the hyphen and 5 the upper
            // number. 6 is the signed form, with 7 the optional + or - and 8 the number. 9 is K or
            // M, 10 is N or S, and 11 is E or W. The range form is tried first, so /D5-20K is read
            // as a range, not as 5 followed by -20.
            if (!string.IsNullOrEmpty(CrypticCommand))
            {
                //A number after a - implies max Distance
                string regex = @"/D((([0-9]{1,3})(-)([0-9]{1,3})){1}|(([\+-])?([0-9]{1,3})){1})([KM])?([NS])?([EW])?";
                Regex matcher = new Regex(regex, RegexOptions.Compiled);
                Match match = matcher.Match(CrypticCommand);

                if (match.Success)
                {
                    string result = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;
                    
                    //Set
                    //Distance Search string
                    if (!string.IsNullOrEmpty(result))
                    {
                        HotelSearch.DistancePriorityOrder = GetPriorityOrder(result);
                        CrypticCommand = CrypticCommand.Replace(result, string.Empty);
                        // The four helpers read the same match. /D5-20K gives 5 to 20 kilometres,
                        // /D+10 gives 10 to 999 miles, /D-10 and /D10 give 0 to 10 miles, and
                        // /D5NE adds the heading NE.
                        HotelSearch.DistanceSearch = new DistanceIndication();
                        HotelSearch.DistanceSearch.Heading = GetDirection(match);
                        HotelSearch.DistanceSearch.MaximumDistance = GetMaxDistance(match);
                        HotelSearch.DistanceSearch.MinimumDistance = GetMinDistance(match);
                        HotelSearch.DistanceSearch.Unit = GetUnits(match);
                    }
                }
            }
        }

        /// <summary>
        /// Gets direction of the Distance search        
        /// </summary>
        /// <param name="match">Regex Match for the Distance Search Direction</param>
        /// <returns>Compass Heading</returns>
        private CompassHeading GetDirection(Match match)
        {
            // Joins N or S with E or W, giving strings such as NE, N or an empty string, which
            // Converters.ConvertToCompassDirection turns into a heading.
            string direction = match.Groups[10].Captures.Count > 0 ? match.Groups[10].Captures[0].Value : string.Empty;
            direction += match.Groups[11].Captures.Count > 0 ? match.Groups[11].Captures[0].Value : string.Empty;

            return Converters.ConvertToCompassDirection(direction);
        }

        /// <summary>
        /// Gets Max Distance of the Distance search.
        /// </summary>
        /// <param name="match">Regex Match for the Distance Search Max Distance</param>
        /// <returns>Maximum Distance</returns>
        private int GetMaxDistance(Match match)
        {
            int returnValue = 0;
            string digit;
            // A hyphen captured in group 4 means the range form. Otherwise the signed form
            // applies.
            string signValue = match.Groups[4].Captures.Count > 0 ? match.Groups[4].Captures[0].Value.ToUpper() : string.Empty;
            if (string.IsNullOrEmpty(signValue))
            {
                signValue = match.Groups[7].Captures.Count > 0 ? match.Groups[7].Captures[0].Value.ToUpper() : string.Empty;
                if (string.IsNullOrEmpty(signValue))
                {
                    // A bare number is treated like a - sign, meaning up to that distance.
                    signValue = "-";
                }
                digit = match.Groups[8].Captures.Count > 0 ? match.Groups[8].Captures[0].Value.ToUpper() : string.Empty;
                if (signValue == "-")
                {
                    int.TryParse(digit, out returnValue);
                }
                else if (signValue == "+")
                {
                    // With + the number is the minimum, and the maximum becomes 999, the largest
                    // three-digit distance the pattern allows.
                    returnValue = 999;
                }
            }
            else
            {
                // Range form: the maximum is the number after the hyphen.
                digit = match.Groups[5].Captures.Count > 0 ? match.Groups[5].Captures[0].Value.ToUpper() : string.Empty;
                int.TryParse(digit, out returnValue);
            }
            return returnValue;
        }

        /// <summary>
        /// Gets Min Distance of the Distance search.
        /// </summary>
        /// <param name="match">Regex Match for the Distance Search Min Distance</param>
        /// <returns>Minimum Distance</returns>
        private int GetMinDistance(Match match)
        {
            // Every branch reassigns returnValue, because group 7 can only hold + or - and an
            // empty sign becomes -.
            int returnValue = 999;
            string digit;
            string signValue = match.Groups[4].Captures.Count > 0 ? match.Groups[4].Captures[0].Value.ToUpper() : string.Empty;

            if (string.IsNullOrEmpty(signValue))
            {
                signValue = match.Groups[7].Captures.Count > 0 ? match.Groups[7].Captures[0].Value.ToUpper() : string.Empty;
                if (string.IsNullOrEmpty(signValue))
                {
                    signValue = "-";
                }
                digit = match.Groups[8].Captures.Count > 0 ? match.Groups[8].Captures[0].Value.ToUpper() : string.Empty;
                if (signValue == "-")
                {
                    // A - sign or a bare number has no lower bound, so the minimum is 0.
                    returnValue = 0;
                }
                else if (signValue == "+")
                {
                    int.TryParse(digit, out returnValue);
                }
            }
            else
            {
                // Range form: the minimum is the number before the hyphen.
                digit = match.Groups[3].Captures.Count > 0 ? match.Groups[3].Captures[0].Value.ToUpper() : string.Empty;
                int.TryParse(digit, out returnValue);
            }
            return returnValue;
        }

        /// <summary>
        /// Gets the distance unit of the Distance Search
        /// </summary>
        /// <param name="match">Regex Match for the Distance Search</param>
        /// <returns>Hotel DistanceUnit</returns>
        private DistanceUnit GetUnits(Match match)
        {
            // Only K selects kilometres. M or no unit gives miles.
            DistanceUnit returnValue = DistanceUnit.Miles;
            string unit = match.Groups[9].Captures.Count > 0 ? match.Groups[9].Captures[0].Value : string.Empty;
            switch (unit)
            {
                case "K":
                    returnValue = DistanceUnit.Kilometers;
                    break;
                case "M":
                default:
                    returnValue = DistanceUnit.Miles;
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Sets Distance or Range Search for Rates
        /// </summary>
        private void SetRateRange()
        {
            // Resets the rate window to 0 through Int32.MaxValue first, so those bounds apply
            // whenever a tail exists without a /V rate. The groups match the distance pattern
            // without units: 3 and 5 are the range ends, 7 the sign and 8 the number. The number
            // of digits is unbounded.
            if (!string.IsNullOrEmpty(CrypticCommand))
            {
                string digit = string.Empty;
                int value = 0;
                HotelSearch.MinimumRateAmount = 0;
                HotelSearch.MaximumRateAmount = Int32.MaxValue;
                string regex = @"/V((([0-9]{1,})(-)([0-9]{1,})){1}|(([\+-])?([0-9]{1,})){1})";
                Regex matcher = new Regex(regex, RegexOptions.Compiled);
                Match match = matcher.Match(CrypticCommand);

                if (match.Success)
                {
                    //Remove from Remaining Command
                    CrypticCommand = CrypticCommand.Replace(match.Groups[0].Captures[0].Value, string.Empty);
                    string signValue = match.Groups[4].Captures.Count > 0 ? match.Groups[4].Captures[0].Value.ToUpper() : string.Empty;
                    if (string.IsNullOrEmpty(signValue))
                    {
                        signValue = match.Groups[7].Captures.Count > 0 ? match.Groups[7].Captures[0].Value.ToUpper() : string.Empty;
                        digit = match.Groups[8].Captures.Count > 0 ? match.Groups[8].Captures[0].Value.ToUpper() : string.Empty;
                        // A number too large for int makes TryParse yield 0.
                        int.TryParse(digit, out value);
                        if (string.IsNullOrEmpty(signValue))
                        {
                            // A bare number is an exact rate: /V100 sets both bounds to 100.
                            HotelSearch.MinimumRateAmount = value;
                            HotelSearch.MaximumRateAmount = value;
                        }
                        else if (signValue == "-")
                        {
                            // /V-150 means anything up to 150.
                            HotelSearch.MinimumRateAmount = 0;
                            HotelSearch.MaximumRateAmount = value;
                        }
                        else if (signValue == "+")
                        {
                            // /V+80 means 80 or more, with no upper bound.
                            HotelSearch.MinimumRateAmount = value;
                            HotelSearch.MaximumRateAmount = Int32.MaxValue;
                        }
                    }
                    else
                    {                        
                        //MinimumRateAmount
                        digit = match.Groups[3].Captures.Count > 0 ? match.Groups[3].Captures[0].Value.ToUpper() : string.Empty;
                        // /V50-120 gives 50 to 120, with both ends kept in the order written.
                        int.TryParse(digit, out value);
                        HotelSearch.MinimumRateAmount = value;
                        //MaximumRateAmount
                        digit = match.Groups[5].Captures.Count > 0 ? match.Groups[5].Captures[0].Value.ToUpper() : string.Empty;
                        int.TryParse(digit, out value);
                        HotelSearch.MaximumRateAmount = value;
                    }

                }
            }
        }

        /// <summary>
        /// Sets the currency to be sent in the Hotel Search
        /// </summary>
        private void SetCurrency()
        {
            // /VUSD or /$EUR sets the currency from the three letters in group 2. SetRateRange
            // runs first and only takes /V followed by a sign or digits, so the two setters never
            // take the same text.
            if (!string.IsNullOrEmpty(CrypticCommand))
            {
                string regex = @"/(V|\$)([a-zA-Z]{3})";
                Regex matcher = new Regex(regex, RegexOptions.Compiled);
                Match match = matcher.Match(CrypticCommand);

                if (match.Success)
                {
                    //Remove from Remaining Command
                    CrypticCommand = CrypticCommand.Replace(match.Groups[0].Captures[0].Value, string.Empty);
                    // The code is passed to Currency as written, without upper-casing.
                    HotelSearch.Currency = new Currency(match.Groups[2].Captures[0].Value);
                }
            }
        }

        /// <summary>
        /// Sets Rate Access Code
        /// </summary>
        private void SetMultilevelRateAccesCode()
        {
            // Codes of up to six letters or digits after @ or ¤, slash optional, joined by +.
            // @ABC123+XYZ stores ABC123 and XYZ. Priority is computed on the text before the
            // markers are stripped.
            if (!string.IsNullOrEmpty(CrypticCommand))
            {
                string regex = "/?(@|¤)([a-zA-Z0-9]{1,6})(\\+([a-zA-Z0-9]{1,6}))*";
                Regex matcher = new Regex(regex, RegexOptions.Compiled);
                Match match = matcher.Match(CrypticCommand);

                if (match.Success)
                {
                    string result = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;
                    //Remove From Remaining Command
                    CrypticCommand = CrypticCommand.Replace(result, string.Empty);

                    //Set
                    //Multi-level Access Code                    
                    if (!string.IsNullOrEmpty(result))
                    {
                        HotelSearch.MultiLevelRatePriorityOrder = GetPriorityOrder(result);
                        result = result.Replace("/", string.Empty);
                        result = result.Replace("@", string.Empty);
                        result = result.Replace("¤", string.Empty);
                        string[] arr = result.Split('+');
                        for (int counter = 0; counter < arr.Length; counter++)
                        {
                            // Each code is stored upper-cased, in entry order.
                            HotelSearch.MultiLevelRateAccessCodes.Add(arr[counter]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets Transportation to be sent for Type Ahead in the Search Object.
        /// </summary>
        private void SetTransportation()
        {
            // Single letters joined by +: /T-W+C gives Walk and RentalCar.
            if (!string.IsNullOrEmpty(CrypticCommand))
            {
                string regex = "/T-([a-zA-Z]{1})(\\+[a-zA-Z]{1})*";
                Regex matcher = new Regex(regex, RegexOptions.Compiled);
                Match match = matcher.Match(CrypticCommand);

                if (match.Success)
                {
                    string result = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;

                    //set
                    //Transportation Type
                    if (!string.IsNullOrEmpty(result))
                    {
                        HotelSearch.TransportationTypePriorityOrder = GetPriorityOrder(result);
                        //Removed From remaining Command
                        CrypticCommand = CrypticCommand.Replace(result, string.Empty);
                        result = result.Replace("/T-", string.Empty);
                        string[] arr = result.Split('+');
                        for (int counter = 0; counter < arr.Length; counter++)
                        {
                            HotelTransportation transportation = GetTransportationType(arr[counter]);
                            HotelSearch.TransportationOptions.Add(transportation);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Gets Transportation Type based on Fenvato Defind Cryptic Transportation type code
        /// </summary>
        /// <param name="transportationTypeCode">Fenvato Transportation Type Code</param>
        /// <returns>Transportation Type enumeration</returns>
        private HotelTransportation GetTransportationType(string transportationTypeCode)
        {
            // O, P and R all map to Other. The Any starting value is never returned, because
            // unknown letters throw.
            HotelTransportation transportation = HotelTransportation.Any;
            switch (transportationTypeCode)
            {
                case "W":
                    transportation = HotelTransportation.Walk;
                    break;
                case "O":
                    transportation = HotelTransportation.Other;
                    break;
                case "C":
                    transportation = HotelTransportation.RentalCar;
                    break;
                case "L":
                    transportation = HotelTransportation.Limo;
                    break;
                case "P":
                    transportation = HotelTransportation.Other;
                    break;
                case "S":
                    transportation = HotelTransportation.CourtesyBus;
                    break;
                case "B":
                    transportation = HotelTransportation.Public;
                    break;
                case "T":
                    transportation = HotelTransportation.Taxi;
                    break;
                case "R":
                    transportation = HotelTransportation.Other;
                    break;
                default:
                    throw new ArgumentException("Unhandled Transportation type parameter.");
            }
            return transportation;
        }

        /// <summary>
        /// Sets the reference point to beused by the Hotel Search
        /// </summary>
        private void SetReferencePoint()
        {
            // Takes letters, digits and spaces after /R- up to the next other character. The
            // result replaces any reference point taken from the positional part of the entry.
            if (!string.IsNullOrEmpty(CrypticCommand))
            {
                string regex = "/R-([a-zA-Z0-9 ]+)";
                Regex matcher = new Regex(regex, RegexOptions.Compiled);
                Match match = matcher.Match(CrypticCommand);

                if (match.Success)
                {
                    // Replace uses the text as written while the stored value is upper-cased, so a
                    // qualifier in mixed case is both removed and normalised.
                    CrypticCommand = CrypticCommand.Replace(match.Groups[0].Captures[0].Value, string.Empty);
                    HotelSearch.ReferencePoint = match.Groups[1].Captures.Count > 0 ? match.Groups[1].Captures[0].Value.ToUpper() : string.Empty;
                }

            }
        }

        /// <summary>
        /// Sets Corporate Discount Number in the Hotel Search 
        /// </summary>
        private void SetCorporateDiscountNumber()
        {
            // /CD- followed by up to 19 letters, digits or spaces. It is removed before SetChains
            // runs, which would otherwise read /CD as a chain code.
            if (!string.IsNullOrEmpty(CrypticCommand))
            {
                string regex = "/CD-([a-zA-Z0-9 ]{1,19})";
                Regex matcher = new Regex(regex, RegexOptions.Compiled);
                Match match = matcher.Match(CrypticCommand);

                if (match.Success)
                {
                    CrypticCommand = CrypticCommand.Replace(match.Groups[0].Captures[0].Value, string.Empty);
                    HotelSearch.CorporateDiscountNumber = match.Groups[1].Captures[0].Value.ToUpper();
                }

            }
        }

        /// <summary>
        /// Sets the AAA Rating in the Hotel Search
        /// </summary>
        private void SetAaaRating()
        {
            // /AAA3 sets a minimum rating of 3, and /AAA2-4 sets a minimum of 2 and a maximum of
            // 4. Group 2 is the first digit, 5 the hyphen and 6 the second digit. The pattern
            // limits ratings to 1 through 5, so TryParse always succeeds.
            if (!string.IsNullOrEmpty(CrypticCommand))
            {
                string digit = string.Empty;
                int value;

                string regex = "/AAA(([1-5])(((-)([1-5])))?)";
                Regex matcher = new Regex(regex, RegexOptions.Compiled);
                Match match = matcher.Match(CrypticCommand);

                if (match.Success)
                {
                    // Priority uses the qualifier exactly as written, before it is removed.
                    HotelSearch.AaaPriorityOrder = GetPriorityOrder(match.Groups[0].Captures[0].Value);
                    CrypticCommand = CrypticCommand.Replace(match.Groups[0].Captures[0].Value, string.Empty);
                    string signValue = match.Groups[5].Captures.Count > 0 ? match.Groups[5].Captures[0].Value.ToUpper() : string.Empty;
                    if (string.IsNullOrEmpty(signValue))
                    {
                        digit = match.Groups[2].Captures.Count > 0 ? match.Groups[2].Captures[0].Value.ToUpper() : string.Empty;
                        int.TryParse(digit, out value);
                        HotelSearch.AaaMinimumRating = value;
                    }
                    else
                    {
                        digit = match.Groups[2].Captures.Count > 0 ? match.Groups[2].Captures[0].Value.ToUpper() : string.Empty;
                        int.TryParse(digit, out value);
                        HotelSearch.AaaMinimumRating = value;
                        digit = match.Groups[6].Captures.Count > 0 ? match.Groups[6].Captures[0].Value.ToUpper() : string.Empty;
                        int.TryParse(digit, out value);
                        HotelSearch.AaaMaximumRating = value;
                    }

                }
            }
        }

        /// <summary>
        /// Sets Postal Code in the Hotel Search
        /// </summary>
        private void SetPostalCode()
        {
            // /PC-US10001 stores US10001: two letters followed by one to ten letters or digits.
            // ValidateSearch rejects a postal code combined with /D.
            if (!string.IsNullOrEmpty(CrypticCommand))
            {
                string regex = "/PC-([a-zA-Z]{2}[a-z0-9A-Z]{1,10})";
                Regex matcher = new Regex(regex, RegexOptions.Compiled);
                Match match = matcher.Match(CrypticCommand);

                if (match.Success)
                {
                    string result = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;
                    //Removed From remaining Command
                    CrypticCommand = CrypticCommand.Replace(result, string.Empty);
                    //Set
                    //PostalCode
                    if (!string.IsNullOrEmpty(result))
                    {
                        HotelSearch.PostalCode = result.Replace("/PC-", string.Empty);
                    }
                }

            }
        }

        /// <summary>
        /// Sets Frequent guest numbers        
        /// </summary>
        private void SetFrequetGuestIdentifiers()
        {
            // Each identifier is a two-letter vendor plus six digits, for example
            // /FG-XX123456+YY654321. The fixed widths from the pattern keep Substring(0, 2) and
            // Substring(2, 6) within range.
            if (!string.IsNullOrEmpty(CrypticCommand))
            {
                string regex = "/FG-(([a-zA-Z]{2})([0-9]{6}))(\\+(([a-zA-Z]{2})([0-9]{6})))*";
                Regex matcher = new Regex(regex, RegexOptions.Compiled);
                Match match = matcher.Match(CrypticCommand);

                if (match.Success)
                {
                    string result = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;
                    //Remove from remaining Command
                    CrypticCommand = CrypticCommand.Replace(result, string.Empty);
                    //Set
                    //Frequent Gust Identifiers                    
                    if (!string.IsNullOrEmpty(result))
                    {

                        HotelSearch.FrequentGuestPriorityOrder = GetPriorityOrder(result);
                        result = result.Replace("/FG-", string.Empty);
                        string[] frequentGuests = result.Split('+');
                        for (int counter = 0; counter < frequentGuests.Length; counter++)
                        {
                            FrequentHotelGuest frequentHotelGuest = new FrequentHotelGuest();
                            string vendorCode = frequentGuests[counter].Substring(0, 2);
                            frequentHotelGuest.Vendor = new HotelVendor(vendorCode);
                            frequentHotelGuest.GuestNumber = frequentGuests[counter].Substring(2, 6);
                            HotelSearch.FrequentGuestIdentifiers.Add(frequentHotelGuest);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Based on the Modifier Obtains hotel search priority order.
        /// </summary>
        /// <param name="modifier">Qualifier/Parameter from the Cryptic Comamnd</param>
        /// <returns>Hotel Search Priority Order for the Given parameter</returns>
        private int GetPriorityOrder(string modifier)
        {
            // Strips slashes and @ from the qualifier and searches the pieces of the full Command,
            // split on / and @, returning the index of the first exact match. Traced: for
            // HOA03APRLHR/N-HILTON/F-POO, /F-POO becomes F-POO, which is piece 2. Piece 0 holds
            // the positional part of the entry, so 0 also means not found, as it does for text
            // that differs in case or sits inside a larger piece.
            int priorityOrder = 0;
            modifier = modifier.Replace("/", string.Empty).Replace("@", string.Empty);
            char[] delimiter = { '/', '@' };
            string[] qualifierArray = this.Command.Split(delimiter);

            for (int i = 0; i < qualifierArray.Length; i++)
            {
                if (qualifierArray[i] == modifier)
                {
                    priorityOrder = i;
                    break;
                }
            }
            return priorityOrder;
        }

        /// <summary>
        /// Sets the number of children, if any.
        /// </summary>
        private void SetNumberOfChildren()
        {
            // /CH-2A5A10 sets two children with ages 5 and 10. Group 1 is the count, and group 2
            // records one capture per A-prefixed age, up to nine.
            if (!string.IsNullOrEmpty(CrypticCommand))
            {
                string regex = @"/CH-([0-9]{1,2})(A[0-9]{1,2}){0,9}";
                Regex matcher = new Regex(regex, RegexOptions.Compiled);
                Match match = matcher.Match(CrypticCommand);

                if (match.Success)
                {
                    CrypticCommand = CrypticCommand.Replace(match.Groups[0].Captures[0].Value, string.Empty);
                    HotelSearch.NumberOfChildren = int.Parse(match.Groups[1].Captures[0].Value);
                    for (int counter = 0; counter < match.Groups[2].Captures.Count; counter++)
                    {
                        // Substring(1) drops the A before parsing. One or two digits cannot
                        // overflow.
                        HotelSearch.ChildAges.Add(int.Parse(match.Groups[2].Captures[counter].Value.Substring(1)));
                    }
                }

            }
        }

        /// <summary>
        /// Sets the number of cribs, if required.
        /// </summary>
        private void SetNumberOfCrib()
        {
            // /CR-1 sets one crib. One or two digits, so int.Parse always succeeds.
            if (!string.IsNullOrEmpty(CrypticCommand))
            {
                string regex = @"/CR-([0-9]{1,2})";
                Regex matcher = new Regex(regex, RegexOptions.Compiled);
                Match match = matcher.Match(CrypticCommand);

                if (match.Success)
                {
                    CrypticCommand = CrypticCommand.Replace(match.Groups[0].Captures[0].Value, string.Empty);
                    HotelSearch.NumberOfCribs = int.Parse(match.Groups[1].Captures[0].Value);
                }

            }
        }

        /// <summary>
        /// Sets the number of adult Rollaways 
        /// </summary>
        private void SetNumberOfRollawaysAdult()
        {
            // /RA-2 sets two adult rollaways. The one- or two-digit limit keeps int.Parse in
            // range.
            if (!string.IsNullOrEmpty(CrypticCommand))
            {
                string regex = @"/RA-([0-9]{1,2})";
                Regex matcher = new Regex(regex, RegexOptions.Compiled);
                Match match = matcher.Match(CrypticCommand);

                if (match.Success)
                {
                    CrypticCommand = CrypticCommand.Replace(match.Groups[0].Captures[0].Value, string.Empty);
                    HotelSearch.NumberOfAdultRollaways = int.Parse(match.Groups[1].Captures[0].Value);
                }
            }
        }

        /// <summary>
        /// Sets the Rollaway Child Qualifier
        /// </summary>
        private void SetNumberOfRollawaysChild()
        {
            // /RC-1 sets one child rollaway, parsed the same way as the adult count.
            if (!string.IsNullOrEmpty(CrypticCommand))
            {
                string regex = "/RC-([0-9]{1,2})";
                Regex matcher = new Regex(regex, RegexOptions.Compiled);
                Match match = matcher.Match(CrypticCommand);

                if (match.Success)
                {
                    CrypticCommand = CrypticCommand.Replace(match.Groups[0].Captures[0].Value, string.Empty);
                    HotelSearch.NumberOfChildRollaways = int.Parse(match.Groups[1].Captures[0].Value);
                }
            }
        }

        /// <summary>
        /// Sets the NTM rating in the Hotel Search
        /// </summary>
        private void SetNtmRating()
        {
            // Accepts a slash or a vertical bar before NTM, then a rating from 1 to 5 and
            // optionally a hyphen and a maximum: /NTM2-5 gives 2 to 5.
            if (!string.IsNullOrEmpty(CrypticCommand))
            {
                string value = string.Empty;
                int intValue;
                string regex = "(/|\\|{1})NTM((?<minValue>[1-5])(((?<sign>-)(?<maxValue>[1-5])))?)";
                Regex matcher = new Regex(regex, RegexOptions.Compiled);
                Match match = matcher.Match(CrypticCommand);

                if (match.Success)
                {
                    //Remove from Remaining command
                    CrypticCommand = CrypticCommand.Replace(match.Groups[0].Captures[0].Value, string.Empty);
                    // A group named in the pattern is always present in Groups, so these null
                    // tests never choose string.Empty. A group that took no part has an empty
                    // Value, which selects the minimum-only branch.
                    string signValue = match.Groups["sign"] != null ? match.Groups["sign"].Value : string.Empty;
                    if (string.IsNullOrEmpty(signValue))
                    {
                        value = match.Groups["minValue"] != null ? match.Groups["minValue"].Value.ToUpper() : string.Empty;
                        int.TryParse(value, out intValue);
                        HotelSearch.NtmMinimumRating = intValue;
                    }
                    else
                    {
                        value = match.Groups["minValue"] != null ? match.Groups["minValue"].Value.ToUpper() : string.Empty;
                        int.TryParse(value, out intValue);
                        HotelSearch.NtmMinimumRating = intValue;
                        value = match.Groups["maxValue"] != null ? match.Groups["maxValue"].Value.ToUpper() : string.Empty;
                        int.TryParse(value, out intValue);
                        HotelSearch.NtmMaximumRating = intValue;
                    }
                }
            }
        }
        #endregion
    }
}
