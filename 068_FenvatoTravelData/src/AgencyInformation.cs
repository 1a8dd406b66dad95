using System.Xml.Serialization;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Contains agency information.
    /// </summary>
    public sealed class AgencyInformation
    {
        /// <summary>
        /// Empty constructor.
        /// </summary>
        internal AgencyInformation()
        {
        }

        /// <summary>
        ///  The agency identifier.
        /// </summary>
        public string Identifier { get; internal set; }

        /// <summary>
        /// Agency name.
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// The agency address.
        /// </summary>
        public string Address { get; internal set; }

        /// <summary>
        /// The agency city.
        /// </summary>
        public string City { get; internal set; }

        /// <summary>
        /// The zip code for the agency.
        /// </summary>
        public string ZipCode { get; internal set; }

        /// <summary>
        /// The state, district, or county code.
        /// </summary>
        public string StateDistrictCountyCode { get; internal set; }

        /// <summary>
        /// The ISO country code.
        /// </summary>
        public string IsoCountryCode { get; internal set; }

        /// <summary>
        /// The agency country.
        /// </summary>
        public Country Country { get; internal set; }

        /// <summary>
        /// The agency account number.
        /// </summary>
        public string AgencyAccountNumber { get; internal set; }

        /// <summary>
        /// The agency state, district, or county.
        /// </summary>
        public string State { get; internal set; }

        /// <summary>
        /// AAA and AAT configuration entries.
        /// </summary>
        public AAAandAATInformation AAAandAATInformation { get; internal set; }
    }
}
