using System.Threading.Tasks;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Map;

namespace Fenvato.DataServices.Directions
{
    /// <summary>
    /// Class that provides needed directory information. The route is calculated from a starting point to ending point;
    /// </summary>
    public interface IDirectionsService
    {
        /// <summary>
        /// Get distance between two coordinates.
        /// </summary>
        /// <returns>RouteResult, object which represents the actual route</returns>
        /// <param name="start">start</param>
        /// <param name="end">end</param>
        /// <param name="useKilometers">
        /// If true, distance will be set in kilometers.
        /// Otherwise, it will be in miles
        /// </param>
        /// <param name="directionsType">
        /// Specify th type of directions type.
        /// Driving
        /// Transit
        /// Walking
        /// </param>
        Task<RouteResult> GetRouteAsync(GeoCoordinates start, GeoCoordinates end, bool useKilometers, DirectionsType directionsType);
    }
}
