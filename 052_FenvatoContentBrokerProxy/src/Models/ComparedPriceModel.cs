/*
 * Sets an estimated price against the real one for a named item, with and without credit card.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class ComparedPriceModel
    {
        public string Name { get; set; }
        public double EstimatedPrice { get; set; }
        public double RealPrice { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// IsLowerPrice and IsHigherPrice are independent stored flags; no code here derives them
        /// from the prices.
        /// </summary>
        public bool IsLowerPrice { get; set; }
        public bool IsHigherPrice { get; set; }
        /**
         * Credit card validations
         */
        public double RealPriceWithCreditCard { get; set; }
        public double EstimatePriceWithCreditCard { get; set; }
        public bool PriceVisibility { get; set; }
        public bool ToBeAddedUp { get; set; }
    }
}
