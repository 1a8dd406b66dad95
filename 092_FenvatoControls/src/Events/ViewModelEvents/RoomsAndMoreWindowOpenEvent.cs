namespace Fenvato.Controls.Events.ViewModelEvents
{
    /// <summary>
    /// The rooms and more window is to open.
    /// </summary>
    public class RoomsAndMoreWindowOpenEvent : IControlEvent
    {
    }
}
