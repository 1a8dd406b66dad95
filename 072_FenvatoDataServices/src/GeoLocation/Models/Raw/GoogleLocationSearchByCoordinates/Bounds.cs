/*
 * Corner pair of a coordinate-search result, typed as Northeast2 and Southwest2.
 */
namespace Fenvato.DataServices.GeoLocation.Models.Raw.GoogleLocationSearchByCoordinates
{
    public class Bounds
    {
        public Northeast2 northeast { get; set; }
        public Southwest2 southwest { get; set; }
    }
}
