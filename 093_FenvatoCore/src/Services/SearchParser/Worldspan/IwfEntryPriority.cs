/*
 * Underlying values rise from Undefined (0) to PropertyCode (5) as the city and the chain become
 * specific.
 */
namespace Fenvato.Core.Services.SearchParser.Worldspan
{
    public enum IwfEntryPriority
    {
        Undefined,
        GenericCityAndGenericChain,
        GenericCityAndSpecificChain,
        SpecificCityAndGenericChain,
        SpecificCityAndSpecificChain,
        PropertyCode
    }
}
