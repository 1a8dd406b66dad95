namespace Fenvato.AdvertisementClient.Services.Interfaces
{
    using Fenvato.AdvertisementClient.AdDataService;
    using Fenvato.Core.Domain.Advertisement;

    /// <summary>
    /// Interface representing the service designed to format Advertisement content.
    /// </summary>
    public interface IAdvertisementContentMapper
    {
        /// <summary>
        /// Uses the information from our <see cref="AdServiceRsp"/> object to create a <see cref="HotelAdsResponse"/>.
        /// </summary>
        /// <param name="response">
        /// The <see cref="AdServiceRsp"/> object that contains the raw results.
        /// </param>
        /// <param name="errorCode">Response code.</param>
        /// <param name="errorResponse">Response message.</param>
        /// <param name="trackingId">Tracking ID.</param>
        /// <returns>
        /// The created object from the raw result.
        /// </returns>
        HotelAdsResponse GetHotelAdsResponse(AdServiceRsp response, string errorCode, string errorResponse, string trackingId);

        /// <summary>
        /// Gets the full-size ad info from the response.
        /// </summary>
        /// <param name="response">The full size ad response.</param>
        /// <returns>The parsed <see cref="FullSizeHotelAd"/>.</returns>
        FullSizeHotelAd GetFullSizeHotelAd(string response);
    }
}
