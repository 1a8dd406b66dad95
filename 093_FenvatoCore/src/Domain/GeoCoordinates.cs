using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// Latitude and longitude in degrees.
    /// </summary>
    public class GeoCoordinates : IGeoCoordinates
    {
        public GeoCoordinates(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }

        /// <summary>
        /// Returns a separate instance with the same two values, so changing the copy's settable
        /// properties leaves this one unchanged.
        /// </summary>
        public GeoCoordinates Clone()
        {
            return new GeoCoordinates(Latitude, Longitude);
        }
    }
}
