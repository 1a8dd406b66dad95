/*
 * Holds average precipitation as a decimal with its unit as a string. A nested temperature object
 * comes with it and is null when not sent.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    public class HcpApiWeatherInfo
    {
        [JsonProperty(PropertyName = "AveragePrecipitation")]
        public decimal? AveragePrecipitation { get; set; }

        [JsonProperty(PropertyName = "UnitOfMeasure")]
        public string UnitOfMeasure { get; set; }

        [JsonProperty(PropertyName = "Temperature")]
        public HcpApiTemperature Temperature { get; set; }
    }
}
