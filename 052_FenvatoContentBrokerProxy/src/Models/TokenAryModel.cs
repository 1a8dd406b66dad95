/*
 * Offer, search, fulfillment, provider and authorization values; OfferId is an int here but a
 * string in TokenAry.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class TokenAryModel
    {
        public int OfferId { get; set; }
        public string SearchId { get; set; }
        public string FulfillmentCode { get; set; }
        public string LccProvider { get; set; }
        public string AuthorizationToken { get; set; }
    }
}
