/*
 * Tracked event with a name, a Stopwatch timer, and settable search parameters and provider type.
 * It builds one or many DynamicTelemetryData objects with optional error messages, and Restart
 * restarts it.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Tracking.Events;

namespace Fenvato.Core.Tracking
{
    public interface IEventTracking
    {
        string EventName { get; }

        Stopwatch WatchTimer { get; }
        
        ISearchParameters SearchParameters { get; set; }
        ProviderType ProviderType { get; set; }

        DynamicTelemetryData GenerateTrackingObject(IEnumerable<string> errorMessages = null);

        List<DynamicTelemetryData> GenerateMultiTrackingObject(IEnumerable<string> errorMessages = null);

        void Restart();
    }
}
