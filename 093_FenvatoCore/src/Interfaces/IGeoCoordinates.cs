/*
 * Latitude and longitude as doubles; Clone returns the concrete Domain.GeoCoordinates.
 */
namespace Fenvato.Core.Interfaces
{
    public interface IGeoCoordinates
    {
        double Latitude { get; set; }
        double Longitude { get; set; }
        Domain.GeoCoordinates Clone();
    }
}
