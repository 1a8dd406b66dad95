namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	using System.Linq;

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
	/// A text paragraph. Its content arrives as a string array, and the date and time fields are
	/// kept as unparsed strings.
	/// </summary>
	public class HcpApiParagraphType
    {
		/// <summary>
		/// The JSON key starts with a lowercase letter, unlike most keys here, so the attribute
		/// must match it exactly. Each element may hold text, an image reference or a URL.
		/// </summary>
		[JsonProperty(PropertyName = "textOrImageOrURL")]
		public string[] TextOrImageOrURL { get; set; }

		/// <summary>
		/// Name          
		/// </summary>
		[JsonProperty(PropertyName = "Name")]
		public string Name { get; set; }

		/// <summary>
		/// Identifies the paragraph where the text will appear
		/// </summary>
		[JsonProperty(PropertyName = "ParagraphNumber")]
		public int? ParagraphNumber { get; set; }
		/// <summary>
		/// Carried through as the raw string from the response and never parsed here.
		/// </summary>
		[JsonProperty(PropertyName = "CreateDateTime")]
		public string CreateDateTime { get; set; }

		/// <summary>
		/// The unique identifier for the user assigned to the record when it is created.
		/// </summary>
		[JsonProperty(PropertyName = "CreatorID")]
		public string CreatorID { get; set; }

		/// <summary>
		/// The date and time the paragraph was last updated or modified.
		/// </summary>
		[JsonProperty(PropertyName = "LastModifyDateTime")]
		public string LastModifyDateTime { get; set; }

		/// <summary>
		/// The unique identifier for the user assigned to the record when it is last updated.
		/// </summary>
		[JsonProperty(PropertyName = "LastModifierID")]
		public string LastModifierID { get; set; }

		/// <summary>
		/// The date to remove (purge) the information from the database.
		/// </summary>
		[JsonProperty(PropertyName = "PurgeDate")]
		public string PurgeDate { get; set; }

		/// <summary>
		/// Identifies the native language intended. This is referenced to the spoken language iso codes.
		/// </summary>
		[JsonProperty(PropertyName = "Language")]
		public string Language { get; set; }

    }
	
}
