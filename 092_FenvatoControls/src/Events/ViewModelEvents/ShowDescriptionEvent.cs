using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;

namespace Fenvato.Controls.Events.ViewModelEvents
{
    /// <summary>
    /// Allow the viewModel to skip the execution of the /SHOW command (close the details screen).
    /// </summary>
    public class ShowDescriptionEvent : TerminalCommandViewModelEvent
    {
        /// <summary>
        /// No constructor fills this, so it is null unless set.
        /// </summary>
        public string DescriptionKeyword { get; set; }
    }
}
