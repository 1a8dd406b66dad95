/*
 * Looks up a location code from a city name, and coordinates from a code.
 */
using Fenvato.Core.Domain;

namespace Fenvato.DataServices.Location
{
    public interface ILocationService
    {
        string GetLocationCodeByCityName(string cityName);

        GeoCoordinates GetCoordinates(string code, bool isAirport);
    }
}
