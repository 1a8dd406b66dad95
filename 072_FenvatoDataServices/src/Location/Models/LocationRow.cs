/*
 * One row of the embedded location table; Load fills the thirteen properties from columns 0 to 12
 * of a semicolon-separated line, parsing the coordinates as doubles, IsAirport as a bool and
 * LocationTypeCode as an int.
 */
namespace Fenvato.DataServices.Location.Models
{
    public class LocationRow
    {
        public string Code { get; set; }

        public string Name { get; set; }

        public string CityCode { get; set; }

        public string CityName { get; set; }

        public string MetroCode { get; set; }

        public string StateCode { get; set; }

        public string StateName { get; set; }

        public string CountryCode { get; set; }

        public string CountryName { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public bool IsAirport { get; set; }

        public int LocationTypeCode { get; set; }
    }
}
