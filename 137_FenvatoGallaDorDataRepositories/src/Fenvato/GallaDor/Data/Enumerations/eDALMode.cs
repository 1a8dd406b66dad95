namespace Fenvato.GallaDor.Data.Enumerations
{
    /// <summary>
    /// Where the data layer reads the enterprise data from.
    /// </summary>
    public enum eDALMode
    {
        /// <summary>The tenant's local cache, kept up to date by the synchronization service.</summary>
        ServiceCache,

        /// <summary>The enterprise database.</summary>
        Database
    }
}
