using System.Collections.Generic;

namespace Fenvato.TravelData.Factory
{
    /// <summary>
    /// Interface for the Booking factory.
    /// </summary>
    public interface IBookingFactory
    {
        /// <summary>
        /// Ends the transaction and returns various information pertaining to the
        /// booking request.
        /// </summary>
        /// <param name="receivedFrom">Value of the travel agent line; must be 12 characters in length and include line number.</param>
        /// <param name="endTransactEmailAction">End Transact Email Action.</param>
        /// <param name="retrieveBookingFile">True, if universal record needs to be retrieved after booking.</param>
        /// <param name="pcc">Pcc value to retrieve booking file.</param>
        /// <returns>Target ReceiverInfo object.</returns>
        BookingFileResponse EndBookingFile(string receivedFrom, EndTransactEmailAction endTransactEmailAction, bool retrieveBookingFile, string pcc);

        /// <summary>
        /// Ends the transaction and returns various information pertaining to the
        /// booking request.
        /// </summary>
        /// <param name="receivedFrom">Value of the travel agent line; must be 12 characters in length and include line number.</param>
        /// <param name="redisplayBooking">Value must be true for the booking to redisplay post successful call; false if not required.</param>
		/// <param name="queueInfo">To place PNR to the queue.</param>
        /// <returns>Target ReceiverInfo object.</returns>
        BookingFileResponse EndBookingFileAndPlaceToQueue(string receivedFrom, bool redisplayBooking, List<QueueInfo> queueInfo);
    }
}
