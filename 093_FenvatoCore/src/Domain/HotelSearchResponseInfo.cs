using System.Collections.Generic;
using Fenvato.Core.Interfaces.Models;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// The hotels of one search page with what came back beside them.
    /// </summary>
    public class HotelSearchResponseInfo : IHotelSearchResponseInfo
    {
        public List<HotelInfo> Hotels { get; set; }
        public INextResultReferenceInfo NextResultReferenceInfo { get; set; }
        public List<string> ErrorMessages { get; set; }
        public List<PlaceInfo> SimilarNamedPlaces { get; set; }
        public List<string> RateAccessCodes { get; set; }
        public TravelScreenPreferencesType? TravelScreenPreferenceType { get; set; }
        public List<string> AdvertisingHeadlines { get; set; }
    }
}
