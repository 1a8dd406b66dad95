/*
 * Message payload holding one BringToFront flag for focus changes.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
    /// <summary>
    /// Telling the plugin to request a change in window focus
    /// </summary>
    public class GdSetFocusMessage
    {
        public bool BringToFront { get; set; }
    }
}
