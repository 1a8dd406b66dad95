using System;

namespace Fenvato.Core.Services.Statistic.Interfaces
{
    /// <summary>
    /// Tracking counter
    /// </summary>
    public interface ICountTracker : ITracker
    {
        /// <summary>
        /// Count
        /// </summary>
        Int32 Count { get; }

        /// <summary>
        /// Increments counter
        /// </summary>
        void Increment();

        /// <summary>
        /// Decrements counter
        /// </summary>
        void Decrement();
    }
}
