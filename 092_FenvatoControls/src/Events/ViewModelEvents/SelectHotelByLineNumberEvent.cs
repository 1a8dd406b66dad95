using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;

namespace Fenvato.Controls.Events.ViewModelEvents
{
    /// <summary>
    /// Selects the hotel with the line number of the hotel list.
    /// </summary>
    public class SelectHotelByLineNumberEvent : TerminalCommandViewModelEvent
    {
        public SelectHotelByLineNumberEvent(int lineNumber)
        {
            LineNumber = lineNumber;
        }

        public int LineNumber { get; }
    }
}
