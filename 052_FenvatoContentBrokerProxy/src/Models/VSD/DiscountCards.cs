/*
 * Corporate, discount and loyalty card lists, each created empty by the constructor so items can
 * be added at once; a setter can still replace any of them with null.
 */
namespace Fenvato.ContentBrokerProxy.Models.VSD
{
    using System.Collections.Generic;

    public class DiscountCards
    {
        public DiscountCards()
        {
            this.CorporateCardAry = new List<Card>();
            this.DiscountCardAry = new List<Card>();
            this.LoyaltyCardAry = new List<Card>();
        }
        public List<Card> CorporateCardAry { get; set; }
        public List<Card> DiscountCardAry { get; set; }
        public List<Card> LoyaltyCardAry { get; set; }
    }
}
