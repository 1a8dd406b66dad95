/*
 * Turns a Worldspan hotel entry into search parameters in a fixed order. ParseCommand tokenizes
 * the entry, takes default parameters from the populator and stores the raw entry. It then applies
 * the main part, which only HL uses for a city code and optional dates. The modifiers follow in
 * entry order, so a modifier overrides a default or a main-part value it shares. UpdateParameters
 * applies only the modifiers to parameters already held. A ParseException from a later modifier
 * leaves any earlier changes in place.
 */
namespace Fenvato.Core.Services.SearchParser.Worldspan
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Fenvato.Core.Domain;
    using Fenvato.Core.Interfaces;
    using Fenvato.Core.Services.SearchParser.Exceptions;

    /// <summary>
    /// Parses the Worldspan hotel search entries (HL, HLP-, HA, HAP-) into search parameters:
    /// the populator supplies the defaults, then the main part and the modifiers are applied.
    /// </summary>
    public class HotelSearchParser1P : IHotelSearchParser
    {
        /// <summary>
        /// Prefix of the warning text; the unsupported modifiers are appended straight after the
        /// colon.
        /// </summary>
        private const string UnsupportedParametersMessage = "UNSUPPORTED PARAMETER(S):";

        /// <summary>
        /// A city or airport code at the start of the main part; the rest is a date.
        /// </summary>
        private static readonly Regex LocationMainPartRegex = new Regex("^(?<location>[A-Z]{3})(?<rest>.*)$", RegexOptions.Compiled);

        private readonly ISearchParametersPopulator searchParametersPopulator;
        private readonly IWorldspanModifiersMapper worldspanModifiersMapper;
        private readonly ILoggingService loggingService;
        /// <summary>
        /// One date parser per search parser, used by every call on this instance.
        /// </summary>
        private readonly DateParserHelper1P dateParser = new DateParserHelper1P();

        public HotelSearchParser1P(ISearchParametersPopulator searchParametersPopulator, IWorldspanModifiersMapper worldspanModifiersMapper, ILoggingService loggingService)
        {
            this.searchParametersPopulator = searchParametersPopulator;
            this.worldspanModifiersMapper = worldspanModifiersMapper;
            this.loggingService = loggingService;
        }

        /// <summary>
        /// Parses the entry into new search parameters. Throws ParseException for an entry that
        /// is not a supported search or has a malformed modifier.
        /// </summary>
        public ISearchParameters ParseCommand(string command)
        {
            // Logging is optional; with no logging service the entry is simply not logged.
            this.loggingService?.LogInfo(string.Format("Command: {0}", command));

            var tokenizedCommand = CommandTokenizer1P.TokenizeCommand(command);
            // Defaults come first, so anything the entry sets replaces them.
            var searchParameters = this.searchParametersPopulator.PopulateSearchParameters();
            searchParameters.TerminalEntry = command;

            ApplyMainPart(tokenizedCommand, searchParameters);
            ApplyModifiers(tokenizedCommand, searchParameters);
            return searchParameters;
        }

        /// <summary>
        /// Applies the modifiers of the entry to parameters already held.
        /// </summary>
        public void UpdateParameters(ISearchParameters searchParameters, string command)
        {
            // No defaults are loaded, the main part is ignored and TerminalEntry keeps its earlier
            // value, so only what the modifiers touch changes.
            ApplyModifiers(CommandTokenizer1P.TokenizeCommand(command), searchParameters);
        }

        /// <summary>
        /// The rate access code and rate category modifiers of the entry ("/PC-..." and "/P-..."),
        /// to carry them into another search entry; empty when there are none.
        /// </summary>
        public static string GetPlanCodesAndCategoriesPart(string terminalEntry)
        {
            if (string.IsNullOrEmpty(terminalEntry))
            {
                return string.Empty;
            }

            // Skip(1) drops the command and main part before the first slash. For example,
            // "HLLON/PC-ABC/N2/P-GOV" yields "PC-ABC" and "P-GOV", kept in entry order.
            var parts = terminalEntry.Split('/').Skip(1)
                .Where(m => m.StartsWith("PC-") || m.StartsWith("P-"));
            // Gives "/PC-ABC/P-GOV" for that example, ready to append to another entry as it
            // stands.
            return string.Concat(parts.Select(p => "/" + p));
        }

        /// <summary>
        /// Puts the entry's modifiers that the search does not support into the search
        /// parameters' warning, as "UNSUPPORTED PARAMETER(S):/X/Y"; no unsupported modifier leaves
        /// the warning as it is.
        /// </summary>
        public static void UpdateWorldspanUnsupportedModifiersMessage(ISearchParameters searchParameters, string terminalEntry)
        {
            if (searchParameters == null || string.IsNullOrEmpty(terminalEntry))
            {
                return;
            }

            var unsupported = CommandTokenizer1P.TokenizeCommand(terminalEntry).UnsupportedModifiers;
            if (unsupported.Count == 0)
            {
                return;
            }

            // Writes a key without a value as "/X" and a key with one as "/Y-5". Any earlier
            // warning is replaced, not added to.
            var list = string.Concat(unsupported.Select(m => "/" + m.Key + (string.IsNullOrEmpty(m.Value) ? string.Empty : "-" + m.Value)));
            searchParameters.SearchParametersWarning = UnsupportedParametersMessage + list;
        }

        private void ApplyMainPart(TokenizedCommand tokenizedCommand, ISearchParameters searchParameters)
        {
            // HA and HAP- work on the hotel list already shown, so only HL has a location.
            if (tokenizedCommand.Command != "HL" || string.IsNullOrEmpty(tokenizedCommand.MainPart))
            {
                return;
            }

            // The city code sets the address parameters; any further text in the main part goes to
            // the date parser.
            var match = LocationMainPartRegex.Match(tokenizedCommand.MainPart);
            if (!match.Success)
            {
                // Only an HL entry with a main part reaches this point, so an HL main part without
                // a leading three-letter code fails the whole parse.
                throw new ParseException("CITY OR AIRPORT CODE REQUIRED");
            }

            if (searchParameters.HotelAddressParameters == null)
            {
                searchParameters.HotelAddressParameters = new AddressParameters();
            }

            searchParameters.HotelAddressParameters.CityCode = match.Groups["location"].Value;
            searchParameters.HasOriginal3LettersCityCode = true;
            var rest = match.Groups["rest"].Value;
            if (!string.IsNullOrEmpty(rest))
            {
                // Dates from the main part count as entered by the user, but only when the rest is
                // present; a bare code keeps the default dates and their automatic flag.
                this.dateParser.ParseDateMainPart(rest, searchParameters, this.searchParametersPopulator.DefaultTableData);
                searchParameters.DatesAutomaticallyGenerated = false;
            }
        }

        private void ApplyModifiers(TokenizedCommand tokenizedCommand, ISearchParameters searchParameters)
        {
            foreach (var modifier in tokenizedCommand.Modifiers)
            {
                // A modifier without a value becomes an empty string, so the number and code
                // helpers never get null.
                var value = modifier.Value ?? string.Empty;
                switch (modifier.Key)
                {
                    case SearchModifierType.Date:
                        // Dates are read against the Segment value held at this moment, so a
                        // segment modifier earlier in the entry changes how a later date modifier
                        // is read.
                        this.dateParser.ParseDateArguments(value, searchParameters, searchParameters.Segment, this.searchParametersPopulator.DefaultTableData);
                        searchParameters.DatesAutomaticallyGenerated = false;
                        break;
                    case SearchModifierType.NumberOfPeople:
                        searchParameters.NumberOfAdults = ParseNumber(value, modifier.Key);
                        searchParameters.NumberOfAdultsAutomaticallyGenerated = false;
                        break;
                    case SearchModifierType.Segment:
                        searchParameters.Segment = ParseNumber(value, modifier.Key);
                        // After the segment number changes, the populator fills the parameters
                        // tied to that segment.
                        this.searchParametersPopulator.PopulateParametersBySegment(searchParameters, false);
                        break;
                    case SearchModifierType.Chains:
                        // Replaces any chain list from the defaults or an earlier chains modifier.
                        searchParameters.ChainCodesForSearch = SplitCodes(value);
                        break;
                    case SearchModifierType.HotelName:
                        searchParameters.PropertyNamesForSearch = new List<string> { value.Trim() };
                        break;
                    case SearchModifierType.PropertyCodes:
                        // Each code is split after its second character, so "AB1234" becomes
                        // identifier ("AB", "1234").
                        searchParameters.SearchPropertyIdentifiers = SplitCodes(value)
                            .Select(code => (IHotelIdentifier)new HotelIdentifier(code.Substring(0, 2), code.Substring(2)))
                            .ToList();
                        break;
                    case SearchModifierType.Currency:
                        searchParameters.Currency = value;
                        break;
                    case SearchModifierType.MaximumRate:
                        searchParameters.MaximumRateValue = ParseNumber(value, modifier.Key);
                        break;
                    case SearchModifierType.RateAccessCode:
                        // Rate access codes add to those already held rather than replace them;
                        // see AddCodes.
                        searchParameters.NegotiatedCodes = AddCodes(searchParameters.NegotiatedCodes, SplitCodes(value));
                        break;
                    case SearchModifierType.RateCategoryCode:
                        // Rate category codes go through the mapper first and are then added to
                        // OtherCodes in the same way.
                        var categories = this.worldspanModifiersMapper.MapRateCategoryCodes(SplitCodes(value));
                        searchParameters.OtherCodes = AddCodes(searchParameters.OtherCodes, categories);
                        break;
                    case SearchModifierType.Amenities:
                        // The amenity and bed-type modifiers both start from the amenity
                        // parameters already held, so each one receives what any earlier amenity
                        // modifier produced.
                        searchParameters.AmenityParameters = this.worldspanModifiersMapper.MapAmenityCodes(SplitCodes(value), searchParameters.AmenityParameters ?? new AmenityParameters());
                        break;
                    case SearchModifierType.BedTypes:
                        searchParameters.AmenityParameters = this.worldspanModifiersMapper.MapBeddingTypeToAmenityCodes(SplitCodes(value), searchParameters.AmenityParameters ?? new AmenityParameters());
                        break;
                    case SearchModifierType.Distance:
                        // The distance and unit modifiers share one distance object, created on
                        // first use, so their order in the entry does not matter.
                        GetDistanceParameters(searchParameters).MaxDistance = ParseNumber(value, modifier.Key);
                        break;
                    case SearchModifierType.UseKilometers:
                        GetDistanceParameters(searchParameters).UseKilometers = true;
                        break;
                    case SearchModifierType.Availability:
                        searchParameters.OnlyAvailable = true;
                        break;
                    case SearchModifierType.PostalCode:
                        // The postal code and address modifiers share the address object that HL's
                        // city code also fills.
                        GetAddressParameters(searchParameters).PostalCode = value;
                        break;
                    case SearchModifierType.Address:
                        var address = GetAddressParameters(searchParameters);
                        address.AddressLine = value;
                        address.IsAddressDefined = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Accepts any value int.TryParse accepts, with no range check; "0" and "-2" pass. A value
        /// such as "3A", or an empty one, throws a ParseException naming the modifier, for example
        /// "INVALID NUMBEROFPEOPLE VALUE".
        /// </summary>
        private static int ParseNumber(string value, SearchModifierType modifierType)
        {
            if (!int.TryParse(value, out var number))
            {
                throw new ParseException(string.Format("INVALID {0} VALUE", modifierType.ToString().ToUpperInvariant()));
            }

            return number;
        }

        private static List<string> SplitCodes(string value)
        {
            // Both '-' and '+' separate codes and empty pieces are dropped. "AB-CD+EF" gives AB,
            // CD, EF; an empty value or "--" gives an empty list.
            return value.Split(new[] { '-', '+' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Trim()).ToList();
        }

        /// <summary>
        /// Adds the codes entered in the command to the list, once each.
        /// </summary>
        private static List<IRateAccessCode> AddCodes(List<IRateAccessCode> codes, IEnumerable<string> newCodes)
        {
            // A list already held is extended in place, not copied.
            var result = codes ?? new List<IRateAccessCode>();
            // The All check runs as each code is taken, so a code repeated in the same entry is
            // added once: "A-A" adds one A. The comparison is exact and case-sensitive.
            foreach (var code in newCodes.Where(c => result.All(r => r.Code != c)))
            {
                result.Add(new RateAccessCode(code, RateAccessCodeSource.Command, false));
            }

            return result;
        }

        private static IDistanceParameters GetDistanceParameters(ISearchParameters searchParameters)
        {
            // Creates and stores the object on first use, so later modifiers in the same entry add
            // to the same instance.
            return searchParameters.DistanceParameters ?? (searchParameters.DistanceParameters = new DistanceParameters());
        }

        private static IAddressParameters GetAddressParameters(ISearchParameters searchParameters)
        {
            return searchParameters.HotelAddressParameters ?? (searchParameters.HotelAddressParameters = new AddressParameters());
        }
    }
}
