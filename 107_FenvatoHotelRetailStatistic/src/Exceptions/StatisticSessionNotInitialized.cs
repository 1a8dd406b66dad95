/*
 * Exception types for misuse of the statistics API: StatisticService throws the session one when
 * an iteration starts before InitSession, and TimeTracker throws the tracker ones on a second
 * Start or on a Stop without a Start.
 */
using System;

namespace Fenvato.HotelRetail.Statistic.Exceptions
{
    public class StatisticSessionNotInitialized : Exception
    {
        public StatisticSessionNotInitialized() : base("Statistic session is not initialized.") { }
        public StatisticSessionNotInitialized(string message) : base(message) { }
    }
    public class NotStartedTrackerException : Exception
    {
        public NotStartedTrackerException() : base("You cannot stop tracker because it is not sterted.") { }
        public NotStartedTrackerException(string message) : base(message) { }
    }
    public class StartedTrackerException : Exception
    {
        public StartedTrackerException() : base("You cannot start tracker because it is already in-progrees.") { }
        public StartedTrackerException(string message) : base(message) { }
    }
}
