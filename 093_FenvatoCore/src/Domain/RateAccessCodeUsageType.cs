namespace Fenvato.Core.Domain
{
    /// <summary>
    /// Usage type for rate access code.
    /// </summary>
    public enum RateAccessCodeUsageType
    {
        /// <summary>
        /// Code is set for all types of search (default).
        /// </summary>
        Default = 0,

        /// <summary>
        /// Code is set just for #HOTH
        /// </summary>
        GetHotelsOnly = 1,

        /// <summary>
        /// Code is set just for #HRA (and hotel detail requests that trigger internal HRA)
        /// </summary>
        GetRatesOnly = 2,

        ConsortiaRate = 3,
        IndustryRate = 4,
        OffersOnly = 5,
        TryLowestWhenChoosedDoesNotExist = 6
    }
}
