/*
 * Contract for producing serialized JSON request bodies for hotel details lookups and coordinate
 * searches.
 */
using System.Collections.Generic;
using Fenvato.Core.Interfaces;

namespace Fenvato.Hcp.ApiClientEnhanced.Services.Interfaces
{
    public interface IHcpApiRequestBuilder
    {
        string GetHotelDetailsRequest(ICollection<IHotelIdentifier> hotelIdentifiers);
        string GetSearchHotelsByCoordinateRequest(ISearchParameters searchParameters);
    }
}
