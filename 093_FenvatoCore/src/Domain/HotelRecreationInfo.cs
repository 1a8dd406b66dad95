namespace Fenvato.Core.Domain
{
    /// <summary>
    /// A recreation facility of a hotel, whether it is included and where it is.
    /// </summary>
    public class HotelRecreationInfo
    {
        public HotelRecreationInfo(RecreationType type)
        {
            Type = type;
        }

        public RecreationType Type { get; }
        public bool? Included { get; set; }
        public ProximityType? Proximity { get; set; }
    }
}
