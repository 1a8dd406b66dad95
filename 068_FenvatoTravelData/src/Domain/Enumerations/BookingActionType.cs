namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Indicator of the booking action that will be taken.
    /// </summary>
    public enum BookingActionType
    {
        /// <summary>
        /// Add is 0, so an unset action reads as Add, not None.
        /// </summary>
        Add,

        Cancel,

        Update,

        None
    }
}
