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
	/// One name entry in a names list. Every field is a string or a nullable bool, so a key missing
	/// from the JSON leaves null rather than a default value.
	/// </summary>
	public class HcpApiName
    {
		/// <summary>
		/// Indicates the type of name.
		/// 1 - First name
		/// 2 - Last Name.
		/// </summary>
		[JsonProperty(PropertyName = "CodeDetail")]
		public string CodeDetail { get; set; }

		/// <summary>
		/// Indicates whether the name association has been deleted.
		/// </summary>
		[JsonProperty(PropertyName = "Removal")]
		public bool? Removal { get; set; }

		/// <summary>
		/// Indicates the gender of the person to whom another person has named.
		/// </summary>
		[JsonProperty(PropertyName = "Gender")]
		public string Gender { get; set; }
		/// <summary>
		/// Carried through as the raw string from the response, with no check on its value.
		/// </summary>
		[JsonProperty(PropertyName = "SrvcCode")]
		public string SrvcCode { get; set; }
		/// <summary>
		/// Carried through as the raw string from the response, with no check on its value.
		/// </summary>
		[JsonProperty(PropertyName = "Location")]
		public string Location { get; set; }

		/// <summary>
		/// Identify the title and/or occupation for the person mentioned.
		/// </summary>
		[JsonProperty(PropertyName = "CorporatePosition")]
		public string CorporatePosition { get; set; }

		/// <summary>
		/// Indicates whether information concerning the Name can be made known to general public, including query
		/// operators to assist customers. This is used specifically for the item that this tag directly follows.
		/// </summary>
		[JsonProperty(PropertyName = "OKToPublish")]
		public bool? OKToPublish { get; set; }
		/// <summary>
		/// Carried through as the raw string from the response, with no check on its value.
		/// </summary>
		[JsonProperty(PropertyName = "NameOrdered")]
		public string NameOrdered { get; set; }

		/// <summary>
		/// Unique identifier for an associated element.
		/// </summary>
		[JsonProperty(PropertyName = "ID")]
		public string ID { get; set; }

		/// <summary>
		/// This attribute is an indication whether data has been distributed to synchronization partners and can be 
		/// filled in by the distributing system at time of preparing the distributed data for sync partners.
		/// Valid Values:
		/// Empty - in this publication, the value will always be this value
		/// Two-digit integer - indicates that data has been shared with sync partners. The two digit number represents 
		/// the current version of the data.
		/// </summary>
		[JsonProperty(PropertyName = "ShareSynchInd")]
		public string ShareSynchInd { get; set; }

		/// <summary>
		/// This attribute is an indication whether data has been distributed to marketing partners and can be filled in
		/// by the distributing system at time of preparing the distributed data for marketing partners.
		/// Note: not applicable if general distribution has already occurred.
		/// Valid Values:
		/// Empty - in this publication the value will always be this value
		/// 2-digit integer - indicates the number code granted by the property to the system function initiating the 
		/// distribution to marketing partners who have approved transactions
		/// 9X - indicates this record has been flagged for distribution to marketing partners but data has not been sent
		/// 99 - indicates that data is has been distributed to the applicable marketing partners
		/// </summary>
		[JsonProperty(PropertyName = "ShareMarketInd")]
		public string ShareMarketInd { get; set; }

		/// <summary>
		/// Indicates a category of Name.
		/// Valid Values:
		/// 7 - Business Contact
		/// </summary>
		[JsonProperty(PropertyName = "NameType")]
		public string NameType { get; set; }
    }
	
}
