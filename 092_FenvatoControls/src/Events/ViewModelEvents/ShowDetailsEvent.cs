using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;

namespace Fenvato.Controls.Events.ViewModelEvents
{
    /// <summary>
    /// Shows a tab of the hotel details; without a tab, the overview.
    /// </summary>
    public class ShowDetailsEvent : TerminalCommandViewModelEvent
    {
        public HotelDetailsTabType? TabToShow { get; set; }
    }
}
