/*
 * JSON model for one amenity entry, mapped by Newtonsoft.Json through the JsonProperty names.
 * Codes and text stay strings, while flags and Quantity are nullable, so missing keys deserialize
 * to null instead of false or zero.
 */
using Newtonsoft.Json;
using Fenvato.Hcp.ApiClientEnhanced.Models;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiAmenity
	{
		/// <summary>
		/// Uses HcpApiOperationSchedulesPlusChargeType, not the HcpApiOperationSchedules type that
		/// HcpApiAttraction uses.
		/// </summary>
		[JsonProperty(PropertyName = "OperationSchedules")]
		public HcpApiOperationSchedulesPlusChargeType OperationSchedules { get; set; }

		/// <summary>
		/// An array here, while HcpApiAttraction holds a single contact object.
		/// </summary>
		[JsonProperty(PropertyName = "ContactInfo")]
		public HcpApiContactInfo[] ContactInfo { get; set; }

		[JsonProperty(PropertyName = "MultimediaDescriptions")]
		public HcpApiMultimediaDescriptions MultimediaDescriptions { get; set; }

		[JsonProperty(PropertyName = "DescriptiveText")]
		public string DescriptiveText { get; set; }

		[JsonProperty(PropertyName = "RoomAmenityCode")]
		public string RoomAmenityCode { get; set; }

		[JsonProperty(PropertyName = "IncludedInRateIndicator")]
		public bool? IncludedInRateIndicator { get; set; }

		[JsonProperty(PropertyName = "ExistsCode")]
		public string ExistsCode { get; set; }

		[JsonProperty(PropertyName = "CodeDetail")]
		public string CodeDetail { get; set; }

		[JsonProperty(PropertyName = "Removal")]
		public bool? Removal { get; set; }

		[JsonProperty(PropertyName = "ID")]
		public string ID { get; set; }

		[JsonProperty(PropertyName = "Quantity")]
		public int? Quantity { get; set; }
	}
}
