using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// The GDS rate categories ("other rates"): each known by its three-letter code, its one-letter
    /// code and its numbered code (e.g. "COR", "C", "C02"). Codes that are no rate category are
    /// negotiated rate access codes.
    /// </summary>
    public class OtherRatesService : IOtherRatesService
    {
        public static readonly RateCategory AllRateCategory = new RateCategory("ALL", "Z", null, "All Rates");

        private static readonly List<RateCategory> Categories = new List<RateCategory>
        {
            new RateCategory("ASC", "A", "A09", "Association"),
            new RateCategory("CLB", "B", "B14", "Club"),
            new RateCategory("COR", "C", "C02", "Corporate"),
            new RateCategory("FMP", "F", "F08", "Family Plan"),
            new RateCategory("GOV", "G", "G03", "Government"),
            new RateCategory("TVL", "I", "I13", "Travel Industry"),
            new RateCategory("SPL", "L", "L11", "Special"),
            new RateCategory("MIL", "M", "M04", "Military"),
            new RateCategory("PKG", "P", "P05", "Package"),
            new RateCategory("RAC", "R", "R01", "Rack"),
            new RateCategory("SEN", "S", "S06", "Senior"),
            new RateCategory("TUR", "T", "T10", "Tour"),
            new RateCategory("CNV", "V", "V12", "Convention"),
            new RateCategory("WKD", "W", "W07", "Weekend"),
            AllRateCategory
        };

        /// <summary>
        /// The three-letter codes of the given codes that are rate categories, once each.
        /// </summary>
        public static List<string> GetOtherRateThreeLetterCodes(IList<string> codes)
        {
            return Find(codes).Select(c => c.RateCode).Distinct().ToList();
        }

        /// <summary>
        /// The one-letter codes of the given codes that are rate categories, once each.
        /// </summary>
        public static List<string> GetOtherRateShortCodes(IList<string> codes)
        {
            return Find(codes).Select(c => c.ShortCode).Distinct().ToList();
        }

        public List<string> GetNegotiatedCodesOnlyList(IList<string> codes)
        {
            return (codes ?? new List<string>()).Where(c => Find(c) == null).ToList();
        }

        public List<string> GetOtherRateCodesList(IList<string> codes)
        {
            return GetOtherRateThreeLetterCodes(codes);
        }

        public string GetRateCategoryName(string categoryCode)
        {
            return Find(categoryCode)?.Name;
        }

        private static IEnumerable<RateCategory> Find(IList<string> codes)
        {
            return (codes ?? new List<string>()).Select(Find).Where(c => c != null);
        }

        private static RateCategory Find(string code)
        {
            var value = code?.Trim();
            return Categories.FirstOrDefault(c =>
                string.Equals(c.RateCode, value, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(c.ShortCode, value, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(c.NumberedCode, value, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// One rate category.
        /// </summary>
        public class RateCategory
        {
            public RateCategory(string rateCode, string shortCode, string numberedCode, string name)
            {
                RateCode = rateCode;
                ShortCode = shortCode;
                NumberedCode = numberedCode;
                Name = name;
            }

            public string RateCode { get; }
            public string ShortCode { get; }
            public string NumberedCode { get; }
            public string Name { get; }
        }
    }
}
