/*
 * Groups the pet policy entries with a pets-allowed code, read from the JSON keys "PetsPolicy" and
 * "PetsAllowedCode".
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

	public class HcpApiPetsPolicies
    {
		[JsonProperty(PropertyName = "PetsPolicy")]
		public HcpApiPetsPolicy[] PetsPolicy { get; set; }

		/// <summary>
		/// Typed as object, so Newtonsoft keeps whatever JSON shape arrives: a string, number or
		/// bool becomes that primitive, and an object or array becomes a JToken.
		/// </summary>
		[JsonProperty(PropertyName = "PetsAllowedCode")]
		public object PetsAllowedCode { get; set; }
    }
}
