using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Main setting for PNR builder
    /// </summary>
    [Serializable]
    [DataContract]
    public class PnrBuilderSetting : BaseEntityAggregate
    {
        /// <summary>
        /// Settings name
        /// </summary>
        [DataMember(Name = "Name")]
        [MaxLength(50)]
        [Index("IX_SettingPerUserPerTenant", 1, IsUnique = true)]
        public string Name { get; set; }

        /// <summary>
        /// Settings value
        /// </summary>
        [DataMember(Name = "Value")]
        [MaxLength(50)]
        public string Value { get; set; }

        /// <summary>
        /// Service ID, used as a warm cache
        /// </summary>
        [DataMember(Name = "ReplicationServiceId")]
        [Index("IX_SettingPerUserPerTenant", 2, IsUnique = true)]
        public long ReplicationServiceId { get; set; }

        /// <summary>
        /// Settings are per-tenant per-user
        /// </summary>
        [DataMember(Name = "UserIdFky")]
        [Index("IX_SettingPerUserPerTenant", 3, IsUnique = true)]
        public long? UserIdFky { get; set; }

        /// <summary>
        /// User navigational property
        /// </summary>
        [ForeignKey("UserIdFky")]
        public virtual TenantUser User { get; set; }
    }
}
