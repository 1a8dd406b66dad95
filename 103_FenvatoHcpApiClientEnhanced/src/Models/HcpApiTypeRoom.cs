/*
 * Describes a room type from the API JSON: bed and occupancy counts, rollaway and crib limits,
 * size with its measurement, name and type codes, location, view and floor, smoking status and
 * promotion codes. Every count and flag is nullable, so an absent key reads as null rather than
 * zero or false. Callers that total rooms or beds test for values first.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    public class HcpApiTypeRoom
    {
        [JsonProperty(PropertyName = "StandardNumBeds")]
        public int? StandardNumBeds { get; set; }

        [JsonProperty(PropertyName = "StandardOccupancy")]
        public int? StandardOccupancy { get; set; }

        [JsonProperty(PropertyName = "MaxRollaways")]
        public int? MaxRollaways { get; set; }

        /// <summary>
        /// Size is a whole number, and its unit is held in the separate SizeMeasurement string.
        /// Nothing here converts either one, so comparing sizes across rooms needs both.
        /// </summary>
        [JsonProperty(PropertyName = "Size")]
        public int? Size { get; set; }

        [JsonProperty(PropertyName = "TypeImplied")]
        public string TypeImplied { get; set; }

        [JsonProperty(PropertyName = "Count")]
        public int? Count { get; set; }

        [JsonProperty(PropertyName = "Name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "MaxCribs")]
        public int? MaxCribs { get; set; }

        [JsonProperty(PropertyName = "RoomType")]
        public string RoomType { get; set; }

        [JsonProperty(PropertyName = "RoomTypeCode")]
        public string RoomTypeCode { get; set; }

        [JsonProperty(PropertyName = "RoomCategory")]
        public string RoomCategory { get; set; }

        [JsonProperty(PropertyName = "RoomID")]
        public string RoomID { get; set; }

        [JsonProperty(PropertyName = "Floor")]
        public int? Floor { get; set; }

        [JsonProperty(PropertyName = "InvBlockCode")]
        public string InvBlockCode { get; set; }

        [JsonProperty(PropertyName = "RoomLocationCode")]
        public string RoomLocationCode { get; set; }

        [JsonProperty(PropertyName = "RoomViewCode")]
        public string RoomViewCode { get; set; }

        /// <summary>
        /// This is an array, so several bed type codes can be sent for one room. A missing key
        /// leaves it null, not empty.
        /// </summary>
        [JsonProperty(PropertyName = "BedTypeCode")]
        public string[] BedTypeCode { get; set; }

        [JsonProperty(PropertyName = "NonSmoking")]
        public bool? NonSmoking { get; set; }

        [JsonProperty(PropertyName = "Configuration")]
        public string Configuration { get; set; }

        [JsonProperty(PropertyName = "SizeMeasurement")]
        public string SizeMeasurement { get; set; }

        [JsonProperty(PropertyName = "Quantity")]
        public int? Quantity { get; set; }

        [JsonProperty(PropertyName = "Composite")]
        public bool? Composite { get; set; }

        [JsonProperty(PropertyName = "RoomClassificationCode")]
        public string RoomClassificationCode { get; set; }

        [JsonProperty(PropertyName = "RoomArchitectureCode")]
        public string RoomArchitectureCode { get; set; }

        [JsonProperty(PropertyName = "PromotionCode")]
        public string PromotionCode { get; set; }

        /// <summary>
        /// PromotionVendorCode holds several codes, while PromotionCode holds only one. Both stay
        /// null when their keys are absent.
        /// </summary>
        [JsonProperty(PropertyName = "PromotionVendorCode")]
        public string[] PromotionVendorCode { get; set; }
    }
}
