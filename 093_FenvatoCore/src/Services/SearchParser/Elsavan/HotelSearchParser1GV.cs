/*
 * Turns an HOA hotel availability command into search parameters. These cover check-in and
 * check-out dates, a city code or reference point, and, from the command's free tail, a reference
 * point, postal code, currency and street address. ParseCommand matches one pattern against the
 * whole command and passes the Match to static helpers. Each helper reads its own groups and
 * either returns a value or writes into the shared result, so a later helper can overwrite what an
 * earlier one set. Any exception raised while filling the result is logged, tracked and rethrown.
 */
using System;
using System.Text.RegularExpressions;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using static Fenvato.Tracking.Telemetry;

namespace Fenvato.Core.Services.SearchParser.Elsavan
{
    /// <summary>
    /// Parses command HOA
    /// </summary>
    public class HotelSearchParser1GV : IHotelSearchParser
    {
        /// <summary>
        /// Receives every incoming command and every exception thrown while a result is being
        /// filled.
        /// </summary>
        private readonly ILoggingService loggingService;

        /// <summary>
        /// Initializes a new instance of the <see cref="HotelSearchParser1GV"/> class.
        /// </summary>
        /// <param name="loggingService">The logging service.</param>
        public HotelSearchParser1GV(ILoggingService loggingService)
        {
            this.loggingService = loggingService;
        }

        /// <summary>
        /// Parses the hot availability command for the hotel search data and modifiers.
        /// It doesn't support 1G specific modifiers II and T.
        /// </summary>
        /// <param name="command">The dispatched command.</param>
        /// <returns>The new <see cref="SearchParameters"/> with extracted parameters or null if command is not supported.</returns>
        public ISearchParameters ParseCommand(string command)
        {
            // The command is logged before the prefix check, so commands that are then rejected
            // are recorded too.
            this.loggingService.LogInfo(string.Format("Command: {0}", command));
            ISearchParameters result = null;

            if (!command.StartsWith("HOA"))
            {
                return null;
            }

            // The groups used below are: 1, the check-in day and month (e.g. 12JAN); 4, the
            // check-out part with its leading dash (-14JAN or -3NT); 11, the run of letters and
            // spaces that holds the location; and 15, everything left over, which the modifier
            // helpers search. Every part after HOA is optional, so "HOALON" matches with only
            // group 11 set, to "LON".
            var match = new Regex(@"^HOA(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC){1}){0,1}(-((([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC))|(([0-9]{1,2})NT))){0,1}([A-Z\s]*){0,1}((//){0,1}([A-Z0-9]{4,5})){0,1}(.*)$").Match(command);

            if (match.Success)
            {
                // The address object is created up front because each helper writes through
                // HotelAddressParameters without a null check.
                result = new SearchParameters { HotelAddressParameters = new AddressParameters() };
                try
                {
                    result.CheckinDate = ParseCheckInDate(match);
                    // Check-out is computed from the check-in value, so check-in must be parsed
                    // first.
                    result.CheckoutDate = ParseCheckOutDate(match, result.CheckinDate);
                    SetLocationOrReferencePoint(match, result);
                    result.HotelAddressParameters.ReferencePoint = ParseReferencePoint(match) ?? result.HotelAddressParameters.ReferencePoint;
                    ParsePostalCode(match, result);
                    ParseCurrency(match, result);
                    // Runs after the postal code, so a country code given in an /AD- part replaces
                    // the one taken from /PC-.
                    ParseAddress(match, result);
                }
                catch (Exception ex)
                {
                    // The error is recorded on both the logging service and the tracker, then
                    // rethrown by throw, which keeps the original stack trace for the caller.
                    this.loggingService.LogError(ex);
                    Tracker.TrackError(ex);
                    throw;
                }
            }

            // Null here means the pattern did not match; otherwise the result holds whatever the
            // helpers found.
            return result;
        }

        /// <summary>
        /// Modifiers are handled during parsing command.
        /// </summary>
        /// <param name="searchParameters">Initial unparsed search parameters.</param>
        /// <param name="command">Initial unparsed command.</param>
        public void UpdateParameters(ISearchParameters searchParameters, string command)
        {
        }

