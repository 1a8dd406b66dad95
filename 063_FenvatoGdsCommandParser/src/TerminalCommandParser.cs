/*
 * Abstract base whose one method turns command text into a travel result.
 */
using Fenvato.GdsCommandParser.TravelTypes;

namespace Fenvato.GdsCommandParser
{
    public abstract class TerminalCommandParser
    {
        public abstract TravelType ParseTerminalCommand(string command);
    }
}
