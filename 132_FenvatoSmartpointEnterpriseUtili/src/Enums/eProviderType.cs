namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums
{
    /// <summary>
    /// List of providers. When adding one a script should be run against all AppClients.
    /// </summary>
    public enum eProviderType
    {
        /// <summary>
        /// Numbering starts at 1.
        /// </summary>
        UTT = 1,
        RecentTrip = 2
    }
}
