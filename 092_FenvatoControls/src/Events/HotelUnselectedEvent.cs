namespace Fenvato.Controls.Events
{
    /// <summary>
    /// The selected hotel has been cleared.
    /// </summary>
    public class HotelUnselectedEvent : IControlEvent
    {
    }
}
