/*
 * Base for named timers: a Stopwatch measures elapsed time, while nullable UTC timestamps record
 * when Start and Stop last ran. Start and Stop must alternate, because each throws if the watch is
 * already in the state it would set; Execute wraps one delegate call between them, and Reset
 * clears both the watch and the timestamps.
 */
using System;
using System.Diagnostics;
using Fenvato.Core.Services.Statistic;
using Fenvato.Core.Services.Statistic.Interfaces;
using Fenvato.HotelRetail.Statistic.Exceptions;

namespace Fenvato.HotelRetail.Statistic.Models
{
    internal abstract class TimeTracker : ITimeTracker
    {
        private readonly Stopwatch watch;
        private DateTime? startDateTime;
        private DateTime? stopDateTime;

        protected TimeTracker()
        {
            watch = new Stopwatch();
        }

        public abstract TrackingType Type { get; }
        public abstract string Name { get; }
        /// <summary>
        /// Elapsed.Milliseconds and Elapsed.Seconds are components, not totals: 62.5 s elapsed
        /// gives Seconds 2 and Milleseconds 500.
        /// </summary>
        public int Milleseconds { get { return watch.Elapsed.Milliseconds; } }
        public int Seconds { get { return watch.Elapsed.Seconds; } }
        public DateTime? StartDateTime { get { return startDateTime; } }
        public DateTime? StopDateTime { get { return stopDateTime; } }

        public void Start()
        {
            if (watch.IsRunning)
            {
                throw new StartedTrackerException();
            }

            startDateTime = DateTime.Now.ToUniversalTime();
            // A Stopwatch resumes rather than restarts, so time adds up across Start/Stop pairs
            // until Reset.
            watch.Start();
        }

        public void Stop()
        {
            if (!watch.IsRunning)
            {
                throw new NotStartedTrackerException();
            }

            stopDateTime = DateTime.Now.ToUniversalTime();
            watch.Stop();
        }

        public T Execute<T>(Delegate f, params Object[] args)
        {
            Start();
            Object returnValue = f.DynamicInvoke(args);
            Stop();
            return (T)Convert.ChangeType(returnValue, typeof(T));
        }

        public void Reset()
        {
            watch.Stop();
            watch.Reset();
            
            startDateTime = null;
            stopDateTime = null;
        }
    }
}
