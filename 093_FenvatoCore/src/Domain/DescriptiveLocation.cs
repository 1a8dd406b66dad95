namespace Fenvato.Core.Domain
{
    /// <summary>
    /// A place on the map: its coordinates and, where known, its address parts.
    /// </summary>
    public class DescriptiveLocation
    {
        public DescriptiveLocation(GeoCoordinates coordinates)
        {
            Coordinates = coordinates;
        }

        public GeoCoordinates Coordinates { get; set; }

        public string AddressLine { get; set; }

        public string Street { get; set; }

        public string CityName { get; set; }

        public string StateCode { get; set; }

        public string CountryCode { get; set; }

        public string PostalCode { get; set; }

        public string ReferencePoint { get; set; }
    }
}
