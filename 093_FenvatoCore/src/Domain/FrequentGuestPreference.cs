using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// A frequent guest preference of the agency or traveller profile, read from one profile line:
    /// "FREQUENT GUEST PREF/code/chains...", "RESTRICTED FREQUENT GUEST PREF/code/chains..." or
    /// "FREQUENT GUEST DESCRIPTION/description/chains...". Chains are chain codes or brand names.
    /// </summary>
    public class FrequentGuestPreference : IFrequentGuestPreference
    {
        public const string PreferencePrefix = "FREQUENT GUEST PREF";
        public const string RestrictedPreferencePrefix = "RESTRICTED FREQUENT GUEST PREF";
        public const string DescriptionPrefix = "FREQUENT GUEST DESCRIPTION";

        public string Description { get; private set; }
        public List<string> HotelChains { get; set; }
        public string Name { get; private set; }
        public string RateAccessCode { get; private set; }
        public bool IsRestricted { get; private set; }

        /// <summary>
        /// Null when the line is none of the three preference lines or names no code or
        /// description. Brand names are turned into their chain codes where the brands know them.
        /// </summary>
        public static FrequentGuestPreference FromPreferenceLine(string line, List<HotelBrandInfo> brands)
        {
            var parts = (line ?? string.Empty).Split('/').Select(p => p.Trim()).ToList();
            if (parts.Count < 2 || string.IsNullOrEmpty(parts[1]))
            {
                return null;
            }

            var name = parts[0].ToUpperInvariant();
            if (name != PreferencePrefix && name != RestrictedPreferencePrefix && name != DescriptionPrefix)
            {
                return null;
            }

            var isDescription = name == DescriptionPrefix;
            return new FrequentGuestPreference
            {
                Name = name,
                IsRestricted = name == RestrictedPreferencePrefix,
                RateAccessCode = isDescription ? null : parts[1],
                Description = isDescription ? parts[1] : null,
                HotelChains = parts.Skip(2)
                    .Where(p => !string.IsNullOrEmpty(p))
                    .Select(p => ToChainCode(p, brands))
                    .Distinct()
                    .ToList()
            };
        }

        /// <summary>
        /// A preference without chains is for every chain.
        /// </summary>
        public bool IsActualForHotelChain(string hotelChain)
        {
            return HotelChains == null || HotelChains.Count == 0 ||
                   HotelChains.Any(c => string.Equals(c, hotelChain, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A restricted preference is used only when its code was entered with the search.
        /// </summary>
        public bool CanBeUsed(List<IRateAccessCode> codesFromCommand)
        {
            return !IsRestricted ||
                   (codesFromCommand?.Any(c => string.Equals(c.Code, RateAccessCode, StringComparison.OrdinalIgnoreCase)) ?? false);
        }

        private static string ToChainCode(string chainOrBrand, List<HotelBrandInfo> brands)
        {
            if (chainOrBrand.Length == 2)
            {
                return chainOrBrand.ToUpperInvariant();
            }

            var brand = brands?.FirstOrDefault(b =>
                string.Equals(b.BrandName, chainOrBrand, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(b.ChainName, chainOrBrand, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(b.BrandCode, chainOrBrand, StringComparison.OrdinalIgnoreCase));
            return brand?.ChainCode ?? chainOrBrand;
        }
    }
}
