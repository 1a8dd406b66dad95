/*
 * Extends ProviderAccessContext with five extra string properties whose setters are internal. The
 * four-argument constructor passes empty strings for agentSine, supplierCode and terminalId, and
 * the seven-argument constructor passes them through. The parameterless constructor implicitly
 * calls the base parameterless constructor. This class has its own AgentDutyCode, separate from
 * the one on AccessContext.
 */
namespace Fenvato.TravelData.SharedServices.Common
{
    public class AchProviderAccessContext : ProviderAccessContext
    {
        public AchProviderAccessContext()
        {
        }

        public AchProviderAccessContext(string accessProfile, string providerCode, string userId, string password)
            : base(accessProfile, providerCode, userId, password, string.Empty, string.Empty, string.Empty)
        { 
        }

        public AchProviderAccessContext(string accessProfile, string providerCode, string userId, string password, string agentSine, string supplierCode, string terminalId)
            : base(accessProfile, providerCode, userId, password, agentSine, supplierCode, terminalId)
        {
        }

        public string AgentDutyCode { get; internal set; }

        public string AgentIdOverride { get; internal set; }

        public string AirlineVendorId { get; internal set; }

        public string BillingHostAccessProfileId { get; internal set; }

        public string NonHostAccessProfileId { get; internal set; }
    }
}
