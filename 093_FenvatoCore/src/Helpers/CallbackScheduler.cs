/*
 * Keeps named threading timers whose callbacks fire only when told to. Each timer is created
 * parked at a one-day due time and period, and ScheduleNextCallback pulls the next firing nearer.
 * A key must be created with InitNewTimerWithCallback before ScheduleNextCallback or DeleteTimer,
 * which throw KeyNotFoundException for unknown keys.
 */
using System;
using System.Threading;
using System.Collections.Generic;

namespace Fenvato.Core.Helpers
{
    public class CallbackScheduler
    {
        private readonly Dictionary<string, Timer> timers;
        private readonly TimeSpan longTimeSpan;

        public CallbackScheduler()
        {
            longTimeSpan = TimeSpan.FromDays(1);
            timers = new Dictionary<string, Timer>();
        }

        public void InitNewTimerWithCallback(string key, Action<object> callback)
        {
            TimerCallback timerCallback = new TimerCallback((o) =>
            {
                callback.Invoke(o);
            });

            // Re-initialising an existing key disposes its old timer first, because Dictionary.Add
            // throws on a duplicate key.
            if (timers.ContainsKey(key))
            {
                this.DeleteTimer(key);
            }

            timers.Add(key,new Timer(timerCallback, null, longTimeSpan, longTimeSpan));
        }

        public void ScheduleNextCallback(string key, TimeSpan waitTime)
        {
            // After firing at waitTime, the timer falls back to a one-day period until it is
            // rescheduled.
            timers[key].Change(waitTime, longTimeSpan);
        }

        public void DeleteTimer(string key)
        {
            timers[key].Dispose();
            timers.Remove(key);
        }
    }
}
