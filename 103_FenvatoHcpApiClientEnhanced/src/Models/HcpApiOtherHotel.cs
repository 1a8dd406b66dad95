namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	using System;

	using RestSharp;
	using Fenvato.Core;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using RestSharp.Serializers;
	using Fenvato.Hcp.ApiClientEnhanced;
	using Fenvato.Hcp.ApiClientEnhanced.Model;
	using Fenvato.Hcp.ApiClientEnhanced.Client;
	using Fenvato.Hcp.ApiClientEnhanced.Http;
	using Fenvato.Hcp.ApiClientEnhanced.Models;

	/// <summary>
	/// A competitor hotel entry. It contains its own OtherHotel array of the same type, so the JSON
	/// may nest to any depth. Code that walks that array has to expect cycles of depth and nulls.
	/// </summary>
	public class HcpApiOtherHotel
    {
		/// <summary>
		/// Self-referencing: each element is another HcpApiOtherHotel. The array is null when the
		/// key is absent.
		/// </summary>
		[JsonProperty(PropertyName = "OtherHotel")]
		public HcpApiOtherHotel[] OtherHotel { get; set; }

		/// <summary>
		/// Null when the response carries no ContactInfos object.
		/// </summary>
		[JsonProperty(PropertyName = "ContactInfos")]
		public HcpApiContactInfos ContactInfos { get; set; }

		/// <summary>
		/// Null when the response carries no RefPoints object.
		/// </summary>
		[JsonProperty(PropertyName = "RefPoints")]
		public HcpApiRefPoints RefPoints { get; set; }

		/// <summary>
		/// Indicates whether the competitor is a competitor of the property sending the data.
		/// </summary>
		[JsonProperty(PropertyName = "CompetitorIndicator")]
		public bool? CompetitorIndicator { get; set; }

		/// <summary>
		/// Type of business
		/// </summary>
		[JsonProperty(PropertyName = "SegmentCategoryCode")]
		public string SegmentCategoryCode { get; set; }
		/// <summary>
		/// Carried through as the raw string from the response, with no check on its value.
		/// </summary>
		[JsonProperty(PropertyName = "ID")]
		public string ID { get; set; }
		/// <summary>
		/// Carried through as the raw string from the response, with no check on its value.
		/// </summary>
		[JsonProperty(PropertyName = "AlternateID")]
		public string AlternateID { get; set; }

		/// <summary>
		/// Unique 2 digit code to represent a chain of hotels
		/// </summary>
		[JsonProperty(PropertyName = "ChainCode")]
		public string ChainCode { get; set; }

		/// <summary>
		/// Unique 2 digit code to represent a brand within a chain of hotels
		/// </summary>
		[JsonProperty(PropertyName = "BrandCode")]
		public string BrandCode { get; set; }

		/// <summary>
		/// 4 alpha/numeric character field to uniquely identify a hotel within a brand code. Note that these codes are
		/// assigned per brand so separate brands may have the same code. Standard HMS admin functions should ensure that
		/// careful thought is put into building brand logic so that this problem should not occur.
		/// </summary>
		[JsonProperty(PropertyName = "HotelCode")]
		public string HotelCode { get; set; }
		/// <summary>
		/// Carried through as the raw string from the response, with no check on its value.
		/// </summary>
		[JsonProperty(PropertyName = "HotelCityCode")]
		public string HotelCityCode { get; set; }
		/// <summary>
		/// Carried through as the raw string from the response, with no check on its value.
		/// </summary>
		[JsonProperty(PropertyName = "HotelName")]
		public string HotelName { get; set; }

		/// <summary>
		/// Coded representation of the context code for the hotel code.
		/// Valid Values:
		/// 7 - ENT - Hotel code reflects CRS generated Enterprise Commitment. 
		/// 8 - ENT-PROV - CRS generated Enterprise Commitment attached to a provisional property.
		/// </summary>
		[JsonProperty(PropertyName = "HotelCodeContext")]
		public string HotelCodeContext { get; set; }
		/// <summary>
		/// Carried through as the raw string from the response, with no check on its value.
		/// </summary>
		[JsonProperty(PropertyName = "ChainName")]
		public string ChainName { get; set; }
		/// <summary>
		/// Carried through as the raw string from the response, with no check on its value.
		/// </summary>
		[JsonProperty(PropertyName = "BrandName")]
		public string BrandName { get; set; }

		/// <summary>
		/// Coded representation of the Cedex address area. The full expansion of the code can be
		/// found in the Area Code table.
		/// </summary>
		[JsonProperty(PropertyName = "AreaID")]
		public string AreaID { get; set; }
    }
	
}
