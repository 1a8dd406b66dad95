/*
 * Groups passenger type overrides for pricing: flags for PTC-only and all-passenger requests, one
 * override type and modifier, and per-passenger PaxTypeOverride entries, whose list starts null.
 */
using System.Collections.Generic;

namespace Fenvato.GdsCommandParser.TravelTypes
{
    public class PaxOverrideRequest
    {
        public bool IsPtcPriceOnly { get; set; }
        public bool OverrideAllPaxRequest { get; set; }
        public string OverridePaxType { get; set; }
        public string PersonalGeographyModifier { get; set; }
        public List<PaxTypeOverride> PaxOverrides { get; set; }
    }
}
