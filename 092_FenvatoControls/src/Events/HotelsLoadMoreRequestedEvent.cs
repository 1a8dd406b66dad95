namespace Fenvato.Controls.Events
{
    /// <summary>
    /// More hotels of the current search are being loaded.
    /// </summary>
    public class HotelsLoadMoreRequestedEvent : IControlEvent
    {
    }
}
