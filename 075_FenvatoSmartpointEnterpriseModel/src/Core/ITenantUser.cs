/*
 * Contract for a tenant user account: credentials, activation and privilege flags, optional tenant
 * and role links, reset token, email, a numeric type, failed-login count, four prior-password
 * slots, an expiration date and an eTenantUserStatus. IsSuperAdmin and IsLocked are get-only, so
 * implementers compute them rather than store them.
 */
using System;
using Fenvato.Smartpoint.Enterprise.Model.Enums;

namespace Fenvato.Smartpoint.Enterprise.Model.Core
{
    public interface ITenantUser : IBaseEntity
    {
        string Username { get; set; }
        string Password { get; set; }
        bool IsActive { get; set; }
        bool IsSuper { get; set; }
        bool IsUAT { get; set; }
        long? ReplicationServiceId { get; set; }
        long? RoleIdFky { get; set; }
        string ResetPasswordToken { get; set; }
        string Email { get; set; }
        int Type { get; set; }
        Tenant Tenant { get; set; }
        Role Role { get; set; }
        int InvalidLoginAttempts { get; set; }
        string PriorPassword1 { get; set; }
        string PriorPassword2 { get; set; }
        string PriorPassword3 { get; set; }
        string PriorPassword4 { get; set; }
        DateTime ExpirationDate { get; set; }
        bool IsSuperAdmin { get; }
        eTenantUserStatus Status { get; set; }
        bool IsLocked { get; }
    }
}
