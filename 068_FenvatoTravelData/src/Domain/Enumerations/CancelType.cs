using System;

namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Type of the cancel request.
    /// </summary>
    /// <remarks>
    /// Used in the AirCancel* classes to determine exactly what is being canceled.
    /// </remarks>
    public enum CancelType
    {
        /// <summary>
        /// Cancel is 0, so an unset cancel type defaults to Cancel.
        /// </summary>
        Cancel,
        Commit,
        Ignore,
        Initiate,
    }
}
