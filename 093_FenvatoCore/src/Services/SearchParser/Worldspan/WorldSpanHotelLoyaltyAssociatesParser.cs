/*
 * Builds a map from two-character brand code to that brand's loyalty chain codes, read from a
 * hotel loyalty associates display. The text between the HOTEL LOYALTY ASSOCIATES header and the
 * TOTAL ASSOCIATES footer is scanned brand by brand. For each brand, the codes after "LOYALTY
 * CODES - " are split into separate entries. Null comes back for null or empty input, or when the
 * header and footer don't match.
 */
namespace Fenvato.Core.Services.SearchParser.Worldspan
{
    using Domain;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    public static class WorldSpanHotelLoyaltyAssociatesParser
    {
        private static readonly Regex RegexCommon = new Regex("^(.{1,}\\s{1,}HOTEL LOYALTY ASSOCIATES\\|)(?<main>.+)TOTAL ASSOCIATES\\s{1,}(?<count>\\d{0,})\\s{0,}$");
        /// <summary>
        /// The codes part takes two-letter codes ending in '|', plus any further whitespace-led
        /// lines of codes, so codes continued on the next line stay with their brand.
        /// </summary>
        private static readonly Regex RegexBrands = new Regex("(?<brandCode>[a-zA-Z\\d]{2})\\s{1,}(?<brandName>[a-zA-Z\\s]{1,})\\s{0,}\\|(?<dirtyCodes>.+?LOYALTY CODES\\s-\\s(([a-zA-Z]{2}\\s{0,1})+?\\|(\\s+?([a-zA-Z]{2}\\s{0,1})+?\\|){0,}))");
        private static readonly Regex RegexCodes = new Regex(".+?LOYALTY CODES\\s-\\s(?<codes>.+)+");

        public static Dictionary<string, List<HotelBrandInfo>> Parse(string response)
        {
            if (string.IsNullOrEmpty(response))
            {
                return null;
            }

            var dictionary = new Dictionary<string, List<HotelBrandInfo>>();

            var regex1Match = RegexCommon.Match(response);

            if (!regex1Match.Success)
            {
                return null;
            }

            var mainPart = regex1Match.Groups["main"].Value;
            foreach (Match regexBrandsMatch in RegexBrands.Matches(mainPart))
            {
                var brandCode = regexBrandsMatch.Groups["brandCode"].Value;
                // The name class includes whitespace, so the name can keep trailing spaces.
                var brandName = regexBrandsMatch.Groups["brandName"].Value;
                var dirtyCodes = regexBrandsMatch.Groups["dirtyCodes"].Value;

                // Splits on runs of characters that are not letters or digits. For example, "XY
                // ZW|" gives XY and ZW, each becoming one entry with this brand's code and name.
                var list = Regex.Split(RegexCodes.Match(dirtyCodes).Groups["codes"].Value, @"[^a-zA-Z\d]{1,}")
                    .Where(s => !string.IsNullOrWhiteSpace(s))
                    .Select(x => new HotelBrandInfo()
                    {
                        BrandCode = brandCode,
                        BrandName = brandName,
                        ChainCode = x
                    }).ToList();

                // Add throws if the same brand code appears twice.
                dictionary.Add(brandCode, list);
            }

            return dictionary;
        }
    }
}
