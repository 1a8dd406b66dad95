using Fenvato.TravelData.Domain.Air;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Air segment's properties, relevant for a fare description.
    /// </summary>
    public sealed class AirSegmentFareLink
    {
        /// <summary>
        /// Only code inside this library creates these. Fare and FareInfo come from different
        /// responses, and either one may be null.
        /// </summary>
        internal AirSegmentFareLink() { }
        #region Public Properties

        #region Properties from display availability fare trip availability related response
        /// <summary>
        /// Gets the booking class designator.  It is a single character that is associated with a fare basis code.
        /// </summary>
        /// <value>
        /// The booking class.
        /// </value>
        public string BookingClass { get; internal set; }

        /// <summary>
        /// Gets the fare basis code. This is a way of determining the booking class, or a way to find out what the properties are for a given fare,
        /// so that they can easily be produced upon request.
        /// </summary>
        /// <value>
        /// The fare basis.
        /// </value>
        public string FareBasis { get; internal set; }

        /// <summary>
        /// Gets the ticket designator.  It is used when several fare components are combined; it indentifies the special
        /// and/or private fare used in combination with a published local or joint fare to construct a through fare.
        /// </summary>
        /// <value>
        /// The ticket designator.
        /// </value>
        public string TicketDesignator { get; internal set; }

        /// <summary>
        /// Displays baggage allowance information for the leg.
        /// </summary>
        /// <value>
        /// The baggage allowance.
        /// </value>
        public string BaggageAllowance { get; internal set; }

        /// <summary>
        /// Provides fare combination details that are then x-referenced to a related price solution record.
        /// This is also where Fenvato populates the calculated net fare value for a fare component.
        /// </summary>
        /// <value>
        /// The fare.
        /// </value>
        public Airfare Fare { get; internal set; }
        #endregion

        #region Properties from tariff search
        /// <summary>
        /// Provides fare combination details that are then x-referenced to a related price solution record.
        /// This is also where Fenvato populates the calculated net fare value for a fare component..
        /// </summary>
        /// <value>
        /// Ticketing fare information which describes air fare. <c>null</c> if the result is received from airFareSearch response instead of tariffSearch response.
        /// see <see cref="Fare">Fare</see>
        /// </value>
        public Fenvato.TravelData.Domain.Air.FareInfo FareInfo { get; internal set; }
        #endregion

        #endregion
    }
}
