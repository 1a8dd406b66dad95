/*
 * Amenity filter holding code lists for hotel, room and unsupported codes, plus bed types and a
 * priority order like those on the other parameter groups.
 */
using System.Collections.Generic;
using Fenvato.Core.Domain;

namespace Fenvato.Core.Interfaces
{
    public interface IAmenityParameters
    {
        List<string> UnsupportedCodes { get; set; }
        List<string> HotelAmenities { get; set; }
        List<string> RoomAmenities { get; set; }
        List<BedTypeNumberOfBeds> BedTypeCodeNumberOfBeds { get; set; }
        int AmenitiesPriorityOrder { get; set; }
    }
}
