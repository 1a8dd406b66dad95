using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;
using System.Collections.Generic;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class BookingId : IBookingId
    {

        /// <summary>
        /// Supplementary IDs start as an empty list rather than null, while UniqueId stays null
        /// until set.
        /// </summary>
        public BookingId()
        {
            this.SupplementaryBookingIDs = new List<UniqueId>();
        }
        /// <summary>
        /// Gets or sets the booking identifier.
        /// </summary>
        /// <value>The booking identifier.</value>
        public UniqueId UniqueId { get; set; }

        /// <summary>
        /// Gets or sets the supplementary booking IDs.
        /// </summary>
        /// <value>The supplementary booking IDs.</value>
        public IEnumerable<UniqueId> SupplementaryBookingIDs { get; set; }
    }
}
