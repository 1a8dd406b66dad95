/*
 * Declares the contract for turning one terminal command string into a parsed travel result.
 */
using Fenvato.GdsCommandParser.TravelTypes;

namespace Fenvato.GdsCommandParser
{
    public interface IGdsCommandParser
    {
        TravelType ParseCommand(string terminalCommand);

    }
}
