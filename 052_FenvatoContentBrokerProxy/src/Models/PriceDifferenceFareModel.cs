/*
 * Base for the original, new and change-fee fares: an amount, a currency code and components.
 */
using System.Collections.Generic;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class PriceDifferenceFareModel
    {
        public PriceDifferenceFareModel()
        {
            // The list starts empty, and every subclass inherits this constructor.
            this.Components = new List<PriceDifferenceFareComponentModel>();
        }

        public double Amount { get; set; }
        public string CurrencyCode { get; set; }
        public List<PriceDifferenceFareComponentModel> Components { get; set; }
    }
}
