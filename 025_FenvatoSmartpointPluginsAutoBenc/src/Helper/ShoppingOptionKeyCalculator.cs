using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.Helper
{
    /// <summary>
    /// The key of an itinerary under which its shopping options are kept: its journeys' origins,
    /// destinations and departure days, so the same trip searched again gets the same key.
    /// </summary>
    public class ShoppingOptionKeyCalculator
    {
        /// <summary>The key of <paramref name="segments"/>, in their order.</summary>
        public int CalculateKey(Collection<AirSegment> segments)
        {
            var itinerary = string.Join("|", segments.Select(s => s.Origin.Code + s.Destination.Code + s.StartDateTime.ToString("yyyyMMdd", CultureInfo.InvariantCulture)));
            return StringComparer.Ordinal.GetHashCode(itinerary);
        }
    }
}
