/*
 * Operation data for an incoming request that accepts extra properties and metrics.
 */
namespace Fenvato.Tracking.Interfaces
{
    public interface IRequestTelemetryData : IOperationTelemetryData
    {
        /// <summary>
        /// Both arguments may be objects or dictionaries.
        /// </summary>
        void SetData(object eventProperties = null, object metricObject = null);
    }
}
