/*
 * Builds a terminal search request string for a hotel from the current search parameters and a
 * chosen property, chain and location. The format depends on the launch provider. One format
 * rewrites the header of the user's own terminal entry. The other is an HL/HAP entry assembled
 * from dates, adult count and city. In either case, rate access codes and other rate codes from
 * the parameters are appended afterwards, but only when a base request was produced; otherwise
 * null is returned.
 */
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services.Interfaces;

namespace Fenvato.Controls.Services.CommandHandling.Common
{
    internal class SearchCommandFactory : ISearchCommandFactory
    {
        /// <summary>
        /// Finds the first "HOA" anywhere in the entry and captures it as hoabeginning, together
        /// with an optional day-plus-month and an optional dash part (another day-plus-month, or
        /// digits followed by NT). It then captures a letter run as location and a digit run as
        /// propertyId. For "HOA12JUN-15JUNNYC123" that gives hoabeginning "HOA12JUN-15JUN",
        /// location "NYC" and propertyId "123".
        /// </summary>
        private static readonly Regex HoaHeaderRegex = new Regex(@"(?<hoabeginning>HOA(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC){1}){0,1}(-((([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC))|(([0-9]{1,2})NT)))?)(?<location>[a-zA-Z]+)?(?<propertyId>[\d]+)?", RegexOptions.Compiled);

        private readonly ILaunchParametersService launchParametersService;

        public SearchCommandFactory(ILaunchParametersService launchParametersService)
        {
            this.launchParametersService = launchParametersService;
        }

        public string GetSearchRequestByAdvertisementData(ISearchParameters searchParameters, string propertyId, string chainCode, string locationCode)
        {
            if (searchParameters == null)
            {
                return null;
            }

            string sellSearchRequest = null;

            // A null service or null launch parameters also lead into this branch, since the null
            // result never equals "1P".
            if (launchParametersService?.LaunchParameters?.GdsProvider != "1P")
            {
                // TerminalEntry must not be null, as Regex.Match throws on null; an entry without
                // "HOA" yields no request at all.
                var match = HoaHeaderRegex.Match(searchParameters.TerminalEntry);
                if (!match.Success)
                {
                    return null;
                }

                var hoaHeader = match.Groups["hoabeginning"].Value;
                var oldLocationCode = match.Groups["location"].Success ? match.Groups["location"].Value : string.Empty;

                // A non-blank caller location replaces the one captured from the entry; a blank
                // one keeps the captured value, which may be empty.
                if (!string.IsNullOrWhiteSpace(locationCode) && oldLocationCode != locationCode)
                {
                    oldLocationCode = locationCode;
                }

                // A property id takes precedence and drops the location: with header "HOA12JUN",
                // location "NYC" and chain "XY" the request is "HOA12JUNNYC/XY", but with property
                // id "456" it is "HOA12JUN456". Having neither an id nor a chain leaves the
                // request null.
                if (string.IsNullOrWhiteSpace(propertyId))
                {
                    if (!string.IsNullOrWhiteSpace(chainCode))
                    {
                        sellSearchRequest = $"{hoaHeader}{oldLocationCode}/{chainCode}";
                    }
                }
                else
                {
                    sellSearchRequest = $"{hoaHeader}{propertyId}";
                }
            }
            else
            {
                // The city comes from the search address here, not from the terminal entry; a null
                // city interpolates as empty text, giving "HL/D...".
                var oldLocationCode = searchParameters.HotelAddressParameters?.CityCode;
                if (!string.IsNullOrWhiteSpace(locationCode) && oldLocationCode != locationCode)
                {
                    oldLocationCode = locationCode;
                }

                // Check-in date, check-out date and adult count are run together after "/D", and
                // the same part is shared by the chain and property forms below.
                var hapHeaderPart = $@"/D{DateTimeHelper.ToWorldspanDateString(searchParameters.CheckinDate)}{DateTimeHelper.ToWorldspanDateString(searchParameters.CheckoutDate)}{searchParameters.NumberOfAdults}";

                if (string.IsNullOrWhiteSpace(propertyId))
                {
                    if (!string.IsNullOrWhiteSpace(chainCode))
                    {
                        sellSearchRequest = $"HL{oldLocationCode}{hapHeaderPart}/C{chainCode}";
                    }
                }
                else
                {
                    string chainPropertyId;

                    // The chain is prefixed only while the combined code stays within seven
                    // characters: chain "XY" with id "12345" gives "HAP-XY12345", but with id
                    // "123456" it gives "HAP-123456".
                    if (!string.IsNullOrEmpty(chainCode) && chainCode.Length + propertyId.Length <= 7)
                    {
                        chainPropertyId = chainCode + propertyId;
                    }
                    else
                    {
                        chainPropertyId = propertyId;
                    }

                    sellSearchRequest = $"HAP-{chainPropertyId}{hapHeaderPart}";
                }
            }

            // Code suffixes are added only to a built request, so a null result stays null.
            if (!string.IsNullOrEmpty(sellSearchRequest))
            {
                // Only codes whose source is Sell are used; each of these three collections is
                // enumerated directly and must not be null.
                var negotiatedCodes = searchParameters.NegotiatedCodes
                    .Where(x => x.Source == RateAccessCodeSource.Sell)
                    .Select(x => x.Code);

                var consortiumCodes = searchParameters.ConsortiumCodes
                    .Where(x => x.Source == RateAccessCodeSource.Sell)
                    .Select(x => x.Code);

                var exclusiveCodes = searchParameters.FenvatoExclusiveCodes
                    .Where(x => x.Source == RateAccessCodeSource.Sell)
                    .Select(x => x.Code);

                var additionalRateCodesStringBuilder = new StringBuilder();

                // Union drops codes repeated across the three lists and keeps first-seen order, so
                // "A" given as both a negotiated and a consortium code is sent once, e.g. "@A+B".
                var currentAccessCodes = negotiatedCodes.Union(consortiumCodes).Union(exclusiveCodes);

                if (currentAccessCodes.Any())
                {
                    additionalRateCodesStringBuilder.Append($"@{TextHelper.Join(currentAccessCodes, "+")}");
                }

                // Other codes are mapped by OtherRatesService.GetOtherRateThreeLetterCodes and
                // follow the access codes after "/C-", giving for example "...@A+B/C-X+Y".
                var otherCodes = OtherRatesService
                    .GetOtherRateThreeLetterCodes(searchParameters.OtherCodes.Select(x => x.Code).ToList());

                if (otherCodes.Any())
                {
                    additionalRateCodesStringBuilder.Append($"/C-{TextHelper.Join(otherCodes, "+")}");
                }

                sellSearchRequest += additionalRateCodesStringBuilder.ToString();
            }

            return sellSearchRequest;
        }
    }
}
