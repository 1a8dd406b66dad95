/*
 * Endpoint, credentials, default image size code and API paths for property, search and geo search
 * requests.
 */
namespace Fenvato.Core.Settings.Interfaces
{
    public interface IHcpClientSettings
    {
        string PropertyApiPath { get; }

        string SearchApiPath { get; }

        string DefaultImageSizeCode { get; }

        string Login { get; }

        string Password { get; }

        string Endpoint { get; }

        string GeoSearchApiPath { get; }
    }
}
