/*
 * Read-only agent settings: provider code, IATA number, PCC with its city, country and currency,
 * and origin city code.
 */
namespace Fenvato.Core.Interfaces
{
    public interface IUserSettings
    {
        string ProviderCode { get; }
        string TravelAgentIata { get; }
        string PccCode { get; }
        string PccCityCode { get; }
        string PccCountryCode { get; }
        string PccCurrency { get; }
        string OriginationCityCode { get; }
    }
}
