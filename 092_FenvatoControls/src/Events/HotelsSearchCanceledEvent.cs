namespace Fenvato.Controls.Events
{
    /// <summary>
    /// The agent has cancelled the hotel search.
    /// </summary>
    public class HotelsSearchCanceledEvent : IControlEvent
    {
    }
}
