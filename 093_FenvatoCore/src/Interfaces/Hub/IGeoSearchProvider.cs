/*
 * A provider that runs a synchronous coordinate search from search parameters and a next-results
 * reference, also taking a cancellation token.
 */
using System.Threading;
using Fenvato.Core.Interfaces.Models;

namespace Fenvato.Core.Interfaces.Hub
{
    public interface IGeoSearchProvider : IProvider
    {
        IHotelSearchResponseInfo SearchByCoordinate(ISearchParameters searchParameters, INextResultReferenceInfo nextResultsReference, CancellationToken token);
    }
}
