using Fenvato.Controls.Models.Terminal;

namespace Fenvato.Controls.Events.ViewModelEvents.EventExtensions
{
    /// <summary>
    /// An event a terminal command handler publishes to a view model, which answers with the
    /// command's response.
    /// </summary>
    public abstract class TerminalCommandViewModelEvent : ViewModelEventWithResult<CommandResponse>
    {
    }
}
