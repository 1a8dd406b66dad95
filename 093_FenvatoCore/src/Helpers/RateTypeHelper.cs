using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Helpers
{
    /// <summary>
    /// Helper for working with rate type
    /// </summary>
    public static class RateTypeHelper
    {
        /// <summary>
        /// Translation for Triple A rate (AAA or CAA) - primarily used for Air Canada
        /// </summary>
        private static readonly Regex RegexTripleA = new Regex("AAA|CAA", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Gets the rate type. This only uses rate descriptions if no rate access code is specified. These high
        /// level descriptions are used instead of direct rules, as this is what Elsavan's consolidator screen uses.
        /// </summary>
        /// <param name="rateAccessCode">The rate access code.</param>
        /// <param name="rateDescriptions">The rate descriptions.</param>
        /// <param name="hasMasterCode">if set to <c>true</c> then there is a master code used.</param>
        /// <param name="searchParameters">The search parameters.</param>
        /// <returns></returns>
        public static RateType GetRateType(string rateAccessCode, string[] rateDescriptions, bool hasMasterCode, ISearchParameters searchParameters)
        {
            // Discards the descriptive code; callers that need to know when the AAA/CAA rate was
            // matched by description should use the overload that returns it.
            return GetRateType(rateAccessCode, rateDescriptions, hasMasterCode, searchParameters, out _);
        }

        /// <summary>
        /// Gets the rate type. This only uses rate descriptions if no rate access code is specified. These high
        /// level descriptions are used instead of direct rules, as this is what Elsavan's consolidator screen uses.
        /// This will also return a descriptive code, as some rates can use the descriptive code instead of the rate access code.
        /// </summary>
        /// <param name="rateAccessCode">The rate access code.</param>
        /// <param name="rateDescriptions">The rate descriptions.</param>
        /// <param name="hasMasterCode">if set to <c>true</c> then there is a master code used.</param>
        /// <param name="searchParameters">The search parameters.</param>
        /// <param name="descriptiveCode">The descriptive code.</param>
        /// <returns></returns>
        public static RateType GetRateType(string rateAccessCode, string[] rateDescriptions, bool hasMasterCode, ISearchParameters searchParameters, out string descriptiveCode)
        {
            // Copies each code list into a set so the lookups further down are hash lookups; a
            // null list on the search parameters simply leaves its set empty.
            var consortiumCodes = new HashSet<string>();
            var negotiatedCodes = new HashSet<string>();
            var fenvatoExclusiveCodes = new HashSet<string>();
            var otherRateCodes = new HashSet<string>();

            searchParameters.ConsortiumCodes?.ForEach(code => consortiumCodes.Add(code.Code));
            searchParameters.NegotiatedCodes?.ForEach(code => negotiatedCodes.Add(code.Code));
            searchParameters.FenvatoExclusiveCodes?.ForEach(code => fenvatoExclusiveCodes.Add(code.Code));
            searchParameters.OtherCodes?.ForEach(code => otherRateCodes.Add(code.Code));

            // ToDictionary throws ArgumentException if two frequent-guest preferences share the
            // same rate access code, so duplicates must be removed upstream.
            var frequentGuestCodes = searchParameters.FrequentGuestPreferences?.Where(pref => !string.IsNullOrWhiteSpace(pref.RateAccessCode))
                    .ToDictionary(pref => pref.RateAccessCode, pref => pref.Description) ??
                new Dictionary<string, string>();

            // Preferences with no rate access code are matched by description prefix instead, so
            // they are kept apart from the code-keyed ones.
            var fgDescriptions = searchParameters.FrequentGuestPreferences?.Where(pref => string.IsNullOrWhiteSpace(pref.RateAccessCode))
                       .Select(pref => pref.Description)
                       .ToList() ??
                   new List<string>();

            return GetRateType(rateAccessCode, rateDescriptions, consortiumCodes, negotiatedCodes, fenvatoExclusiveCodes, otherRateCodes, hasMasterCode, frequentGuestCodes, fgDescriptions, out descriptiveCode);
        }

        /// <summary>
        /// Gets the type of the rate.
        /// </summary>
        /// <param name="rateAccessCode">The rate access code.</param>
        /// <param name="rateDescriptions">The rate descriptions.</param>
        /// <param name="consortiumCodes">The consortium codes.</param>
        /// <param name="negotiatedCodes">The negotiated codes.</param>
        /// <param name="fenvatoExclusiveCodes">The fenvato exclusive codes.</param>
        /// <param name="otherCodes">The other codes.</param>
        /// <param name="hasMasterCode">if set to <c>true</c> [has master code].</param>
        /// <param name="frequentGuestCodes">The frequent guest codes.</param>
        /// <param name="frequentGuestDescriptions">The frequent guest descriptions.</param>
        /// <param name="descriptiveCode">The descriptive code.</param>
        public static RateType GetRateType(string rateAccessCode, string[] rateDescriptions, IEnumerable<string> consortiumCodes,
            IEnumerable<string>
            negotiatedCodes, IEnumerable<string> fenvatoExclusiveCodes, IEnumerable<string> otherCodes,
            bool hasMasterCode, Dictionary<string, string> frequentGuestCodes,
            List<string> frequentGuestDescriptions, out string descriptiveCode)
        {
            descriptiveCode = null;
            // An access code, when present, decides the type on its own; descriptions are
            // consulted only when it is null, empty or whitespace.
            if (!string.IsNullOrWhiteSpace(rateAccessCode))
            {
                return GetRateTypeByRateAccessCode(rateAccessCode, consortiumCodes, negotiatedCodes, fenvatoExclusiveCodes, otherCodes, hasMasterCode, frequentGuestCodes);
            }

            // Frequent-guest descriptions are checked before the AAA/CAA test, so a description
            // that starts with a frequent-guest prefix wins even if it also contains AAA or CAA.
            if (rateDescriptions?.Any(str => frequentGuestDescriptions.Any(frequentGuestDescription => !string.IsNullOrEmpty(frequentGuestDescription) && str.StartsWith(frequentGuestDescription, StringComparison.InvariantCultureIgnoreCase))) == true)
            {
                return RateType.FrequentGuest;
            }

            if (rateDescriptions != null)
            {
                // For "AAA" or "CAA" only. These do not use Access Codes, but just a displayed rate.
                if (rateDescriptions.Any(str => RegexTripleA.IsMatch(str)))
                {
                    // Both AAA and CAA map to the single code "AAA", which is then looked up in
                    // the configured lists like any access code.
                    descriptiveCode = "AAA";
                    return GetRateTypeByRateAccessCode(descriptiveCode, consortiumCodes, negotiatedCodes, fenvatoExclusiveCodes, otherCodes, hasMasterCode, frequentGuestCodes);
                }
            }

            // Reached when there is no access code and no description matched, including when
            // rateDescriptions is null.
            return RateType.Other;
        }

        /// <summary>
        /// Gets the type of the rate by rate access code.
        /// </summary>
        /// <param name="rateAccessCode">The rate access code.</param>
        /// <param name="consortiumCodes">The consortium codes.</param>
        /// <param name="negotiatedCodes">The negotiated codes.</param>
        /// <param name="fenvatoExclusiveCodes">The fenvato exclusive codes.</param>
        /// <param name="otherCodes">The other codes.</param>
        /// <param name="hasMasterCode">if set to <c>true</c> [has master code].</param>
        /// <param name="frequentGuestCodes">The frequent guest codes.</param>
        /// <returns></returns>
        private static RateType GetRateTypeByRateAccessCode(string rateAccessCode, IEnumerable<string> consortiumCodes,
            IEnumerable<string> negotiatedCodes, IEnumerable<string> fenvatoExclusiveCodes, IEnumerable<string> otherCodes,
            bool hasMasterCode, Dictionary<string, string> frequentGuestCodes)
        {
            // Order sets precedence when a code appears in several lists: Other, then Exclusive,
            // then FrequentGuest, then Consortium, then Negotiated. Lookups are exact and
            // case-sensitive.
            if (otherCodes.Contains(rateAccessCode))
            {
                return RateType.Other;
            }

            if (fenvatoExclusiveCodes.Contains(rateAccessCode))
            {
                return RateType.Exclusive;
            }

            if (frequentGuestCodes.ContainsKey(rateAccessCode))
            {
                return RateType.FrequentGuest;
            }

            if (consortiumCodes.Contains(rateAccessCode))
            {
                return RateType.Consortium;
            }

            if (negotiatedCodes.Contains(rateAccessCode))
            {
                return RateType.Negotiated;
            }

            // An unlisted code counts as Negotiated only when a master code is in use; otherwise
            // it falls back to Other.
            if (!hasMasterCode)
            {
                return RateType.Other;
            }

            return RateType.Negotiated;
        }
    }
}
