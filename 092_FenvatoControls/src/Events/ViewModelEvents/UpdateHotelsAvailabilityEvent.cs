using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;
using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.Events.ViewModelEvents
{
    /// <summary>
    /// HotelSelectedLine is 0 and NewSearchParameters null until set; no constructor fills them.
    /// </summary>
    public class UpdateHotelsAvailabilityEvent : TerminalCommandViewModelEvent
    {
        /// <summary>
        /// Gets or sets the LineNumber of the selected Hotel, for \ season-preferences.
        /// </summary>
        public int HotelSelectedLine { get; set; }

        /// <summary>
        /// Gets or sets the new search parameters. 
        /// </summary>
        public ISearchParameters NewSearchParameters { get; set; }
    }
}
