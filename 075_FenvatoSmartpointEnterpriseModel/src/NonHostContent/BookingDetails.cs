/*
 * Booking details for a product and a GDS, optionally tied to a pseudo city code, together with
 * the booking assistant configurations that refer to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums;

namespace Fenvato.Smartpoint.Enterprise.Model.NonHostContent
{
    [Serializable]
    [DataContract]
    public class BookingDetails : BaseEntityAggregate
    {
        public BookingDetails()
        {
            // The collection starts empty, so configurations can be added before anything is
            // loaded.
            BookingAssistantConfigurations = new List<BookingAssistantConfiguration>();
        }

        /// <summary>
        /// The nullable key makes the pseudo city code link optional; GdsIdFKy and ProductIdFky are
        /// plain longs, so those two links are required.
        /// </summary>
        [DataMember()]
        public long? PseudoCityCodeIdFky { get; set; }

        [ForeignKey("PseudoCityCodeIdFky")]
        public virtual PseudoCityCodes PseudoCityCode { get; set; }

        [DataMember()]
        public string PccCode { get; set; }

        [DataMember()]
        public string MarkingId { get; set; }

        [DataMember()]
        public long GdsIdFKy { get; set; }

        [ForeignKey("GdsIdFKy")]
        public virtual GDS Gds { get; set; }

        [DataMember()]
        public long ProductIdFky { get; set; }

        [ForeignKey("ProductIdFky")]
        public virtual Product Product { get; set; }

        public virtual ICollection<BookingAssistantConfiguration> BookingAssistantConfigurations { get; set; }
    }
}
