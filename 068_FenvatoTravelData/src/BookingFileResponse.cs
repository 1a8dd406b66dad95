using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Agency.BookingFile;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Response used for Save() methods of an agency book completion.
    /// </summary>
    public sealed class BookingFileResponse
    {
        #region Constructors

        /// <summary>
        /// Default BookingFileResponse constructor for internal use only.
        /// </summary>
        internal BookingFileResponse()
        {
            // Successful starts out true, so the response reports success unless the code that
            // fills it sets it to false.
            Successful = true;
            // Every message collection is created here, so the read-only getters never return null
            // for a response built by this constructor.
            ErrorInformationMessages = new ErrorInformationCollection();
            ErrorMessageList = new List<string>();
            WarningMessageList = new List<string>();
            InformationMessageList = new List<string>();
            // A default instance is created so callers can read the property without checking for
            // null.
            BookingFileCat5LastTkt = new BookingFileCat5LastTicket();
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets a value indicating whether the Air Segment Sell request succeeded.
        /// </summary>
        public bool AirSegmentSellSucceeded { get; internal set; }

        /// <summary>
        /// Gets the booking file.
        /// </summary>
        /// <value>The booking file.</value>
        public BookingFile BookingFile { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether the booking file was stored.
        /// </summary>
        public bool BookingFileStored { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether the Car Segment Sell request succeeded.
        /// </summary>
        public bool CarSegmentSellSucceeded { get; internal set; }

        /// <summary>
        /// Gets the error messages.
        /// </summary>
        /// <value>The error messages.</value>
        public ReadOnlyCollection<string> ErrorMessages
        {
            get
            {
                // Each read wraps the current internal list, so messages added afterwards still
                // show up in wrappers handed out earlier.
                return ErrorMessageList.AsReadOnly();
            }
        }

        /// <summary>
        /// Gets the error information messages.
        /// </summary>
        /// <value>The error information messages.</value>
        public ErrorInformationCollection ErrorInformationMessages { get; private set; }

        /// <summary>
        /// Gets the FareFilingErrors.
        /// </summary>
        public ReadOnlyCollection<FareFilingCauseOfError> FareFilingErrors { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether the Fare Filing succeeded.
        /// </summary>
        public bool FareFilingSucceeded { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether the Hotel Segment Sell request succeeded.
        /// </summary>
        public bool HotelSegmentSellSucceeded { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether the hotel segment is a modification.
        /// </summary>
        public bool IsHotelSegmentModify { get; set; }

        /// <summary>
        /// Gets the informational messages.
        /// </summary>
        /// <value>The informational messages.</value>
        public ReadOnlyCollection<string> InformationMessages
        {
            get { return InformationMessageList.AsReadOnly(); }
        }

        /// <summary>
        /// Gets the record locator.
        /// </summary>
        /// <value>The record locator.</value>
        public string RecordLocator { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether the segment cancellation succeeded.
        /// </summary>
        /// <value>The segment cancellation successeded.</value>
        public bool SegmentCancellationSucceeded { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether the request was successful.
        /// </summary>
        public bool Successful { get; internal set; }

        /// <summary>
        /// Gets the warning messages.
        /// </summary>
        /// <value>The warning messages.</value>
        public ReadOnlyCollection<string> WarningMessages
        {
            get
            {
                return WarningMessageList.AsReadOnly();
            }
        }

        /// <summary>
        /// Gets the cat5 last ticket from booking file.
        /// </summary>
        public BookingFileCat5LastTicket BookingFileCat5LastTkt { get; internal set; }

        /// <summary>
        /// Gets or sets the last date to purchase ticket
        /// </summary>
        public string LastDateToPurchaseTicket { get; set; }

        /// <summary>
        /// Gets or sets the list of error messages from Cryptic.
        /// </summary>
        internal List<string> ErrorMessageList { get; set; }

        /// <summary>
        /// Gets or sets the list of informational messages from Cryptic.
        /// </summary>
        internal List<string> InformationMessageList { get; set; }

        /// <summary>
        /// Gets or sets the list of warning messages from Cryptic.
        /// </summary>
        internal List<string> WarningMessageList { get; set; }

        /// <summary>
        /// This is not set in the constructor and stays null until it is assigned.
        /// </summary>
        public ReadOnlyCollection<string> AdvertisingHeadlines { get; internal set; }
        #endregion
    }
}
