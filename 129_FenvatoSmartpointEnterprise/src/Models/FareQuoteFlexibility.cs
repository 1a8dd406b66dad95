namespace Fenvato.Smartpoint.Enterprise.Models
{
    using Fenvato.TravelData;

    /// <summary>
    /// Fare Quote Flexibility
    /// </summary>
    public class FareQuoteFlexibility
    {
        /// <summary>
        /// Gets or sets Fare's Flexibility (e.g: Fully Flexible, No Changes Permitted, etc).
        /// </summary>
        /// <value>
        /// The Flexibility.
        /// </value>
        public string Flexibility { get; set; }

        /// <summary>
        /// Gets or sets the FareQuote's connfirmation number.
        /// </summary>
        public string FareId { get; set; }

        /// <summary>
        /// Gets or sets the air fares.
        /// </summary>
        public AirfareQuote AirFares { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FareQuoteFlexibility" /> class.
        /// </summary>
        /// <param name="fareId">The fare id.</param>
        /// <param name="flexibility">The flexibility.</param>
        /// <param name="airFares">The air fares.</param>
        public FareQuoteFlexibility(string fareId, string flexibility, AirfareQuote airFares)
        {
            // Every value is stored as given; none is checked for null.
            this.FareId = fareId;
            this.Flexibility = flexibility;
            this.AirFares = airFares;
        }
    }
}
