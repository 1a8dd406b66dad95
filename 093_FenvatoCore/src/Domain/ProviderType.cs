namespace Fenvato.Core.Domain
{
    /// <summary>
    /// Types of Elsavan Hotel Desktop plugins
    /// </summary>
    public enum ProviderType
    {
        /// <summary>
        /// IC plugin not installed
        /// </summary>
        NotAvailable = 0,

        /// <summary>
        /// UAPI SYNC plugin
        /// </summary>
        UniversalApi = 1,

        /// <summary>
        /// HSS plugin
        /// </summary>
        HotelSuperShopper = 2,

        /// <summary>
        /// Content Plus plugin
        /// </summary>
        HotelContentPlus = 3,

        /// <summary>
        /// HADS plugin
        /// </summary>
        HotelAvailabilityDomainService = 4,

        /// <summary>
        /// Smartpoint plugin
        /// </summary>
        Smartpoint = 5,

        /// <summary>
        /// Elsavan desktop - no plugin
        /// </summary>
        ElsavanDesktop = 6,

        /// <summary>
        /// UAPI ASYNC plugin
        /// </summary>
        UniversalApiAsync = 7,

        /// <summary>
        /// Worldspan
        /// </summary>
        Worldspan = 8,

        /// <summary>
        /// Azure plugin
        /// </summary>
        Azure = 9,

        /// <summary>
        /// Back end service for GHA
        /// </summary>
        BackendService = 10,

        /// <summary>
        /// Smartpoint plugin, Canada
        /// </summary>
        Smartpoint_CA = 11,

        /// <summary>
        /// TripAdvisor reviews service
        /// </summary>
        TripAdvisor = 12,



    }
}
