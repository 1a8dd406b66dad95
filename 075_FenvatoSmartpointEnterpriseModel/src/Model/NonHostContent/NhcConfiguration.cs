/*
 * Holds one on/off switch for a pairing of a GDS and a product, stored as two long keys and an
 * Enabled flag.
 */
using System;

using System.ComponentModel.DataAnnotations.Schema;

using System.Runtime.Serialization;

using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model.Model.NonHostContent
{
    [Serializable]
    [DataContract]
    public class NhcConfiguration : BaseEntity
    {
        [DataMember]
        public long GdsIdFky { get; set; }

        [ForeignKey("GdsIdFky")]
        public virtual GDS Gds { get; set; }

        /// <summary>
        /// A new instance has Enabled false, because bool defaults to false.
        /// </summary>
        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public long ProductIdFky { get; set; }

        [ForeignKey("ProductIdFky")]
        public virtual Product Product { get; set; }
    }
}
