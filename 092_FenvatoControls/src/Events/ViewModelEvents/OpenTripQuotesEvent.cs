namespace Fenvato.Controls.Events.ViewModelEvents
{
    /// <summary>
    /// The trip quotes window is to open.
    /// </summary>
    public class OpenTripQuotesEvent : IControlEvent
    {
    }
}
