namespace Fenvato.AdvertisementClient.Services.Interfaces
{
    using System.Threading;
    using System.Threading.Tasks;
    using Fenvato.Core.Domain.Advertisement;

    /// <summary>
    /// Interface representing a service designed to retrieve advertisement request results.
    /// </summary>
    public interface IAdvertisementRequestService
    {
        /// <summary>
        /// Retrieves Hotel ads from a HotelAdsRequest.
        /// </summary>
        /// <param name="request">The hotel advertisement request.</param>
        /// <param name="token">A cancellation token to cancel the request if needed.</param>
        /// <returns>
        /// An <see cref="AdvertisementServiceResponseWrapper"/> representing the result of the request.
        /// </returns>
        Task<AdvertisementServiceResponseWrapper> GetAds(HotelAdsRequest request, CancellationToken token);

        /// <summary>
        /// Retrieves the full size image of a hotel ad.
        /// </summary>
        /// <param name="advertisementTeaser">Advertisement teaser from which the aligned Hotel FullSize ad must be retrieved.</param>
        /// <param name="token">A cancellation token to cancel the request if needed.</param>
        /// <returns>
        /// The raw full size ad response, or null when the teaser has no url.
        /// </returns>
        Task<string> GetFullSizeAd(HotelAd advertisementTeaser, CancellationToken token);
    }
}
