/*
 * Wraps the array of HcpApiName entries carried under the JSON key "Name", so the whole list reads
 * and writes as one object.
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

	public class HcpApiNames
    {
		/// <summary>
		/// Left null when the JSON omits the key; an empty JSON list gives an empty array.
		/// </summary>
		[JsonProperty(PropertyName = "Name")]
		public HcpApiName[] Name { get; set; }

    }
	
}
