/*
 * Endpoint and API path for the Hads client, plus a second copy pair.
 */
namespace Fenvato.Core.Settings.Interfaces
{
    public interface IHadsClientSettings
    {
        string Endpoint { get; }

        string ApiPath { get; }

        string CopyEndpoint { get; }

        string CopyApiPath { get; }
    }
}
