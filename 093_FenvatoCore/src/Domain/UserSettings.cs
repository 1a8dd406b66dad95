using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// The signed-on agent's settings as read from the terminal.
    /// </summary>
    public class UserSettings : IUserSettings
    {
        public string ProviderCode { get; set; }
        public string TravelAgentIata { get; set; }
        public string PccCode { get; set; }
        public string PccCityCode { get; set; }
        public string PccCountryCode { get; set; }
        public string PccCurrency { get; set; }
        public string OriginationCityCode { get; set; }
    }
}
