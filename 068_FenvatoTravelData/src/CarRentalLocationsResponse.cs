using System.Collections.ObjectModel;

namespace Fenvato.TravelData
{
    using Fenvato.TravelData.Cache;

    /// <summary>
    /// Denotes a response that will relay the car vendors locations matching a particular car rental request, along with error messages the system could not understand
    /// and/or acknowledgements for invalid customer vendor response data.
    /// </summary>
    /// <remarks>
    /// Users should inspect the <code>MoreLocationsAvailable</code> flag to determine whether a subsequent request for more car vendor rental location information should be made
    /// to obtain more locations, should such location(s) exist.
    /// If the flag states that more locations are available, a follow-up request for car vendor rental locations is required, with the returned <code>MoreLocationCode</code> specified in that
    /// request to ensure more locations, if available, are returned.
    /// </remarks>
    public sealed class CarRentalLocationsResponse
    {
        /// <summary>
        /// Only this assembly can create a response. Callers outside it only read the results.
        /// </summary>
        internal CarRentalLocationsResponse()
        {
        }

        /// <summary>
        /// Specifies car rental locations for a particular rental vendor.
        /// </summary>
        public ReadOnlyCollection<CarVendorLocation> VendorLocations { get; internal set; }

        /// <summary>
        /// Specifies that more car rental vendor locations are available.  If the value is <code>true</code>, the <code>MoreLocationCode</code> field SHALL always be populated.
        /// </summary>
        public bool MoreLocationsAvailable { get; internal set; }

        /// <summary>
        /// The code to send in a follow-up request when MoreLocationsAvailable is true. It is
        /// internal, so only this assembly reads or sets it.
        /// </summary>
        internal string MoreLocationCode { get; set; }

        /// <summary>
        /// Define Customer Vendor Response(CVV) error messages, each being a single line in an Entire Message.
        /// </summary>
        internal ReadOnlyCollection<string> ErrorMessages { get; set; }
    }
}
