using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Represents FareRuleKey information, created for a specific Exchange (FareRuleFBR) call
    /// </summary>
    public class FareRuleKey
    {
        /// <summary>
        /// Creates a new instance of a <see cref="FareRuleKey"/>
        /// </summary>
        /// <param name="fareInfoReference">Fare Info Reference</param>
        /// <param name="providerCode">Provider Code</param>
        public FareRuleKey(string fareInfoReference, string providerCode)
        {
            // Both values are required, unlike Value, which starts null and is filled in only
            // through the internal setter.
            Verify.ArgumentIsNotNullOrEmpty("fareInfoReference", fareInfoReference);
            Verify.ArgumentIsNotNullOrEmpty("providerCode", providerCode);

            FareInfoReference = fareInfoReference;
            ProviderCode = providerCode;
        }

        /// <summary>
        /// Gets the Fare Info Reference
        /// </summary>
        public string FareInfoReference { get; private set; }

        /// <summary>
        /// Gets the Provider Code
        /// </summary>
        public string ProviderCode { get; private set; }

        /// <summary>
        /// Gets the Provider supplied Fare Rule key
        /// </summary>
        public string Value { get; internal set; }
    }
}
