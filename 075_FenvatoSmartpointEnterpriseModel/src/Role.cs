/*
 * Defines a role that belongs to a tenant and carries a name, a description and the screen access
 * entries granted to it. ReplicationServiceId is both the tenant foreign key and the first column
 * of the unique index IX_RoleNamePerTenant, with RoleName second. So a role name may repeat across
 * tenants but not within one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Only members marked DataMember go into the data contract, so the Tenant and ScreenAccess
    /// navigations are left out when a role is serialized this way.
    /// </summary>
    [DataContract]
    [Serializable()]
    public class Role : BaseEntity
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public Role()
        {
            // Starting with an empty set lets callers add screen access entries to a new role
            // before it is saved, with no null check.
            ScreenAccess = new HashSet<ScreenAccess>();
        }

        /// <summary>
        /// Replication
        /// </summary>
        [DataMember]
        [Index("IX_RoleNamePerTenant", 1, IsUnique = true)]
        public long? ReplicationServiceId { get; set; }

        /// <summary>
        /// Role Name
        /// </summary>
        [DataMember]
        [Index("IX_RoleNamePerTenant", 2, IsUnique = true)]
        [MaxLength(50)]
        [Required]
        public string RoleName { get; set; }

        /// <summary>
        /// Description of Role
        /// </summary>
        [DataMember]
        [MaxLength(400)]
        [Required]
        public string Description { get; set; }

        /// <summary>
        /// Foreign key Replication
        /// </summary>
        [ForeignKey("ReplicationServiceId")]
        public virtual Tenant Tenant { get; set; }


        /// <summary>
        /// ICollection ScreenAccess
        /// </summary>
        public virtual ICollection<ScreenAccess> ScreenAccess { get; set; }
    }
}
