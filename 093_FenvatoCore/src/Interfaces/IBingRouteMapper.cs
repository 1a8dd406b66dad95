/*
 * Maps a raw route result and its travel mode into a RouteResult.
 */
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Map;

namespace Fenvato.Core.Interfaces
{
    public interface IBingRouteMapper
    {
        RouteResult MapRoute(RawBingRouteResult rawRoute, DirectionsType directionsType);
    }
}
