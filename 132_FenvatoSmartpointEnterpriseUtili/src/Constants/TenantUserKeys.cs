/*
 * Holds the super admin user key, its default password value and the key for activated products.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public abstract class TenantUserKeys
    {
        public const string SuperAdmin = "SuperAdmin";
        public const string SuperAdminDefaultPassword = "<DEFAULT_PASSWORD>";
        public const string productsActivated = "productsActivated";
    }
}
