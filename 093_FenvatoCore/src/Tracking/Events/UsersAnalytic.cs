namespace Fenvato.Core.Tracking.Events
{
    /// <summary>
    /// Class for users analytic
    /// </summary>
    public class UsersAnalytic
    {
        /// <summary>
        /// Gets or sets count of book button clicks
        /// </summary>
        public int BookButtonClicks { get; set; }

        /// <summary>
        /// Gets or sets entries in terminal
        /// </summary>
        public int TerminalEntries { get; set; }

        /// <summary>
        /// Gets or sets amount of invalid entries in terminal
        /// </summary>
        public int IncorrectTerminalEntries { get; set; }

        /// <summary>
        /// Gets or sets amount of failed bookings after book button clicked
        /// </summary>
        public int FailedBookings { get; set; }

        /// <summary>
        /// Gets or sets amount of cancelled bookings after book button clicked
        /// </summary>
        public int CancelledBookings { get; set; }

        /// <summary>
        /// Gets or sets amount of succesful bookings after book button clicked
        /// </summary>
        public int SuccessfulBookings { get; set; }

        /// <summary>
        /// Gets or sets count of map commands using
        /// </summary>
        public int MapCommandsCount { get; set; }

        /// <summary>
        /// Gets or sets amount of hotels selected from hotel list
        /// </summary>
        public int HotelsFromListSelected { get; set; }

        /// <summary>
        /// Gets or sets amount of hotel rates selected after loading
        /// </summary>
        public int HotelRatesSelected { get; set; }

        /// <summary>
        /// Gets or sets amount of ads clicks
        /// </summary>
        public int AdsClick { get; set; }

        /// <summary>
        /// Gets or sets amount of hotel information tabs clicks
        /// </summary>
        public int HotelInformationTabsClick { get; set; }

        /// <summary>
        /// Gets or sets session duration in milliseconds
        /// </summary>
        public long SessionDuration { get; set; }

        /// <summary>
        /// Gets or sets count of google api calls
        /// </summary>
        public int GoogleApiCalls { get; set; }
    }
}
