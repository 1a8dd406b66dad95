/*
 * Position and viewport of a coordinate-search result; the factory reads location.lat and
 * location.lng.
 */
namespace Fenvato.DataServices.GeoLocation.Models.Raw.GoogleLocationSearchByCoordinates
{
    public class Geometry
    {
        public Location location { get; set; }
        public Viewport viewport { get; set; }
    }
}
