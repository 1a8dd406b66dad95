/*
 * Holds only a company name, bound to the JSON key "Name".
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
	public class HcpApiPaymentCompany
    {
		/// <summary>
		/// Kept as a plain string with no trimming or checks, and left null when the key is absent.
		/// </summary>
		[JsonProperty(PropertyName = "Name")]
		public string Name { get; set; }

    }
	
}
