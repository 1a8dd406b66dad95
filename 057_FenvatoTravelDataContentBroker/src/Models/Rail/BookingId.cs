namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Supplier booking identifiers, with the date a held booking lasts until.
    /// </summary>
    [Serializable]
    public class BookingId
    {
        /// <summary>
        /// Gets or sets the unique id.
        /// </summary>
        /// <value>
        /// The unique id.
        /// </value>
        public UniqueId UniqueId { get; set; }

        /// <summary>
        /// Gets or sets the supplementary booking I ds.
        /// </summary>
        /// <value>
        /// The supplementary booking I ds.
        /// </value>
        public List<UniqueId> SupplementaryBookingIDs { get; set; }
        



        /// <summary>
        /// Gets or sets the last hold date.
        /// </summary>
        /// <value>
        /// The last hold date.
        /// </value>
        public DateTime? LastHoldDate { get; set; }
    }
}
