/*
 * Message payload carrying a single TmcGuiIsFocused flag.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
    public class TmcGuiToggleViewMessage
    {
        public bool TmcGuiIsFocused { get; set; }
    }
}
