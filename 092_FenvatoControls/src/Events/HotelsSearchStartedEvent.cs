namespace Fenvato.Controls.Events
{
    /// <summary>
    /// A new hotel search has started.
    /// </summary>
    public class HotelsSearchStartedEvent : IControlEvent
    {
    }
}
