/*
 * Holds the confirmation summary of a booking: amount, currency, reference, status and its colour,
 * refund, modify and hold flags, and three lists of message texts.
 */
using System.Collections.Generic;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class ConfirmModel
    {
        public double Amount { get; set; }
        public string Currency { get; set; }
        public string Reference { get; set; }
        public string Status { get; set; }
        public string StatusColor { get; set; }
        public bool isRefund { get; set; }
        public bool isModify { get; set; }
        public bool hasLastHoldDate { get; set; }
        public string LastHoldDate { get; set; }
        /// <summary>
        /// hasWarnings is set on its own and is not derived from WarningTexts, so code that adds
        /// warnings must set it too.
        /// </summary>
        public bool hasWarnings { get; set; }
        public List<string> WarningTexts { get; set; }
        public List<string> ERMessages { get; set; }
        public List<string> MirMessages { get; set; }

        /// <summary>
        /// Every string starts empty and every list starts empty, so callers can append messages or
        /// print fields without null checks; Amount stays 0.
        /// </summary>
        public ConfirmModel()
        {
            Currency = string.Empty;
            Reference = string.Empty;
            Status = string.Empty;
            StatusColor = string.Empty;
            isRefund = false;
            isModify = false;
            hasLastHoldDate = false;
            LastHoldDate = string.Empty;
            hasWarnings = false;
            WarningTexts = new List<string>();
            ERMessages = new List<string>();
            MirMessages = new List<string>();
        }
    }
}
