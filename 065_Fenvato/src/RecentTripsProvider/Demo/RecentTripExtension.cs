/*
 * RecentTripExtension exposes the demo data through MEF as an IRecentTripProvider tagged with
 * provider code DEMO, so an importer can choose it by that metadata. Each method forwards its
 * request to DemoHelper and discards any error message.
 */
using System.ComponentModel.Composition;
using System.Collections.ObjectModel;
using Fenvato.RecentTripGateway.Interfaces;
using Fenvato.RecentTripGateway.ViewModels;
using Fenvato.RecentTripGateway.Models.TravellerStatistics;
using Fenvato.RecentTripGateway.Models.BookingHistory;
using Fenvato.RecentTripProvider.Demo.Helpers;

namespace Fenvato.RecentTripsProvider.Demo
{
    [Export(typeof(IRecentTripProvider))]
    [ExportMetadata("ProviderCode", "DEMO")]
    public class RecentTripExtension : IRecentTripProvider
    {
        /// <summary>
        /// DemoHelper returns the same statistics whatever this request holds.
        /// </summary>
        public TravellerStatisticsViewModel GetTravellerStatistics(TravellerStatisticsRequestModel keyStatisticsRequest)
        {
            string errorMessage;
            return DemoHelper.GetTravellerStatistics(keyStatisticsRequest, out errorMessage);
        }

        public RecentTripsMainViewModel RetrieveBookingHistories(BookingHistoryRequestModel recentTripRequest)
        {
            return DemoHelper.RetrieveBookingHistories(recentTripRequest);
        }

        /// <summary>
        /// Only the record locator affects the result. Any unknown locator yields an empty
        /// collection.
        /// </summary>
        public ObservableCollection<BaseSegmentModel> RetrievePNRSegments(BasePNRSegmentsRequestModel recentTripRequest)
        {
            string errorMessage;
            return DemoHelper.RetrievePNRSegments(recentTripRequest, out errorMessage);
        }
    }
}
