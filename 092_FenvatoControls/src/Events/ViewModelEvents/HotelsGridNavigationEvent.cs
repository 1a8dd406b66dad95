using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;

namespace Fenvato.Controls.Events.ViewModelEvents
{
    /// <summary>
    /// Moves the hotel grid to another page of results.
    /// </summary>
    public class HotelsGridNavigationEvent : TerminalCommandViewModelEvent
    {
        public HotelsGridNavigationEvent(NavigationDirection direction)
        {
            Direction = direction;
        }

        public NavigationDirection Direction { get; }
    }
}
