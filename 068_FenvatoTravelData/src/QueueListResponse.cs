using System;
using System.Collections.ObjectModel;
using Fenvato.TravelData;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Life-Cycle Object containing information about queue list information (viewing the queue).
    /// </summary>
    public sealed class QueueListResponse
    {
        /// <summary>
        /// Internal, so only this assembly creates the response.
        /// </summary>
        internal QueueListResponse() { }

        /// <summary>
        /// Gets the list of queues from the Queue List Response (QP).
        /// </summary>
        public ReadOnlyCollection<QueueItem> Items { get; internal set; }

        /// <summary>
        ///Gets an error message returned in the Queue List Response or null if there was no error.
        /// </summary>
        public string ErrorMessage { get; internal set; }
    }
}
