using Fenvato.Core.Helpers;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// One amenity of a hotel: either a hotel amenity (Type) or a business service
    /// (BusinessType), whether it is included in the rate, and where it is.
    /// </summary>
    public class HotelAmenityInfo
    {
        /// <summary>An amenity known only by its text, such as "Total rooms - 120".</summary>
        public HotelAmenityInfo()
        {
        }

        public HotelAmenityInfo(HotelAmenityType type, ProviderType provider = default(ProviderType))
        {
            Type = type;
            Provider = provider;
            Description = type.ToDescriptionString();
        }

        public HotelAmenityInfo(BusinessServiceType businessType)
        {
            BusinessType = businessType;
            Description = businessType.ToDescriptionString();
        }

        public HotelAmenityType? Type { get; }
        public BusinessServiceType? BusinessType { get; }
        public ProviderType Provider { get; }
        public string Description { get; set; }
        public bool? Included { get; set; }
        public ProximityType? Proximity { get; set; }
    }
}
