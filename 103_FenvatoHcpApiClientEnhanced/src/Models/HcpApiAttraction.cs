/*
 * JSON model for one attraction, mapped by Newtonsoft.Json through the JsonProperty names. It
 * nests contact, schedule, multimedia and reference-point objects beside scalar codes and flags,
 * and every nullable field stays null when its key is missing.
 */
using Newtonsoft.Json;
using Fenvato.Hcp.ApiClientEnhanced.Models;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiAttraction
	{
		/// <summary>
		/// A single contact object, unlike the ContactInfo array on HcpApiAmenity.
		/// </summary>
		[JsonProperty(PropertyName = "Contact")]
		public HcpApiContactInfo Contact { get; set; }

		[JsonProperty(PropertyName = "OperationSchedules")]
		public HcpApiOperationSchedules OperationSchedules { get; set; }

		[JsonProperty(PropertyName = "MultimediaDescriptions")]
		public HcpApiMultimediaDescriptions MultimediaDescriptions { get; set; }

		[JsonProperty(PropertyName = "RefPoints")]
		public HcpApiRefPoints RefPoints { get; set; }

		[JsonProperty(PropertyName = "DescriptiveText")]
		public string DescriptiveText { get; set; }

		[JsonProperty(PropertyName = "AttractionCategoryCode")]
		public string AttractionCategoryCode { get; set; }

		[JsonProperty(PropertyName = "AttractionName")]
		public string AttractionName { get; set; }

		/// <summary>
		/// A nullable float, so a JSON number deserializes directly and a missing fee stays null
		/// instead of 0.
		/// </summary>
		[JsonProperty(PropertyName = "AttractionFee")]
		public float? AttractionFee { get; set; }

		[JsonProperty(PropertyName = "CourtesyPhone")]
		public bool? CourtesyPhone { get; set; }

		[JsonProperty(PropertyName = "ProximityCode")]
		public string ProximityCode { get; set; }

		[JsonProperty(PropertyName = "Sort")]
		public int? Sort { get; set; }

		/// <summary>
		/// The JSON key "URI" binds to the Uri property; only the attribute string fixes the wire
		/// name.
		/// </summary>
		[JsonProperty(PropertyName = "URI")]
		public string Uri { get; set; }

		[JsonProperty(PropertyName = "Quantity")]
		public int? Quantity { get; set; }

		[JsonProperty(PropertyName = "Code")]
		public string Code { get; set; }

		[JsonProperty(PropertyName = "CodeContext")]
		public string CodeContext { get; set; }

		[JsonProperty(PropertyName = "CodeDetail")]
		public string CodeDetail { get; set; }

		[JsonProperty(PropertyName = "Removal")]
		public bool? Removal { get; set; }

		[JsonProperty(PropertyName = "ID")]
		public string ID { get; set; }

		/// <summary>
		/// Start, Duration and End are plain strings, not date or time types, so their values are
		/// kept exactly as received.
		/// </summary>
		[JsonProperty(PropertyName = "Start")]
		public string Start { get; set; }

		[JsonProperty(PropertyName = "Duration")]
		public string Duration { get; set; }

		[JsonProperty(PropertyName = "End")]
		public string End { get; set; }
	}
}
