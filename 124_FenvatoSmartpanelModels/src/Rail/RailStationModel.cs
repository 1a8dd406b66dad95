using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpanel.Interfaces.Models.Rail;
using Fenvato.TravelData;
using Newtonsoft.Json;

namespace Fenvato.Smartpanel.Models.Rail
{
    /// <summary>
    /// A rail station as the rail search shows it: the travel model's station with the vendor
    /// (rail carrier) the search is made for. The station's values are copied into settable
    /// properties, so that the model can be kept in the rail stations cache (JSON) and copied with
    /// its leg (binary serialization); the vendor list and the IATA city are rebuilt, not stored.
    /// </summary>
    [Serializable]
    public class RailStationModel : IRailStationModel
    {
        private const string TrainlineSource = "TRAINLINE";

        [NonSerialized]
        private IEnumerable<RailVendor> railVendors;

        [NonSerialized]
        private IataLocation iataCity;

        /// <summary>
        /// An empty model, filled by the rail stations cache.
        /// </summary>
        public RailStationModel()
        {
            this.VendorStationCodes = new Dictionary<string, string>();
        }

        /// <summary>
        /// A model of the given station, for no vendor in particular.
        /// </summary>
        public RailStationModel(RailStation railStation) : this(railStation, string.Empty)
        {
        }

        /// <summary>
        /// A model of the given station for the given vendor.
        /// </summary>
        public RailStationModel(RailStation railStation, string vendorCode)
        {
            this.Code = railStation.Code;
            this.Name = railStation.Name;
            this.IATACityCode = railStation.IATACity?.Code;
            this.iataCity = railStation.IATACity;
            this.CityIndicator = railStation.CityIndicator;
            this.CountryCode = railStation.CountryCode;
            this.StateCode = railStation.StateCode;
            this.TimeZone = railStation.TimeZone;
            this.Latitude = railStation.Latitude;
            this.Longitude = railStation.Longitude;
            this.Address = railStation.Address;
            this.railVendors = railStation.RailVendors;
            this.VendorStationCodes = railStation.VendorStationCodes ?? new Dictionary<string, string>();
            this.IsTrainlineStation = railStation.RailVendors != null
                && railStation.RailVendors.Any(v => TrainlineSource.Equals(v.Source, StringComparison.OrdinalIgnoreCase));
            this.VendorCode = vendorCode;
        }

        public string Code { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The code of the IATA city the station belongs to (kept instead of the location).
        /// </summary>
        public string IATACityCode { get; set; }

        public bool CityIndicator { get; set; }

        public string CountryCode { get; set; }

        public string StateCode { get; set; }

        public string TimeZone { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string Address { get; set; }

        /// <summary>
        /// The station's code for each vendor, keyed by vendor code.
        /// </summary>
        public Dictionary<string, string> VendorStationCodes { get; set; }

        public bool IsTrainlineStation { get; set; }

        /// <summary>
        /// The vendor the search is made for; empty for any vendor.
        /// </summary>
        public string VendorCode { get; set; }

        /// <summary>
        /// The vendors of the station, as the travel model gave them (not kept in the cache).
        /// </summary>
        [JsonIgnore]
        public IEnumerable<RailVendor> RailVendors => this.railVendors;

        /// <summary>
        /// The IATA city, typed as the travel model types a station's city.
        /// </summary>
        [JsonIgnore]
        public IataLocation IATACity
        {
            get
            {
                if (this.iataCity == null && !string.IsNullOrEmpty(this.IATACityCode))
                {
                    this.iataCity = new IataLocation(this.IATACityCode, LocationType.AirportOrCityCityPreferred);
                }

                return this.iataCity;
            }
        }

        /// <summary>
        /// Whether the station has an IATA city code (three letters).
        /// </summary>
        [JsonIgnore]
        public bool IATACityValid => !string.IsNullOrEmpty(this.IATACityCode) && this.IATACityCode.Length == 3;

        /// <summary>
        /// Whether more than one vendor sells the station.
        /// </summary>
        [JsonIgnore]
        public bool IsMultiVendor => this.VendorStationCodes != null && this.VendorStationCodes.Count > 1;

        /// <summary>
        /// The station's code for the selected vendor, else its own code.
        /// </summary>
        [JsonIgnore]
        public string StationCode => this.GetStationCodeByVendor(this.VendorCode);

        /// <summary>
        /// "Name (code)" for the selected vendor.
        /// </summary>
        [JsonIgnore]
        public string StationDescription => string.Format("{0} ({1})", this.Name, this.StationCode);

        /// <summary>
        /// "Name (code, code...)" with the station's codes of the given vendors, each code once;
        /// the station's own code when none of them sells it.
        /// </summary>
        public string GetStationDescription(List<string> availableVendorCodes)
        {
            var codes = (availableVendorCodes ?? new List<string>())
                .Where(this.ExistsVendorCode)
                .Select(this.GetStationCodeByVendor)
                .Distinct()
                .ToList();

            return string.Format("{0} ({1})", this.Name, codes.Any() ? string.Join(", ", codes) : this.Code);
        }

        public bool ExistsVendorCode(string vendor)
        {
            return !string.IsNullOrEmpty(vendor) && this.VendorStationCodes != null && this.VendorStationCodes.ContainsKey(vendor);
        }

        public string GetFirstVendorCode()
        {
            return this.VendorStationCodes?.Keys.FirstOrDefault() ?? string.Empty;
        }

        /// <summary>
        /// The long name of the station's first vendor, else its code.
        /// </summary>
        public string GetFirstVendorDescription()
        {
            var vendorCode = this.GetFirstVendorCode();
            var vendor = this.RailVendors?.FirstOrDefault(v => v.Code == vendorCode);
            return vendor?.LongName ?? vendorCode;
        }

        public string GetStationCodeByVendor(string vendor)
        {
            return this.ExistsVendorCode(vendor) ? this.VendorStationCodes[vendor] : this.Code;
        }
    }
}
