using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.TravelData;
using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Domain.Services;
using Fenvato.TravelData.Response;

namespace Fenvato.Smartpoint.Helpers
{
    using OptionalServiceStatus = Fenvato.TravelData.Domain.Enumerations.OptionalServiceStatus;
    using Resources = Fenvato.Smartpoint.Helpers.SeatMapResources;
    /// <summary>
    /// Helper for Add Seat Map
    /// </summary>
    public static class SeatMapHelper
    {
        /// <summary>
        /// Determines if the booking file has air segments.
        /// </summary>
        private static bool _bookingFileHasAirSerments;

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this instance can execute seat map.
        /// </summary>
        /// <value><c>true</c> if this instance can execute seat map; otherwise, <c>false</c>.</value>
        public static bool CanExecuteSeatMap
        {
            get
            {
                // Refreshes the cached flag first, but that refresh only happens while the PNR
                // viewer plugin reports itself present. Otherwise the value from the last refresh
                // is used, and it starts as false.
                RefreshBookingFileHasAirSerments();
                return _bookingFileHasAirSerments && IsSeatMapPluginLoaded();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Refreshes the booking file has air serments.
        /// </summary>
        public static void RefreshBookingFileHasAirSerments()
        {
            // When the plugin key is absent or false, the field is left as it was, not reset. The
            // copied value is ViewPointHelper's property, so it is only as current as that
            // helper's own last refresh.
            if (IsPNRViewerPluginPresent())
                _bookingFileHasAirSerments = ViewPointHelper.BookingFileHasAirSerments;
        }

        private static bool IsPNRViewerPluginPresent()
        {
            ReadOnlyCollection<object> keys = CoreHelper.Instance.GetAllKeysFromGeneralStorage();
            // The key check must come first, because the stored object is cast to bool and a
            // missing key would fail the lookup. The && short-circuit ensures the cast runs only
            // when the key exists.
            return keys.Contains(CoreHelper.PNRViewerPluginPresent)
                   &&
                   (bool)CoreHelper.Instance.GetObjectFromGeneralStorage(CoreHelper.PNRViewerPluginPresent);
        }

        /// <summary>
        /// Determines if some seatmap page is loaded
        /// </summary>
        /// <returns>True if there is one page loaded</returns>
        public static bool IsSeatMapPluginLoaded()
        {
            // Same pattern as the plugin check: the key must be present before the stored value is
            // cast to bool.
            ReadOnlyCollection<object> keys = CoreHelper.Instance.GetAllKeysFromGeneralStorage();
            return
                keys.Contains(CoreHelper.SeatMapPageLoaded)
                && (bool)CoreHelper.Instance.GetObjectFromGeneralStorage(CoreHelper.SeatMapPageLoaded);
        }

        /// <summary>
        /// Determines is any held seat exist in air retrieve
        /// </summary>
        /// <returns>true if held seat exist</returns>
        public static bool IsAnyHeldSeatOptionalServiceInAirretrieve()
        {
            // If either level is null, no retrieve response is available, and that counts as no
            // held seat.
            if (PnrHelper.Instance.ApiConnectedReservations == null ||
                PnrHelper.Instance.ApiConnectedReservations.AchRetrieveResponses == null)
                return false;

            // A match needs the reserved-seat type and Held status; a null Status never matches.
            // AirPricingSolutions and OptionalServices are enumerated without null checks.
            return
                PnrHelper.Instance.ApiConnectedReservations.AchRetrieveResponses.Any(
                    res =>
                    res.AirPricingSolutions.Any(
                        ps =>
                        ps.OptionalServiceInfo != null &&
                        ps.OptionalServiceInfo.OptionalServices.Any(
                            op =>
                            !string.IsNullOrEmpty(op.Type) &&
                            op.Type == Resources.OptionalServices.OPTIONAL_SERVICE_TYPE_RESERVED_SEAT &&
                            op.Status != null && op.Status.Value == OptionalServiceStatus.Held)));
        }

        /// <summary>
        /// Determines is any confirmed seat exist in air retrieve
        /// </summary>
        /// <returns>true if confirmed seat exist</returns>
        public static bool IsAnyConfirmedSeatInAirRetrieve()
        {
            if (PnrHelper.Instance.ApiConnectedReservations == null ||
                PnrHelper.Instance.ApiConnectedReservations.AchRetrieveResponses == null)
                return false;

            // Mirrors the held-seat check, except the status must be Confirmed.
            return
                PnrHelper.Instance.ApiConnectedReservations.AchRetrieveResponses.Any(
                    res =>
                    res.AirPricingSolutions.Any(
                        ps =>
                        ps.OptionalServiceInfo != null &&
                        ps.OptionalServiceInfo.OptionalServices.Any(
                            op =>
                            !string.IsNullOrEmpty(op.Type) &&
                            op.Type == Resources.OptionalServices.OPTIONAL_SERVICE_TYPE_RESERVED_SEAT &&
                            op.Status != null && op.Status.Value == OptionalServiceStatus.Confirmed)));
        }

        /// <summary>
        /// Count the number of travelers who have a seat assignment
        /// </summary>
        /// <returns>number of travelers with seats</returns>
        public static int GetBookedSeatCount()
        {
            // This counts seat assignments, not travellers. One traveller with assignments on two
            // segments adds 2, so three such travellers give 6.
            var bookedSeatCount = 0;
            // Without a retrieve response the count is 0.
            if (PnrHelper.Instance.ApiConnectedReservations == null ||
                PnrHelper.Instance.ApiConnectedReservations.AchRetrieveResponses == null)
                return bookedSeatCount;

            foreach (RetrieveReservationsResponse res in PnrHelper.Instance.ApiConnectedReservations.AchRetrieveResponses)
            {
                // A response without air reservations adds nothing.
                if (res.AirReservations == null)
                    continue;

                foreach (AirReservation airReservation in res.AirReservations)
                {
                    // A reservation without travellers adds nothing; a null SeatAssignments adds
                    // 0.
                    if (airReservation.BookingTravelers == null)
                        continue;

                    foreach (Person person in airReservation.BookingTravelers)
                        bookedSeatCount += person.SeatAssignments != null ? person.SeatAssignments.Count : 0;
                }
            }

            return bookedSeatCount;
        }

        #endregion
    }
}
