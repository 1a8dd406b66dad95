/*
 * Ties one VendorSupported to one VendorAction with an enabled flag; both key properties are
 * non-nullable longs, so both links are required.
 */
using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model.Model.NonHostContent
{
    [Serializable]
    [DataContract]
    public class VendorSupportedActions : BaseEntity
    {
        [DataMember]
        public Boolean IsActionEnabled { get; set; }
        [DataMember]
        public long VendorSupportedIdFKy { get; set; }
        
        /// <summary>
        /// The navigations carry no DataMember, so data-contract serialization sends only the key
        /// values, not the related objects.
        /// </summary>
        [ForeignKey("VendorSupportedIdFKy")]
        public virtual VendorSupported VendorSupported { get; set; }

        [DataMember]
        public long VendorActionIdFKy { get; set; }

        [ForeignKey("VendorActionIdFKy")]
        public virtual VendorAction VendorAction { get; set; }
    }
}
