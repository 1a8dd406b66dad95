using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Core.Interfaces.Hub;

namespace Fenvato.Core.Services.SearchParser.Worldspan
{
    /// <summary>
    /// The agency's hotel default table on Worldspan, read with the "HDR" entry. The reply holds
    /// one "NAME-VALUE" item per line (lines separated by "|"), e.g. "NBR OF PEOPLE-2",
    /// "CHAINS-HH/MC", "RCC-AAA/ABC", "DISTANCE-10", "DIST CITY CENTER-5", "DIST AIRPORT-15",
    /// "UNITS-KM", "NBR OF NIGHTS-1", "BOOKING SOURCE-12345678", "MASK CD-Y".
    /// </summary>
    public class DefaultTableData1P : IDefaultTableData
    {
        public const string DefaultTableCommand = "HDR";

        private static readonly Regex ItemPattern = new Regex(@"^\s*(?<name>[A-Z ]+?)\s*-\s*(?<value>.*?)\s*$", RegexOptions.Compiled);

        private readonly IWorldSpanCommandProvider commandProvider;
        private string content;
        private Dictionary<string, string> items = new Dictionary<string, string>();

        public DefaultTableData1P(IWorldSpanCommandProvider commandProvider)
        {
            this.commandProvider = commandProvider;
        }

        public int? NumberOfPeople => Number("NBR OF PEOPLE");
        public List<string> Chains => List("CHAINS");
        public List<string> Rccs => List("RCC");
        public int? Distance => Number("DISTANCE");
        public int? DistanceFromCityCenter => Number("DIST CITY CENTER");
        public int? DistanceFromAirport => Number("DIST AIRPORT");
        public bool? UseKilometers { get; set; }
        public int? NumberOfNights => Number("NBR OF NIGHTS");
        public string BookingSource { get; set; }
        public bool MaskCorporateDiscountValue { get; set; }

        /// <summary>
        /// The table as the terminal gave it at the last load; it is loaded on first use.
        /// </summary>
        public string GetDefaultTableContent()
        {
            if (content == null)
            {
                Reload();
            }

            return content;
        }

        /// <summary>
        /// Reads the table again from the terminal; without a terminal the table is empty.
        /// </summary>
        public void Reload()
        {
            content = commandProvider?.RunDirectCommand(DefaultTableCommand, false) ?? string.Empty;
            items = content.Split(new[] { '|', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => ItemPattern.Match(line.ToUpperInvariant()))
                .Where(m => m.Success)
                .GroupBy(m => m.Groups["name"].Value)
                .ToDictionary(g => g.Key, g => g.First().Groups["value"].Value);

            var units = Text("UNITS");
            UseKilometers = units == null ? (bool?)null : units == "KM";
            BookingSource = Text("BOOKING SOURCE");
            MaskCorporateDiscountValue = Text("MASK CD") == "Y";
        }

        private string Text(string name)
        {
            if (content == null)
            {
                Reload();
            }

            return items.TryGetValue(name, out var value) && value.Length > 0 ? value : null;
        }

        private int? Number(string name) => int.TryParse(Text(name), out var value) ? value : (int?)null;

        private List<string> List(string name) =>
            Text(name)?.Split('/').Select(v => v.Trim()).Where(v => v.Length > 0).ToList() ?? new List<string>();
    }
}
