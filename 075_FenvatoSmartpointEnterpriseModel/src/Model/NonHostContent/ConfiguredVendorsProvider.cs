/*
 * Holds a PccCode and MarkingId set up for one GDS row and one ProviderCredentials row. It also
 * gathers the ConfiguredVendors rows that belong to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model.Model.NonHostContent
{
    [Serializable]
    [DataContract]
    public class ConfiguredVendorsProvider : BaseEntityAggregate
    {
        public ConfiguredVendorsProvider()
        {
            // New instances start with an empty set, so callers can add ConfiguredVendors without
            // a null check.
            this.ConfiguredVendors = new HashSet<ConfiguredVendors>();
        }

        [DataMember]
        public string PccCode { get; set; }

        [DataMember]
        public string MarkingId { get; set; }

        [DataMember]
        public long GdsIdFKy { get; set; }

        [ForeignKey("GdsIdFKy")]
        public virtual GDS Gds { get; set; }

        [DataMember]
        public long ProviderCredentialsId { get; set; }

        /// <summary>
        /// This key has no Fky suffix, unlike the other keys here, and the [ForeignKey] string must
        /// match its exact spelling.
        /// </summary>
        [ForeignKey("ProviderCredentialsId")]
        public virtual ProviderCredentials ProviderCredentials { get; set; }

        public virtual ICollection<ConfiguredVendors> ConfiguredVendors { get; set; }
    }
}
