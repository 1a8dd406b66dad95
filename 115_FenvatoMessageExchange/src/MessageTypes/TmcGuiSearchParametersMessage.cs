/*
 * Payload pairing a terminal entry string with a value typed as the ISearchParameters interface.
 */
using Fenvato.Core.Interfaces;

namespace Fenvato.MessageExchange.MessageTypes
{
    public class TmcGuiSearchParametersMessage
    {
        public string TerminalEntry { get; set; }
        public ISearchParameters SearchParameters { get; set; }
    }
}
