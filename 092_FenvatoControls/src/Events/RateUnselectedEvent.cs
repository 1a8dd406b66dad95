namespace Fenvato.Controls.Events
{
    /// <summary>
    /// The selected rate has been cleared.
    /// </summary>
    public class RateUnselectedEvent : IControlEvent
    {
    }
}
