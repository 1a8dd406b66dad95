/*
 * Collects HcpApiOtherHotel entries under the JSON key "OtherHotel", together with a LastUpdated
 * value that is kept as the raw string from the JSON and is not parsed into a date.
 */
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

	public class HcpApiOtherHotels
    {
		/// <summary>
		/// Left null when the JSON omits the key.
		/// </summary>
		[JsonProperty(PropertyName = "OtherHotel")]
		public HcpApiOtherHotel[] OtherHotel { get; set; }

		/// <summary>
		/// Date/Time this other Hotel was last updated
		/// </summary>
		[JsonProperty(PropertyName = "LastUpdated")]
		public string LastUpdated { get; set; }
    }
	
}
