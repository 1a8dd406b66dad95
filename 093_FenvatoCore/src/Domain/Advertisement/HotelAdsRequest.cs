using System;

namespace Fenvato.Core.Domain.Advertisement
{
    /// <summary>
    /// What the ad teasers are asked for: the agency's point of sale, the destination and the
    /// stay dates.
    /// </summary>
    public class HotelAdsRequest
    {
        public int TeaserCount { get; set; }
        public string PosIata { get; set; }
        public string PosCity { get; set; }
        public string PosCountry { get; set; }
        public string PccCode { get; set; }
        public string ProviderCode { get; set; }
        public string DesCity { get; set; }
        public DateTime PromoDate { get; set; }
        public DateTime DepPickDate { get; set; }
        public DateTime RetDropDate { get; set; }
    }
}
