/*
 * Stores one login account: username, password text, email, role, flags and four prior passwords.
 * The account is tied to a tenant through ReplicationServiceId. IsSuperAdmin and IsLocked are
 * computed and never stored, and Status is held only in memory.
 */
using System;

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Model.Enums;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class TenantUser : BaseEntity,
        ITenantUser
    {
        /// <summary>
        /// This is order 1 of the unique index IX_UsernamePerTenant, with ReplicationServiceId as
        /// order 2. A username may therefore repeat across tenants but not within one tenant.
        /// </summary>
        [DataMember]
        [MaxLength(50)]
        [Required]
        [Index("IX_UsernamePerTenant", IsUnique = true, Order = 1)]
        public string Username { get; set; }

        [DataMember]
        [MaxLength(500)]
        [Required]
        public string Password { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public bool IsSuper { get; set; }

        [DataMember]
        public bool IsUAT { get; set; }
        
        [DataMember]
        [Index("IX_UsernamePerTenant", IsUnique = true, Order = 2)]
        public long? ReplicationServiceId { get; set; }

        [DataMember]
        public Nullable<long> RoleIdFky { get; set; }

        [DataMember]
        [MaxLength(100)]
        public string ResetPasswordToken { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = false)]
        [MaxLength(320)]
        public string Email { get; set; }

        [DataMember]
        public int Type { get; set; }

        /// <summary>
        /// ReplicationServiceId serves both as this foreign key and as the second column of the
        /// unique index.
        /// </summary>
        [ForeignKey("ReplicationServiceId")]
        public virtual Tenant Tenant { get; set; }

        [ForeignKey("RoleIdFky")]
        public virtual Role Role { get; set; }

        [DataMember]
        public int InvalidLoginAttempts { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string PriorPassword1 { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string PriorPassword2 { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string PriorPassword3 { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string PriorPassword4 { get; set; }

        [DataMember]
        public DateTime ExpirationDate { get; set; }

        [NotMapped]
        public bool IsSuperAdmin
        {
            get
            {
                // True only when there is no tenant, Role is loaded, and the role name equals
                // [APPLICATION.SUPERADMIN] ignoring case. For example, role
                // [application.superadmin] with a null ReplicationServiceId gives true, but any
                // tenant id gives false.
                return !ReplicationServiceId.HasValue &&
                    this.Role != null &&
                    this.Role.RoleName.Equals("[APPLICATION.SUPERADMIN]", StringComparison.InvariantCultureIgnoreCase);
            }
        }

        [NotMapped]
        public eTenantUserStatus Status { get; set; }

        [NotMapped]
        public bool IsLocked
        {
            get
            {
                // The check is an equality test with 5, so a count of 4 reads as unlocked and 5 as
                // locked.
                return this.InvalidLoginAttempts == 5;
            }
        }
    }
}
