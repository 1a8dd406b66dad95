using System.Collections.Generic;
using System.Xml.Linq;

namespace Fenvato.TravelData.ContentBroker.Models
{
    /// <summary>
    /// The provider tokens that travel with a low-cost fare: the session and context-sharing
    /// values, the named provider tokens and the per-flight tokens of the outbound and return legs.
    /// Filled from a TokenAry element (Extensions.ParseTokenAry) or from an OTM offer's extra data.
    /// </summary>
    public class TokenAry
    {
        public string ServiceKey { get; set; }

        public string AuthorizationToken { get; set; }

        public string LanguageID { get; set; }

        public string LowCostProvider { get; set; }

        public string FulfillmentType { get; set; }

        public string ContextSharingToken { get; set; }

        public string ContextSharingSessionId { get; set; }

        public string SessionData { get; set; }

        /// <summary>
        /// The TokenAry element the tokens were read from, kept for a later modify request.
        /// </summary>
        public XElement ModifyMods { get; set; }

        public List<LowCostProviderToken> LowCostTokens { get; set; }

        public List<LowCostSegmentTokens> OnewayTokens { get; set; }

        public List<LowCostSegmentTokens> ReturnTokens { get; set; }
    }

    /// <summary>
    /// One named token of the low-cost provider.
    /// </summary>
    public class LowCostProviderToken
    {
        public string LccTokenName { get; set; }

        public string LccTokenValue { get; set; }
    }

    /// <summary>
    /// The provider token of one flight of a leg, keyed by its flight number.
    /// </summary>
    public class LowCostSegmentTokens
    {
        public int Flightnumber { get; set; }

        public string LccTokenValue { get; set; }
    }
}
