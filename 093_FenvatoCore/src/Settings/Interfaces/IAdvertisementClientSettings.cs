/*
 * Settable login, password and endpoint for the advertisement client.
 */
namespace Fenvato.Core.Settings.Interfaces
{
    public interface IAdvertisementClientSettings
    {
        string Login { get; set; }

        string Password { get; set; }

        string Endpoint { get; set; }
    }
}
