/*
 * Names the sources an application can start from; Undefined is 0, so it is the default value.
 */
namespace Fenvato.Core.Domain
{
    public enum ApplicationStartupSource
    {
        Undefined,
        Smartpoint,
        Elsavan,
        Worldspan,
        Tests,
        TmcGui,
        SellConnect,
        TerminalEntry
    }
}
