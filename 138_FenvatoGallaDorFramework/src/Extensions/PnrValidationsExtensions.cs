/*
 * Reports whether a booking file has no content. A null booking counts as empty, and so does one
 * whose passengers, air segments, client file associations and four remark collections are each
 * null or empty.
 */
namespace Fenvato.GallaDor.Framework.Extensions
{
    using System.Linq;

    using Fenvato.TravelData;

    /// <summary>
    /// PNR validation extensions
    /// </summary>
    public static class PnrValidationsExtensions
    {
        /// <summary>
        /// Whether PNR is having any segment or passengers
        /// </summary>
        /// <param name="currentBookingFile">Booking to check</param>
        public static bool IsPnrEmpty(this BookingFile currentBookingFile)
        {
            // A null booking skips the checks and reaches the final return, so it counts as empty.
            if (currentBookingFile != null)
            {
                // && binds tighter than ||, so each clause pairs a null check with its own Any.
                // One collection with an element makes the booking non-empty.
                if (currentBookingFile.Passengers != null && currentBookingFile.Passengers.Any() ||
                    (currentBookingFile.AirSegments != null && currentBookingFile.AirSegments.Any() ||
                    (currentBookingFile.ClientFileAssociations != null && currentBookingFile.ClientFileAssociations.Any() ||
                    (currentBookingFile.Remarks != null && currentBookingFile.Remarks.Any() ||
                    (currentBookingFile.InvoiceRemarks != null && currentBookingFile.InvoiceRemarks.Any() ||
                    (currentBookingFile.ItineraryRemarks != null && currentBookingFile.ItineraryRemarks.Any() ||
                    (currentBookingFile.VendorRemarks != null && currentBookingFile.VendorRemarks.Any())))))))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
