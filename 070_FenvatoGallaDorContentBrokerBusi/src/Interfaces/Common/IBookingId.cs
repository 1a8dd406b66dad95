namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    using System.Collections.Generic;
    using Models.Common;

    /// <summary>
    /// Main booking identifier plus extra ones.
    /// </summary>
    public interface IBookingId
    {
        /// <summary>
        /// Identifies the booking in 
        /// </summary>
        UniqueId UniqueId { get; set; }

        /// <summary>
        /// Identificadores adicionales
        /// </summary>
        IEnumerable<UniqueId> SupplementaryBookingIDs { get; set; }
    }
}
