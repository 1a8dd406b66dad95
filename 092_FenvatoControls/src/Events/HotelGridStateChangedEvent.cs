/*
 * Reports whether the hotel grid can page forward and backward as an IControlEvent, optionally
 * with a hotel count and the kind of change behind it.
 */
using Fenvato.Controls.Enums;

namespace Fenvato.Controls.Events
{
    public class HotelGridStateChangedEvent : IControlEvent
    {
        /// <summary>
        /// HotelsCount stays 0 and StateChangeType is set to Default, so handlers see 0 both for an
        /// empty grid and when no count was given.
        /// </summary>
        public HotelGridStateChangedEvent(bool canNavigateForward, bool canNavigateBackward)
        {
            CanNavigateForward = canNavigateForward;
            CanNavigateBackward = canNavigateBackward;
            StateChangeType = GridStateChangeSourceType.Default;
        }

        /// <summary>
        /// Sets every property from its arguments, with no range check on hotelsCount.
        /// </summary>
        public HotelGridStateChangedEvent(bool canNavigateForward, bool canNavigateBackward, int hotelsCount, GridStateChangeSourceType changeSourceType)
        {
            CanNavigateForward = canNavigateForward;
            CanNavigateBackward = canNavigateBackward;
            HotelsCount = hotelsCount;
            StateChangeType = changeSourceType;
        }

        public bool CanNavigateForward { get; private set; }

        public bool CanNavigateBackward { get; private set; }

        public int HotelsCount { get; private set; }

        public GridStateChangeSourceType StateChangeType { get; private set; }
    }
}
