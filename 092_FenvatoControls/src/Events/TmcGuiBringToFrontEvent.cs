namespace Fenvato.Controls.Events
{
    /// <summary>
    /// The host asks to bring the terminal and shell windows to the front.
    /// </summary>
    public class TmcGuiBringToFrontEvent : IControlEvent
    {
    }
}
