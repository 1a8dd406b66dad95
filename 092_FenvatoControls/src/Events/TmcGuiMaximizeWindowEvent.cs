namespace Fenvato.Controls.Events
{
    /// <summary>
    /// The host asks to maximize the shell window.
    /// </summary>
    public class TmcGuiMaximizeWindowEvent : IControlEvent
    {
    }
}
