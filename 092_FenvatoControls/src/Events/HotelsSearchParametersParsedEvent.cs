namespace Fenvato.Controls.Events
{
    /// <summary>
    /// The parameters of a new hotel search have been read from its request.
    /// </summary>
    public class HotelsSearchParametersParsedEvent : IControlEvent
    {
    }
}
