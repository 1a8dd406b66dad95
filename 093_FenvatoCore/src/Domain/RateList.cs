using System.Collections.Generic;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// The rates of one hotel in one currency, with the loading state of the list.
    /// </summary>
    public class RateList : List<RateInfo>
    {
        public RateList()
        {
        }

        public RateList(int capacity) : base(capacity)
        {
        }

        /// <summary>True while more rates are still to be loaded for the hotel.</summary>
        public bool HasRatesForLoading { get; set; }
        public bool RatesLoadingFailed { get; set; }

        /// <summary>Tokens for the next pages of rates; null when there are none.</summary>
        public List<RateReference> MoreRatesTokens { get; set; }
        public List<string> VendorMessages { get; set; }
    }
}
