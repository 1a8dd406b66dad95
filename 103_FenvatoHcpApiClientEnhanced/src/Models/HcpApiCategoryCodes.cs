/*
 * Collects the category lists for a property. Location, segment, hotel and architectural style
 * entries all share HcpApiBaseCategory, while guest room details use HcpApiGuestRoomInfo. Each
 * list is null when its key is missing.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiCategoryCodes
	{
		[JsonProperty(PropertyName = "LocationCategory")]
		public HcpApiBaseCategory[] LocationCategory { get; set; }
		[JsonProperty(PropertyName = "SegmentCategory")]
		public HcpApiBaseCategory[] SegmentCategory { get; set; }
		[JsonProperty(PropertyName = "HotelCategory")]
		public HcpApiBaseCategory[] HotelCategory { get; set; }
		[JsonProperty(PropertyName = "ArchitecturalStyle")]
		public HcpApiBaseCategory[] ArchitecturalStyle { get; set; }
		[JsonProperty(PropertyName = "GuestRoomInfo")]
		public HcpApiGuestRoomInfo[] GuestRoomInfo { get; set; }
	}
}
