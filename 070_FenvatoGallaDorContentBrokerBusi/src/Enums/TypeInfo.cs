namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums
{
    /// <summary>
    /// RCH.28 - RCH.113 (Offer)
    /// Offered vs requested price type
    /// </summary>
    public enum TypeInfo
    {
        /// <summary>
        /// The underlying numbers are stated explicitly, so keep them stable.
        /// </summary>
        Original = 0,

        New = 1
    }
}
