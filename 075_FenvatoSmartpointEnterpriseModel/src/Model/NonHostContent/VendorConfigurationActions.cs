/*
 * Switches one supported action on or off for one configured vendor. Each row pairs a
 * ConfiguredVendors key with a VendorSupportedActions key and an IsEnabled flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model.Model.NonHostContent
{
    [Serializable]
    [DataContract]
    public class VendorConfigurationActions : BaseEntity
    {
        [DataMember]
        public bool IsEnabled { get; set; }

        [DataMember]
        public long ConfiguredVendorsIdFKy { get; set; }

        [ForeignKey("ConfiguredVendorsIdFKy")]
        public virtual ConfiguredVendors ConfiguredVendors { get; set; }

        /// <summary>
        /// Both keys are non-nullable longs, so Entity Framework treats both relationships as
        /// required.
        /// </summary>
        [DataMember]
        public long VendorSupportedActionsIdFKy { get; set; }

        [ForeignKey("VendorSupportedActionsIdFKy")]
        public virtual VendorSupportedActions VendorSupportedActions { get; set; }
    }
}
