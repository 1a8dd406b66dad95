/*
 * Pairs a partner's contact details with one descriptive paragraph. Each is a nested object read
 * from the JSON keys "Contact" and "Description".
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

	public class HcpApiPartnerInfo
    {
		[JsonProperty(PropertyName = "Contact")]
		public HcpApiContactInfo Contact { get; set; }

		/// <summary>
		/// A single HcpApiParagraphType, not an array; its text, image or URL items sit in its
		/// TextOrImageOrURL array.
		/// </summary>
		[JsonProperty(PropertyName = "Description")]
		public HcpApiParagraphType Description { get; set; }
    }
	
}
