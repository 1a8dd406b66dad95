/*
 * Holds the distance, unit and duration of one route for data binding and turns them into display
 * text. Update stores all three values and then sets HasRoute, while Clear drops HasRoute first
 * and then resets the values. Each setter ignores an equal value; otherwise it notifies for itself
 * and for the text property built from it, so bound DistanceText and DurationText refresh without
 * ever being set. Both texts stay empty while HasRoute is false.
 */
using System;
using System.Globalization;
using Caliburn.Micro;

namespace Fenvato.Controls.Models
{
    /// <summary>
    /// The length and driving time of the route shown on the map. The time comes in seconds.
    /// </summary>
    public class DirectionDrivingTimeDisplayModel : PropertyChangedBase
    {
        private double distance;
        private string units;
        private TimeSpan duration;
        private bool hasRoute;

        public double Distance
        {
            get { return distance; }
            private set
            {
                if (Equals(distance, value)) return;
                distance = value;
                NotifyOfPropertyChange(nameof(Distance));
                NotifyOfPropertyChange(nameof(DistanceText));
            }
        }

        public string Units
        {
            get { return units; }
            private set
            {
                if (Equals(units, value)) return;
                units = value;
                NotifyOfPropertyChange(nameof(Units));
                NotifyOfPropertyChange(nameof(DistanceText));
            }
        }

        public TimeSpan Duration
        {
            get { return duration; }
            private set
            {
                if (Equals(duration, value)) return;
                duration = value;
                NotifyOfPropertyChange(nameof(Duration));
                NotifyOfPropertyChange(nameof(DurationText));
            }
        }

        public bool HasRoute
        {
            get { return hasRoute; }
            private set
            {
                if (Equals(hasRoute, value)) return;
                hasRoute = value;
                NotifyOfPropertyChange(nameof(HasRoute));
                NotifyOfPropertyChange(nameof(DistanceText));
                NotifyOfPropertyChange(nameof(DurationText));
            }
        }

        /// <summary>For example "12.3 mi"; empty without a route.</summary>
        public string DistanceText =>
            HasRoute ? string.Format(CultureInfo.InvariantCulture, "{0:0.#} {1}", Distance, Units) : string.Empty;

        /// <summary>For example "1 h 05 min" or "25 min"; empty without a route.</summary>
        public string DurationText
        {
            get
            {
                if (!HasRoute)
                {
                    return string.Empty;
                }

                // Whole hours are cut, not rounded, and Minutes drops the seconds, so 3900 s gives
                // "1 h 05 min". Under an hour the minutes use banker's rounding and never go below
                // 1: 150 s (2.5 min) gives "2 min", 10 s gives "1 min", and 3599 s rounds up to
                // "60 min".
                int hours = (int)Duration.TotalHours;
                return hours > 0
                    ? string.Format(CultureInfo.InvariantCulture, "{0} h {1:00} min", hours, Duration.Minutes)
                    : string.Format(CultureInfo.InvariantCulture, "{0} min", Math.Max(1, (int)Math.Round(Duration.TotalMinutes)));
            }
        }

        public void Update(double drivingDistance, string drivingUnits, double drivingTimeSeconds)
        {
            Distance = drivingDistance;
            Units = drivingUnits;
            // A NaN time makes TimeSpan.FromSeconds throw before HasRoute is set.
            Duration = TimeSpan.FromSeconds(drivingTimeSeconds);
            HasRoute = true;
        }

        public void Clear()
        {
            // HasRoute goes false first, so both texts turn empty before Units becomes null.
            HasRoute = false;
            Distance = 0;
            Units = null;
            Duration = TimeSpan.Zero;
        }
    }
}
