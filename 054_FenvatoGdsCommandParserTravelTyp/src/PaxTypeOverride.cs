/*
 * One passenger override: a passenger number kept as text, its override code, and its modifiers.
 */
namespace Fenvato.GdsCommandParser.TravelTypes
{
    public class PaxTypeOverride
    {
        public string Number { get; set; }
        public string PaxOverride { get; set; }
        public bool IsPtcCodeOnly { get; set; }
        public string PersonalGeographyModifier { get; set; }
    }
}
