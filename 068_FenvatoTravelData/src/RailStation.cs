using System.Collections.Generic;
using System.Linq;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents rail station
    /// </summary>
    public class RailStation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RailStation" /> class.
        /// </summary>
        public RailStation()
        {
        }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>The code.</value>
        public string Code { get; internal set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; internal set; }

        /// <summary>
        /// Built from the cached IATA city column, upper-cased, and always typed as airport-or-city
        /// with city preferred.
        /// </summary>
        public IataLocation IATACity { get; internal set; }

        /// <summary>
        /// True only when the cached indicator is "Y" in any case; "N", any other value, or a blank
        /// value all leave it false.
        /// </summary>
        public bool CityIndicator { get; internal set; }

        /// <summary>
        /// Gets or sets the country code.
        /// </summary>
        /// <value>The country code.</value>
        public string CountryCode { get; internal set; }

        /// <summary>
        /// Gets or sets the state code.
        /// </summary>
        /// <value>The state code.</value>
        public string StateCode { get; internal set; }

        /// <summary>
        /// Gets or sets the time zone.
        /// </summary>
        /// <value>The time zone.</value>
        public string TimeZone { get; internal set; }

        /// <summary>
        /// Gets or sets the latitude.
        /// </summary>
        /// <value>The latitude.</value>
        public double Latitude { get; internal set; }

        /// <summary>
        /// Gets or sets the longitude.
        /// </summary>
        /// <value>The longitude.</value>
        public double Longitude { get; internal set; }

        /// <summary>
        /// Copied as-is from the cached station row.
        /// </summary>
        public string Address { get; internal set; }

        /// <summary>
        /// Null, not empty, when the cached distributor list is blank or whitespace.
        /// </summary>
        public IEnumerable<RailVendor> RailVendors { get; internal set; }

        /// <summary>
        /// Null, not empty, when the cached vendor station code list is blank; keyed by vendor
        /// code.
        /// </summary>
        public Dictionary<string, string> VendorStationCodes { get; internal set; }

        /// <summary>
        /// Retrieves the RailStations by looking them up the cache data.
        /// </summary>
        /// <returns>IEnumerable{RailStation}.</returns>
        public static IEnumerable<RailStation> RetrieveAll()
        {
            // A null result yields an empty list rather than an exception.
            var railStationRows = Cache.CacheHelper.GetRailStation();
            var railStations = new List<RailStation>();
            if (railStationRows != null)
            {
                foreach (var railStationRow in railStationRows)
                {
                    var railStation = new RailStation
                    {
                        Code = railStationRow.StationCode,
                        Name = railStationRow.StationName,
                        CountryCode = railStationRow.CountryCode,
                        Latitude = railStationRow.Latitude,
                        Longitude = railStationRow.Longitude,
                        TimeZone = railStationRow.TimeZone,
                        IATACity = new IataLocation(railStationRow.IATACity.ToUpper(), LocationType.AirportOrCityCityPreferred),
                        StateCode = railStationRow.StateCode,
                        Address = railStationRow.Address
                    };
                    // A blank or whitespace indicator leaves the default of false.
                    if (!string.IsNullOrWhiteSpace(railStationRow.CityIndicator))
                    {
                        switch (railStationRow.CityIndicator.ToUpper())
                        {
                            case "Y":
                                railStation.CityIndicator = true;
                                break;
                            case "N":
                                railStation.CityIndicator = false;
                                break;
                            default:
                                railStation.CityIndicator = false;
                                break;
                        }
                    };

                    // Distributors are space-separated codes; only Code is filled, so Source,
                    // names and participant flags stay at their defaults.
                    if (string.IsNullOrWhiteSpace(railStationRow.RailDistributors) == false)
                    {
                        var rvendors = new List<RailVendor>();
                        // Splitting on a single space means a double space yields an empty vendor
                        // code.
                        var distributors = railStationRow.RailDistributors.Split(' ');
                        foreach (var distributor in distributors)
                        {
                            rvendors.Add(new RailVendor { Code = distributor });
                        }
                        railStation.RailVendors = rvendors;
                    }

                    // Each token has the form "vendor=station", tokens separated by single spaces;
                    // for example "AB=X1 CD=Y2" gives two entries.
                    if (!string.IsNullOrWhiteSpace(railStationRow.VendorStationCode))
                    {
                        if (railStation.VendorStationCodes == null)
                        {
                            railStation.VendorStationCodes = new Dictionary<string, string>();
                        }
                        // Only the split pieces are kept; the anonymous object with the whole
                        // token is discarded.
                        var vendorCodes = railStationRow.VendorStationCode.Split(' ').Select(vendor => new { vendorCode = vendor, stationCodes = vendor.Split('=') }).Select(a => a.stationCodes);

                        foreach (var vendorCode in vendorCodes)
                        {
                            // A token without "=" has only one piece and is skipped; a repeated
                            // vendor code keeps the last station code given for it.
                            if (vendorCode.Length < 2)
                            {
                                continue;
                            }
                            railStation.VendorStationCodes[vendorCode[0]] = vendorCode[1];
                        }
                    }

                    railStations.Add(railStation);
                }
            }
            return railStations;
        }
    }
}
