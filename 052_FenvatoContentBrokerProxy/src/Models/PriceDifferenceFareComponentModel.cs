/*
 * One part of a fare price difference: amount with its decimal places, code, currency, type,
 * quantity and lists of journey and passenger references.
 */
using System.Collections.Generic;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class PriceDifferenceFareComponentModel
    {
        public PriceDifferenceFareComponentModel()
        {
            // Both reference lists start empty so ids can be added at once.
            this.JourneyRefNumberRPHList = new List<string>();
            this.PassengerRPHList = new List<string>();
        }
        public double Amount { get; set; }
        public int DecimalPlaces { get; set; }
        public string Code { get; set; }
        public string Currency { get; set; }
        public List<string> JourneyRefNumberRPHList { get; set; }
        /// <summary>
        /// A separate flag; nothing here ties it to the sign of Amount.
        /// </summary>
        public bool NegativeIndicator { get; set; }
        public List<string> PassengerRPHList { get; set; }
        public int Quantity { get; set; }
        public string Type { get; set; }
    }
}
