/*
 * Actions an Hl command can request, from unselecting a hotel to a full list display.
 */
namespace Fenvato.Core.Services.SearchParser.Worldspan
{
    public enum HlCommandType
    {
        UnselectHotel,
        GoToBeginning,
        NewSearch,
        UpdateModifiers,
        CurrencyChange,
        FullListDisplay
    }
}
