/*
 * Two enums: HTTP verbs, and the tenant user login status.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Enums
{
    public enum HttpVerb
    {
        GET,
        POST,
        PUT,
        DELETE
    }
    public enum eTenantUserStatus
    {
        Success,
        Lockedout
    }
}
