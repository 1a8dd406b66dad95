namespace Fenvato.Controls.Events.ViewModelEvents
{
    /// <summary>
    /// The shell window is to come to the front.
    /// </summary>
    public class ActivateWindowEvent : IControlEvent
    {
    }
}
