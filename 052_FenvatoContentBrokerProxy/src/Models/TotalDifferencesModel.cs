/*
 * Amount and currency of a difference, flagged when it is a refund.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class TotalDifferencesModel
    {
        public double Amount { get; set; }
        public string CurrencyCode { get; set; }
        public bool isRefund { get; set; }
    }
}
