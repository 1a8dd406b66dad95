/*
 * One card for a passenger, with a code and a reference; PaxNumber is a string, not an int.
 * DiscountCards keeps three lists of these.
 */
namespace Fenvato.ContentBrokerProxy.Models.VSD
{
    public class Card
    {
        public Card()
        {
        }

        public Card(string paxNumber, string code, string reference)
        {
            this.PaxNumber = paxNumber;
            this.Code = code;
            this.Reference = reference;
        }

        public string PaxNumber { get; set; }
        public string Code { get; set; }
        public string Reference { get; set; }
    }
}
