/*
 * Defines a provider by code and description, with flags for default and selectable and a required
 * non-host configuration. It has four dependent collections: credentials, supported vendors,
 * low-cost billings and cached data. The constructor starts all four empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [DataContract]
    [Serializable]
    public class Provider : BaseEntity
    {
        public Provider()
        {
            ProviderCredentials = new HashSet<ProviderCredentials>();
            VendorSupported = new HashSet<VendorSupported>();
            LowCostBillings = new HashSet<LowCostBillings>();
            CachedNecessaryData = new HashSet<CachedNecessaryData>();
        }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool IsDefault { get; set; }

        [DataMember]
        public bool IsSelectable { get; set; }

        /// <summary>
        /// Non-nullable, so every provider must reference a NonHostProviderConfiguration row.
        /// </summary>
        [DataMember]
        public long NonHostProviderConfigurationIdFky { get; set; }

        [ForeignKey("NonHostProviderConfigurationIdFky")]
        public virtual NonHostProviderConfiguration NonHostProviderConfiguration { get; set; }

        /// <summary>
        /// Filled from the ProviderCredentials rows whose ProviderIdFky points to this provider.
        /// </summary>
        public virtual ICollection<ProviderCredentials> ProviderCredentials { get; set; }

        /// <summary>
        /// Likewise filled from the VendorSupported rows through their ProviderIdFky.
        /// </summary>
        public virtual ICollection<VendorSupported> VendorSupported { get; set; }

        public virtual ICollection<LowCostBillings> LowCostBillings { get; set; }

        public virtual ICollection<CachedNecessaryData> CachedNecessaryData { get; set; }
    }
}
