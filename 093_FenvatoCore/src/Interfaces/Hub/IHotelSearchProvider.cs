/*
 * Runs a hotel search from search parameters and a next-result reference, returning its response
 * synchronously while taking a CancellationToken.
 */
using System.Threading;
using Fenvato.Core.Interfaces.Models;

namespace Fenvato.Core.Interfaces.Hub
{
    public interface IHotelSearchProvider : IProvider
    {
        IHotelSearchResponseInfo SearchHotels(ISearchParameters searchParameters, INextResultReferenceInfo nextResultReferenceInfo, CancellationToken token);
    }
}
