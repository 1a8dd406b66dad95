/*
 * Ties a brand tier to a segment number and fare-info reference.
 */
namespace Fenvato.TravelData.Air
{
    public class BrandMetadata
    {
        public string BrandTier { get; set; }

        public int SegmentNumber { get; set; }
        public string FareInfoReference { get; set; }
    }
}
