using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;
using System;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    /// <summary>
    /// Amount, Percent and Type are read together with their Specified flags, because a zero amount
    /// alone cannot tell "absent" from "free".
    /// </summary>
    public class CancelRule : ICancelRule
    {
        public object Item { get; set; }
        public string CancelByDate { get; set; }
        public decimal Amount { get; set; }

        // XmlIgnore is specifically ignored here, because we need to create
        // those Specified fields ourselves, in order to support our definition
        // of "Not Present".
        public bool AmountSpecified { get; set; }
        /// <summary>
        /// The sign travels as a separate flag, not inside Amount.
        /// </summary>
        public bool NegativeIndicator { get; set; }
        public decimal Percent { get; set; }
        // XmlIgnore is specifically ignored here, because we need to create
        // those Specified fields ourselves, in order to support our definition
        // of "Not Present".
        public bool PercentSpecified { get; set; }
        public string Type { get; set; }
        // XmlIgnore is specifically ignored here, because we need to create
        // those Specified fields ourselves, in order to support our definition
        // of "Not Present".
        public bool TypeSpecified { get; set; }
        public string CurrencyCode { get; set; }
        public int DecimalPlaces { get; set; }
    }
}
