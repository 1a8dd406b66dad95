namespace Fenvato.AdvertisementClient.Services.Interfaces
{
    using Fenvato.AdvertisementClient.AdDataService;
    using Fenvato.Core.Domain.Advertisement;

    /// <summary>
    /// Interface representing the service designed to build an advertisement request.
    /// </summary>
    public interface IAdvertisementRequestBuilder
    {
        /// <summary>
        /// Creates an AdServiceRequest from a <see cref="HotelAdsRequest"/>.
        /// </summary>
        /// <param name="request">
        /// The input advertisement request.
        /// </param>
        /// <returns>
        /// The advertisement service request, with each property for the input request set.
        /// </returns>
        AdServiceReq GetAdsRequest(HotelAdsRequest request);

        /// <summary>
        /// Creates the url to fetch the full size ad based on the input from the Advertisement Server.
        /// </summary>
        /// <param name="advertisementTeaser">The result from a <see cref="IAdvertisementContentMapper"/> to be reformatted as the FullSize ad info.</param>
        /// <returns>
        /// The decoded url of the full size ad.
        /// </returns>
        string GetFullSizeAdRequest(HotelAd advertisementTeaser);
    }
}
