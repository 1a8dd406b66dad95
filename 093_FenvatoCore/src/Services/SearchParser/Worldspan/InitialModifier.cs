/*
 * Describes one expected search modifier: its name, its type, the pattern that finds it, and
 * whether it is required.
 */
using System.Text.RegularExpressions;

namespace Fenvato.Core.Services.SearchParser.Worldspan
{
    public class InitialModifier
    {
        public string Name { get; set; }
        public SearchModifierType Type { get; set; }
        public Regex ModifierRegex { get; set; }
        public bool Obligatory { get; set; }
    }
}
