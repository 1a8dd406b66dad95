namespace Fenvato.Controls.Events
{
    /// <summary>
    /// The booking window is to close.
    /// </summary>
    public class BookingWindowCloseEvent : IControlEvent
    {
    }
}
