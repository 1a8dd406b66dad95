/*
 * Rate lists keyed by hotel identifier, copied from the given dictionary at construction, plus a
 * separate optional map of named loading statistics counts.
 */
using System.Collections.Generic;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;

namespace Fenvato.Hads
{
    /// <summary>
    /// Represents loading rates service result
    /// </summary>
    public class HotelsRatesLoadingResult : Dictionary<IHotelIdentifier, RateList>
    {
        public HotelsRatesLoadingResult(IDictionary<IHotelIdentifier, RateList> dictionary)
            : base(dictionary)
        {
        }

        public IDictionary<string, long> RatesLoadingStatistics { get; set; }
    }
}
