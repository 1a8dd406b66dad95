namespace Fenvato.Core.Domain
{
    /// <summary>
    /// A place offered when a searched name matches several places.
    /// </summary>
    public class PlaceInfo
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string State { get; set; }
    }
}
