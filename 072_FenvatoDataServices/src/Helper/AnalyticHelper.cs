/*
 * Holds one process-wide analytics session in static properties. UseAnalytic starts a new
 * UsersAnalytic, a running stopwatch and a UTC start time. Track then stops the watch, stores the
 * elapsed milliseconds as the session duration and sends it with the start and end times.
 * UseAnalytic must run first, or Track meets null properties.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using Fenvato.Core.Tracking.Events;
using Fenvato.Tracking;

namespace Fenvato.DataServices.Helper
{
    public static class AnalyticHelper
    {
        public static UsersAnalytic Analytic { get; set; }
        public static Stopwatch WatchTime { get; set; }
        public static DateTime StartTime { get; set; }

        public static void UseAnalytic()
        {
            Analytic = new UsersAnalytic();
            WatchTime = Stopwatch.StartNew();
            StartTime = DateTime.UtcNow;
        }

        public static void Track()
        {
            WatchTime.Stop();
            Analytic.SessionDuration = WatchTime.ElapsedMilliseconds;

            var dimentions = new
            {
                SessionStart = StartTime.ToString("u", CultureInfo.InvariantCulture),
                SessionEnd = DateTime.UtcNow.ToString("u", CultureInfo.InvariantCulture)
            };

            Telemetry.Tracker.TrackEvent("Analytic", dimentions, Analytic);
        }
    }
}
