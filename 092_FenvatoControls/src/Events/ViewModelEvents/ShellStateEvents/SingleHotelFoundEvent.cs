namespace Fenvato.Controls.Events.ViewModelEvents.ShellStateEvents
{
    /// <summary>
    /// The search has found exactly one hotel.
    /// </summary>
    public class SingleHotelFoundEvent : IControlEvent
    {
    }
}
