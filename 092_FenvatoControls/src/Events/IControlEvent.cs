namespace Fenvato.Controls.Events
{
    /// <summary>
    /// Marks the messages the controls pass to each other through the event aggregator.
    /// </summary>
    public interface IControlEvent
    {
    }
}
