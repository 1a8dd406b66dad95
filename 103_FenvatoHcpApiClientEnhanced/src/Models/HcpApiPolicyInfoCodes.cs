/*
 * Wraps the array of HcpApiPolicyInfoCode entries under the JSON key "PolicyInfoCode".
 * HcpApiPolicy reaches this list through its PolicyInfoCodes property.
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

	public class HcpApiPolicyInfoCodes
    {
		[JsonProperty(PropertyName = "PolicyInfoCode")]
		public HcpApiPolicyInfoCode[] PolicyInfoCode { get; set; }
    }
	
}
