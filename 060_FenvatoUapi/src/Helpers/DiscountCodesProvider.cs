/*
 * Builds lists of rate access codes for hotel searches from the search parameters and turns them
 * into corporate discount entries for the request. Consortium, negotiated and Fenvato-exclusive
 * codes are split by their master flag into two lists. The non-master list is also merged with
 * frequent-guest rate access codes. Duplicates are removed from both lists.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.Uapi.HotelService;

namespace Fenvato.Uapi.Helpers
{
    public static class DiscountCodesProvider
    {
        /// <summary>
        /// Each code becomes an entry flagged as a negotiated rate code. The Specified flag is set
        /// as well so that the XML serializer emits that flag.
        /// </summary>
        public static IEnumerable<CorporateDiscountID> GenerateDiscountCodes(List<string> codes)
        {
            return codes.Select(n => new CorporateDiscountID() { Value = n, NegotiatedRateCode = true, NegotiatedRateCodeSpecified = true }).ToArray();
        }

        public static List<string> GetDiscountCodes(ISearchParameters searchParameters, string hotelChain = null)
        {
            var discountCodes = new List<string>();

            // Sources are read in the order consortium, negotiated, exclusive, and a null
            // collection is simply skipped.
            searchParameters.ConsortiumCodes?.Where(el => !el.IsMasterCode).ToList().ForEach(code =>
            {
                discountCodes.Add(code.Code);
            });

            searchParameters.NegotiatedCodes?.Where(el => !el.IsMasterCode).ToList().ForEach(code =>
            {
                discountCodes.Add(code.Code);
            });

            searchParameters.FenvatoExclusiveCodes?.Where(el => !el.IsMasterCode).ToList().ForEach(code =>
            {
                discountCodes.Add(code.Code);
            });

            // Negotiated codes that came from a command are passed to each preference's CanBeUsed
            // check; this list is null when there are no negotiated codes.
            var codesFromCommand = searchParameters.NegotiatedCodes?.Where(code => code.Source == RateAccessCodeSource.Command)
                                                                    .ToList();

            var freqGuestPreferences = searchParameters.FrequentGuestPreferences;

            // With a hotel chain given, only preferences that have a code, pass CanBeUsed and suit
            // that chain are kept. With no chain, every preference is kept as it is.
            if (hotelChain != null) freqGuestPreferences = freqGuestPreferences?.Where(pref => !string.IsNullOrWhiteSpace(pref.RateAccessCode)
                                                                                                  && pref.CanBeUsed(codesFromCommand)
                                                                                                  && pref.IsActualForHotelChain(hotelChain))
                                                                                .ToList();

            // Built from all preferences, not the filtered ones, so a code owned by any
            // frequent-guest preference is first removed from the list. Example: consortium "A",
            // negotiated "B", a preference with code "B" not suited to the chain gives ["A"]; if
            // suited, "B" is re-added, giving ["A","B"].
            var freqGuestCodes = searchParameters.FrequentGuestPreferences?.Where(el => !string.IsNullOrEmpty(el.RateAccessCode))
                                                                          .Select(el => el.RateAccessCode)
                                                                          .ToList()
                                                            ?? new List<string>();

            discountCodes.RemoveAll(el => freqGuestCodes.Contains(el));

            // Preference codes are appended after the other codes, so they keep the end of the
            // list.
            freqGuestPreferences?.ForEach(pref => discountCodes.Add(pref.RateAccessCode));
                
            // Distinct keeps the first occurrence of each code, so source order is preserved.
            return discountCodes.Distinct().ToList();
        }

        /// <summary>
        /// Mirrors the non-master collection, but keeps master codes only and ignores
        /// frequent-guest preferences.
        /// </summary>
        public static List<string> GetDiscountMasterCodes(ISearchParameters searchParameters)
        {
            var discountCodes = new List<string>();

            searchParameters.ConsortiumCodes?.Where(el => el.IsMasterCode).ToList().ForEach(code =>
            {
                discountCodes.Add(code.Code);
            });

            searchParameters.NegotiatedCodes?.Where(el => el.IsMasterCode).ToList().ForEach(code =>
            {
                discountCodes.Add(code.Code);
            });

            searchParameters.FenvatoExclusiveCodes?.Where(el => el.IsMasterCode).ToList().ForEach(code =>
            {
                discountCodes.Add(code.Code);
            });

            return discountCodes.Distinct().ToList();
        }
    }
}
