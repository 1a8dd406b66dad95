/*
 * One breakdown row of a charge; unlike ChargeModel, Amount here is a string and needs parsing
 * before arithmetic.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class ChargesDetails
    {
        public string DisplayText { get; set; }
        public string Amount { get; set; }
        public string Currency { get; set; }
        public string Type { get; set; }
    }
}
