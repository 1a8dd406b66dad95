namespace Fenvato.Core.Domain
{
    /// <summary>
    /// Status of command processing.
    /// </summary>
    public enum LoadingStatus
    {
        /// <summary>
        /// Loading is pending, nothing is retrieved from backend yet.
        /// </summary>
        Pending = 0,

        /// <summary>
        /// Some data has been received from backend.
        /// </summary>
        Partial = 1,

        /// <summary>
        /// All data has been received.
        /// </summary>
        Complete = 2,

        /// <summary>
        /// Done partially and stopped by error.
        /// </summary>
        Error = 3,

        /// <summary>
        /// Loading was cancelled (ESC pressed)
        /// </summary>
        Cancelled = 4,
        /// <summary>
        /// Loading was partial and cancelled. More Hotels obtained
        /// </summary>
        MoreHotelsLoaded = 5
    }
}
