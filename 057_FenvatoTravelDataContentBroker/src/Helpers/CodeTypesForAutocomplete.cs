/*
 * Selects which code kind, IATA or rail, an autocomplete matches.
 */
namespace Fenvato.TravelData.ContentBroker.Helpers
{
    public enum CodeTypesForAutocomplete
    {
        IATACODE = 0,
        RAILCODE = 1
    }
}
