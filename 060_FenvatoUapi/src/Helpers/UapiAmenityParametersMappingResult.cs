using System.Collections.Generic;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
namespace Fenvato.Uapi.Helpers
{
    /// <summary>
    /// Lists the bedding and amenity mappers fill. Converted codes go to HotelAmenities,
    /// RoomAmenities and BedTypeCodeNumberOfBeds, and codes with no mapping go to UnsupportedCodes.
    /// </summary>
    public class UapiAmenityParametersMappingResult : IAmenityParameters
    {
        /// <summary>
        /// Every list starts empty, so the mappers can add to a new result without null checks.
        /// </summary>
        public UapiAmenityParametersMappingResult()
        {
            HotelAmenities            = new List<string>();
            RoomAmenities             = new List<string>();
            UnsupportedCodes          = new List<string>();
            BedTypeCodeNumberOfBeds = new List<BedTypeNumberOfBeds>();
        }

        /// <summary>
        /// the amenity code after convert
        /// </summary>
        public List<string> HotelAmenities { get; set; }

        /// <summary>
        /// the amenity code after convert
        /// </summary>
        public List<string> RoomAmenities { get; set; }

        /// <summary>
        /// the bed type code and number of beds after convert
        /// </summary>
        public List<BedTypeNumberOfBeds> BedTypeCodeNumberOfBeds { get; set; }

        /// <summary>
        /// the amenity code failed to convert
        /// </summary>
        public List<string> UnsupportedCodes { get; set; }

        public int AmenitiesPriorityOrder { get; set; }
    }
}
