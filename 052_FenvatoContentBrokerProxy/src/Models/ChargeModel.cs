/*
 * Describes one charge line with display text, name, value, amount and currency, and flags for
 * whether it applies per passenger, direction or segment.
 */
using System.Collections.Generic;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class ChargeModel
    {
        public string DisplayText { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public bool PerPassenger { get; set; }
        public bool PerDirection { get; set; }
        public bool PerSegment { get; set; }
        public int Multiplier { get; set; }
        public double Amount { get; set; }
        /// <summary>
        /// TotalAmount is stored, not computed: nothing here multiplies Amount by Multiplier, so
        /// callers must keep the two consistent.
        /// </summary>
        public double TotalAmount { get; set; }
        public string Currency { get; set; }
        public bool TaxesToolTipDisplay { get; set; }
        //Extras modal vars
        public List<ChargesDetails> BasePriceDetails { get; set; }
        public List<ChargesDetails> TaxesDetail { get; set; }
    }
}
