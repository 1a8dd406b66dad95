/*
 * Collects one passenger's fees for a carrier: the totals, the currency, the passenger details and
 * the individual FeesItem lines.
 */
using System.Collections.Generic;

namespace Fenvato.TravelData
{
    public sealed class OBFees
    {
        public int PassengerNum { get; internal set; }
        public string PassengerName { get; internal set; }
        public string Carrier { get; internal set; }
        public string CurrencyCode { get; internal set; }
        public string ServiceCode { get; internal set; }
        public string PassengerType { get; internal set; }
        public double TotalFees { get; internal set; }
        public double TicketTotal { get; internal set; }
        public double GrandTotal { get; internal set; }
        public List<FeesItem> FeesItems { get; internal set; }

        /// <summary>
        /// Publicly settable, unlike the other members.
        /// </summary>
        public int DecPos { get; set; }

        /// <summary>
        /// FeesItems starts as an empty list, so it is not null after construction.
        /// </summary>
        public OBFees()
        {
            FeesItems = new List<FeesItem>();
        }
    }
}
