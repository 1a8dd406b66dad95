namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    /// <summary>
    /// The direction of a rail segment within the journey (kept per segment in the extra data of a
    /// rail fare). The code names no value; Unspecified lets the serializers map it.
    /// </summary>
    public enum SegmentDirection
    {
        Unspecified,
    }
}
