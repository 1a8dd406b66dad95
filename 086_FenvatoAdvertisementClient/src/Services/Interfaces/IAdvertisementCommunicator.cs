namespace Fenvato.AdvertisementClient.Services.Interfaces
{
    using System.Threading;
    using System.Threading.Tasks;
    using Fenvato.AdvertisementClient.AdDataService;

    /// <summary>
    /// Service that deals with sending advertisement requests over the wire.
    /// </summary>
    public interface IAdvertisementCommunicator
    {
        /// <summary>
        /// Sends the Ad Service request.
        /// </summary>
        /// <param name="request">Advertisement service request object.</param>
        /// <param name="cancellationToken">CancellationToken.</param>
        /// <returns>An object representing the response from the advertisement server.</returns>
        Task<AdvertisementServiceResponseWrapper> SendAdsRequestAsync(AdServiceReq request, CancellationToken cancellationToken);

        /// <summary>
        /// Sends the full size ad request.
        /// </summary>
        /// <param name="url">Url of the full ad.</param>
        /// <param name="cancellationToken">CancellationToken.</param>
        /// <returns>A string representing the response from the advertisement server.</returns>
        Task<string> SendFullSizeAdRequestAsync(string url, CancellationToken cancellationToken);
    }
}
