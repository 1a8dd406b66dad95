/*
 * Links one vendor to one configured vendors provider with an on/off flag. Each row holds two long
 * keys, one pointing at ConfiguredVendorsProvider and one at Vendors.
 */
using System;

using System.ComponentModel.DataAnnotations.Schema;

using System.Runtime.Serialization;

using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model.Model.NonHostContent
{
    [Serializable]
    [DataContract]
    public class ConfiguredProviders : BaseEntity
    {
        [DataMember]
        public bool IsEnabled { get; set; }

        [DataMember]
        public long ConfiguredVendorsProviderIdFKy { get; set; }

        /// <summary>
        /// Only the key above is part of the data contract, because this navigation has no
        /// [DataMember].
        /// </summary>
        [ForeignKey("ConfiguredVendorsProviderIdFKy")]
        public virtual ConfiguredVendorsProvider ConfiguredVendorsProvider { get; set; }

        [DataMember]
        public long VendorsIdFky { get; set; }

        [ForeignKey("VendorsIdFky")]
        public virtual Vendors Vendors { get; set; }
    }
}
