namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Used to denote the initial set of currencies needed for the requested query.
    /// </summary>
    /// <remarks>
    /// Unless in a specific workflow, generally single point of sale agencies need to
    /// set it to "Single".
    /// </remarks>
    public enum CurrencySupportMode
    {
        /// <summary>
        /// The initial response should contain all fare quotes for all sellable currencies
        /// for the point of sale.
        /// </summary>
        All,

        /// <summary>
        /// The initial response should contain all fare quotes for the point of servicing,
        /// calculated using the primary currencies of the origin and destination.
        /// </summary>
        /// <remarks>
        /// This seemingly redundant mode was kept for workflow compatibility.
        /// Using it is equivalent to sending the OrginDestination support mode only and will behave
        /// the same way as if using the "Single" CurrencySupportMode.
        /// </remarks>
        Origin,

        /// <summary>
        /// The initial response should contain the fare quotes in a currency that is a primary
        /// currency of the origin and destination.
        /// </summary>
        OriginDestination,
        
        /// <summary>
        /// The initial response should contain the fare quotes in a currency of servicing
        /// for the point of sale.
        /// </summary>
        Single
    }
}
