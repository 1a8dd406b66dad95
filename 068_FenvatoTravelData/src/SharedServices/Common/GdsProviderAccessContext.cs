/*
 * Extends ProviderAccessContext with host-side settings whose setters are internal. Its three
 * constructors chain to the base exactly as in the ACH counterpart: the parameterless one
 * implicitly calls the base parameterless constructor, and the four-argument one passes empty
 * strings for agentSine, supplierCode and terminalId.
 */
namespace Fenvato.TravelData.SharedServices.Common
{
    public class GdsProviderAccessContext : ProviderAccessContext
    {
        public GdsProviderAccessContext()
        {
        }

        public GdsProviderAccessContext(string accessProfile, string providerCode, string userId, string password)
            : base(accessProfile, providerCode, userId, password, string.Empty, string.Empty, string.Empty)
        {
        }

        public GdsProviderAccessContext(string accessProfile, string providerCode, string userId, string password, string agentSine, string supplierCode, string terminalId)
            : base(accessProfile, providerCode, userId, password, agentSine, supplierCode, terminalId)
        {
        }

        /// <summary>
        /// Nullable, so readers must handle a third state, null, distinct from true and false.
        /// </summary>
        public bool? HasSpecialCharacters { get; internal set; }

        public string LdvOverride { get; internal set; }

        public string SourceId { get; internal set; }

        public string SourceType { get; internal set; }

        public string StaticGtId { get; internal set; }

        public string TpfSystemId { get; internal set; }

        public string VendorId { get; internal set; }

        public string VendorType { get; internal set; }
    }
}
