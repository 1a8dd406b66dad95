namespace Fenvato.Core.Domain
{
    /// <summary>
    /// The property and amenity descriptions returned for requested keywords.
    /// </summary>
    public class KeywordResponseInfo
    {
        public string Description { get; set; }
        public string AmenitiesDescription { get; set; }
    }
}
