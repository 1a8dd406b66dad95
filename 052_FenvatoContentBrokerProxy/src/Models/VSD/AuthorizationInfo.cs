/*
 * Token, PCC and GDS strings, which SplitRequest.GetTokenAry writes out as elements.
 */
namespace Fenvato.ContentBrokerProxy.Models.VSD
{
    public class AuthorizationInfo
    {
        public string AuthorizationToken { get; set; }
        public string PCC { get; set; }
        public string GDS { get; set; }
    }
}
