/*
 * Sends raw commands, through a command cache unless told otherwise, and fetches agent data,
 * agency, GRS, business and personal files, coordinates for a code flagged as airport or not, and
 * provider accessibility.
 */
using Fenvato.Core.Domain;

namespace Fenvato.Core.Interfaces.Hub
{
    public interface IWorldSpanCommandProvider : IProvider
    {
        string RunDirectCommand(string commandText, bool useCommandCache = true);

        AgentData1P GetCurrentAgentData();

        string GetAgencyFile();

        string GetGrsFile();

        string GetBusinessFile(string name);

        string GetPersonalFile(string name);

        GeoCoordinates GetGeoCoordinatesByCode(bool isAirport, string code);

        bool CheckProviderAccessibility();
    }
}
