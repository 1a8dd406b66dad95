/*
 * Two tokens, which GetTokenAry writes as ContextSharingToken and ContextSharingSessionId.
 */
namespace Fenvato.ContentBrokerProxy.Models.VSD
{
    public class ContextSharingTokenInfo
    {
        public string SecurityContextToken { get; set; }
        public string SessionToken { get; set; }
    }
}
