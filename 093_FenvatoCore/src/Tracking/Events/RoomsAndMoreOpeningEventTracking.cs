using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Domain;
using Fenvato.Core.Tracking.Dimentions;

namespace Fenvato.Core.Tracking.Events
{
    /// <summary>
    /// Class for tracing RoomsAndMore opening event
    /// </summary>
    public class RoomsAndMoreOpeningEventTracking : IEventTracking
    {
        /// <summary>
        /// Starts the timer at construction. The provider defaults to NotAvailable until it is set.
        /// </summary>
        public RoomsAndMoreOpeningEventTracking()
        {
            WatchTimer = Stopwatch.StartNew();
            ProviderType = ProviderType.NotAvailable;
        }

        /// <summary>
        /// Gets event name
        /// </summary>
        public string EventName => "Rooms and More opening";

        /// <summary>
        /// Gets or sets a value indicating whether is 1P provider or SmActive
        /// </summary>
        public ProviderType ProviderType { get; set; }

        /// <summary>
        /// Gets or sets search parameters
        /// </summary>
        public ISearchParameters SearchParameters { get; set; }

        /// <summary>
        /// Gets watch timer
        /// </summary>
        public Stopwatch WatchTimer { get; }

        /// <summary>
        /// Gets or sets checkin date
        /// </summary>
        public DateTime? CheckinDate { get; set; }

        /// <summary>
        /// Gets or sets checkout date
        /// </summary>
        public DateTime? CheckoutDate { get; set; }

        /// <summary>
        /// Gets or sets city code
        /// </summary>
        public string CityCode { get; set; }

        /// <summary>
        /// Gets or sets number of adults
        /// </summary>
        public int? NumberOfAdults { get; set; }

        /// <summary>
        /// Gets or sets number of children
        /// </summary>
        public int? NumberOfChildren { get; set; }

        /// <summary>
        /// Gets or sets requested address
        /// </summary>
        public string RequestedAddress { get; set; }

        /// <summary>
        /// This event produces only a single object, so the list form returns null.
        /// </summary>
        public List<DynamicTelemetryData> GenerateMultiTrackingObject(IEnumerable<string> errorMessages = null)
        {
            return null;
        }

        /// <summary>
        /// Generate tracking object
        /// </summary>
        /// <param name="errorMessages">List of error messages</param>
        /// <returns>Dictionary with tracked data</returns>
        public DynamicTelemetryData GenerateTrackingObject(IEnumerable<string> errorMessages = null)
        {
            // CityCode is not copied into the dimensions, so it is never sent with this event.
            return new DynamicTelemetryData(new RoomsAndMoreOpeningDimentions
            {
                TrackedErrors = GetError(errorMessages),
                CheckinDate = CheckinDate,
                CheckoutDate = CheckoutDate,
                NumberOfAdults = NumberOfAdults,
                NumberOfChildren = NumberOfChildren,
                RequestedAddress = RequestedAddress,
            });
        }

        /// <summary>
        /// Restart watch timer
        /// </summary>
        public void Restart()
        {
            WatchTimer.Restart();
        }

        /// <summary>
        /// Get error
        /// </summary>
        /// <param name="errorMessages">List of error messages</param>
        /// <returns>Error</returns>
        protected static string GetError(IEnumerable<string> errorMessages)
        {
            string error = null;
            if (errorMessages != null)
            {
                var distinctErrors = errorMessages.Distinct().ToList();
                if (distinctErrors.Any())
                {
                    error = string.Join(Environment.NewLine, distinctErrors);
                }
            }

            return error;
        }
    }
}
