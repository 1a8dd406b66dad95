/*
 * Credential set shared by service connections: endpoint, user name, password and the
 * EnvironmentType it targets.
 */
using Fenvato.TravelData.ContentBroker.Models;

namespace Fenvato.TravelData.ContentBroker.Interfaces
{
    public interface IBaseCredentials
    {
        string EndPoint { get; set; }
        string Password { get; set; }
        string UserName { get; set; }
        EnvironmentType TargetEnvironment { get; set; }
    }
}
