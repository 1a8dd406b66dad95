/*
 * Describes one transaction as sent: its number, the fare-query flags and account code,
 * carrier-filter usage, host error text and passenger type mappings.
 */
using System.Collections.Generic;
using PtcMapping = Fenvato.TravelData.ShoppingBroker.Models.PtcMapping;

namespace Fenvato.TravelData.ContentBroker.Models
{
    public class TransactionSent
    {
        public int Number { get; set; }
        public bool QueryPrivateFares { get; set; }
        public bool QueryPublishedFares { get; set; }
        public bool QueryNetFaresOnly { get; set; }
        public bool QueryITXOnly { get; set; }
        public string AccountCode { get; set; }
        public bool QueryOriginal { get; set; }
        public bool QueryLcc { get; set; }
        public bool IncludedCarriersUsed { get; set; }
        public bool ExcludedCarriersUsed { get; set; }
        /// <summary>
        /// Response time and both time stamps are stored as strings, so any formatting or parsing
        /// happens outside this class.
        /// </summary>
        public string ResponseTime { get; set; }
        public string TransactionSentAt { get; set; }
        public string TransactionReceivedAt { get; set; }
        public string ErrorReceivedFromHost { get; set; }
        public List<PtcMapping> PtcMappings { get; set; }
    } //class close
} //namespace close
