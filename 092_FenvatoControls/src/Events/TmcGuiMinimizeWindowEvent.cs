namespace Fenvato.Controls.Events
{
    /// <summary>
    /// The host asks to minimize the shell window.
    /// </summary>
    public class TmcGuiMinimizeWindowEvent : IControlEvent
    {
    }
}
