/*
 * Loads rate rules for one hotel rate asynchronously, taking a RateInfo and returning a RateInfo.
 */
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Core.Domain;

namespace Fenvato.Core.Interfaces.Hub
{
    public interface IHotelRateRulesProvider : IProvider
    {
        Task<RateInfo> LoadRateRules(IHotelIdentifier hotelIdentifier, RateInfo rateInfo, ISearchParameters searchParameters, CancellationToken token);
    }
}
