/*
 * One promotional code paired with a carrier code, both as strings.
 */
namespace Fenvato.GdsCommandParser.TravelTypes
{
    public class PromoCode
    {
        public string PromoCd { get; set; }
        public string CarrierCode { get; set; }
    }
}
