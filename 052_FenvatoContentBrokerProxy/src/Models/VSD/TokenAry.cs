/*
 * Tokens and ids kept for one fare family: offer, search, fulfillment, provider, service key,
 * language and session data.
 */
namespace Fenvato.ContentBrokerProxy.Models.VSD
{
    using System.Collections.Generic;
    using System.Xml.Linq;

    public class TokenAry
    {
        public TokenAry()
        {
            // RCSResponse starts as an empty list, while Tokens stays null until set.
            this.RCSResponse = new List<ValueDescription>();
        }

        public string OfferID { get; set; }
        public string SearchID { get; set; }
        public string FulfillmentCode { get; set; }
        public string LCCPROVIDER { get; set; }
        public string ServiceKey { get; set; }

        public List<ValueDescription> RCSResponse { get; set; }
        public XElement Tokens { get; set; }
        public string LanguageID { get; set; }
        public string SessionData { get; set; }
    }
}
