namespace Fenvato.Core.Domain
{
    /// <summary>
    /// One amenity of a hotel's rooms.
    /// </summary>
    public class RoomAmenityInfo
    {
        public RoomAmenityInfo(RoomAmenityType type)
        {
            Type = type;
        }

        public RoomAmenityType Type { get; }
    }
}
