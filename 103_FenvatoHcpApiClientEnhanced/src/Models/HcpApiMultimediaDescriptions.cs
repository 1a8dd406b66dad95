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
	/// Groups multimedia descriptions with their info code, detail code and last-update stamp.
	/// LastUpdated is kept as the raw string from the response, so any date parsing is left to
	/// callers.
	/// </summary>
	public class HcpApiMultimediaDescriptions
    {
		/// <summary>
		/// Code representing information on an individual document identifier.
		/// </summary>
		[JsonProperty(PropertyName = "InfoCode")]
		public string InfoCode { get; set; }

		/// <summary>
		/// Code used by the Image Vault for searching.
		/// </summary>
		[JsonProperty(PropertyName = "AdditionalDetailCode")]
		public string AdditionalDetailCode { get; set; }

		/// <summary>
		/// Date/Time this Multimedia Description was last updated
		/// </summary>
		[JsonProperty(PropertyName = "LastUpdated")]
		public string LastUpdated { get; set; }

		/// <summary>
		/// A public field rather than a property. Newtonsoft.Json still fills it through the
		/// attribute, and it stays null when the key is absent from the response.
		/// </summary>
		[JsonProperty(PropertyName = "MultimediaDescription")]
		public HcpApiMultimediaDescription[] MultimediaDescription;

    }
	
}
