/*
 * Stores the Value of one VendorSetting for one VendorSupported; both keys are non-nullable longs,
 * so each row needs both parents.
 */
using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model.Model.NonHostContent
{
    [Serializable]
    [DataContract]
    public class VendorSupportedSetting : BaseEntity
    {
        [DataMember]
        public String Value { get; set; }

        [DataMember]
        public long VendorSupportedIdFky { get; set; }
        /// <summary>
        /// Only the key properties are data members; the virtual navigations serve Entity Framework
        /// and are skipped by data-contract serialization.
        /// </summary>
        [ForeignKey("VendorSupportedIdFky")]
        public virtual VendorSupported VendorSupported { get; set; }

        [DataMember]
        public long VendorSettingIdFky { get; set; }
        [ForeignKey("VendorSettingIdFky")]
        public virtual VendorSetting VendorSetting { get; set; }
        
    }
}
