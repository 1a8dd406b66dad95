using System.Collections.Generic;
using Fenvato.TravelData.ContentBroker.Helpers;

namespace Fenvato.TravelData.ContentBroker.Models
{
    /// <summary>
    /// A rail station or an airport offered to the station autocomplete: the rows of the rail
    /// geo-stations file and the IATA locations merged with them (RCHReferenceDataHelper).
    /// </summary>
    public class IataStationModel
    {
        public IataStationModel()
        {
        }

        /// <summary>
        /// A station row. The city code of a rail station is the IATA code it relates to.
        /// </summary>
        public IataStationModel(string countryCode, string railLocationCode, string railLocationName,
            string railLocationLatitudeText, string railLocationLongitudeText, string supplierStationCode,
            CodeTypesForAutocomplete codeTypeForAutocomplete, bool isAirPort, string cityCode, string codeType,
            bool isRailStation, string codeContext, string vendorCode)
        {
            this.CountryCode = countryCode;
            this.RailLocationCode = railLocationCode;
            this.RailLocationName = railLocationName;
            this.RailLocationLatitudeText = railLocationLatitudeText;
            this.RailLocationLongitudeText = railLocationLongitudeText;
            this.SupplierStationCode = supplierStationCode;
            this.CodeTypeForAutocomplete = codeTypeForAutocomplete;
            this.IsAirPort = isAirPort;
            this.CityCode = cityCode;
            this.RelatedIATACode = cityCode;
            this.CodeType = codeType;
            this.IsRailStation = isRailStation;
            this.CodeContext = codeContext;
            this.VendorCode = vendorCode;
        }

        public string CountryCode { get; set; }

        /// <summary>
        /// The country of <see cref="CountryCode"/>.
        /// </summary>
        public Country Country
        {
            get { return new Country(this.CountryCode); }
        }

        public string RailLocationCode { get; set; }

        public string RailLocationName { get; set; }

        public string RailLocationLatitudeText { get; set; }

        public string RailLocationLongitudeText { get; set; }

        public string SupplierStationCode { get; set; }

        /// <summary>
        /// The supplier codes shown with the station, such as "(X1, BN)".
        /// </summary>
        public string SupplierStationCodeDisplay { get; set; }

        /// <summary>
        /// The supplier station code of each vendor that serves the station (code, vendor).
        /// </summary>
        public List<KeyValuePair<string, string>> SupplierStationVendorCode { get; set; }

        public CodeTypesForAutocomplete CodeTypeForAutocomplete { get; set; }

        public bool IsAirPort { get; set; }

        public string CityCode { get; set; }

        public string RelatedIATACode { get; set; }

        public string CodeType { get; set; }

        public bool IsRailStation { get; set; }

        public string CodeContext { get; set; }

        public string VendorCode { get; set; }
    }
}
