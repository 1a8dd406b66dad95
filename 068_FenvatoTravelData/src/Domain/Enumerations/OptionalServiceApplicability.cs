namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Itinerary is 0, so an unset applicability reads as itinerary-wide. Members are numbered by
    /// position, so new ones belong after Other.
    /// </summary>
    public enum OptionalServiceApplicability
    {
        /// <summary>
        /// Optional service valid for an itinerary as a whole.
        /// </summary>
        /// <example>
        /// Insurance.
        /// </example>
        Itinerary,

        /// <summary>
        /// Optional service valid at passenger level.
        /// </summary>
        /// <example>
        /// Meal.
        /// </example>
        Passenger,

        /// <summary>
        /// Optional service valid at segment level.
        /// </summary>
        /// <example>
        /// Upgrade.
        /// </example>
        Segment,

        /// <summary>
        /// Optional service valid for a passenger segment.
        /// </summary>
        /// <example>
        /// Baggage.
        /// </example>
        PassengerSegment,

        /// <summary>
        /// Optional service valid for a passenger origin / destination combination.
        /// </summary>
        PassengerOD,

        /// <summary>
        /// Optional service is applicable to a different combination.
        /// </summary>
        Other
    }
}
