/*
 * Message payload carrying a single enabled-or-disabled flag.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
    public class GdHriPluginStateChanged
    {
        public bool EnabledState { get; set; }
    }
}
