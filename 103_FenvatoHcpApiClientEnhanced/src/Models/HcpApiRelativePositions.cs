using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    /// <summary>
    /// The hotel's position relative to places around it; the first entry gives the hotel's
    /// distance.
    /// </summary>
    public class HcpApiRelativePositions
    {
        [JsonProperty(PropertyName = "RelativePosition")]
        public HcpApiRelativePosition[] RelativePosition { get; set; }
    }

    /// <summary>
    /// A distance and the unit it is given in ("mi" or "km").
    /// </summary>
    public class HcpApiRelativePosition
    {
        [JsonProperty(PropertyName = "Distance")]
        public decimal? Distance { get; set; }

        [JsonProperty(PropertyName = "UnitOfMeasureCode")]
        public string UnitOfMeasureCode { get; set; }
    }
}
