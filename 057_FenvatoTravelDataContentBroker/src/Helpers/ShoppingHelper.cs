/*
 * Helpers for low-fare shopping: turning a search into a request XML node, and renewing the
 * session tokens held by the shared TokenInfo.
 */
using System.Xml;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Factory.Elsavan;
using Fenvato.TravelData.Search;
using Fenvato.TravelData.SharedServices;

namespace Fenvato.TravelData.ContentBroker.Helpers
{
    public static class ShoppingHelper
    {

        public static XmlNode ParseToLowFareRequest(LowCostFareSearch request, string transactionVersion)
        {
            // The root node is created from the name FareQuoteSuperBB and the given version before
            // LowFareHelper fills it from the search.
            XmlNode requestXml = GeneralHelper.CreateRootNode("FareQuoteSuperBB",
                                                              transactionVersion);
            LowFareHelper.CreateLowFareRequest(requestXml, request);
            return requestXml;

        }

        /// <summary>
        /// Create tokens if need
        /// </summary>
        /// <param name="factory">The factory.</param>
        /// <param name="forceTokenRefresh">if set to <c>true</c> [force token refresh].</param>
        public static void RefreshTokenInfo(ElsavanFactory factory, bool forceTokenRefresh = true)
        {
            // forceTokenRefresh defaults to true, so a plain call always renews. With false,
            // renewal happens only when TokenInfo.Instance exists and either lacks a security
            // context token or session token, or is not valid.
            if (forceTokenRefresh ||
                (
                    TokenInfo.Instance != null && (
                    string.IsNullOrEmpty(TokenInfo.Instance.SecurityContextToken) ||
                    string.IsNullOrEmpty(TokenInfo.Instance.SessionToken) ||
                    !TokenInfo.Instance.IsValid
                    )))
            {
                try
                {
                    TokenInfo.Instance.Clear();
                    TokenInfo tokenInfo = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.GetAgencyRelatedTokenInfoParameters();

                    TokenInfo.Instance.CreateSessionToken(factory, tokenInfo);
                }
                catch (System.Exception ex)
                {
                    // Failures are logged and swallowed, so the caller gets no exception, and
                    // Clear has already run by then.
                    Fenvato.Smartpoint.Helpers.Tracing.LogError(ex, string.Format("ERROR in RefreshTokenInfo: {0}",
                                                                        ex.Message));
                }
            }
        }
    }
}
