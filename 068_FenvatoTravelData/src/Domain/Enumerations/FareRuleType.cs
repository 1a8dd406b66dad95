namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Type of fare rule returned with the results.
    /// </summary>
    public enum FareRuleType
    {
        /// <summary>
        /// Long is 0, so an unset rule type reads as Long, not None.
        /// </summary>
        Long,

        None,

        Short
    }
}
