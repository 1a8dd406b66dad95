namespace Fenvato.Controls.Events.ViewModelEvents
{
    /// <summary>
    /// The progress of the hotel search has changed.
    /// </summary>
    public class UpdateHotelsLoadingStatusEvent : IControlEvent
    {
    }
}
