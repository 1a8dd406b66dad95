namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	using RestSharp;
	using Fenvato.Core;
	using Newtonsoft.Json;
	using RestSharp.Serializers;
	using Fenvato.Hcp.ApiClientEnhanced;
	using Fenvato.Hcp.ApiClientEnhanced.Model;
	using Fenvato.Hcp.ApiClientEnhanced.Client;
	using Fenvato.Hcp.ApiClientEnhanced.Http;
	using Fenvato.Hcp.ApiClientEnhanced.Models;

	/// <summary>
	/// One policy info code entry. Quantity is nullable, so a missing key stays null and does not
	/// become zero.
	/// </summary>
	public class HcpApiPolicyInfoCode
    {
		/// <summary>
		/// Description ID of a paragraph type
		/// </summary>
		[JsonProperty(PropertyName = "CodeDetail")]
		public string CodeDetail { get; set; }

		/// <summary>
		/// Indicates whether the policy has been deleted.
		/// </summary>
		[JsonProperty(PropertyName = "Removal")]
		public bool? Removal { get; set; }

		/// <summary>
		/// Service availability/attribute code
		/// </summary>
		[JsonProperty(PropertyName = "Code")]
		public string Code { get; set; }

		/// <summary>
		/// Context in which the code applies.
		/// </summary>
		[JsonProperty(PropertyName = "CodeContext")]
		public string CodeContext { get; set; }
		/// <summary>
		/// Carried through as the raw string from the response and never validated here.
		/// </summary>
		[JsonProperty(PropertyName = "Url")]
		public string Url { get; set; }

		/// <summary>
		/// Indicates the quantity of the fee that will be used in the calculation of the total amount of  the fee
		/// </summary>
		[JsonProperty(PropertyName = "Quantity")]
		public int? Quantity { get; set; }

		/// <summary>
		/// Name.
		/// </summary>
		[JsonProperty(PropertyName = "Name")]
		public string Name { get; set; }
		/// <summary>
		/// Carried through as the raw string from the response, with no check on its value.
		/// </summary>
		[JsonProperty(PropertyName = "ExistsCode")]
		public string ExistsCode { get; set; }
    }
	
}
