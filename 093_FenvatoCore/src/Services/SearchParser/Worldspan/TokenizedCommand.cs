/*
 * Holds a command split into a main part and its modifiers. Modifiers are kept as raw text, by
 * recognised type, and by name when unsupported; the constructor creates empty collections so
 * callers can add without null checks.
 */
using System.Collections.Generic;

namespace Fenvato.Core.Services.SearchParser.Worldspan
{
    public class TokenizedCommand
    {
        public TokenizedCommand()
        {
            Modifiers = new Dictionary<SearchModifierType, string>();
            UnsupportedModifiers = new Dictionary<string, string>();
            RawModifiers = new List<string>();
        }

        public string Command { get; set; }

        public string MainPart { get; set; }

        public Dictionary<SearchModifierType, string> Modifiers { get; set; }

        public List<string> RawModifiers { get; set; }

        public Dictionary<string, string> UnsupportedModifiers { get; set; }
    }
}
