/*
 * Lists provider display modes, with Disabled as zero and therefore the default value.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums
{
    public enum eProviderDisplayOptions
    {
        Disabled = 0,
        AgentAlert = 1,
        AutoDisplayCPM = 2,
        AutoDisplayFS = 3
    }
}