        private static DateTime ParseCheckInDate(Match match)
        {
            // Group 1 is optional, so having no captures means the command gave no check-in date.
            if (match.Groups[1].Captures.Count > 0)
            {
                return DateTime.Parse(match.Groups[1].Captures[0].Value);
            }

            // Without a date, check-in defaults to today's local date at midnight, and
            // ParseCheckOutDate then adds one night.
            return DateTime.Now.Date;
        }

        private static DateTime ParseCheckOutDate(Match match, DateTime checkinDate)
        {
            var checkoutDate = DateTime.MaxValue;
            // Group 4 keeps its leading dash, e.g. "-3NT" or "-14JAN". The NT form counts nights
            // from check-in; the other form names a day.
            if (match.Groups[4].Captures.Count > 0)
            {
                var checkoutDateString = match.Groups[4].Captures[0].Value.ToUpper();

                if (checkoutDateString.Contains("NT"))
                {
                    // E.g. "-3NT" becomes "3", so check-out is check-in plus three days. The
                    // pattern allows one or two digits, so at most 99 nights.
                    var dayscount = checkoutDateString.Replace("-", string.Empty).Replace("NT", string.Empty);
                    var daysInt = 1;
                    int.TryParse(dayscount, out daysInt);
                    checkoutDate = checkinDate.AddDays(daysInt);
                }
                else if (!string.IsNullOrEmpty(checkoutDateString))
                {
                    checkoutDate = DateTime.Parse(checkoutDateString.Replace("-", string.Empty));
                    // A check-out day earlier than check-in is taken to fall in the next year, so
                    // a stay from late December into January gets the later year.
                    if (checkoutDate < checkinDate)
                    {
                        checkoutDate = checkoutDate.AddYears(1);
                    }
                }
            }
            else
            {
                // No check-out part means a one-night stay.
                checkoutDate = checkinDate.AddDays(1);
            }

            return checkoutDate;
        }

        private static void SetLocationOrReferencePoint(Match match, ISearchParameters parameters)
        {
            // Group 11 may capture an empty string. Only the length decides the outcome: exactly
            // three characters becomes the city code, anything longer becomes the reference point,
            // and anything shorter is ignored.
            if (match.Groups[11].Captures.Count > 0)
            {
                var locationCodeOrReferencePoint = match.Groups[11].Captures[0].Value;
                if (locationCodeOrReferencePoint.Length == 3)
                {
                    parameters.HotelAddressParameters.CityCode = locationCodeOrReferencePoint;
                }
                else if (locationCodeOrReferencePoint.Length > 3)
                {
                    parameters.HotelAddressParameters.ReferencePoint = locationCodeOrReferencePoint;
                }
            }
        }

        private static string ParseReferencePoint(Match match)
        {
            // Group 15 is (.*), which can match the empty string, so it has one capture whenever
            // the main pattern matched and Captures[0] always exists.
            var localSearchParameters = match.Groups[15].Captures[0].Value;

            if (string.IsNullOrEmpty(localSearchParameters))
            {
                return null;
            }

            // Takes the first /R- part as letters, digits and spaces up to any other character.
            // E.g. "/R-airport west/PC-GB-X1" gives "AIRPORT WEST".
            var referencePointRegex = new Regex("/R-([a-zA-Z0-9 ]+)", RegexOptions.Compiled);
            var referencePointMatch = referencePointRegex.Match(localSearchParameters);
            if (!referencePointMatch.Success)
            {
                return null;
            }

            localSearchParameters = localSearchParameters.Replace(referencePointMatch.Groups[0].Captures[0].Value, string.Empty);
            if (referencePointMatch.Groups[1].Captures.Count <= 0)
            {
                return null;
            }

            // ParseCommand writes this value after SetLocationOrReferencePoint, so a found "/R-"
            // value replaces a reference point set from the location token, and a null result
            // keeps it.
            return referencePointMatch.Groups[1].Captures[0].Value.ToUpper();
        }

