/*
 * Carries the access profile, provider code, credentials and optional agent sine, supplier code
 * and terminal id for a provider connection. Properties are publicly readable but settable only
 * within the assembly; the full constructor rejects null or empty required values, while the
 * optional three are stored as given.
 */
namespace Fenvato.TravelData.SharedServices.Common
{
    using Fenvato.TravelData.Helpers;

    public abstract class ProviderAccessContext
    {
        /// <summary>
        /// Performs no checks, leaving every property null until internal code assigns it.
        /// </summary>
        public ProviderAccessContext()
        {
            
        }

        /// <summary>
        /// Forwards to the full constructor, filling the optional fields with empty strings.
        /// </summary>
        public ProviderAccessContext(string accessProfile, string providerCode, string userId, string password) : this(accessProfile, providerCode, userId, password, string.Empty, string.Empty, string.Empty)
        {
        }

        public ProviderAccessContext(string accessProfile, string providerCode, string userId, 
            string password, string agentSine, string supplierCode, string terminalId)
        {
            Verify.ArgumentIsNotNullOrEmpty("accessProfile", accessProfile);
            Verify.ArgumentIsNotNullOrEmpty("providerCode", providerCode);
            Verify.ArgumentIsNotNullOrEmpty("userId", userId);
            Verify.ArgumentIsNotNullOrEmpty("password", password);

            AccessProfile = accessProfile;
            ProviderCode = providerCode;
            UserId = userId;
            Password = password;
            AgentSine = agentSine;
            SupplierCode = supplierCode;
            TerminalId = terminalId;
        }

        public string AccessProfile { get; internal set; }
        public string ProviderCode { get; internal set; }
        public string UserId { get; internal set; }
        public string Password { get; internal set; }
        public string AgentSine { get; internal set; }
        public string SupplierCode { get; internal set; }
        public string TerminalId { get; internal set; }
    }
}
