namespace Fenvato.Smartpoint.Plugins.AirAvailability.ViewModels
{
    using Fenvato.Smartpoint.Plugins.AirAvailability.Module.Highlighting.ViewModels;
    using Fenvato.TravelData;

    /// <summary>
    /// A flight line of the availability screen: the air segment it offers.
    /// </summary>
    public class SpanAirSegmentViewModel : AvailabilityLineViewModel
    {
        public SpanAirSegmentViewModel(AirSegment segment)
        {
            this.Segment = segment;
        }

        /// <summary>
        /// Gets the air segment of the line.
        /// </summary>
        public AirSegment Segment { get; private set; }
    }
}
