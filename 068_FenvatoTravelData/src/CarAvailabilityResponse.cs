using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Response used for FareCarAvailability().
    /// </summary>
    public sealed class CarAvailabilityResponse
    {
        /// <summary>
        /// Only SegmentList is created here; the other collections stay null until they are
        /// assigned.
        /// </summary>
        internal CarAvailabilityResponse()
        {
            SegmentList = new List<CarRentalSegment>();
        }

        /// <summary>
        /// Gets the segments in the availability response.
        /// </summary>
        public ReadOnlyCollection<CarRentalSegment> Segments
        {
            // Each read wraps the live list, so segments added later are visible through wrappers
            // handed out earlier.
            get { return SegmentList.AsReadOnly(); }
        }

        /// <summary>
        /// Gets the vendor locations in the availability response.
        /// </summary>
        public ReadOnlyCollection<CarVendorLocation> VendorLocations { get; internal set; }

        /// <summary>
        /// Gets the places in the availability response.
        /// </summary>
        public ReadOnlyCollection<Place> Places { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether there is more availability available.
        /// </summary>
        public bool MoreAvailabilityAvailable { get; internal set; }

        /// <summary>
        /// Gets the key that is used for the next page of availability.
        /// </summary>
        internal string MoreTokenText { get; set; }

        /// <summary>
        /// Gets the vendor alerts.
        /// </summary>
        public ReadOnlyCollection<CarVendorAlert> VendorAlerts { get; internal set; }

        /// <summary>
        /// Gets the vendor marketing text.
        /// </summary>
        public ReadOnlyCollection<string> VendorMarketingText { get; internal set; }

        /// <summary>
        /// Gets the rate separator text.
        /// </summary>
        public ReadOnlyCollection<string> RateSeparatorText { get; internal set; }

        /// <summary>
        /// Gets the rate separator text ary.
        /// </summary>
        public ReadOnlyCollection<RateSepText> RateSepTextAry { get; internal set; }

        /// <summary>
        /// Gets the error messages.
        /// </summary>
        /// <value>The error messages.</value>
        public ReadOnlyCollection<string> ErrorMessages { get; internal set; }

        /// <summary>
        /// Gets the list of CarRentalSegments.
        /// </summary>
        internal List<CarRentalSegment> SegmentList { get; set; }

        /// <summary>
        /// Gets the ReferencePoint.
        /// </summary>
        public string ReferencePoint { get; internal set; }

        /// <summary>
        /// Gets the AdvertisingHeadlines.
        /// </summary>
        public ReadOnlyCollection<string> AdvertisingHeadlines { get; internal set; }

        /// <summary>
        /// Gets the Travel Screen Preferences.
        /// </summary>
        public TravelScreenPreferences TravelScreenPreferences { get; internal set; }
    }
}
