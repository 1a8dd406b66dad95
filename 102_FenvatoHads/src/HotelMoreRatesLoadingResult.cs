using System.Collections.Generic;
using Fenvato.Core.Domain;

namespace Fenvato.Hads
{
    /// <summary>
    /// Represents loading more rates service result
    /// </summary>
    public class HotelMoreRatesLoadingResult : RateList
    {
        /// <summary>
        /// Statistics are null unless the caller sets them.
        /// </summary>
        public IDictionary<string, long> RatesLoadingStatistics { get; set; }
    }
}
