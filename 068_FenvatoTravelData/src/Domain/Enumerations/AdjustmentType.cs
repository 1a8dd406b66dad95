namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Used to indicate the application type of a particular value.
    /// </summary>
    public enum AdjustmentType
    {
        /// <summary>
        /// Denotes that the following value should be handled as a flat value.
        /// </summary>
        Flat,

        /// <summary>
        /// Denotes that the following value should be handled as a percentage.
        /// </summary>
        Percentage
    }
}
