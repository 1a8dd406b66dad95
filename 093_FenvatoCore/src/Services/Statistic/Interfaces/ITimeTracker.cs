using System;

namespace Fenvato.Core.Services.Statistic.Interfaces
{
    /// <summary>
    /// Tracking execution time
    /// </summary>
    public interface ITimeTracker : ITracker
    {
        /// <summary>
        /// Miliseconds easurement
        /// </summary>
        Int32 Milleseconds { get; }

        /// <summary>
        /// Seconds measurement
        /// </summary>
        Int32 Seconds { get; }

        /// <summary>
        /// Tracking start time
        /// </summary>
        DateTime? StartDateTime { get; }

        /// <summary>
        /// Tracking end time
        /// </summary>
        DateTime? StopDateTime { get; }

        /// <summary>
        /// Starting time tracking
        /// </summary>
        void Start();

        /// <summary>
        /// Ending time tracking
        /// </summary>
        void Stop();
    }
}
