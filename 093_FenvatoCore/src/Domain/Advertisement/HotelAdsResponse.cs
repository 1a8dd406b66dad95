using System.Collections.Generic;

namespace Fenvato.Core.Domain.Advertisement
{
    /// <summary>
    /// The ad teasers returned, or the error the ad service reported.
    /// </summary>
    public class HotelAdsResponse
    {
        public string TrackingId { get; set; }
        public bool IsError { get; set; }
        public int ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public List<HotelAd> Ads { get; set; }
    }
}
