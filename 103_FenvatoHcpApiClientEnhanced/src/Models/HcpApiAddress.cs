/*
 * JSON model for one address, mapped by Newtonsoft.Json through the JsonProperty names. Flags are
 * nullable bools, so absent keys stay null instead of becoming false. Street number, state or
 * province and country are nested objects, while building rooms and address lines are arrays kept
 * in JSON order.
 */
using Newtonsoft.Json;
using Fenvato.Hcp.ApiClientEnhanced.Models;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiAddress
	{
		[JsonProperty(PropertyName = "Removal")]
		public bool? Removal { get; set; }

		[JsonProperty(PropertyName = "ID")]
		public string ID { get; set; }

		[JsonProperty(PropertyName = "FormattedInd")]
		public bool? FormattedInd { get; set; }

		[JsonProperty(PropertyName = "ShareSynchInd")]
		public string ShareSynchInd { get; set; }

		[JsonProperty(PropertyName = "ShareMarketInd")]
		public string ShareMarketInd { get; set; }

		[JsonProperty(PropertyName = "Type")]
		public string Type { get; set; }

		[JsonProperty(PropertyName = "Remark")]
		public string Remark { get; set; }

		[JsonProperty(PropertyName = "DefaultInd")]
		public bool? DefaultInd { get; set; }

		[JsonProperty(PropertyName = "UseType")]
		public string UseType { get; set; }

		/// <summary>
		/// Maps the JSON key "RPH" onto the Rph property; the attribute string, not the property
		/// name, decides the wire key.
		/// </summary>
		[JsonProperty(PropertyName = "RPH")]
		public string Rph { get; set; }

		[JsonProperty(PropertyName = "StreetNmbr")]
		public HcpApiStreetNmbr StreetNmbr { get; set; }

		[JsonProperty(PropertyName = "BldgRoom")]
		public HcpApiBldgRoom[] BldgRoom { get; set; }

		/// <summary>
		/// Plain strings in JSON order, with no splitting or joining of lines.
		/// </summary>
		[JsonProperty(PropertyName = "AddressLine")]
		public string[] AddressLine { get; set; }

		[JsonProperty(PropertyName = "CityName")]
		public string CityName { get; set; }

		[JsonProperty(PropertyName = "PostalCode")]
		public string PostalCode { get; set; }

		[JsonProperty(PropertyName = "County")]
		public string County { get; set; }

		[JsonProperty(PropertyName = "StateProv")]
		public HcpApiStateProv StateProv { get; set; }

		[JsonProperty(PropertyName = "CountryName")]
		public HcpApiCountryName CountryName { get; set; }
	}
}
