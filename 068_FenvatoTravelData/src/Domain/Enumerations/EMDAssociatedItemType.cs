namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Identifies a type associated with the EMD.
    /// </summary>
    public enum EMDAssociatedItemType
    {
        /// <summary>
        /// A flight segment
        /// </summary>
        Flight,

        /// <summary>
        /// A merchandising item
        /// </summary>
        Merchandising,

        /// <summary>
        /// A rule buster
        /// </summary>
        RuleBuster,

        /// <summary>
        /// A ticket
        /// </summary>
        Ticket
    }
}
