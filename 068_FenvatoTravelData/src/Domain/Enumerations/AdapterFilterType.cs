/*
 * Two filter modes; Exclude is declared first, so it is the zero default value.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum AdapterFilterType
    {
        Exclude,

        Include
    }
}
