
namespace Fenvato.TravelData.Domain.Seating
{
    /// <summary>
    /// SeatMapModifier
    /// Options that customize the data returned in SeatMap response messages (e.g. provided by
    /// the SeatMap Availability Service).
    /// </summary>
    public class SeatMapModifier
    {
        /// <summary>
        /// A flag which indicates whether seat map response messages should return pricing.
        /// </summary>
        public bool? ShouldReturnPricing
        {
            // Both flags are nullable so an unset value can be told apart from an explicit false;
            // only code in this assembly can set them.
            get; internal set;
        }

        /// <summary>
        /// A flag which indicates whether seat map response messages should return ratings.
        /// </summary>
        public bool? ShouldReturnRatings
        {
            get; internal set;
        }
    }
}
