/*
 * Holds role keys: a bracketed super admin role name plus the short names SUPER, ADMIN and
 * SUPPORT.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public abstract class RoleNameKeys
    {
        public const string SuperAdminRoleName = "[APPLICATION.SUPERADMIN]";
        public const string SuperAdmin = "SUPER";
        public const string Admin = "ADMIN";
        public const string Support = "SUPPORT";
    }
}
