/*
 * Stores settings for a supported carrier, each row holding one key and its value; it derives from
 * BaseEntity rather than BaseEntityAggregate.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class LowcostCarriersProperties : BaseEntity
    {

        [DataMember]
        public long VendorSupportedIdFky { get; set; }

        [ForeignKey("VendorSupportedIdFky")]
        public virtual VendorSupported Carrier { get; set; }

        /// <summary>
        /// Key must be non-empty, while Value may be empty but not null.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        [DataMember]
        public string Key { get; set; }

        [Required(AllowEmptyStrings = true)]
        [DataMember]
        public string Value { get; set; }
    }
}
