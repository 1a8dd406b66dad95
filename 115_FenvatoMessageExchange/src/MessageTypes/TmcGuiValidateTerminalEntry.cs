/*
 * Payload with the SupportedCommand and CanHandle flags plus an error text.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
    public class TmcGuiValidateTerminalEntry
    {
        public bool SupportedCommand { get; set; }

        public bool CanHandle { get; set; }

        public string ErrorMessage { get; set; }
    }
}
