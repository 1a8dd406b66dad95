namespace Fenvato.Core.Domain.Map
{
    /// <summary>
    /// One place suggested for a typed location text: its address and, when it came from the
    /// place search, the place id to look it up by.
    /// </summary>
    public class MapPlaceItem
    {
        public MapPlaceItem(string address)
        {
            Address = address;
        }

        public MapPlaceItem(string address, string placeId)
            : this(address)
        {
            PlaceID = placeId;
        }

        public string Address { get; set; }

        public string PlaceID { get; set; }
    }
}
