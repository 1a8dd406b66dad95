using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.FocalpointShopping.Helpers
{
    /// <summary>
    /// One flight line of a shopping option: the air segment it shows.
    /// </summary>
    public class ShoppingSegmentHelper
    {
        public ShoppingSegmentHelper(AirSegment segment)
        {
            this.Segment = segment;
        }

        /// <summary>
        /// Gets the air segment of the line.
        /// </summary>
        public AirSegment Segment { get; private set; }
    }
}
