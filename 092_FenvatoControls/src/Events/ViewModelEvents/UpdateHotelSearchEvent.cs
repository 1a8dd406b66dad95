/*
 * Carries the terminal command text for updating a hotel search as a
 * TerminalCommandViewModelEvent; the text stays settable.
 */
using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;

namespace Fenvato.Controls.Events.ViewModelEvents
{
    public class UpdateHotelSearchEvent : TerminalCommandViewModelEvent
    {
        public UpdateHotelSearchEvent(string commandText)
        {
            CommandText = commandText;
        }

        public string CommandText { get; set; }
    }
}
