using Fenvato.Tracking.Interfaces;

namespace Fenvato.Tracking.Stub
{
    /// <summary>
    /// Provides STUB implementation of IRequestTelemetryData interface
    /// </summary>
    class StubRequestTelemetryData : IRequestTelemetryData
    {
        /// <summary>
        /// SetData method stub
        /// </summary>
        /// <param name="eventProperties"></param>
        /// <param name="metricObject"></param>
        public void SetData(object eventProperties = null, object metricObject = null)
        {
            // Do nothing
        }
    }
}
