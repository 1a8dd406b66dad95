namespace Fenvato.Core.Domain
{
    /// <summary>
    /// Where a hotel lies: its coordinates when known, and its distance and direction from the
    /// searched location.
    /// </summary>
    public class LocationInfo
    {
        public string LocationCode { get; set; }
        public decimal? Distance { get; set; }
        public DistanceUnits DistanceUnit { get; set; }
        public string Direction { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }

        public bool HasCoordinates => Latitude.HasValue && Longitude.HasValue;
    }
}
