/*
 * Kinds of request that can trigger loading hotels, with Initial at value zero.
 */
namespace Fenvato.Controls.Enums
{
    public enum LoadHotelsRequestType
    {
        Initial,
        Advertisment,
        Terminal,
        Currency,
        Nearby,
        More,
        Location,
        SimilarNames,
        NewRateAccessCodes

    }
}
