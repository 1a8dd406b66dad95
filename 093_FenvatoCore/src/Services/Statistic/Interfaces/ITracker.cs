namespace Fenvato.Core.Services.Statistic.Interfaces
{
    /// <summary>
    /// Tracker base
    /// </summary>
    public interface ITracker
    {
        /// <summary>
        /// Tracking type
        /// </summary>
        TrackingType Type { get; }

        /// <summary>
        /// Tracker name
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Reset tracker
        /// </summary>
        void Reset();
    }
}
