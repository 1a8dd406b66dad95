using Fenvato.Tracking.Interfaces;

namespace Fenvato.Tracking.Stub
{
    /// <summary>
    /// This class provides STUB implementation of IDependencyTelemetryData interface
    /// </summary>
    class StubDependencyTelemetryData : IDependencyTelemetryData
    {
        /// <summary>
        /// STUB implementation for SetData method
        /// </summary>
        /// <param name="dependencyType"></param>
        /// <param name="success"></param>
        /// <param name="error"></param>
        /// <param name="data"></param>
        /// <param name="eventProperties"></param>
        /// <param name="metricObject"></param>
        public void SetData(string dependencyType = null, bool? success = null, string error = null, string data = null, object eventProperties = null, object metricObject = null)
        {
            // Do nothing
        }
    }
}
