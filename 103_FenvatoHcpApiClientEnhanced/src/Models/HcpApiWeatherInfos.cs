/*
 * Wraps the array of weather entries under the JSON key WeatherInfo.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    public class HcpApiWeatherInfos
    {
        [JsonProperty(PropertyName = "WeatherInfo")]
        public HcpApiWeatherInfo[] WeatherInfo { get; set; }
    }
}
