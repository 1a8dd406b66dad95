using System.Threading;
using System.Threading.Tasks;
using Fenvato.AdvertisementClient.Services.Interfaces;
using Fenvato.Core.Domain.Advertisement;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Tracking;
using static Fenvato.Tracking.Telemetry;

namespace Fenvato.AdvertisementClient
{
    /// <summary>
    /// Gets hotel ad teasers and the full-size ad behind a teaser from the ad service, and maps
    /// the answers to the domain.
    /// </summary>
    public class AdvertisementClient : IAdvertisementClient
    {
        private readonly IAdvertisementRequestService requestService;
        private readonly IAdvertisementContentMapper contentMapper;
        private readonly ILoggingService loggingService;

        public AdvertisementClient(IAdvertisementRequestService requestService, IAdvertisementContentMapper contentMapper, ILoggingService loggingService)
        {
            this.requestService = requestService;
            this.contentMapper = contentMapper;
            this.loggingService = loggingService;
        }

        /// <summary>
        /// The call is tracked as an Advertisement dependency. When the ad service call could not be
        /// started (the request service hands back no task), the result is null.
        /// </summary>
        public async Task<HotelAdsResponse> GetAds(HotelAdsRequest request, CancellationToken token)
        {
            loggingService.LogInfo();

            var response = await Tracker.TrackAsyncDependency(
                TrackingDependencyTypes.Advertisement.ToString(),
                "Advertisement: Get Ads",
                async () =>
                {
                    var call = requestService.GetAds(request, token);
                    return call == null ? null : await call;
                });

            return response == null
                ? null
                : contentMapper.GetHotelAdsResponse(response.Response, response.ErrorCode, response.ErrorResponse, response.TrackingId);
        }

        /// <summary>
        /// Null when the teaser has no url or the full-size ad page matches none of the ad fields.
        /// </summary>
        public async Task<FullSizeHotelAd> GetFullSizeAd(HotelAd advertisementTeaser, CancellationToken token)
        {
            loggingService.LogInfo();

            var response = await Tracker.TrackAsyncDependency(
                TrackingDependencyTypes.Advertisement.ToString(),
                "Advertisement: Get Full Size Ad",
                () => requestService.GetFullSizeAd(advertisementTeaser, token));

            return response == null ? null : contentMapper.GetFullSizeHotelAd(response);
        }
    }
}
