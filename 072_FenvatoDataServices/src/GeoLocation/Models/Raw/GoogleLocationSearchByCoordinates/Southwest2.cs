/*
 * Latitude and longitude pair used as the southwest corner of Bounds.
 */
namespace Fenvato.DataServices.GeoLocation.Models.Raw.GoogleLocationSearchByCoordinates
{
    public class Southwest2
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }
}
