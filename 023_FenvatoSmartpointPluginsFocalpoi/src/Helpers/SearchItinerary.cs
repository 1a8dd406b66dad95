using System.Collections.ObjectModel;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.FocalpointShopping.Helpers
{
    /// <summary>
    /// A shopping request for an itinerary: the low cost fare search, the booking file it is made
    /// for and the segments chosen from it. Before the search the chosen segments are completed
    /// with their flight details from the host.
    /// </summary>
    public class SearchItinerary
    {
        private readonly LowCostFareSearch search;
        private readonly BookingFile bookingFile;
        private readonly Collection<AirSegment> selectedSegments;
        private readonly bool isUnbookedRequest;

        public SearchItinerary(LowCostFareSearch search, BookingFile bookingFile, Collection<AirSegment> selectedSegments, bool isUnbookedRequest)
        {
            this.search = search;
            this.bookingFile = bookingFile;
            this.selectedSegments = selectedSegments;
            this.isUnbookedRequest = isUnbookedRequest;
        }

        /// <summary>
        /// Completes each of <paramref name="segments"/> with its flight details (equipment,
        /// times, terminals) as the host of <paramref name="gds"/> gives them.
        /// </summary>
        private void UpdateSegmentDetails(CommunicationFactory communicationFactory, Collection<AirSegment> segments, string gds)
        {
            foreach (AirSegment segment in segments)
            {
                communicationFactory.SetSegmentDetails(segment);
            }
        }
    }
}
