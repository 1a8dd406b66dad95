namespace Fenvato.Common.Controls.AncillaryServices
{
    /// <summary>
    /// Represents the flight segment details of the column
    /// </summary>
    public class SegmentDetails : DataModelBase
    {
        /// <summary>
        /// Gets the title
        /// </summary>
        public string Title { get; private set; }
        /// <summary>
        /// Gets the airline details
        /// </summary>
        public string Airline { get; private set; }
        /// <summary>
        /// Gets the branded fare details
        /// </summary>
        public string BrandedFare { get; private set; }
        /// <summary>
        /// Gets the summary flight details
        /// </summary>
        public string FlightSummary { get; private set; }
        /// <summary>
        /// Gets the airline logo
        /// </summary>
        public string AirlineLogo { get; private set; }
        /// <summary>
        /// Gets the flight details
        /// </summary>
        public string Details { get; private set; }

        /// <summary>
        /// Constructs the <see cref="SegmentDetails"/> object
        /// </summary>
        /// <param name="title">The column title</param>
        /// <param name="airline">The airline</param>
        /// <param name="brandedFare">The branded fare</param>
        /// <param name="flightSummary">The flight summary</param>
        /// <param name="details">The flight details</param>
        /// <param name="airlineLogo">The airline logo</param>
        public SegmentDetails(string title, string airline, string brandedFare, string flightSummary, string details, string airlineLogo)
        {
            // All values are fixed at construction; there are no setters after this.
            Title = title;
            Airline = airline;
            BrandedFare = brandedFare;
            FlightSummary = flightSummary;
            Details = details;
            AirlineLogo = airlineLogo;
        }

    }
}
