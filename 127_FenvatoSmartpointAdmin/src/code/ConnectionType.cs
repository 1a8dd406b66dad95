/*
 * Plain data classes for connection settings. ConnectionType holds the fields common to every
 * connection, GdConnection and GwsConnection add fields for their own kind, and
 * UniversalApiCredentials groups API login values. Setters are internal, so only code in this
 * assembly, such as the edit window, can change them.
 */
namespace Fenvato.Smartpoint.Admin.code
{
    public class ConnectionType
    {
        public string Id { get; internal set; }
        public string TypeString { get; internal set; }
        public string Description { get; internal set; }
        public string Gds { get; internal set; }
        public bool IsDefault { get; internal set; }
        public string UniversalApiKey { get; internal set; }
        public string UniversalApiUsername { get; internal set; }
        public string UniversalApiPassword { get; internal set; }
        public string UniversalApiEndpoint { get; internal set; }
        public string BranchId { get; internal set; }
    }

    public class GdConnection : ConnectionType
    {
        public string SourceId { get; internal set; }
    }

    public class GwsConnection : ConnectionType
    {
        public string HostAccessProfile { get; internal set; }
        public string UserName { get; internal set; }
        public string Password { get; internal set; }
        public string Url { get; internal set; }
    }

    /// <summary>
    /// Not linked to ConnectionType, whose own UniversalApi properties hold the same kinds of
    /// values separately.
    /// </summary>
    internal class UniversalApiCredentials
    {
        internal string uAPIKey { get; set; }
        internal string username { get; set; }
        internal string branchId { get; set; }
        internal string password { get; set; }
        internal string endpoint { get; set; }
    }
}
