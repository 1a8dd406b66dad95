namespace Fenvato.Smartpoint.Calculator.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Fenvato.TravelData;

    /// <summary>
    /// The total journey time of a fare line: the flight time of each segment plus the time on
    /// the ground between one segment's arrival and the next one's departure (both local times
    /// of the connecting airport).
    /// </summary>
    public static class TotalFlightTimeCalculator
    {
        /// <summary>
        /// Gets the journey time of <paramref name="segments"/>, taken in travel order.
        /// </summary>
        public static TimeSpan GetJourneyTime(ICollection<AirSegment> segments)
        {
            TimeSpan total = TimeSpan.Zero;
            AirSegment previous = null;
            foreach (AirSegment segment in segments)
            {
                if (previous != null)
                {
                    total += segment.StartDateTime - previous.EndDateTime;
                }

                total += segment.Duration;
                previous = segment;
            }

            return total;
        }

        /// <summary>
        /// Writes a journey time as the calculator shows it, e.g. "7h 35m".
        /// </summary>
        public static string FormatJourneyTime(TimeSpan time)
        {
            return CalculatorHelper.Instance.GetJourneyTime(time.TotalHours, time.Minutes);
        }
    }
}
