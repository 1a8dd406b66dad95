/*
 * Reads corporate discount and frequent guest numbers for a hotel from the PNR's H-category
 * remarks and writes them into the booking preferences. The codes to match are the hotel's chain
 * code, the brand that the brand table maps that chain to, and each chain listed under that brand.
 * A remark must start with one of these codes, followed by a space or slash, CD- or FG-, and 3 to
 * 45 characters. When several remarks match, the last one wins, and a field is left untouched when
 * nothing matches.
 */
namespace Fenvato.DataServices.NewSearchBookService.Pnr
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    using Fenvato.Core.Domain;
    using Fenvato.Core.Interfaces;

    #endregion

    public class WorldspanPnrHelper
    {
        public static void UpdateBookingPreferences(
            IBookingPreferences bookingPreferences,
            IPnrDetails pnrDetails,
            IHotelIdentifier hotelIdentifier,
            Dictionary<string, List<HotelBrandInfo>> brands)
        {
            // Null remarks or no H remarks end the method early; texts are trimmed so the start
            // and end anchors apply to the content.
            var hRemarks = pnrDetails.Remarks
                ?.Where(r => r.Category == "H")
                .Select(h => h.Text.Trim())
                .ToList();

            if (hRemarks == null || hRemarks.Count == 0)
            {
                return;
            }

            string hotelChainCode = hotelIdentifier.HotelChain;

            // The brand is the first entry, across all groups, whose chain code equals the
            // hotel's.
            string hotelBrandCode = brands.SelectMany(x => x.Value)
                ?.FirstOrDefault(b => b.ChainCode == hotelChainCode)?.BrandCode;

            var chainCodes = new List<string>();

            if (!string.IsNullOrWhiteSpace(hotelChainCode))
            {
                chainCodes.Add(hotelChainCode);
            }

            if (!string.IsNullOrWhiteSpace(hotelBrandCode))
            {
                chainCodes.Add(hotelBrandCode);
                // The brand code is used as a key into brands, and the chain codes under it join
                // the list, possibly repeating the hotel's own chain.
                var subChains = from x in brands[hotelBrandCode]
                                select x.ChainCode;
                chainCodes.AddRange(subChains);
            }

            if (chainCodes.Count == 0)
            {
                return;
            }

            // With chain code HH, the remark "HH CD-123456" yields 123456, while "HH/CD-12" fails
            // because at least 3 characters are needed.
            string cdNumberPattern = @"[\s\/]{1}CD-(?<number>.{3,45})$";

            string cdNumberFromStartPatternValue =
                hRemarks.Select(GetHRemarkNumber(chainCodes, cdNumberPattern))
                    .Where(nmb => !string.IsNullOrWhiteSpace(nmb)).LastOrDefault();

            if (!string.IsNullOrWhiteSpace(cdNumberFromStartPatternValue))
            {
                bookingPreferences.CorporateDiscountNumber = cdNumberFromStartPatternValue;
            }

            string fgNumberPattern = @"[\s\/]{1}FG-(?<number>.{3,45})$";

            string fgNumberFromStartPatternValue =
                hRemarks.Select(GetHRemarkNumber(chainCodes, fgNumberPattern))
                    .Where(nmb => !string.IsNullOrWhiteSpace(nmb)).LastOrDefault();

            if (!string.IsNullOrWhiteSpace(fgNumberFromStartPatternValue))
            {
                bookingPreferences.FrequentGuestNumber = fgNumberFromStartPatternValue;
            }
        }

        /// <summary>
        /// For one remark, tries each code in list order and returns the number group of the first
        /// match, or null when none match.
        /// </summary>
        private static Func<string, string> GetHRemarkNumber(List<string> hotelChains, string pattern)
        {
            return text =>
                hotelChains.Select(
                    hchain =>
                        {
                            var regPattern = "^" + hchain + pattern;
                            var match = Regex.Match(text, regPattern);
                            return match;
                        })
                    .FirstOrDefault(el => el.Success)?
                    .Groups["number"].Value;
        }
    }
}
