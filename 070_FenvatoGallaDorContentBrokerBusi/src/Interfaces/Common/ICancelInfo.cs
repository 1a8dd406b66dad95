namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    using System.Collections.Generic;
    using Models.Common;

    /// <summary>
    /// Represents the cancellation conditions applicable to the reservation of current retrieval process (RCH 2.11.4)
    /// </summary>
    public interface ICancelInfo
    {
        /// <summary>
        /// Cancellation rules for the booking.
        /// </summary>
        IEnumerable<CancelRule> CancelRules { get; set; }
    }
}
