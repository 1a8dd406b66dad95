/*
 * API keys for the Bing and Google services.
 */
namespace Fenvato.Core.Settings.Interfaces
{
    public interface IGeolocationSettings
    {
        string BingApiKey { get; }

        string GoogleApiKey { get; }
    }
}
