/*
 * Records which features one vendor supports through one provider: enabled, prepay, fare family,
 * cancel, modify, real hold and three host fare flags. It links to a required Provider and a
 * required Vendors row. It owns low-cost carrier properties, supported actions and settings, and
 * the constructor starts all three empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Model.Model.NonHostContent;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [DataContract]
    [Serializable]
    public class VendorSupported : BaseEntity
    {
        public VendorSupported()
        {
            LowcostCarriersProperties = new HashSet<LowcostCarriersProperties>();
            VendorSupportedActions = new HashSet<VendorSupportedActions>();
            VendorSupportedSetting = new HashSet<VendorSupportedSetting>();
        }

        /// <summary>
        /// All nine flags are plain bools that default to false on a new object, so every feature
        /// starts off until it is set.
        /// </summary>
        [DataMember]
        public bool IsEnabled { get; set; }

        [DataMember]
        public bool IsPrePayEnabled { get; set; }

        [DataMember]
        public bool IsFareFamilyEnabled { get; set; }

        [DataMember]
        public bool IsCancelEnabled { get; set; }

        [DataMember]
        public bool IsModifyEnabled { get; set; }

        [DataMember]
        public bool IsRealHoldEnabled { get; set; }

        [DataMember]
        public bool IsHostInterlineEnabled { get; set; }

        [DataMember]
        public bool IsHostPrivateFareEnabled { get; set; }

        [DataMember]
        public bool IsHostAllFaresEnabled { get; set; }

        /// <summary>
        /// Both keys are non-nullable, and Provider.VendorSupported collects these rows by
        /// ProviderIdFky.
        /// </summary>
        [DataMember]
        public long ProviderIdFky { get; set; }

        [DataMember]
        public long VendorIdFky { get; set; }

        [ForeignKey("ProviderIdFky")]
        public virtual Provider Provider { get; set; }

        [ForeignKey("VendorIdFky")]
        public virtual Vendors Vendor { get; set; }

        /// <summary>
        /// The unmapped VendorSupportedActions collection on ConfiguredVendors is a separate
        /// property with no mapping to this one.
        /// </summary>
        public virtual ICollection<VendorSupportedActions> VendorSupportedActions { get; set; }

        public virtual ICollection<LowcostCarriersProperties> LowcostCarriersProperties { get; set; }

        public virtual ICollection<VendorSupportedSetting> VendorSupportedSetting { get; set; }
    }
}
