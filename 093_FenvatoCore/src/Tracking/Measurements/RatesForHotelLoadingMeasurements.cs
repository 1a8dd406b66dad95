using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Measurements
{
    /// <summary>
    /// Rate count, semaphore wait time and duration measured for one hotel's rate loading.
    /// </summary>
    public class RatesForHotelLoadingMeasurements : ICustomMeasurements
    {
        public int RatesAmount { get; set; }
        public long SemaphorAwait { get; set; }
        public long Duration { get; set; }
    }
}
