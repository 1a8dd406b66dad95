/*
 * Provides the available preference type and booking preferences per hotel and location. It also
 * loads rate rules asynchronously, taking a RateInfo with currencies and returning a RateInfo.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Core.Domain;

namespace Fenvato.Core.Interfaces
{
    public interface IGwsService
    {
        TravelScreenPreferencesType GetAvailablePreferencesType();
        IBookingPreferences GetBookingPreferences(IHotelIdentifier hotelIdentifier, string locationCode);
        Task<RateInfo> LoadRateRules(IHotelIdentifier hotelIdentifier, RateInfo rateInfo, 
            ISearchParameters searchParameters, List<CurrencyInfo> currencies, CancellationToken token);
    }
}
