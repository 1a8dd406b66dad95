/*
 * Wraps the array of HcpApiPartnerInfo entries under the JSON key "PartnerInfo". A missing key
 * leaves the array null.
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

	public class HcpApiPartnerInfos
    {
		[JsonProperty(PropertyName = "PartnerInfo")]
		public HcpApiPartnerInfo[] PartnerInfo { get; set; }

    }
	
}
