using System.Collections.Generic;
using ManualFaresTax = Fenvato.TravelData.ShoppingBroker.Models.ManualFaresTax;

namespace Fenvato.TravelData.ContentBroker.Models
{
    /// <summary>
    /// Amounts are doubles, and DecimalPoint is kept alongside them rather than applied here.
    /// </summary>
    public class Fare
    {
        public string BaseCurrency { get; set; }

        public double BaseAmount { get; set; }

        public int DecimalPoint { get; set; }

        public double TotalAmount { get; set; }

        public string TotalCurrency { get; set; }

        /// <summary>
        /// Gets or sets EquivCurrency
        /// </summary>
        public string EquivCurrency { get; set; }

        /// <summary>
        /// Gets or sets EquivAmount
        /// </summary>
        public double EquivAmount { get; set; }

        /// <summary>
        /// A public field, not a property, and null until assigned.
        /// </summary>
        public List<ManualFaresTax> Taxes;

        /// <summary>
        /// Gets or sets TotalTax
        /// </summary>
        public double TotalTax { get; set; }
    }
}
