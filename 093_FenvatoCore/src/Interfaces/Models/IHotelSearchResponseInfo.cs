using System.Collections.Generic;
using Fenvato.Core.Domain;

namespace Fenvato.Core.Interfaces.Models
{
    /// <summary>
    /// One page of search results, with what is needed to fetch the next page.
    /// </summary>
    public interface IHotelSearchResponseInfo
    {
        /// <summary>
        /// Hotels found on this page only; further pages are fetched through
        /// NextResultReferenceInfo.
        /// </summary>
        List<HotelInfo> Hotels { get; set; }

        /// <summary>
        /// Sets response for Load more hotels (n-th iteration)
        /// </summary>
        INextResultReferenceInfo NextResultReferenceInfo { get; set; }

        /// <summary>
        /// List of errors
        /// </summary>
        List<string> ErrorMessages { get; set; }

        /// <summary>
        /// List of similar named places
        /// </summary>
        List<PlaceInfo> SimilarNamedPlaces { get; set; }

        /// <summary>
        /// List of stored rate access codes
        /// </summary>
        List<string> RateAccessCodes { get; set; }

        /// <summary>
        /// Type of search screen to use
        /// </summary>
        TravelScreenPreferencesType? TravelScreenPreferenceType { get; set; }

        /// <summary>
        /// Advertising headlines returned with the hotels
        /// </summary>
        List<string> AdvertisingHeadlines { get; set; }
    }
}
