/*
 * Drops the sub-second part of a nullable DateTime, e.g. 10:00:05.750 becomes 10:00:05.000; null
 * stays null.
 */
using System;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Extensions {
    public static class DateTimeExtensions {
        public static DateTime? IgnoreMilliseconds(this DateTime? date) {
            if (date != null) {
                var ticksInSec = date.Value.Ticks % TimeSpan.TicksPerSecond;
                return date.Value.AddTicks(-ticksInSec);
            }

            return null;
        }
    }
}
