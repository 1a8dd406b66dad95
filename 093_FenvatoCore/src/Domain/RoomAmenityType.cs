namespace Fenvato.Core.Domain
{
    /// <summary>
    /// Room amenities by their OpenTravel room amenity code (RMA); providers hand the numeric code
    /// and it is cast to this type.
    /// </summary>
    public enum RoomAmenityType
    {
    }
}
