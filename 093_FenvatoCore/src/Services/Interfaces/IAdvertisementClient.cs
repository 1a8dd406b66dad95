/*
 * Fetches hotel ads asynchronously for a request and expands a HotelAd teaser into a
 * FullSizeHotelAd, both cancellable.
 */
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Core.Domain.Advertisement;
using Fenvato.Core.Settings.Interfaces;

namespace Fenvato.Core.Services.Interfaces
{
    public interface IAdvertisementClient
    {
        Task<HotelAdsResponse> GetAds(HotelAdsRequest request, CancellationToken token);

        Task<FullSizeHotelAd> GetFullSizeAd(HotelAd advertisementTeaser, CancellationToken token);
    }
}
