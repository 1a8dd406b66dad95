using Fenvato.Smartpoint.InstallationData;

namespace Fenvato.TravelData
{
    public partial class AvailabilitySearchResult
    {

        /// <summary>
        /// Represents the distance between stay location and the property location
        /// </summary>
        public float PropertyDistance { get; set; }
    }

    /// <summary>
    /// Represents the detailed information about the property.
    /// </summary>
    public partial class PropertyDetails
    {
        /// <summary>
        /// Represent the phone numbers of the property
        /// </summary>
        public string[] PhoneNumbers { get; set; }
        /// <summary>
        /// Represent the facility information of the property
        /// </summary>
        public string[] FacilityInformation { get; set; }
    }
    /// <summary>
    /// Represents the address of the property.
    /// </summary>      
    public partial class PropertyAddress
    {
        /// <summary>
        /// Indicates the sub destination code
        /// </summary>
        public string SubLocation { get; set; }
    }
}
