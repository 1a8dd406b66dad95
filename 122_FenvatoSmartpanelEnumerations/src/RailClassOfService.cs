/*
 * Rail class choices; ANY is 0, followed by SECOND, BUSINESS and FIRST.
 */
namespace Fenvato.Smartpanel.Enumerations
{
    public enum RailClassOfService
    {
        ANY,
        SECOND,
        BUSINESS,
        FIRST
    }
}
