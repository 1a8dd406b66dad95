/*
 * Holds one rates-loading statistic: a track id and codes split from its key, and its duration.
 */
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    public class HotelRatesBunchesLoadingDimentions : ICustomDimentions
    {
        public string TrackId { get; set; }

        public string Codes { get; set; }

        public long Duration { get; set; }
    }
}
