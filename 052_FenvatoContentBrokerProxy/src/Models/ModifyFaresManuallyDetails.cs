/*
 * One detail line of a manual fare change: amount, currency and message.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class ModifyFaresManuallyDetails
    {
        public double Amount { get; set; }
        public string Currency { get; set; }
        public string Message { get; set; }
    }
}
