/*
 * Preliminary command kinds returned by GetPreliminaryHaCommandType.
 */
namespace Fenvato.Core.Services.SearchParser.Worldspan
{
    public enum HaCommandParsedType
    {
        LineSelect,
        ShortSearch,
        LongSearch,
        CurrencyChange
    }
}
