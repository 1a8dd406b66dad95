using System;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData.ShoppingBroker.Models
{
    /// <summary>
    /// Besides its items, the collection carries one BookingFile and an Errors list, both set only
    /// inside this assembly.
    /// </summary>
    public class BookingFileResultSearchCollectionLcc : Collection<BookingFileResultSearchLcc>
    {
        /// <summary>
        /// Left null until code in this assembly sets it.
        /// </summary>
        public BookingFileResultSearchLcc BookingFile
        {
            get;
            internal set;
        }

        /// <summary>
        /// Not created here, so it may be null when there were no errors.
        /// </summary>
        public Collection<string> Errors
        {
            get;
            internal set;
        }
    }

    #region BookingFileResultSearchLcc

    /// <summary>
    /// Represents a booking file search result.
    /// </summary>
    public class BookingFileResultSearchLcc
    {
        /// <summary>
        /// Gets whether or not the file has been canceled.
        /// </summary>
        /// <value>The canceled.</value>
        public bool Canceled
        {
            // Like the other members here, set only from inside this assembly, so outside callers
            // can only read it.
            get;
            internal set;
        }

        /// <summary>
        /// Gets the file address.
        /// </summary>
        /// <value>The file address.</value>
        public string FileAddress
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the date of the first segment in the file.
        /// </summary>
        /// <value>The first segment date.</value>
        public DateTime FirstSegmentDate
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the pseudo city code of the source GDS.
        /// </summary>
        /// <value>The host.</value>
        public Gds Host
        {
            // Gds type value of the host the file came from.
            get;
            internal set;
        }

        /// <summary>
        /// Gets the number of rail seats reserved in the file.
        /// </summary>
        /// <value>The number of seats.</value>
        public int NumberOfSeats
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the name of the passenger in the file.
        /// </summary>
        /// <value>The name of the passenger.</value>
        public string PassengerName
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the record locator of the file.
        /// </summary>
        /// <value>The record locator.</value>
        public string RecordLocator
        {
            get;
            internal set;
        }
    }

    #endregion
}
