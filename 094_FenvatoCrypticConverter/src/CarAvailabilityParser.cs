/*
 * Turns a CAL or CAU car availability command into a CarAvailabilitySearch. GetSearchObject checks
 * the prefix and builds one anchored regex whose numbered groups hold the pickup and drop-off
 * dates, a location element and the remaining qualifier text, then fills the dates and location
 * from those groups. LoadQualifiers places the remainder in the crypticCommand field and passes it
 * through a fixed sequence of Set methods, each of which finds its own token with a small regex,
 * strips it from crypticCommand and writes into the shared carSearch field. Any text still left
 * after the last handler fails the whole command with UnsupportedCrypticEntryException. The Get
 * and Load helpers map single codes to enum values.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.TravelData;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Search;

namespace Fenvato.CrypticConverter
{
    /// <summary>
    /// Car Availability Crypticconverter
    /// </summary>
    internal class CarAvailabilityParser
    {
        /// <summary>
        /// Holds the whole command at first and, once LoadQualifiers runs, only the unparsed
        /// qualifier text; every Set method shrinks it, and it must end up empty for the parse to
        /// succeed.
        /// </summary>
        private string crypticCommand;
        /// <summary>
        /// Result under construction; GetSearchObject replaces it on every call and every Set
        /// method writes into it, so one instance serves one parse at a time.
        /// </summary>
        private CarAvailabilitySearch carSearch;

        /// <summary>
        /// Converts cryptic string to corresponding search criteria
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        internal CarAvailabilitySearch GetSearchObject(string command)
        {
            crypticCommand = command;
            // A null command throws NullReferenceException here from StartsWith. The prefix test
            // ignores case, so "cal..." is accepted, and the main regex below is built with
            // IgnoreCase to match.
            if (!crypticCommand.StartsWith("CAL", StringComparison.OrdinalIgnoreCase) &&
                           !crypticCommand.StartsWith("CAU", StringComparison.OrdinalIgnoreCase))
            { throw new ArgumentException("Conversion only possible for cryptic entries beginning with 'CAL' or 'CAU'"); }
            // A fresh result per call keeps values from a previous command from leaking into this
            // one.
            carSearch = new CarAvailabilitySearch();

            #region Command Format
            //CALDATE-DATECARTYPE-LOCATION/QUALIFIERS
            //CAUDATE-DATECARTYPE-LOCATION
            //DATE = (DDMML-DDMML) format
            //CARTYPE = Location Type (A = Airport, C = Citi, O = Other) - Travelstar codes (4 alpha) or carl rental codes (2 alpha)seperated with “+”.
            //LOCATION = Location gives the Pick up city/location from where the car would be picked up
            //               When the location is an airport the format would be AAAA99 (3 alpha characters for the airport + 2 characters for the Terminal Code)
            //When the location is a city it would be “OTL” (3 alpha characters for the city)
            //When the location is a point of interest it would be the POINT OF INTEREST NAME which include _
            //VENDOR is the vendor code for a car for example TZ is for AvisCUA displays car categories, CAL does not

            //CAL and CAU are very similar, in fact you can add /CUA to a CAL entry and it converts to CAU.

            //Essentially, CAL and CAU are used completely interchangeably. CALCAU10MARLONMCOM - CALCAU
            #endregion
            string regex = string.Empty;
            // Both branches build the same pattern and differ only in what is optional: CAL
            // requires the location element, while CAU also makes the pickup date and the location
            // element optional.
            if (crypticCommand.StartsWith("CAL", StringComparison.OrdinalIgnoreCase))
            {//CAL has to have DATE CARTYPE LOCATION
                //CALDATE-DATECARTYPE-LOCATION

                regex = "^CAL";
                //(1.\(DDMML-DDMML\))
                regex += "((([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC)){1}";
                // Groups so far: 1 wraps both dates, 2 is the pickup date such as 10MAR (3 day, 4
                // month), 5 is the dash part, 6 the drop-off date (7 day, 8 month); SetPickupDate
                // and SetDropOffDate read groups 2 and 6, and the value has no year.
                regex += "(-(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC))){0,1}){0,1}";
                //()(2.\(CARTYPE\) (4 char type  OR 2 char type seperated with +) hotel or car vendors or combination of car vendor and codes)
                regex += "(";
                // Group 10 is this whole alternative, 11 the three letters used as the city and 12
                // the letter-plus-two-digits suffix, e.g. LHRT08 gives LHR and T08.
                regex += "(([a-zA-Z]{3})([A-Z]{1}[0-9]{2}))";//meaning  3 alpha characters for the vendor + 1 character 2 numeric for SIPP for example NYCA08
                regex += "|";
                // Group 13, read by SetPickupLocation as a reference point; alternatives are tried
                // in order, so six letters such as LONDON fail the first branch and land here
                // rather than in the three-letter branch.
                regex += "([a-zA-Z]{4,30})";//meaning 4 to 30 alpha characters anything of split by space & valid    for examnple 4DSAM, AKL+WLG+CHC, ADT, ALT, APT could be any
                regex += "|";
                // Group 14, a city code; it is reached only when exactly three letters are
                // followed by something that is not a letter, e.g. MCO in MCO/AB.
                regex += "([a-zA-Z]{3})";
                // {1} makes the location element mandatory for CAL; group 9 wraps all three
                // alternatives.
                regex += "){1}";
                //(3.CarLocation\)
                regex += "(.*)$";
            }
            else
            {//CAU can have zero or more of DATE CARTYPE LOCATION
                //CAUDATE-DATECARTYPE-LOCATION

                regex = "^CAU";
                //(1.\(DDMML-DDMML\))
                regex += "((([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC)){0,1}";
                // Same group numbers as the CAL branch, so the Set methods read the same indexes
                // whichever prefix was used.
                regex += "(-(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC))){0,1}){0,1}";
                //()(2.\(CARTYPE\) (4 char type  OR 2 char type seperated with +) hotel or car vendors or combination of car vendor and codes)
                regex += "(";
                // With IgnoreCase, [A-Z] here also admits a lower-case letter before the two
                // digits.
                regex += "(([a-zA-Z]{3})([A-Z]{1}[0-9]{2}))";//meaning  3 alpha characters for the vendor + 1 character 2 numeric for SIPP for example NYCA08
                regex += "|";
                regex += "([a-zA-Z]{4,30})";//meaning 4 to 30 alpha characters anything of split by space & valid    for examnple 4DSAM, AKL+WLG+CHC, ADT, ALT, APT could be any
                regex += "|";
                regex += "([a-zA-Z]{3})";
                // {0,1} lets a CAU command omit the location element: CAU/AB leaves groups 9 to 14
                // empty and all of /AB in group 15.
                regex += "){0,1}";
                //(3.CarLocation\)
                regex += "(.*)$";
            }
            // IgnoreCase applies to month names and letters alike; the qualifier regexes further
            // down are built without it.
            Regex myRegex = new Regex(regex, RegexOptions.IgnoreCase);

            // Matched against the original command, which at this point is the same string as
            // crypticCommand.
            Match match = myRegex.Match(command);

            // For CAU every element before (.*) is optional, so any single-line command with that
            // prefix matches; CAL fails when no letters follow the optional dates, e.g. "CAL10MAR"
            // throws below.
            if (match.Success)
            {
                // Dates and location come straight from the main match and must be set before the
                // qualifiers, because /ARR- and /DT- change only the time on these dates and
                // SetVendors checks SpecificLocations.
                SetPickupDate(match);
                SetDropOffDate(match);
                SetPickupLocation(match);

                //If we got Dates, CarType and Location, move forward to parse qualifiers
                LoadQualifiers(match, command);
            }
            else
            { throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT", command); }
            // Reached only when the main pattern matched and every qualifier was consumed.
            return carSearch;
        }

        /// <summary>
        /// Returns drop off location
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        internal string GetDropOffLocationNumber(string command)
        {
            // Stays empty when the command has no matching /DO- token.
            string DropOffLocation = string.Empty;
            // Group 1 is the three-letter city and group 2 the letter and two digits after it; the
            // suffix is required here, so "/DO-LHR" alone gives no match.
            string regex = "/DO-([a-zA-Z]{3})(([a-zA-Z]{1})([0-9]{2})){1}";
            // No IgnoreCase, but the character classes already list both cases.
            Regex myRegex = new Regex(regex, RegexOptions.Compiled);
            Match match = myRegex.Match(command);
            if (match.Success)
            {
                // Returns the whole suffix, e.g. "/DO-LHRT08" gives "T08", not only the digits.
                DropOffLocation = match.Groups[2].Captures[0].Value;
            }
            return DropOffLocation;
        }

        /// <summary>
        /// Sets pickup date
        /// </summary>
        /// <param name="match"></param>
        private void SetPickupDate(Match match)
        {
            // Group 2 has a capture only when the command carried a pickup date; otherwise
            // PickupDateTime keeps whatever value CarAvailabilitySearch starts with.
            if (match.Groups[2].Captures.Count > 0)
            {
                // The value is a day and month only, e.g. "10MAR", which
                // CustomConverter.ToDateTime turns into the date.
                string strDate = match.Groups[2].Captures[0].Value;
                carSearch.PickupDateTime = CustomConverter.ToDateTime(strDate);
            }
        }

        /// <summary>
        /// Sets dropoff date
        /// </summary>
        /// <param name="match"></param>
        private void SetDropOffDate(Match match)
        {
            // Group 6 is the date after the dash, e.g. "-15MAR" gives "15MAR"; a CAU command may
            // carry it without a pickup date.
            if (match.Groups[6].Captures.Count > 0)
            {
                string strDate = match.Groups[6].Captures[0].Value;
                carSearch.DropOffDateTime = CustomConverter.ToDateTime(strDate);
            }
        }

        /// <summary>
        /// Sets pickup location
        /// </summary>
        /// <param name="match"></param>
        private void SetPickupLocation(Match match)
        {
            // Group 9 is empty only for a CAU command without a location element; groups 10, 13
            // and 14 are alternatives, so at most one of them has a capture.
            if (match.Groups[9].Captures.Count > 0)
            {//if we have to have carcode then it must be CarRental/TravelerStar code
                //SIPP same for all CarRental vendors | OTHER  like No Elvis ELVIS, Black Tie BLTY
                if (match.Groups[10].Captures.Count > 0)
                {
                    // From "LHRT08", group 11 is "LHR", used both as the search city and as the
                    // city of the vendor location built below.
                    string strLocation = match.Groups[11].Captures[0].Value;
                    carSearch.Location = new IataLocation(strLocation, LocationType.City);

                    // Group 12 is e.g. "T08"; characters 1 and 2 give "08", which parses to 8.
                    string strLocationNumber = match.Groups[12].Captures[0].Value.Substring(1, 2);
                    int numberLocationNumber = 0;
                    // The regex guarantees two digits, so TryParse succeeds; a failure would leave
                    // 0.
                    int.TryParse(strLocationNumber, out numberLocationNumber);

                    // Each vendor-location command adds exactly one entry to SpecificLocations.
                    CarVendorLocation location = new CarVendorLocation();
                    location.Number = numberLocationNumber;
                    location.City = carSearch.Location;

                    // The first character, e.g. "T", goes to the CarVendorLocation overload, which
                    // maps T to AirportTerminal; because the main regex ignores case, a lower-case
                    // letter can reach it and falls to DefaultForCity.
                    string strLocationType = match.Groups[12].Captures[0].Value.Substring(0, 1);
                    LoadCarLocationTypeFromCode(strLocationType, location);
                    // Once this list has entries, SetVendors sets parsed vendors on these
                    // locations instead of adding them to CarRentalVendors.
                    carSearch.SpecificLocations.Add(location);
                }
                else if (match.Groups[13].Captures.Count > 0)
                {//means point of interest
                    // Four to thirty letters, e.g. "OLDTOWN", stored as typed; a later /R-
                    // qualifier overwrites it because SetReferencePoint runs afterwards.
                    carSearch.ReferencePoint = match.Groups[13].Captures[0].Value;
                }
                else if (match.Groups[14].Captures.Count > 0)
                {
                    // Three letters become the city only; no specific location is added, so
                    // vendors later go to CarRentalVendors.
                    string strLocation = match.Groups[14].Captures[0].Value;
                    carSearch.Location = new IataLocation(strLocation, LocationType.City);
                }
            }
        }

        /// <summary>
        /// Parses rest of the qualifiers
        /// </summary>
        /// <param name="match"></param>
        /// <param name="command"></param>
        private void LoadQualifiers(Match match, string command)
        {
            //If there are any addiotnal qualifiers
            if (match.Groups[15].Captures.Count > 0)
            {
                // Group 15 is (.*), which always takes part in a successful match, so it has one
                // capture even when empty; that value becomes the working text for the Set
                // methods.
                crypticCommand = match.Groups[15].Captures[0].Value;

                // Each handler looks for its token anywhere in crypticCommand and strips it, so
                // the order matters: tokens with longer prefixes go first, e.g. /ARR-, /CD- and
                // /GUAR before the two-letter vendor pattern that would take "/AR", "/CD" or
                // "/GU", and /CD-, /DO- and /R- before the rate-type pattern that would take "-H"
                // or "-D" from them.
                if (!string.IsNullOrEmpty(crypticCommand))
                {
                    //Still have something to pass, new StringBuildr
                    SetPickupDateTime();
                    SetDropOffDateTime();
                    // A car-type token starts with a dot, which no other handler uses, so its
                    // place in the order does not matter.
                    SetCarTypes();
                    SetLocationType();
                    SetDropOffLocation();
                    SetReferencePoint();
                    SetCorporateDiscount();
                    SetFrequentRenter();
                    // By now every /XX- token has been removed, so a remaining hyphen followed by
                    // D, H, E, W, M or P is read as the rate type.
                    SetRateType();
                    SetRateCode();
                    SetDistanceSearch();
                    // Currency (/V plus letters) and range rate (/V plus digits) cannot take each
                    // other's token, so their relative order does not matter.
                    SetCurrency();
                    SetRangeRate();
                    SetGuaranteed();
                    SetMileage();
                    // Runs after every longer slash token is gone, so what remains in the form /XX
                    // is taken as vendor codes.
                    SetVendors();
                    // Last, because its one-letter pattern would also match the start of any
                    // longer slash token, and two-letter slash tokens have already gone to
                    // SetVendors.
                    SetRateCategory();

                    // Any character no handler claimed fails the whole command; the exception
                    // carries the full original command, not the remainder.
                    if (!string.IsNullOrEmpty(crypticCommand))
                    { throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT", command); }
                }
            }
        }

        /// <summary>
        /// Sets pickup date time
        /// </summary>
        private void SetPickupDateTime()
        {
            if (!string.IsNullOrEmpty(crypticCommand))
            {
                // Accepts four digits (1030), 12N, or one or two digits followed by A or P (9A,
                // 10P); the alternatives are tried in that order.
                string regex = "/ARR-(([0-9]{4})|(12N)|([0-9]{1,2}[AP]))";
                Regex myRegex = new Regex(regex, RegexOptions.Compiled);
                Match match = myRegex.Match(crypticCommand);

                if (match.Success)
                {
                    // Group 0 is the whole match, e.g. "/ARR-10A", so it always has a capture once
                    // Success is true.
                    string slashArriveValue = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;

                    if (!string.IsNullOrEmpty(slashArriveValue))
                    {
                        // String.Replace strips every occurrence of the upper-cased match, so a
                        // repeated identical token is consumed in one step.
                        crypticCommand = crypticCommand.Replace(slashArriveValue, string.Empty);

                        slashArriveValue = slashArriveValue.Replace("/ARR-", string.Empty);

                        // Only the Hour and Minute of the converted value are used below.
                        DateTime time = CustomConverter.ToTime(slashArriveValue);

                        // Keeps year, month and day from PickupDateTime as already set and
                        // replaces only the time, with seconds set to zero.
                        carSearch.PickupDateTime = new DateTime(carSearch.PickupDateTime.Year, carSearch.PickupDateTime.Month, carSearch.PickupDateTime.Day, time.Hour, time.Minute, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Sets dropoff date time
        /// </summary>
        private void SetDropOffDateTime()
        {
            if (!string.IsNullOrEmpty(crypticCommand))
            {
                // Same shapes as /ARR- except 12N, which this pattern does not accept.
                string regex = "/DT-(([0-9]{4})|([0-9]{1,2}[AP]))";
                Regex myRegex = new Regex(regex, RegexOptions.Compiled);
                Match match = myRegex.Match(crypticCommand);

                if (match.Success)
                {
                    string slashDropOffValue = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;

                    if (!string.IsNullOrEmpty(slashDropOffValue))
                    {
                        // The whole token, e.g. "/DT-1700", is stripped before the prefix is
                        // removed from the local copy.
                        crypticCommand = crypticCommand.Replace(slashDropOffValue, string.Empty);

                        slashDropOffValue = slashDropOffValue.Replace("/DT-", string.Empty);

                        DateTime time = CustomConverter.ToTime(slashDropOffValue);

                        // Keeps the date set by SetDropOffDate and replaces only hour and minute,
                        // with seconds set to zero.
                        carSearch.DropOffDateTime = new DateTime(carSearch.DropOffDateTime.Year, carSearch.DropOffDateTime.Month, carSearch.DropOffDateTime.Day, time.Hour, time.Minute, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Set car types
        /// </summary>
        private void SetCarTypes()
        {
            if (!string.IsNullOrEmpty(crypticCommand))
            {
                // A dot then one to four letters or asterisks, optionally more joined with '+',
                // e.g. ".ECAR+ICAR"; only the first such group in the text is taken.
                string regex = @"\.([a-zA-Z\*]{1,4})((\+[a-zA-Z\*]{1,4})*)";
                Regex myRegex = new Regex(regex, RegexOptions.Compiled);
                Match match = myRegex.Match(crypticCommand);

                if (match.Success)
                {
                    string vendor = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;

                    if (!string.IsNullOrEmpty(vendor))
                    {//could contain more than 1
                        // Strips the upper-cased token including its dot from the working text
                        // before the local copy is split.
                        crypticCommand = crypticCommand.Replace(vendor, string.Empty);
                        vendor = vendor.Replace(".", string.Empty);
                        // ".ECAR+ICAR" becomes ["ECAR", "ICAR"], each added as its own CarType in
                        // the order written.
                        string[] vendors = vendor.Split('+');
                        for (int i = 0; i < vendors.Length; i++)
                        {
                            CarType carCode = GetCarCode(vendors[i]);
                            carSearch.CarTypes.Add(carCode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the raw code in a CarType without checking or splitting its letters.
        /// </summary>
        private CarType GetCarCode(string code)
        {//since api does not match the pattern we need to create our own method to map the code
            CarType type = new CarType(code);
            return type;
        }

        /// <summary>
        /// Gets car category from cryptic format
        /// </summary>
        /// <param name="carTypeCode"></param>
        private CarCategory GetCarTypeFromCode(string carTypeCode)
        {
            // All mapping is from Cryptic Cryptic Specification
            CarCategory category = CarCategory.Unknown;

            // Unlisted letters fall through and return CarCategory.Unknown.
            switch (carTypeCode)
            {
                // The switch compares case-sensitively, so only upper-case letters map.
                case "B":
                    {
                        category = CarCategory.TwoOrThreeDoor;
                        break;
                    }
                case "C":
                    {
                        category = CarCategory.TwoOrFourDoor;
                        break;
                    }
                case "D":
                    {
                        category = CarCategory.FourOrFiveDoor;
                        break;
                    }
                case "S":
                    {
                        category = CarCategory.Sport;
                        break;
                    }
                case "T":
                    {
                        category = CarCategory.Convertible;
                        break;
                    }
                case "X":
                    {
                        category = CarCategory.Special;
                        break;
                    }
                case "F":
                    {
                        category = CarCategory.Suv;
                        break;
                    }
                case "L":
                    {
                        category = CarCategory.Limousine;
                        break;
                    }
                case "P":
                    {
                        category = CarCategory.PickupRegularCab;
                        break;
                    }
                // R gives the same Convertible category as T above.
                case "R":
                    {
                        category = CarCategory.Convertible;
                        break;
                    }
                case "V":
                    {
                        category = CarCategory.PassengerVan;
                        break;
                    }
                case "W":
                    {
                        category = CarCategory.EstateWagon;
                        break;
                    }
            }

            return category;
        }

        /// <summary>
        /// Gets car size from cryptic format
        /// </summary>
        /// <param name="carSizeCode"></param>
        private CarSize GetCarSizeFromCode(string carSizeCode)
        {
            // All mapping is from Cryptic Cryptic Specification
            CarSize size = CarSize.Unknown;

            // Case-sensitive: "m" does not map to Mini and falls to Unknown, as does any string
            // longer than one letter.
            switch (carSizeCode)
            {
                case "M":
                    {
                        size = CarSize.Mini;
                        break;
                    }
                case "E":
                    {
                        size = CarSize.Economy;
                        break;
                    }
                case "C":
                    {
                        size = CarSize.Compact;
                        break;
                    }
                case "I":
                    {
                        size = CarSize.Intermediate;
                        break;
                    }
                case "S":
                    {
                        size = CarSize.Standard;
                        break;
                    }
                case "F":
                    {
                        size = CarSize.FullSize;
                        break;
                    }
                case "L":
                    {
                        size = CarSize.Luxury;
                        break;
                    }
                case "X":
                    {
                        size = CarSize.Oversize;
                        break;
                    }
                default:
                    {
                        size = CarSize.Unknown;
                        break;
                    }
            }

            return size;
        }

        /// <summary>
        /// Gets transmission from cryptic format
        /// </summary>
        /// <param name="transmissionCode"></param>
        private CarTransmissionAndDrive GetTransmission(string transmissionCode)
        {
            CarTransmissionAndDrive transmission = CarTransmissionAndDrive.Unknown;

            // Unlike the category and size mappers, an unknown code here throws ArgumentException
            // instead of returning Unknown, so only "A" or "M" may be passed.
            switch (transmissionCode)
            {
                case "A":
                    {
                        transmission = CarTransmissionAndDrive.AutomaticUnspecifiedDrive;
                        break;
                    }
                case "M":
                    {
                        transmission = CarTransmissionAndDrive.ManualUnspecifiedDrive;
                        break;
                    }
                default:
                    {
                        throw new ArgumentException("Unhandled transmission code argument.");
                    }
            }

            return transmission;
        }

        /// <summary>
        /// Gets air info from cryptic format
        /// </summary>
        /// <param name="airCode"></param>
        private CarFuelAndAirConditioning GetAir(string airCode)
        {
            CarFuelAndAirConditioning air = CarFuelAndAirConditioning.Unknown;

            // Only "N" and "R" are accepted; any other code, including lower case, throws
            // ArgumentException.
            switch (airCode)
            {
                case "N":
                    {
                        air = CarFuelAndAirConditioning.UnspecifiedFuelWithoutAirConditioning;
                        break;
                    }
                case "R":
                    {
                        air = CarFuelAndAirConditioning.UnspecifiedFuelWithAirConditioning;
                        break;
                    }
                default:
                    {
                        throw new ArgumentException("Unhandled air conditioning code argument.");
                    }
            }

            return air;
        }

        /// <summary>
        /// Sets the location type
        /// </summary>
        private void SetLocationType()
        {
            if (!string.IsNullOrEmpty(crypticCommand))
            {
                // Takes at most two characters after /L-, e.g. "/L-AS" gives "AS"; any third
                // character stays in crypticCommand for later handlers.
                string regex = "/L-([a-zA-Z0-9]{1,2})";
                Regex myRegex = new Regex(regex, RegexOptions.Compiled);
                Match match = myRegex.Match(crypticCommand);

                if (match.Success)
                {
                    string vendor = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;

                    if (!string.IsNullOrEmpty(vendor))
                    {
                        // Strips the upper-cased token such as "/L-AS" before the prefix is
                        // removed from the local copy.
                        crypticCommand = crypticCommand.Replace(vendor, string.Empty);
                        vendor = vendor.Replace("/L-", string.Empty);
                        //A=Airport, AR=Airport and City, AS=airport and terminals, C=City,CO=City and Off Airport, CT=city and terminals, D=Downtown, ES=En Route Station,
                        //NS=Neighborhood Station, O=Other/Non-terminal, OC=Other than airport and City, OS=other than airport and terminals, R=Regions,
                        //RT=Region and and Airport, RTC=Region, Airport and City, RTO=Region,Airport and Other, RTOC=region,Airport, Other and City,
                        //RC=region and City, RO=Region and Other, RMA=rental in metro area
                        LoadCarLocationTypeFromCode(vendor, carSearch);
                    }
                }
            }
        }

        /// <summary>
        /// Loads location type
        /// </summary>
        /// <param name="carLocationTypeCode"></param>
        /// <param name="carSearch"></param>
        private void LoadCarLocationTypeFromCode(string carLocationTypeCode, CarAvailabilitySearch carSearch)
        {
            // No default case: an unlisted code leaves LocationType as it was; A, T and AS all
            // give AirportTerminal, and S gives Suburban.
            switch (carLocationTypeCode)
            {
                case "A":
                    {
                        carSearch.LocationType = CarPickupLocation.AirportTerminal;
                        break;
                    }
                case "C":
                    {
                        carSearch.LocationType = CarPickupLocation.City;
                        break;
                    }

                case "R":
                    {
                        carSearch.LocationType = CarPickupLocation.Resort;
                        break;
                    }

                case "O":
                    {
                        carSearch.LocationType = CarPickupLocation.OffAirport;
                        break;
                    }

                //-----------------------------
                //   NEW API VALUES 
                //-----------------------------
                case "T":
                    {
                        carSearch.LocationType = CarPickupLocation.AirportTerminal;
                        break;
                    }

                case "AS":
                    {
                        carSearch.LocationType = CarPickupLocation.AirportTerminal;
                        break;
                    }

                case "ES":
                    {
                        carSearch.LocationType = CarPickupLocation.EastSuburban;
                        break;
                    }

                case "NS":
                    {
                        carSearch.LocationType = CarPickupLocation.NorthSuburban;
                        break;
                    }

                case "SS":
                    {
                        carSearch.LocationType = CarPickupLocation.SouthSuburban;
                        break;
                    }

                case "WS":
                    {
                        carSearch.LocationType = CarPickupLocation.WestSuburban;
                        break;
                    }

                case "S":
                    {
                        carSearch.LocationType = CarPickupLocation.Suburban;
                        break;
                    }
            }
        }

        /// <summary>
        /// Loads pickup location type
        /// </summary>
        /// <param name="carLocationTypeCode"></param>
        /// <param name="carSearch"></param>
        private void LoadCarLocationTypeFromCode(string carLocationTypeCode, CarVendorLocation carSearch)
        {
            // This overload handles the single-letter suffix of a vendor location such as "T08".
            // Its letters mean something different from the /L- codes, and unknown letters set the
            // category to DefaultForCity.
            switch (carLocationTypeCode)
            {
                case "T":
                    {
                        carSearch.Category = CarPickupLocation.AirportTerminal;
                        break;
                    }
                case "O":
                    {
                        carSearch.Category = CarPickupLocation.OffAirport;
                        break;
                    }
                case "C":
                    {
                        carSearch.Category = CarPickupLocation.City;
                        break;
                    }
                case "P":
                    {
                        carSearch.Category = CarPickupLocation.Port;
                        break;
                    }
                case "X":
                    {
                        carSearch.Category = CarPickupLocation.TrainStation;
                        break;
                    }
                // Suburbs use single letters N, E, S and W here, whereas the CarAvailabilitySearch
                // overload uses NS, ES, SS and WS; S here means SouthSuburban, not Suburban.
                case "N":
                    {
                        carSearch.Category = CarPickupLocation.NorthSuburban;
                        break;
                    }
                case "E":
                    {
                        carSearch.Category = CarPickupLocation.EastSuburban;
                        break;
                    }
                case "S":
                    {
                        carSearch.Category = CarPickupLocation.SouthSuburban;
                        break;
                    }
                case "W":
                    {
                        carSearch.Category = CarPickupLocation.WestSuburban;
                        break;
                    }
                case "R":
                    {
                        carSearch.Category = CarPickupLocation.Resort;
                        break;
                    }
                default:
                    {
                        carSearch.Category = CarPickupLocation.DefaultForCity;
                        break;
                    }
            }
        }

        /// <summary>
        /// Sets rate type
        /// </summary>
        private void SetRateType()
        {
            if (!string.IsNullOrEmpty(crypticCommand))
            {
                // Matches the first hyphen followed by one of D, H, E, W, M or P anywhere in the
                // remaining text, e.g. "-W" for weekly.
                string regex = "-([DHEWMP]{1})";
                Regex myRegex = new Regex(regex, RegexOptions.Compiled);
                Match match = myRegex.Match(crypticCommand);

                if (match.Success)
                {
                    string vendor = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;

                    if (!string.IsNullOrEmpty(vendor))
                    {
                        // Replace strips every occurrence of the token, e.g. each "-W", not only
                        // the first.
                        crypticCommand = crypticCommand.Replace(vendor, string.Empty);
                        vendor = vendor.Replace("-", string.Empty);
                        carSearch.RateType = GetCarRateTypeFromCode(vendor);
                    }
                }
            }
        }

        /// <summary>
        /// Gets rate type from cryptic string
        /// </summary>
        /// <param name="sCarRateTypeCode"></param>
        private CarRateType GetCarRateTypeFromCode(string sCarRateTypeCode)
        {
            // Unrecognised codes give Daily, the same result as D.
            CarRateType rateType = CarRateType.Daily;

            switch (sCarRateTypeCode)
            {
                case "D":
                    {
                        rateType = CarRateType.Daily;
                        break;
                    }
                case "H":
                    {
                        rateType = CarRateType.Hourly;
                        break;
                    }
                case "E":
                    {
                        rateType = CarRateType.Weekend;
                        break;
                    }
                case "W":
                    {
                        rateType = CarRateType.Weekly;
                        break;
                    }
                case "M":
                    {
                        rateType = CarRateType.Monthly;
                        break;
                    }
                case "P":
                    {
                        rateType = CarRateType.Package;
                        break;
                    }
                default:
                    {
                        rateType = CarRateType.Daily;
                        break;
                    }
            }

            return rateType;
        }

        /// <summary>
        /// Sets rate code
        /// </summary>
        private void SetRateCode()
        {
            if (!string.IsNullOrEmpty(crypticCommand))
            {
                // An at sign and one to six letters, e.g. "@GOVT"; the code is upper-cased and
                // stored without the @.
                string regex = "@([a-zA-Z]{1,6})";
                Regex myRegex = new Regex(regex, RegexOptions.Compiled);
                Match match = myRegex.Match(crypticCommand);

                if (match.Success)
                {
                    string rateCode = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;

                    if (!string.IsNullOrEmpty(rateCode))
                    {
                        crypticCommand = crypticCommand.Replace(rateCode, string.Empty);
                        carSearch.SpecificRateCode = rateCode.Replace("@", string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Sets distance search
        /// </summary>
        private void SetDistanceSearch()
        {
            if (!string.IsNullOrEmpty(crypticCommand))
            {
                // Groups: 2 is a range a-b (3 = a, 4 = the hyphen, 5 = b); 6 is a single value (7
                // = optional + or -, 8 = the number); 9 is K or M, 10 is N or S, 11 is E or W. The
                // range is tried first, so "/D5-20" is a range while "/D-20" and "/D+20" take the
                // signed form.
                string regex = "/D((([0-9]{1,3})(-)([0-9]{1,3})){1}|(([\\+-])?([0-9]{1,3})){1})([KM])?([NS])?([EW])?";
                Regex myRegex = new Regex(regex, RegexOptions.Compiled);
                Match match = myRegex.Match(crypticCommand);

                if (match.Success)
                {
                    string distance = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;

                    if (!string.IsNullOrEmpty(distance))
                    {
                        crypticCommand = crypticCommand.Replace(distance, string.Empty);

                        // A new DistanceIndication is built for each match and all four properties
                        // come from the same Match.
                        carSearch.DistanceSearch = new DistanceIndication();

                        carSearch.DistanceSearch.Heading = GetDirection(match);
                        carSearch.DistanceSearch.MaximumDistance = GetMaxDistance(match);
                        carSearch.DistanceSearch.MinimumDistance = GetMinDistance(match);
                        carSearch.DistanceSearch.Unit = GetUnits(match);
                    }
                }
            }
        }

        private CompassHeading GetDirection(Match match)
        {
            // Joins the optional N/S and E/W letters, so "/D10NE" gives "NE", "/D10E" gives "E"
            // and no letters give an empty string, which the shared converter then maps.
            string NorthOrSouth = match.Groups[10].Captures.Count > 0 ? match.Groups[10].Captures[0].Value : string.Empty;
            NorthOrSouth += match.Groups[11].Captures.Count > 0 ? match.Groups[11].Captures[0].Value : string.Empty;

            return Fenvato.TravelData.Helpers.Converters.ConvertToCompassDirection(NorthOrSouth);
        }

        private int GetMaxDistance(Match match)
        {
            int maxDistance = 0;

            // Group 4, the hyphen, has a capture only for the a-b form.
            string IndicatorValue = match.Groups[4].Captures.Count > 0 ? match.Groups[4].Captures[0].Value.ToUpper() : string.Empty;

            if (string.IsNullOrEmpty(IndicatorValue))
            {
                IndicatorValue = match.Groups[7].Captures.Count > 0 ? match.Groups[7].Captures[0].Value.ToUpper() : string.Empty;

                if (string.IsNullOrEmpty(IndicatorValue))
                { IndicatorValue = "-"; } // means between 0 - x miles

                // Worked: "/D30" has no sign, is treated as "-" and gives 30; "/D+50" gives 999 as
                // an open upper bound; "/D-30" gives 30. At most three digits, so TryParse
                // succeeds.
                string extractedValue = match.Groups[8].Captures.Count > 0 ? match.Groups[8].Captures[0].Value.ToUpper() : string.Empty;

                if (IndicatorValue == "-")
                { int.TryParse(extractedValue, out maxDistance); } // means between 0 - x miles
                else if (IndicatorValue == "+") // x + miles and above
                { maxDistance = 999; } // just a high value
            }
            else
            {
                // Range form: "/D5-20" gives 20 from group 5.
                string extractedValue = match.Groups[5].Captures.Count > 0 ? match.Groups[5].Captures[0].Value.ToUpper() : string.Empty;

                int.TryParse(extractedValue, out maxDistance);  // means between a - b miles
            }

            return maxDistance;
        }

        private int GetMinDistance(Match match)
        {
            // The starting 999 is always replaced, because every branch below assigns minDistance
            // and the sign can only be + or -.
            int minDistance = 999;

            string IndicatorValue = match.Groups[4].Captures.Count > 0 ? match.Groups[4].Captures[0].Value.ToUpper() : string.Empty;

            if (string.IsNullOrEmpty(IndicatorValue))
            {
                IndicatorValue = match.Groups[7].Captures.Count > 0 ? match.Groups[7].Captures[0].Value.ToUpper() : string.Empty;

                if (string.IsNullOrEmpty(IndicatorValue))
                { IndicatorValue = "-"; } // means between 0 - x miles

                string extractedValue = match.Groups[8].Captures.Count > 0 ? match.Groups[8].Captures[0].Value.ToUpper() : string.Empty;

                // For "/D30" or "/D-30" the lower bound is 0.
                if (IndicatorValue == "-")
                { minDistance = 0; } // means between 0 - x miles
                else if (IndicatorValue == "+") // x + miles and above
                { int.TryParse(extractedValue, out minDistance); }// max /min set into one
            }
            else
            {
                // Range form: "/D5-20" gives 5 from group 3.
                string extractedValue = match.Groups[3].Captures.Count > 0 ? match.Groups[3].Captures[0].Value.ToUpper() : string.Empty;

                int.TryParse(extractedValue, out minDistance);
            }

            return minDistance;
        }

        private DistanceUnit GetUnits(Match match)
        {
            DistanceUnit distanceUnit = DistanceUnit.Unknown;

            string extractedValue = match.Groups[9].Captures.Count > 0 ? match.Groups[9].Captures[0].Value : string.Empty;

            // K gives kilometres; M and a missing unit both give miles.
            switch (extractedValue)
            {
                case "M":
                    {
                        distanceUnit = DistanceUnit.Miles;
                        break;
                    }
                case "K":
                    {
                        distanceUnit = DistanceUnit.Kilometers;
                        break;
                    }
                default:
                    {
                        distanceUnit = DistanceUnit.Miles;
                        break;
                    }
            }

            return distanceUnit;
        }

        /// <summary>
        /// Sets currency
        /// </summary>
        private void SetCurrency()
        {
            if (!string.IsNullOrEmpty(crypticCommand))
            {
                // /V followed by three letters, e.g. "/VEUR"; digits after /V belong to
                // SetRangeRate instead.
                string regex = "/V([a-zA-Z]{3})";
                Regex myRegex = new Regex(regex, RegexOptions.Compiled);
                Match match = myRegex.Match(crypticCommand);

                if (match.Success)
                {
                    crypticCommand = crypticCommand.Replace(match.Groups[0].Captures[0].Value, string.Empty);
                    // Group 1 holds only the code, e.g. "EUR", passed as typed.
                    carSearch.Currency = new Currency(match.Groups[1].Captures[0].Value);
                }
            }
        }

        /// <summary>
        /// Sets guaranteed option
        /// </summary>
        private void SetGuaranteed()
        {
            if (!string.IsNullOrEmpty(crypticCommand))
            {
                // A plain literal; it must run before SetVendors and SetRateCategory, whose
                // patterns would otherwise take "/GU" or "/G".
                string regex = "/GUAR";
                Regex myRegex = new Regex(regex, RegexOptions.Compiled);
                Match match = myRegex.Match(crypticCommand);

                if (match.Success)
                {
                    // Every "/GUAR" in the text is removed, so a repeated flag is accepted.
                    crypticCommand = crypticCommand.Replace("/GUAR", string.Empty);
                    carSearch.GuaranteedRatesOnly = true;
                }
            }
        }

        /// <summary>
        /// Sets drop off location
        /// </summary>
        private void SetDropOffLocation()
        {
            if (!string.IsNullOrEmpty(crypticCommand))
            {
                // The letter-plus-two-digits suffix is optional here, so both "/DO-LHR" and
                // "/DO-LHRT08" match.
                string regex = "/DO-([a-zA-Z]{3})([a-zA-Z]{1}[0-9]{2}){0,1}";
                Regex myRegex = new Regex(regex, RegexOptions.Compiled);
                Match match = myRegex.Match(crypticCommand);

                if (match.Success)
                {
                    string dropOffLocation = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;

                    if (!string.IsNullOrEmpty(dropOffLocation))
                    {
                        crypticCommand = crypticCommand.Replace(dropOffLocation, string.Empty);

                        dropOffLocation = dropOffLocation.Replace("/DO-", string.Empty);

                        // Only the three-letter city is kept, e.g. "LHRT08" becomes "LHR"; the
                        // suffix is consumed but not stored on the search.
                        if (dropOffLocation.Length > 3)
                        { dropOffLocation = dropOffLocation.Substring(0, 3); }

                        carSearch.DropOffLocation = new IataLocation(dropOffLocation, LocationType.City);
                    }
                }
            }
        }

        /// <summary>
        /// Sets mileage
        /// </summary>
        private void SetMileage()
        {
            if (!string.IsNullOrEmpty(crypticCommand))
            {
                // Like /GUAR, this literal must be removed before SetVendors would read "/UN" as a
                // vendor.
                string regex = "/UNL";
                Regex myRegex = new Regex(regex, RegexOptions.Compiled);
                Match match = myRegex.Match(crypticCommand);

                if (match.Success)
                {
                    crypticCommand = crypticCommand.Replace("/UNL", string.Empty);
                    carSearch.UnlimitedMileageOnly = true;
                }
            }
        }

        /// <summary>
        /// Sets corporate discount
        /// </summary>
        private void SetCorporateDiscount()
        {
            if (!string.IsNullOrEmpty(crypticCommand))
            {
                // One entry of two letters then 1 to 20 letters or digits, plus up to three more
                // joined with '+', so one token carries at most four discounts.
                string regex = "/CD-([a-zA-Z]{2}[a-zA-Z0-9]{1,20})((\\+([a-zA-Z]{2}[a-zA-Z0-9]{1,20})){0,3})";
                Regex myRegex = new Regex(regex, RegexOptions.Compiled);
                Match match = myRegex.Match(crypticCommand);

                if (match.Success)
                {
                    string discNumber = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;

                    if (!string.IsNullOrEmpty(discNumber))
                    {
                        crypticCommand = crypticCommand.Replace(discNumber, string.Empty);
                        discNumber = discNumber.Replace("/CD-", string.Empty);
                        // "AB123456+CD9876" splits into two entries, each added separately.
                        string[] discounts = discNumber.Split('+');
                        for (int i = 0; i < discounts.Length; i++)
                        {
                            FrequentCarRenterOrCorporateDiscount discount = new FrequentCarRenterOrCorporateDiscount();
                            // The first two characters are the vendor and the rest the discount
                            // number: "AB123456" gives vendor AB and number 123456.
                            discount.CorporateDiscountNumber = discounts[i].Substring(2);
                            discount.Vendor = new CarRentalVendor(discounts[i].Substring(0, 2));
                            carSearch.FrequentRenterOrCorporateDiscountIdentifiers.Add(discount);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets vendors
        /// </summary>
        private void SetVendors()
        {
            if (!string.IsNullOrEmpty(crypticCommand))
            {
                // A slash and two letters, optionally more pairs joined with '+', e.g. "/AB+CD";
                // only the first such token is taken.
                string regex = "/([a-zA-Z]{2})(\\+[a-zA-Z]{2})*";
                Regex myRegex = new Regex(regex, RegexOptions.Compiled);
                Match match = myRegex.Match(crypticCommand);

                if (match.Success)
                {
                    string vendor = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;

                    if (!string.IsNullOrEmpty(vendor))
                    {//could contain more than 1
                        crypticCommand = crypticCommand.Replace(vendor, string.Empty);
                        vendor = vendor.Replace("/", string.Empty);
                        // "/AB+CD" gives ["AB", "CD"], handled one at a time in that order.
                        string[] vendors = vendor.Split('+');
                        for (int i = 0; i < vendors.Length; i++)
                        {
                            CarRentalVendor crv = new CarRentalVendor(vendors[i]);
                            // When the pickup element was a vendor location, each vendor is set on
                            // every entry of SpecificLocations instead of being added to
                            // CarRentalVendors; this relies on SetPickupLocation having run first.
                            if (carSearch.SpecificLocations.Count > 0)
                                carSearch.SpecificLocations.ToList().ForEach(location => location.Vendor = crv);
                            else
                                carSearch.CarRentalVendors.Add(crv);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets rate category
        /// </summary>
        private void SetRateCategory()
        {
            if (!string.IsNullOrEmpty(crypticCommand))
            {
                // A slash and one of eleven letters; two-letter slash tokens were already taken by
                // SetVendors, so "/C" left here means the Corporate category.
                string regex = "/([ABCGIKPRSUV]{1})";
                Regex myRegex = new Regex(regex, RegexOptions.Compiled);
                Match match = myRegex.Match(crypticCommand);

                if (match.Success)
                {
                    string rateCategory = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;

                    if (!string.IsNullOrEmpty(rateCategory))
                    {
                        crypticCommand = crypticCommand.Replace(rateCategory, string.Empty);
                        rateCategory = rateCategory.Replace("/", string.Empty);
                        // Stores the enum member's name as text, e.g. "/C" gives "Corporate".
                        carSearch.RateCategory = LoadCarRateCategoryFromCode(rateCategory).ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Sets reference point
        /// </summary>
        private void SetReferencePoint()
        {
            if (!string.IsNullOrEmpty(crypticCommand))
            {
                // Letters, digits and spaces up to the first other character, e.g. "/R-OLD
                // TOWN/AB" takes "OLD TOWN".
                string regex = "/R-([a-zA-Z0-9 ]+)";
                Regex myRegex = new Regex(regex, RegexOptions.Compiled);
                Match match = myRegex.Match(crypticCommand);

                if (match.Success)
                {
                    crypticCommand = crypticCommand.Replace(match.Groups[0].Captures[0].Value, string.Empty);
                    // Upper-cased, and overwrites any reference point set from the pickup element.
                    carSearch.ReferencePoint = match.Groups[1].Captures.Count > 0 ? match.Groups[1].Captures[0].Value.ToUpper() : string.Empty;
                }
            }
        }

        /// <summary>
        /// Sets range rate
        /// </summary>
        private void SetRangeRate()
        {
            if (!string.IsNullOrEmpty(crypticCommand))
            {
                // /V then two numbers of up to nine digits each, e.g. "/V100-250" gives LowestRate
                // 100 and HighestRate 250.
                string regex = "/V([0-9]{1,9})-([0-9]{1,9})";
                Regex myRegex = new Regex(regex, RegexOptions.Compiled);
                Match match = myRegex.Match(crypticCommand);

                if (match.Success)
                {
                    crypticCommand = crypticCommand.Replace(match.Groups[0].Captures[0].Value, string.Empty);
                    // Nine digits stay below int.MaxValue (999,999,999 against 2,147,483,647), so
                    // int.Parse cannot overflow here.
                    carSearch.LowestRate = int.Parse(match.Groups[1].Value);
                    carSearch.HighestRate = int.Parse(match.Groups[2].Value);
                }
            }
        }

        /// <summary>
        /// Sets frequent renter
        /// </summary>
        private void SetFrequentRenter()
        {
            if (!string.IsNullOrEmpty(crypticCommand))
            {
                // One ID of two letters then 1 to 20 letters or digits; the pattern has no '+'
                // part, so the split below yields a single element.
                string regex = "/ID-([a-zA-Z]{2}[a-zA-Z0-9]{1,20})";
                Regex myRegex = new Regex(regex, RegexOptions.Compiled);
                Match match = myRegex.Match(crypticCommand);

                if (match.Success)
                {
                    string renterId = match.Groups[0].Captures.Count > 0 ? match.Groups[0].Captures[0].Value.ToUpper() : string.Empty;

                    if (!string.IsNullOrEmpty(renterId))
                    {
                        crypticCommand = crypticCommand.Replace(renterId, string.Empty);
                        renterId = renterId.Replace("/ID-", string.Empty);
                        string[] renterIds = renterId.Split('+');
                        for (int i = 0; i < renterIds.Length; i++)
                        {
                            FrequentCarRenterOrCorporateDiscount discount = new FrequentCarRenterOrCorporateDiscount();
                            // The first two characters are the vendor and the rest the card
                            // number: "AB778899" gives vendor AB and card 778899.
                            discount.CardNumber = renterIds[i].Substring(2);
                            discount.Vendor = new CarRentalVendor(renterIds[i].Substring(0, 2));
                            carSearch.FrequentRenterOrCorporateDiscountIdentifiers.Add(discount);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads car rate category from cryptic
        /// </summary>
        /// <param name="carRateCategoryCode"></param>
        private CarRateCategory LoadCarRateCategoryFromCode(string carRateCategoryCode)
        {
            CarRateCategory category = CarRateCategory.Any;

            // Covers all eleven letters SetRateCategory's pattern admits; any other input returns
            // Any.
            switch (carRateCategoryCode)
            {
                case "A":
                    {
                        category = CarRateCategory.Association;
                        break;
                    }
                case "B":
                    {
                        category = CarRateCategory.Business;
                        break;
                    }
                case "C":
                    {
                        category = CarRateCategory.Corporate;
                        break;
                    }
                case "G":
                    {
                        category = CarRateCategory.Government;
                        break;
                    }
                case "I":
                    {
                        category = CarRateCategory.TravelIndustry;
                        break;
                    }
                case "K":
                    {
                        category = CarRateCategory.Package;
                        break;
                    }
                case "P":
                    {
                        category = CarRateCategory.Promotional;
                        break;
                    }
                case "R":
                    {
                        category = CarRateCategory.Credential;
                        break;
                    }
                case "S":
                    {
                        category = CarRateCategory.Standard;
                        break;
                    }
                case "U":
                    {
                        category = CarRateCategory.Consortium;
                        break;
                    }
                case "V":
                    {
                        category = CarRateCategory.Convention;
                        break;
                    }
            }

            return category;
        }
    }
}
