using System;

using Fenvato.TravelData;

namespace Fenvato.GallaDor.Utils
{
    /// <summary>
    /// BookingChangedEventArgs contains the new Booking File.
    /// </summary>
    public class BookingChangedEventArgs : EventArgs
    {
        #region properties
        /// <summary>
        /// Gets or sets the new Booking File.
        /// </summary>
        public TravelData.BookingFile NewBookingFile { get; set; }
        #endregion
    }
}
