namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Status of the universal record.
    /// </summary>
    public enum UniversalRecordStatus
    {
        /// <summary>
        /// Active is 0, so an unset record status reads as Active.
        /// </summary>
        Active,

        Archived,
        
        Retained
    }
}
