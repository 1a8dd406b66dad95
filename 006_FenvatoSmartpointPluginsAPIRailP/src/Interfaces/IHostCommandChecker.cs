/*
 * Contract that checks a terminal entry for commands, with one method per host format, each given
 * a factory and returning a string.
 */
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Plugins.APIRailPNRManager.Interfaces
{
    public interface IHostCommandChecker
    {
        string CheckCommands_Elsavan(string terminalEntry, ElsavanFactory factory);
        string CheckCommands_Apollo(string terminalEntry, ElsavanFactory factory);
    }
}
