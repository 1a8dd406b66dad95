namespace Fenvato.TravelData
{
    /// <summary>
    /// Enum for availability source.
    /// </summary>
    public enum AvailabilitySource
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Polled Availability Exist No Cache Used.
        /// </summary>
        PolledAvailabilityExistNotUsed = 1,

        /// <summary>
        /// Polled Availability Doesn't Exist No Cache Used.
        /// </summary>
        PolledAvailabilityDoesNotExist = 2,

        /// <summary>
        /// Polled Availability Exist Used.
        /// </summary>
        PolledAvailabilityExistUsed = 3,

        /// <summary>
        /// Polled Availability Exist Cache Used.
        /// </summary>
        PolledAvailabilityExistCacheUsed = 4,

        /// <summary>
        /// Polled Availability Doesn't Exist Cache Used.
        /// </summary>
        PolledAvailabilityDoesNotExistCacheUsed = 5,

        /// <summary>
        /// Availability from a source other than the carrier (the host's own).
        /// </summary>
        Other = 6,

        /// <summary>
        /// Availability taken directly from the carrier.
        /// </summary>
        Direct = 7
    }
}
