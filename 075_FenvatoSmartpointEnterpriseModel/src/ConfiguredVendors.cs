/*
 * Links a vendor to a configured-vendors provider, with an enabled flag, a host indicator and the
 * vendor's configuration actions. Two members, VendorSupported and VendorSupportedActions, are
 * kept out of both the database and the data contract.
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
    public class ConfiguredVendors : BaseEntity
    {
        private string _hostIndicator;

        public ConfiguredVendors()
        {
            VendorConfigurationActions = new HashSet<VendorConfigurationActions>();
        }

        [DataMember]
        public long ConfiguredVendorsProviderIdFky { get; set; }

        [ForeignKey("ConfiguredVendorsProviderIdFky")]
        public virtual ConfiguredVendorsProvider ConfiguredVendorsProvider { get; set; }

        [DataMember]
        public long VendorIdFky { get; set; }

        [ForeignKey("VendorIdFky")]
        public virtual Vendors Vendor { get; set; }

        [DataMember]
        public bool IsEnabled { get; set; }

        [DataMember]
        public string HostIndicator
        {
            // Any reader of this property, serialization included, gets N/A in place of null or
            // empty, so setting "" and reading back gives "N/A", while "X1" comes back unchanged.
            get { return string.IsNullOrEmpty(_hostIndicator) ? "N/A" : _hostIndicator; }
            set { _hostIndicator = value; }
        }

        /// <summary>
        /// The constructor starts this collection empty, which it does not do for the two unmapped
        /// members below.
        /// </summary>
        public virtual ICollection<VendorConfigurationActions> VendorConfigurationActions { get; set; }

        // Not In Database
        [NotMapped]
        [IgnoreDataMember]
        public virtual VendorSupported VendorSupported { get; set; }

        // Not In Database
        [NotMapped]
        [IgnoreDataMember]
        public virtual ICollection<VendorSupportedActions> VendorSupportedActions { get; set; }
    }
}