        private static void ParsePostalCode(Match match, ISearchParameters searchParameters)
        {
            var localSearchParameters = match.Groups[15].Captures[0].Value;

            if (string.IsNullOrEmpty(localSearchParameters))
            {
                return;
            }

            // The "/PC-" prefix is case-sensitive. The country must be two letters and the code
            // one to ten letters or digits. E.g. "/PC-gb-wd18pm" is upper-cased and split into
            // CountryCode "GB" and PostalCode "WD18PM".
            var postalCodeRegex = new Regex("/PC-([a-zA-Z]{2}-[a-z0-9A-Z]{1,10})", RegexOptions.Compiled);
            var postalCodeMatch = postalCodeRegex.Match(localSearchParameters);
            if (!postalCodeMatch.Success)
            {
                return;
            }

            var postalCodeValue = postalCodeMatch.Groups[0].Captures.Count > 0 ? postalCodeMatch.Groups[0].Captures[0].Value.ToUpper() : string.Empty;
            localSearchParameters = localSearchParameters.Replace(postalCodeValue, string.Empty);
            if (string.IsNullOrEmpty(postalCodeValue))
            {
                return;
            }

            // Neither part of the pattern allows a dash, so removing the prefix and splitting on
            // '-' yields the country and the code.
            var tokens = postalCodeValue.Replace("/PC-", string.Empty).Split('-');
            if (tokens.Length < 2)
            {
                return;
            }

            searchParameters.HotelAddressParameters.CountryCode = tokens[0];
            searchParameters.HotelAddressParameters.PostalCode = tokens[1];
        }

        private static void ParseCurrency(Match match, ISearchParameters searchParameters)
        {
            // [/$CUR]/PC-GB-WD18PM/AD-Second warehouse west, Industrial park*BG*Tokyo/bu-1 duval st*SA*USD
            var localSearchParameters = match.Groups[15].Captures[0].Value;

            if (string.IsNullOrEmpty(localSearchParameters))
            {
                return;
            }

            // Only an upper-case three-letter code right after "/$" counts, e.g. "/$USD". If
            // several appear the first wins, and if none appears Currency is left untouched.
            var currencyRegex = new Regex(@"\/\$(?'currency'[A-Z]{3})", RegexOptions.Compiled);
            var currencyMatch = currencyRegex.Match(localSearchParameters);

            if (!currencyMatch.Success)
            {
                return;
            }

            searchParameters.Currency = currencyMatch.Groups["currency"].Value;
        }

        private static void ParseAddress(Match match, ISearchParameters searchParameters)
        {
            // 160433 /AD-bu-1 duval st*SA*USD
            // 160406 /AD-Second warehouse west, Industrial park
            // 160440 /AD-Second warehouse west, Industrial park*BG*Tokyo/bu-1 duval st
            // 160SEP16M5NYCSTARTSTO111015MCS/TA/TC/PC-US-99999/AD-1 Main Road*US*Las Vegas*Nevada-1 duval st
            // HOAJAN10 1/11000//TA/RD60/PC-US-33040/FX/PR/G9/AD-123 Street*US*Key West
            // It takes all string to the first met /:[*[CtryCode][*[CityCode][*[State Abbreviations]]]]

            var localSearchParameters = match.Groups[15].Captures[0].Value;
            // IgnoreCase lets "/ad-" match too. The street takes up to 110 letters, digits,
            // spaces, dots or dashes and stops at any other character; optional "*" parts follow
            // in the order country, city, state. E.g. "/AD-123 Street*US*Key West" gives street
            // "123 Street", country "US" and city "Key West".
            var addressRegex = new Regex(@"/AD-(?<street>[a-zA-Z\s0-9.-]{1,110})((\*(?<countrycode>[a-zA-Z\s0-9]{2,25}))?(\*(?<city>[a-zA-Z\s0-9.-]{2,25}))?(\*(?<state>[a-zA-Z\s0-9.]{2,25}))?)?", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            // No empty-tail check is needed here, since matching an empty string just fails.
            var foundAddress = addressRegex.Match(localSearchParameters);
            if (foundAddress.Success)
            {
                var hap = searchParameters.HotelAddressParameters;
                // Only captured parts are assigned, so a country code taken from the postal code
                // is kept when the address gives none.
                if (foundAddress.Groups["street"].Success)
                {
                    hap.Street = foundAddress.Groups["street"].Value;
                }

                if (foundAddress.Groups["countrycode"].Success)
                {
                    hap.CountryCode = foundAddress.Groups["countrycode"].Value;
                }

                if (foundAddress.Groups["state"].Success)
                {
                    hap.State = foundAddress.Groups["state"].Value;
                }

                if (foundAddress.Groups["city"].Success)
                {
                    hap.City = foundAddress.Groups["city"].Value;
                }

                // The street group needs at least one character, so a matched /AD- part always
                // supplies a street and the address is marked as defined.
                hap.IsAddressDefined = true;
            }
        }
    }
}
