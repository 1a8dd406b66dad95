/*
 * Sends an IEventTracking through TrackEvent or TrackEachEvent, each with optional error messages.
 */
using System.Collections.Generic;

namespace Fenvato.Core.Tracking
{
    public interface IStatisticTrackingService
    {
        void TrackEvent(IEventTracking eventToTrack, IEnumerable<string> errorMessages = null);

        void TrackEachEvent(IEventTracking eventToTrack, IEnumerable<string> errorMessages = null);
    }
}
