/*
 * Connects the request builder to the communicator. Each method has the builder produce the
 * request, hands it to the communicator and returns the communicator's task without awaiting it.
 * Results come back raw, and mapping them into domain objects is left to the caller.
 */
namespace Fenvato.AdvertisementClient.Services
{
    using System.Threading;
    using System.Threading.Tasks;
    using Fenvato.AdvertisementClient.Services.Interfaces;
    using Fenvato.Core.Domain.Advertisement;
    using Fenvato.Core.Services;

    public class AdvertisementRequestService : IAdvertisementRequestService
    {
        private readonly IAdvertisementCommunicator advertisementCommunicator;
        private readonly IAdvertisementRequestBuilder advertisementRequestBuilder;
        private readonly ILoggingService loggingService;

        public AdvertisementRequestService(IAdvertisementCommunicator advertisementCommunicator, IAdvertisementRequestBuilder advertisementRequestBuilder, ILoggingService loggingService)
        {
            this.advertisementCommunicator = advertisementCommunicator;
            this.advertisementRequestBuilder = advertisementRequestBuilder;
            this.loggingService = loggingService;
        }

        public Task<AdvertisementServiceResponseWrapper> GetAds(HotelAdsRequest request, CancellationToken token)
        {
            this.loggingService.LogInfo();

            var adServiceRequest = this.advertisementRequestBuilder.GetAdsRequest(request);
            // An exception thrown by the builder, such as one from missing provider settings,
            // escapes synchronously here rather than as a faulted task.
            return this.advertisementCommunicator.SendAdsRequestAsync(adServiceRequest, token);
        }

        public Task<string> GetFullSizeAd(HotelAd advertisementTeaser, CancellationToken token)
        {
            this.loggingService.LogInfo();

            var request = this.advertisementRequestBuilder.GetFullSizeAdRequest(advertisementTeaser);
            // An empty or whitespace url short-circuits to a completed task holding null, so no
            // download is attempted.
            if (string.IsNullOrWhiteSpace(request))
            {
                return Task.FromResult<string>(null);
            }

            return this.advertisementCommunicator.SendFullSizeAdRequestAsync(request, token);
        }
    }
}
