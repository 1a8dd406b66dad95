/*
 * Rule lifecycle states: Active is 1, Historic 2, Deleted 3; zero names no state.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.SsSfNhc
{
    public enum eRulesStatus
    {
        Active = 1,
        Historic = 2,
        Deleted = 3
    }
}
