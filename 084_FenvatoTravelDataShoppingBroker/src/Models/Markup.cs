/*
 * Reports the result of a markup rule: the rule's id and description, the markup and total
 * amounts, and its per-tax breakdown.
 */
using System.Collections.Generic;

namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public class Markup
    {
        public int RuleId { get; set; }

        public string RuleDescription { get; set; }

        /// <summary>
        /// With internal setters, only code in this assembly can fill the computed values.
        /// </summary>
        public double MarkupFare { get; internal set; }

        public double TotalMarkup { get; internal set; }

        public double TotalAmount { get; internal set; }

        public double TotalAmountNoTaxes { get; internal set; }

        public int TotDecPor { get; internal set; }

        public string InfoMessage { get; internal set; }

        public List<MarkupTax> MarkupTaxDataAry { get; internal set; }
    }
}
