/*
 * Checks the parsing of hotel terminal entries into search parameters, together with the helpers
 * that go with it. The helpers pull plan codes and unsupported modifiers out of an entry, read
 * interactive word files into booking preferences, and sort HA entries into types. Three small
 * nested classes stand in for the parser's collaborators. They supply fixed defaults, a terminal
 * whose file displays all come back empty, and a modifier mapper whose output can be recognised.
 * The mapper's marks let the assertions tell the values the parser read from the entry apart from
 * the values the mapper produced.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Pnr;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Hub;
using Fenvato.Core.Services.SearchParser.Exceptions;
using Fenvato.Core.Services.SearchParser.Worldspan;
using Xunit;

namespace Fenvato.Tests.Core
{
    public class HotelSearchParser1PTests
    {
        /// <summary>The defaults a populator hands the parser; the mapper passes codes through.</summary>
        private class Populator : ISearchParametersPopulator
        {
            public IDefaultTableData DefaultTableData => null;
            /// <summary>
            /// The starting parameters hold an empty address and one adult; the parser then
            /// overwrites them from the entry, so NP-2 changes the adult count to 2.
            /// </summary>
            public ISearchParameters PopulateSearchParameters() => new SearchParameters { HotelAddressParameters = new AddressParameters(), NumberOfAdults = 1 };
            public void PopulateGeoCoordinates(ISearchParameters searchParameters) { }
            public DecodedReferencePoint DecodeReferencePointCode(string refPointCode) => new DecodedReferencePoint();
            public void PopulateParametersBySegment(ISearchParameters parameters, bool isAirport) { }
            public List<string> GetMasterPlanCodesMappings(string masterPlanCode, string pccCode) => new List<string>();
            public string GetDefaultTableContent() => string.Empty;
        }

        /// <summary>The terminal: each file display has no entries to show.</summary>
        private class Terminal : IWorldSpanCommandProvider
        {
            public ProviderType ProviderType => ProviderType.Worldspan;
            public string RunDirectCommand(string commandText, bool useCommandCache = true) => "DISPLAY INDEX NOT FOUND";
            public AgentData1P GetCurrentAgentData() => null;
            public string GetAgencyFile() => null;
            public string GetGrsFile() => null;
            public string GetBusinessFile(string name) => null;
            public string GetPersonalFile(string name) => null;
            public GeoCoordinates GetGeoCoordinatesByCode(bool isAirport, string code) => null;
            public bool CheckProviderAccessibility() => true;
        }

        private class Mapper : IWorldspanModifiersMapper
        {
            /// <summary>
            /// Prefixing each rate category code with X lets the tests see that P- codes went
            /// through the mapper: P-GOV comes back as XGOV.
            /// </summary>
            public IEnumerable<string> MapRateCategoryCodes(IEnumerable<string> worldspanRcCodes) => worldspanRcCodes.Select(c => "X" + c);
            /// <summary>
            /// Amenity codes are appended unchanged to the parameters the caller passes in, which
            /// are then returned.
            /// </summary>
            public IAmenityParameters MapAmenityCodes(IEnumerable<string> codes, IAmenityParameters parameters) { parameters.HotelAmenities.AddRange(codes); return parameters; }
            public IAmenityParameters MapBeddingTypeToAmenityCodes(IEnumerable<string> codes, IAmenityParameters parameters) => parameters;
        }

        [Fact]
        public void An_hl_entry_becomes_search_parameters()
        {
            // The third collaborator is passed as null; the HL entry parsed here does not need it.
            var parser = new HotelSearchParser1P(new Populator(), new Mapper(), null);

            // The city follows HL; NP- gives the adults, C- lists chains separated by dashes, PC-
            // gives negotiated codes, P- gives other codes through the mapper, E- gives the
            // currency and AM- gives amenities.
            var parameters = parser.ParseCommand("HLLON/NP-2/C-HI-MC/PC-ABC/P-GOV/E-EUR/AM-POOL");

            Assert.Equal("LON", parameters.HotelAddressParameters.CityCode);
            Assert.Equal(2, parameters.NumberOfAdults);
            Assert.Equal(new[] { "HI", "MC" }, parameters.ChainCodesForSearch);
            Assert.Equal("ABC", parameters.NegotiatedCodes.Single().Code);
            Assert.Equal("XGOV", parameters.OtherCodes.Single().Code);
            Assert.Equal("EUR", parameters.Currency);
            Assert.Contains("POOL", parameters.AmenityParameters.HotelAmenities);
            // The parameters also keep the raw entry exactly as it was typed.
            Assert.Equal("HLLON/NP-2/C-HI-MC/PC-ABC/P-GOV/E-EUR/AM-POOL", parameters.TerminalEntry);
        }

        [Fact]
        public void A_malformed_number_of_people_is_refused()
        {
            var parser = new HotelSearchParser1P(new Populator(), new Mapper(), null);

            // A people count that is not digits raises ParseException instead of leaving the
            // default count in place.
            Assert.Throws<ParseException>(() => parser.ParseCommand("HLLON/NP-TWO"));
        }

        [Fact]
        public void Plan_codes_and_unsupported_modifiers_are_taken_from_the_entry()
        {
            // Only the PC- and P- modifiers are returned, each with its leading slash and in entry
            // order; the city and NP- parts are left out.
            Assert.Equal("/PC-ABC/P-GOV", HotelSearchParser1P.GetPlanCodesAndCategoriesPart("HLLON/NP-2/PC-ABC/P-GOV"));

            var parameters = new SearchParameters();
            // The warning is written into the parameters passed in and names only the modifier the
            // parser does not support.
            HotelSearchParser1P.UpdateWorldspanUnsupportedModifiersMessage(parameters, "HLLON/NP-2/XYZ-1");
            Assert.Equal("UNSUPPORTED PARAMETER(S):/XYZ-1", parameters.SearchParametersWarning);
        }

        [Fact]
        public void Iwf_data_is_read_for_a_pnr_with_only_a_personal_file()
        {
            var parser = new WorldspanIwfParser(new Terminal());
            // The PNR has interactive word files, no business files and one personal file.
            var pnr = new PnrDetails { HasInteractiveWordFiles = true, BusinessFileNames = new List<string>(), PersonalFileNames = new List<string> { "SMITH" } };
            var search = new SearchParameters { HotelAddressParameters = new AddressParameters { CityCode = "LON" } };

            // The call reports true even though every file display from the stub terminal is the
            // not-found text.
            Assert.True(parser.ParseIwfIntoBookingPreferences(new BookingPreferences(), pnr, new HotelIdentifier("HI", "12345"), "LON", search));
        }

        [Fact]
        public void A_currency_change_ha_entry_gives_line_and_currency()
        {
            var haParser = new WorldspanHaParser(new Populator(), new Mapper());

            // A line number followed by an E- currency modifier is classed as a currency change.
            Assert.Equal(HaCommandParsedType.CurrencyChange, haParser.GetPreliminaryHaCommandType("HA3/E-USD"));
            // The parsed pair holds the line number as Item1 (3 here) and the currency code as
            // Item2.
            Assert.Equal(3, haParser.ParseCurrencyChangeHaCommand("HA3/E-USD").Item1);
            Assert.Equal("USD", haParser.ParseCurrencyChangeHaCommand("HA3/E-USD").Item2);
        }
    }
}
