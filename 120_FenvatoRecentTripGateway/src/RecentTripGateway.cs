using System.Collections.ObjectModel;
using System.Windows;
using Fenvato.RecentTripGateway.Helpers;
using Fenvato.RecentTripGateway.Models;
using Fenvato.RecentTripGateway.Models.BookingHistory;
using Fenvato.RecentTripGateway.Models.TravellerStatistics;
using Fenvato.RecentTripGateway.Views;
using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.RecentTripGateway
{
    /// <summary>
    /// Process-wide entry point that routes every request to whichever history provider
    /// ProviderConfiguration names, and falls back to empty results when none can run.
    /// </summary>
    public class RecentTripGateway
    {
        /// <summary>
        /// Shared lock object; static so every caller of Instance synchronizes on the same monitor.
        /// </summary>
        private static readonly object Padlock = new object();
        private readonly RecentTripProviderHelper extensionsHelper;
        /// <summary>
        /// Volatile so a thread that skips the lock still reads a fully constructed instance rather
        /// than a partially published one.
        /// </summary>
        private static volatile RecentTripGateway instance;

        public RecentTripGateway()
        {
            this.extensionsHelper = new RecentTripProviderHelper();
        }

        public static RecentTripGateway Instance
        {
            get
            {
                // First check avoids taking the lock on every access once the instance exists.
                if (instance == null)
                {
                    lock (Padlock)
                    {
                        // Second check inside the lock stops two threads that both saw null from
                        // creating two instances.
                        if (instance == null)
                        {
                            instance = new RecentTripGateway();
                        }
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Configuration of the RTG Provider
        /// </summary>
        public ProviderConfiguration ProviderConfiguration { get; set; }

        /// <summary>
        /// Checks if the system has Recent Trips enabled
        /// And that provider can run
        /// </summary>
        /// <returns></returns>
        public bool IsProviderConfigured()
        {
            // All three conditions must hold; a name that the helper cannot resolve counts as not
            // configured even when IsEnable is true.
            return ProviderConfiguration != null
                   && ProviderConfiguration.IsEnable
                   && extensionsHelper.GetSpecificRecentTripProvider(ProviderConfiguration.ProviderName) != null;
        }

        /// <summary>
        /// Calls the configured provider to retrieve Traveller Statistics
        /// </summary>
        /// <param name="travellerStatisticsRequest">Traveller Statistics Request Model</param>
        /// <returns>Traveller Statistics Model View</returns>
        public UIElement DisplayTravellerStatistics(TravellerStatisticsRequestModel travellerStatisticsRequest)
        {
            // With no usable provider the view is returned without a DataContext, so its bindings
            // show blanks rather than throwing.
            if (!IsProviderConfigured())
            {
                return new TravellerStatisticsView();
            }

            return new TravellerStatisticsView()
            {
                DataContext = extensionsHelper.GetSpecificRecentTripProvider(ProviderConfiguration.ProviderName)
                                              .GetTravellerStatistics(travellerStatisticsRequest)
            };
        }

        /// <summary>
        /// Calls the configured provider to retrieve Travellers Booking History Information
        /// </summary>
        /// <param name="recentTripRequest">The request search criteria model to be used</param>
        /// <returns>Booking History information in a User Control view</returns>
        public UIElement ShowBookingHistory(BookingHistoryRequestModel recentTripRequest)
        {
            // Same fallback as the statistics view: an unbound view when no provider can run.
            if (!IsProviderConfigured())
            {
                return new RecentTripsMainView();
            }

            return new RecentTripsMainView()
            {
                DataContext = extensionsHelper.GetSpecificRecentTripProvider(ProviderConfiguration.ProviderName).RetrieveBookingHistories(recentTripRequest)
            };
        }

        /// <summary>
        /// Calls the configured provider to Retrieve a list of segments of a particular stored PNR
        /// </summary>
        /// <param name="pnrSegmentsRequest">Request data of the PNR</param>
        /// <returns>Observable collection of segments with its rules and properties</returns>
        public ObservableCollection<BaseSegmentModel> ShowPNRSegments(BasePNRSegmentsRequestModel pnrSegmentsRequest)
        {
            // Returns an empty collection instead of null so callers can bind or enumerate the
            // result directly.
            if (!IsProviderConfigured())
            {
                return new ObservableCollection<BaseSegmentModel>();
            }

            return extensionsHelper.GetSpecificRecentTripProvider(ProviderConfiguration.ProviderName)
                                   .RetrievePNRSegments(pnrSegmentsRequest);
        }
    }
}
