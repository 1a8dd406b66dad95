/*
 * Builds hotel search parameters for a Worldspan terminal session by reading the agency file, the
 * business files named in the PNR and the GRS file through the command provider, and merging the
 * rate access codes and frequent guest preferences found in them. PopulateSearchParameters starts
 * from empty code lists and parses the files in a fixed order. Each step unions its codes into
 * what is already collected, so a code found earlier keeps its entry when the same code string
 * appears again. Other public methods fill dates and locations from itinerary segments, resolve
 * coordinates, decode reference point codes and look up master plan code mappings, which are
 * cached per instance. The default table data is reloaded only when the agent's PCC or sign-in
 * differs from the previous call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Hub;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Domain;
using Fenvato.Core.Services.SearchParser.Exceptions;
using Fenvato.Core.Services.SearchParser.Worldspan;
using Fenvato.DataServices.Location;

namespace Fenvato.DataServices.NewSearchBookService.Search
{
    using SearchParameters = Fenvato.Core.Domain.SearchParameters;

    internal class WorldspanSearchParametersPopulator : ISearchParametersPopulator
    {
        /// <summary>
        /// When this text appears anywhere in a client file, ParseLinesFromClientFile throws a
        /// ParseException, so the whole search population stops instead of reading a partly edited
        /// file.
        /// </summary>
        private const string WorldfileEditingIwfModeSign = "FINISH OR IGNORE WORLD FILE";

        /// <summary>
        /// The client file line patterns share one shape: three digits followed by N, or a lone A,
        /// then H, then 5/ and a label; group 4 holds everything after the label's slash, and the
        /// parsers read that group.
        /// </summary>
        private static readonly Regex HotelPrefLinePattern = new Regex("(\\d{3}N|A)(\\s*)H(\\s*)5/HOTEL PREF/(.*)",
                                                                      RegexOptions.Compiled);

        private static readonly Regex ConsortiaPrefLinePattern = new Regex("(\\d{3}N|A)(\\s*)H(\\s*)5/CONSORTIA PREF/(.*)",
                                                                      RegexOptions.Compiled);

        private static readonly Regex FrequentGuestPrefLinePattern =
            new Regex("(\\d{3}N|A)(\\s*)H(\\s*)5/FREQUENT GUEST PREF/(.*)", RegexOptions.Compiled);

        private static readonly Regex FrequentGuestPrefRestrictedLinePattern =
            new Regex("(\\d{3}N|A)(\\s*)H(\\s*)5/RESTRICTED FREQUENT GUEST PREF/(.*)", RegexOptions.Compiled);

        private static readonly Regex FrequentGuestDescriptionLinePattern =
            new Regex("(\\d{3}N|A)(\\s*)H(\\s*)5/FREQUENT GUEST DESCRIPTION/(.*)", RegexOptions.Compiled);

        private static readonly Regex FenvatoExclusivePrefLinePattern =
                    new Regex("(\\d{3}N|A)(\\s*)H(\\s*)5/FENVATO EXCLUSIVE PREF/(.*)", RegexOptions.Compiled);

        /// <summary>
        /// Captures the three alphanumeric characters in a row's first parentheses as planCode,
        /// e.g. "12 (AB1) (..." yields "AB1"; rows without that shape are skipped.
        /// </summary>
        private static readonly Regex MasterPlanCodeRowPattern = new Regex(@"\d*\s*\((?<planCode>[A-Za-z0-9]{3})\)\s*\(.*", RegexOptions.Compiled);
        
        private class SegmentData
        {
            public int Number { get; set; }
            public DateTime Date { get; set; }
            public string Code { get; set; }
        }

        private const int DefaultNumberOfAdults = 1;

        /// <summary>
        /// A code of exactly this length is flagged IsMasterCode wherever codes are built, e.g.
        /// "ABC123" is a master code and "ABC12" is not.
        /// </summary>
        private const int ValidMasterRateAccessCodeLength = 6;

        /// <summary>
        /// Client files and GRS contents use '|' between lines; the client parsers split on it, and
        /// GetMatchedValues turns it into a space inside captured values.
        /// </summary>
        private const char VerticalBar = '|';

        private const char Space = ' ';

        /// <summary>
        /// Every '#' is stripped from matched client file lines before group 4 is read, so codes
        /// come out without the end marker.
        /// </summary>
        private const char ClientFileIgnoreEndLineChar = '#';

        private readonly IHotelBookingProvider hotelBookingProvider;

        /// <summary>
        /// Keyed by "pcc*masterPlanCode"; entries live as long as this instance, and empty results
        /// are cached too.
        /// </summary>
        private readonly Dictionary<string, List<string>> masterPlanCodeMappings = new Dictionary<string, List<string>>();

        private readonly IWorldSpanCommandProvider worldspanProvider;

        private readonly IReferencesProvider referencesProvider;

        private readonly IOtherRatesService otherRatesService;

        private readonly ILocationService locationService;

        private readonly ILocationDescriptionService locationDescriptionService;

        /// <summary>
        /// cachedPcc and cachedSignIn hold the agent identity from the last reload; both start
        /// null, so the first call with non-null agent data triggers a reload.
        /// </summary>
        private string cachedPcc;

        private string cachedSignIn;

        public WorldspanSearchParametersPopulator(IHotelBookingProvider hotelBookingProvider,
            IWorldSpanCommandProvider worldspanProvider,
            IReferencesProvider referencesProvider,
            IOtherRatesService otherRatesService,
            IDefaultTableData defaultTableData,
            ILocationService locationService,
            ILocationDescriptionService locationDescriptionService)
        {
            this.hotelBookingProvider = hotelBookingProvider;
            this.worldspanProvider = worldspanProvider;
            this.referencesProvider = referencesProvider;
            this.otherRatesService = otherRatesService;
            this.locationService = locationService;
            this.locationDescriptionService = locationDescriptionService;
            DefaultTableData = defaultTableData;
        }

        public IDefaultTableData DefaultTableData { get; }

        public ISearchParameters PopulateSearchParameters()
        {
            // Adults default to one and are flagged as automatically generated, so later code can
            // tell this value apart from one the user entered.
            SearchParameters searchParameters = new SearchParameters
                {
                    HotelAddressParameters = new AddressParameters(),
                    NegotiatedCodes = new List<IRateAccessCode>(),
                    ConsortiumCodes = new List<IRateAccessCode>(),
                    FrequentGuestPreferences = new List<IFrequentGuestPreference>(),
                    OtherCodes = new List<IRateAccessCode>(),
                    FenvatoExclusiveCodes = new List<IRateAccessCode>(),

                    NumberOfAdults = DefaultNumberOfAdults,
                    NumberOfAdultsAutomaticallyGenerated = true
                };

            // The order matters because UniqueUnion keeps the first entry per code: agency file
            // codes win over business file codes, which win over GRS codes with the same code
            // string.
            ProcessAgencyFile(searchParameters);
            ProcessWorldspanLevel2Level3Files(searchParameters);
            ProcessGrsFile(searchParameters);

            AgentData1P agentData = worldspanProvider.GetCurrentAgentData();
            // A reload happens when either value differs; if the provider returns null both sides
            // compare as null against null-initialised fields, and no reload happens until an
            // agent appears.
            if (cachedPcc != agentData?.Pcc || cachedSignIn != agentData?.SignIn)
            {
                DefaultTableData.Reload();
                cachedPcc = agentData?.Pcc;
                cachedSignIn = agentData?.SignIn;
            }

            searchParameters.PccCode = agentData?.Pcc;
            return searchParameters;
        }

        /// <summary>
        /// An airport code takes priority over the city code; the local location service is asked
        /// first and Worldspan only when it returns null, and the result, possibly null, is stored
        /// on the description service.
        /// </summary>
        public void PopulateGeoCoordinates(ISearchParameters searchParameters)
        {
            bool isAirport = !string.IsNullOrEmpty(searchParameters.Airport);
            string code = isAirport ? searchParameters.Airport : searchParameters.HotelAddressParameters.CityCode;
            var result = locationService.GetCoordinates(code, isAirport) ??
                          worldspanProvider.GetGeoCoordinatesByCode(isAirport, code);
            locationDescriptionService.SearchCoordinates = result;
        }

        /// <summary>
        /// Runs HKD/&lt;code&gt; and expects "&lt;code&gt; &lt;NAME&gt; &lt;XX&gt;" in the reply; a
        /// three-letter value starting with C is read as a country, e.g. "CUS" gives country "US",
        /// while a two-letter value such as "NY" is kept as a state; no match gives an empty
        /// reference point.
        /// </summary>
        public DecodedReferencePoint DecodeReferencePointCode(string refPointCode)
        {
            var regex = new Regex(refPointCode + "\\s+(?<refPointName>[A-Z-\\.\\s]+)\\s+(?<stateOrCountry>C?[A-Z]{2})");
            var data = worldspanProvider.RunDirectCommand("HKD/" + refPointCode, true);
            var match = regex.Match(data);

            if (match.Success)
            {
                string stateOrCountryCode = match.Groups["stateOrCountry"].Value;
                string refPointName = match.Groups["refPointName"].Value.Trim();

                if (stateOrCountryCode.Length == 3 && stateOrCountryCode.StartsWith("C"))
                {
                    return new DecodedReferencePoint(refPointName, null, stateOrCountryCode.Substring(1));
                }

                return new DecodedReferencePoint(refPointName, stateOrCountryCode);
            }

            return new DecodedReferencePoint();
        }

        /// <summary>
        /// A segment of zero or below means no segment was chosen, and the parameters stay
        /// unchanged.
        /// </summary>
        public void PopulateParametersBySegment(ISearchParameters parameters, bool isAirport)
        {
            if (parameters.Segment <= 0)
            {
                return;
            }

            // The segment type is checked with a separate command before the itinerary is read, so
            // a train or bus segment fails with a message the agent sees.
            if (IsTrainOrBusSegment(parameters.Segment))
            {
                throw new Exception(string.Format("THE TYPE OF A SEGMENT {0} IS NOT SUPPORTED (TRN, TRS, BUS). PLEASE USE ANOTHER SEGMENT.", parameters.Segment));
            }

            string segmentsData = worldspanProvider.RunDirectCommand("*I", true);
            // The car (CCR) line for the segment is tried first; air segments are parsed in any
            // case because the next segment's date sets the checkout.
            var carSegmentData = GetCarSegmentData(parameters.Segment, segmentsData);
            var airSegmentsData = GetAirSegmentsData(segmentsData);
            if (carSegmentData != null)
            {
                // In the car case the next segment's date is used as is, falling back to one day
                // after pick-up, and IsNextSegmentFlight is not set here.
                var nextFlightSegment = airSegmentsData?.FirstOrDefault(x => x.Number == parameters.Segment + 1);

                parameters.CheckinDate = carSegmentData.Date;
                parameters.CheckoutDate = nextFlightSegment?.Date ?? carSegmentData.Date.AddDays(1);

                if (isAirport)
                {
                    parameters.Airport = carSegmentData.Code;
                }
                else
                {
                    parameters.HotelAddressParameters.CityCode = carSegmentData.Code;
                }
            }
            else
            {
                // If neither a car nor an air segment has this number, the method returns with the
                // parameters unchanged.
                var flightSegment = airSegmentsData?.FirstOrDefault(x => x.Number == parameters.Segment);

                if (flightSegment == null)
                {
                    return;
                }

                var checkinDate = flightSegment.Date;
                var code = flightSegment.Code;
                if (isAirport)
                {
                    parameters.Airport = code;
                }
                else
                {
                    parameters.HotelAddressParameters.CityCode = code;
                }
                parameters.CheckinDate = checkinDate;

                // Checkout is the next segment's date, or the check-in plus one day when there is
                // none; e.g. segment 2 on 10MAR and segment 3 on 14MAR give a stay from the 10th
                // to the 14th.
                var checkoutDate = checkinDate.AddDays(1);
                var nextFlightSegment = airSegmentsData?.FirstOrDefault(x => x.Number == parameters.Segment + 1);
                var checkoutDateFromNextFlightSegment = nextFlightSegment?.Date ?? checkoutDate;
                // A next segment on the same day would make a zero-night stay, so checkout moves
                // to check-in plus one day, e.g. 10MAR and 10MAR give checkout on the 11th.
                if(checkoutDateFromNextFlightSegment.Equals(checkinDate))
                {
                    checkoutDateFromNextFlightSegment = checkoutDate;
                }

                parameters.CheckoutDate = checkoutDateFromNextFlightSegment;
                parameters.IsNextSegmentFlight = nextFlightSegment != null;
            }
        }

        /// <summary>
        /// Runs V**&lt;segment&gt; and looks for an EQP SVC cell that ends in TRN, TRS or BUS
        /// followed by spaces and '|'; a null reply counts as not train or bus.
        /// </summary>
        private bool IsTrainOrBusSegment(int segment)
        {
            var currentSegmentData = worldspanProvider.RunDirectCommand(string.Format("V**{0}", segment), true);
            var regex = new Regex(@"([^\|])?EQP\sSVC\s{0,}\|([^\|])+?(TRN|TRS|BUS)\s{1,}\|", RegexOptions.Compiled);
            return currentSegmentData != null && regex.IsMatch(currentSegmentData);
        }

        public List<string> GetMasterPlanCodesMappings(string masterPlanCode, string pccCode)
        {
            // Results are cached per PCC and master plan code.
            var cacheKey = pccCode + "*" + masterPlanCode;
            if (masterPlanCodeMappings.TryGetValue(cacheKey, out List<string> cachedValue))
            {
                return cachedValue;
            }

            List<string> mpcMappings = new List<string>();
            // Sends H/L3<pcc>*<masterPlanCode>; a null reply is parsed as empty text, so it yields
            // an empty list.
            var command = "H/L3" + pccCode + "*" + masterPlanCode;
            ProcessMasterPlanCodeContent(
                worldspanProvider.RunDirectCommand(command, true) ?? string.Empty,
                mpcMappings);

            // Exactly ten rows means the page may be full, so one more page is requested with
            // /NXT; only that single extra page is read.
            if (mpcMappings.Count == 10)
            {
                // 10 - max number of rows, can be a few pages
                // /NXT will bring more data if such data is present
                ProcessMasterPlanCodeContent(worldspanProvider.RunDirectCommand(command + "/NXT", true), mpcMappings);
            }

            masterPlanCodeMappings[cacheKey] = mpcMappings;
            return mpcMappings;
        }

        public string GetDefaultTableContent()
        {
            return DefaultTableData.GetDefaultTableContent();
        }

        private static void ProcessMasterPlanCodeContent(string mpcContent, List<string> result)
        {
            // Rows are separated by "-|"; a row that does not match MasterPlanCodeRowPattern adds
            // nothing.
            var mpcResponseRows = TextHelper.Split(mpcContent, "-|");

            foreach (var row in mpcResponseRows)
            {
                var match = MasterPlanCodeRowPattern.Match(row);

                if (match.Success)
                {
                    result.Add(match.Groups["planCode"].Value);
                }
            }
        }

        private static List<SegmentData> GetAirSegmentsData(string segmentsData)
        {
            // Matches a one- or two-digit segment number, a space or asterisk, seven characters, a
            // date such as 10MAR, two letters, and then two three-letter codes of which the second
            // becomes Code.
            var segmentPattern = new Regex(@"(?<Segment>[\d]{1,2})[\s*][a-zA-Z\s0-9]{7}\s{1,}(?<Date>\d{1,2}[a-zA-Z]{3})\s[a-zA-Z]{2}\s([a-zA-Z]{3})(?<Code>[a-zA-Z]{3})",
                RegexOptions.Compiled);
            // Null input or no matching line gives null rather than an empty list, and callers use
            // ?. for that reason.
            if (segmentsData == null)
            {
                return null;
            }

            var matches = segmentPattern.Matches(segmentsData);
            if (matches.Count == 0)
            {
                return null;
            }

            var result = matches.Cast<Match>()
                .Select(
                    match => new SegmentData
                    {
                        Number = int.Parse(match.Groups["Segment"].Value),
                        Date = DateTime.Parse(match.Groups["Date"].Value),
                        Code = match.Groups["Code"].Value
                    })
                .ToList();

            foreach (var r in result)
            {
                var date = r.Date;
                // A date earlier than yesterday is taken to fall in the next year: a date two days
                // ago moves one year ahead, while yesterday's date is kept.
                if (date < DateTime.Now.Date.AddDays(-1).Date)
                {
                    r.Date = r.Date.AddYears(1);
                }
            }

            return result;
        }

        private static SegmentData GetCarSegmentData(int segment, string segmentsData)
        {
            // The segment number is prefixed to the pattern, so only the requested CCR line
            // matches; a past date is moved to next year as for air segments.
            var segmentPattern = new Regex(string.Concat(segment, @"[\s*]{1,2}CCR\s[a-zA-Z\d]{2,3}\s[a-zA-Z\d]{2,4}\s(?<Code>[a-zA-Z]{3})\s(?<Date>\d{1,2}[a-zA-Z]{3})"),
                RegexOptions.Compiled);
            if (segmentsData == null)
            {
                return null;
            }

            var match = segmentPattern.Match(segmentsData);
            if (!match.Success)
            {
                return null;
            }

            // The same rule as for air segments applies: a date earlier than yesterday is moved
            // one year ahead.
            var date = DateTime.Parse(match.Groups["Date"].Value);
            if (date < DateTime.Now.Date.AddDays(-1).Date)
            {
                date = date.AddYears(1);
            }

            return new SegmentData
            {
                Number = segment,
                Date = date,
                Code = match.Groups["Code"].Value
            };
        }

        private void ProcessWorldspanLevel2Level3Files(ISearchParameters searchParameters)
        {
            // Each business file name from the PNR details is processed in list order, and later
            // files can only add codes that are not yet present.
            var pnrDetails = hotelBookingProvider.GetPnrDetails();
            var businessProfilesNames = pnrDetails.BusinessFileNames;
            foreach (var businessProfileName in businessProfilesNames)
            {
                ProcessBusinessFile(searchParameters, businessProfileName);
            }
        }

        private void ProcessPersonalFile(ISearchParameters searchParameters, string fileName)
        {
            var personalFile = worldspanProvider.GetPersonalFile(fileName);

            if (personalFile == null)
            {
                return;
            }

            ProcessFileWithCodes(searchParameters, personalFile);
        }

        private void ProcessBusinessFile(ISearchParameters searchParameters, string fileName)
        {
            var businessFile = worldspanProvider.GetBusinessFile(fileName);

            if (businessFile == null)
            {
                return;
            }

            ProcessFileWithCodes(searchParameters, businessFile);
        }

        /// <summary>
        /// A null agency file is skipped, so missing files leave the empty lists untouched.
        /// </summary>
        private void ProcessAgencyFile(ISearchParameters searchParameters)
        {
            var agencyFile = worldspanProvider.GetAgencyFile();

            if (agencyFile == null)
            {
                return;
            }

            ProcessFileWithCodes(searchParameters, agencyFile);
        }

        private void ProcessGrsFile(ISearchParameters searchParameters)
        {
            // The GRS file has its own layout, with labels between '|' and '#', so it goes through
            // ProcessGrsFileWithCodes rather than the client file line parser.
            var agencyFile = worldspanProvider.GetGrsFile();

            if (agencyFile == null)
            {
                return;
            }

            ProcessGrsFileWithCodes(searchParameters, agencyFile);
        }

        /// <summary>
        /// Builds a case-insensitive regex on each call and returns the named group of the first
        /// match only, or an empty string.
        /// </summary>
        private static string GetMatchOrEmpty(string input, string groupName, string pattern)
        {
            var regex = new Regex(pattern, RegexOptions.IgnoreCase);
            var match = regex.Match(input);
            return match.Success ? match.Groups[groupName].Value : string.Empty;
        }

        /// <summary>
        /// Returns the named group of every match with '|' replaced by a space; values that are
        /// blank after that are dropped.
        /// </summary>
        private static List<string> GetMatchedValues(string input, string groupName, string pattern)
        {
            var regex = new Regex(pattern, RegexOptions.IgnoreCase);
            var matches = regex.Matches(input);
            return
                matches.Cast<Match>()
                    .Select(
                        m => (m.Success ? m.Groups[groupName].Value : string.Empty).Replace(VerticalBar, Space))
                    .Where(s => !string.IsNullOrWhiteSpace(s))
                    .ToList();
        }

        private void ProcessGrsFileWithCodes(ISearchParameters searchParameters, string grsFileContents)
        {
            //"|GUEST CODES AND OTHER AFFILIATIONS-"
            var freqGuestDesc = GetMatchedValues(grsFileContents, "freqGuestDesc",
                                              "\\|\\s*(?<freqGuestDesc>FREQUENT GUEST DESCRIPTION\\/[A-Z\\/\\d|\\s]{1,})#");
            var freqGuestPref = GetMatchedValues(grsFileContents, "freqGuestPref",
                                              "\\|\\s*(?<freqGuestPref>FREQUENT GUEST PREF\\/[A-Z\\/\\d|\\s]{1,})#");
            var freqGuestPrefRestricted = GetMatchedValues(grsFileContents, "freqGuestPrefRestricted",
                                                           "\\|\\s*(?<freqGuestPrefRestricted>RESTRICTED FREQUENT GUEST PREF\\/[A-Z\\/\\d|\\s]{1,})#");

            // Only the first exclusive preference match is used; its bars become spaces before the
            // value is split on '/'.
            var exclPref = GetMatchOrEmpty(grsFileContents, "exclPref",
                                           "FENVATO EXCLUSIVE PREF\\/(?<exclPref>[A-Z\\/\\d|\\s]{1,})#").Replace(VerticalBar, Space);

            var hotelBrands = referencesProvider.Brands.SelectMany(x => x.Value).ToList();
            var frequentGuestPreferences = new List<IFrequentGuestPreference>();
            // A preference is dropped whole if any of its chains is longer than two characters and
            // contains a space; e.g. "HI" and "HILTON" pass, while "HOLIDAY INN" removes the
            // preference.
            var allFrequentGuestPreferences = freqGuestDesc.Select(line => FrequentGuestPreference.FromPreferenceLine(line, hotelBrands)).Where(pref => pref != null && pref.HotelChains.All(x => x.Length == 2 || !x.Contains(" ")));
            frequentGuestPreferences.AddRange(allFrequentGuestPreferences);
            var nonRestrictedFrequentGuestPreferences = freqGuestPref.Select(line => FrequentGuestPreference.FromPreferenceLine(line, hotelBrands)).Where(pref => pref != null && pref.HotelChains.All(x => x.Length == 2 || !x.Contains(" ")));
            frequentGuestPreferences.AddRange(nonRestrictedFrequentGuestPreferences);
            var restrictedFrequentGuestPreferences = freqGuestPrefRestricted.Select(line => FrequentGuestPreference.FromPreferenceLine(line, hotelBrands)).Where(pref => pref != null && pref.HotelChains.All(x => x.Length == 2 || !x.Contains(" ")));
            frequentGuestPreferences.AddRange(restrictedFrequentGuestPreferences);
            
            // Merging is skipped when the GRS file yielded nothing, so the existing list object is
            // kept.
            if (frequentGuestPreferences.Count > 0)
            {
                searchParameters.FrequentGuestPreferences = MergeFrequentGuestPreferences(
                    searchParameters.FrequentGuestPreferences, frequentGuestPreferences);
            }

            //Parse Fenvato Exclusive
            var exclusivePrefs = exclPref.Split('/').Where(el => !string.IsNullOrWhiteSpace(el)).ToList();
            // Each exclusive code is trimmed, and trimmed codes of six characters are flagged as
            // master codes; codes already present from earlier files are not replaced.
            searchParameters.FenvatoExclusiveCodes = UniqueUnion(searchParameters.FenvatoExclusiveCodes,
                exclusivePrefs.Select(el => new RateAccessCode
                {
                    Code = el.Trim(),
                    IsMasterCode = el.Trim().Length == ValidMasterRateAccessCodeLength,
                    Source = RateAccessCodeSource.BusinessFile
                }));
        }

        private void ProcessFileWithCodes(ISearchParameters searchParameters, string fileContents)
        {
            // The HOTEL PREF codes go through the other rates service, which yields both the
            // negotiated list and the other rate list from the same input.
            var hotelPrefs = ParseCodesFromClientFile(fileContents, HotelPrefLinePattern).Select(el => el.Code).ToList();

            //Parse Negotiated codes
            searchParameters.NegotiatedCodes = UniqueUnion(
                searchParameters.NegotiatedCodes,
                otherRatesService.GetNegotiatedCodesOnlyList(hotelPrefs)
                    .Select(el => new RateAccessCode
                    {
                        Code = el,
                        IsMasterCode = el.Length == ValidMasterRateAccessCodeLength,
                        Source = RateAccessCodeSource.BusinessFile
                    }));

            //Parse OtherRates
            searchParameters.OtherCodes = UniqueUnion(
                searchParameters.OtherCodes,
                otherRatesService.GetOtherRateCodesList(hotelPrefs)
                    .Select(el => new RateAccessCode
                    {
                        Code = el,
                        Source = RateAccessCodeSource.BusinessFile
                    }));

            //Parse Consortium Pref
            searchParameters.ConsortiumCodes = UniqueUnion(
                searchParameters.ConsortiumCodes,
                ParseCodesFromClientFile(fileContents, ConsortiaPrefLinePattern));

            // Parse Frequent Guest Pref 
            searchParameters.FrequentGuestPreferences = MergeFrequentGuestPreferences(
                searchParameters.FrequentGuestPreferences,
                ParseFrequentGuestPreferencesFromClientFile(fileContents));

            // Parse Fenvato Exclusive 
            var fenvatoExclusiveCodes =
                ParseCodesFromClientFile(fileContents, FenvatoExclusivePrefLinePattern);
            searchParameters.FenvatoExclusiveCodes = UniqueUnion(
                searchParameters.FenvatoExclusiveCodes,
                fenvatoExclusiveCodes);
        }

        private List<IFrequentGuestPreference> ParseFrequentGuestPreferencesFromClientFile(string clientFile)
        {
            // Each matched line is rebuilt as "<label>/<group 4>" so FromPreferenceLine sees one
            // format for all three labels; Union also removes identical rebuilt lines.
            var allPrefs = ParseLinesFromClientFile(clientFile, FrequentGuestPrefLinePattern)
                .Select(x => FrequentGuestPrefLinePattern.Match(x).Groups[4].Value).Select(x => "FREQUENT GUEST PREF/" + x)
                .Union(ParseLinesFromClientFile(clientFile, FrequentGuestDescriptionLinePattern)
                    .Select(x => FrequentGuestDescriptionLinePattern.Match(x).Groups[4].Value).Select(x => "FREQUENT GUEST DESCRIPTION/" + x))
                .Union(ParseLinesFromClientFile(clientFile, FrequentGuestPrefRestrictedLinePattern)
                    .Select(x => FrequentGuestPrefRestrictedLinePattern.Match(x).Groups[4].Value).Select(x => "RESTRICTED FREQUENT GUEST PREF/" + x));


            var allBrandsInfos = referencesProvider.Brands.SelectMany(x => x.Value).ToList();

            // Lines FromPreferenceLine cannot turn into a preference, returned as null, are left
            // out.
            return allPrefs.Select(line => FrequentGuestPreference.FromPreferenceLine(line, allBrandsInfos)).Where(pref => pref != null).Cast<IFrequentGuestPreference>().ToList();
        }

        /// <summary>
        /// Groups preferences by RateAccessCode; those without one are kept as they are, and for
        /// each code the first preference absorbs the hotel chains of the others, e.g. X:[HI] and
        /// X:[HI, MC] become one X:[HI, MC].
        /// </summary>
        private static List<IFrequentGuestPreference> MergeFrequentGuestPreferences(
            List<IFrequentGuestPreference> preferences,
            List<IFrequentGuestPreference> anotherPreferences)
        {
            var all = new List<IFrequentGuestPreference>();
            if (preferences != null)
            {
                all.AddRange(preferences);
            }

            if (anotherPreferences != null)
            {
                all.AddRange(anotherPreferences);
            }

            // Distinct uses the default equality of the RateAccessCode value, and the first-seen
            // order of codes sets the result order.
            var uniqueRateAccessCodes = all.Select(el => el.RateAccessCode).Distinct().ToList();

            var result = new List<IFrequentGuestPreference>();

            foreach (var uniqueRac in uniqueRateAccessCodes)
            {
                var prefsWithCurrentRac = all.Where(el => el.RateAccessCode == uniqueRac).ToList();

                if (uniqueRac == null)
                {
                    result.AddRange(prefsWithCurrentRac);
                    continue;
                }

                // The first preference object itself is changed and reused, so the chains of
                // preferences passed in are modified in place.
                var pref = prefsWithCurrentRac.FirstOrDefault();
                if (pref != null)
                {
                    if (pref.HotelChains == null)
                    {
                        pref.HotelChains = new List<string>();
                    }

                    for (var i = 1; i < prefsWithCurrentRac.Count; i++)
                    {
                        if (prefsWithCurrentRac[i].HotelChains != null)
                        {
                            pref.HotelChains.AddRange(prefsWithCurrentRac[i].HotelChains);
                        }
                    }

                    // Chains repeated across merged preferences are reduced to one entry each, in
                    // first-seen order.
                    pref.HotelChains = pref.HotelChains?.Distinct().ToList();
                    result.Add(pref);
                }
            }

            return result;
        }

        /// <summary>
        /// Splits group 4 of each matching line on '/', removes spaces inside each part and flags
        /// six-character codes as master; e.g. "ABC/ DEF 123/" yields "ABC" and "DEF123", the
        /// second a master code.
        /// </summary>
        private static List<RateAccessCode> ParseCodesFromClientFile(string clientFile,
            Regex pattern)
        {
            var linesFromClientFile = ParseLinesFromClientFile(clientFile, pattern);
            if (linesFromClientFile != null)
            {
                var result = linesFromClientFile.Select(line =>
                {
                    var codesFromLine = pattern.Match(line).Groups[4].Value;

                    return string.IsNullOrWhiteSpace(codesFromLine)
                        ? new List<RateAccessCode>()
                        : codesFromLine.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)
                            .Select(el =>
                            {
                                var normalizedValue = el.Replace(" ", string.Empty);
                                return new RateAccessCode
                                           {
                                               Code = normalizedValue,
                                               IsMasterCode = normalizedValue.Length == ValidMasterRateAccessCodeLength,

                                               //If get data from worldspan
                                               Source = RateAccessCodeSource.BusinessFile
                                           };
                            }).ToList();
                });

                var allRacs = new List<RateAccessCode>();
                foreach (var racsList in result)
                {
                    allRacs.AddRange(racsList);
                }

                // When several lines give the same code, only its first occurrence is kept.
                return allRacs.DistinctBy(el => el.Code).ToList();
            }
            return new List<RateAccessCode>();
        }

        private static List<string> ParseLinesFromClientFile(string clientFile, Regex pattern)
        {
            // The editing marker is checked before any line is read, so one marker anywhere
            // rejects the whole file.
            if (clientFile.Contains(WorldfileEditingIwfModeSign))
            {
                throw new ParseException("FINISH OR IGNORE WORLD FILE AND RESUBMIT SEARCH REQUEST");
            }

            // Lines are split on '|', kept only if the pattern matches, then trimmed with every
            // '#' removed.
            return clientFile.Split(VerticalBar)
                    .Where(clientFileLine => !string.IsNullOrEmpty(clientFileLine) && pattern.IsMatch(clientFileLine))
                    .Select(x => x.Trim().Replace(ClientFileIgnoreEndLineChar.ToString(), string.Empty))
                    .ToList();
        }

        /// <summary>
        /// Keeps the order of the initial codes and appends new ones whose Code string is not yet
        /// present; because the list grows during the loop, duplicates inside toUnion are filtered
        /// too, e.g. [A] plus [B, A, B] gives [A, B].
        /// </summary>
        private static List<IRateAccessCode> UniqueUnion(IEnumerable<IRateAccessCode> initial, IEnumerable<IRateAccessCode> toUnion)
        {
            // Create union of WorldSpan data and RAC from config
            var initialList = initial.ToList();

            foreach (var rateAccessCode in toUnion)
            {
                if (initialList.All(el => el.Code != rateAccessCode.Code))
                {
                    initialList.Add(rateAccessCode);
                }
            }

            return initialList;
        }
    }
}
