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
	/// General policy facts: the description, check-in and check-out times, age limits and guest
	/// counts. The times stay raw strings, and the counts and ages are nullable ints.
	/// </summary>
	public class HcpApiPolicyInfo
    {
		/// <summary>
		/// Null when the response carries no Description object.
		/// </summary>
		[JsonProperty(PropertyName = "Description")]
		public HcpApiParagraphType Description { get; set; }

		/// <summary>
		/// Check-in time
		/// </summary>
		[JsonProperty(PropertyName = "CheckInTime")]
		public string CheckInTime { get; set; }

		/// <summary>
		/// Check-out time
		/// </summary>
		[JsonProperty(PropertyName = "CheckOutTime")]
		public string CheckOutTime { get; set; }

		/// <summary>
		/// This is the minimum age to use for billing purposes.
		/// </summary>
		[JsonProperty(PropertyName = "MinGuestAge")]
		public int? MinGuestAge { get; set; }

		/// <summary>
		/// This is the minimum age required or supervision is required if under this age.
		/// </summary>
		[JsonProperty(PropertyName = "MinRecommendedGuestAge")]
		public int? MinRecommendedGuestAge { get; set; }

		/// <summary>
		/// The maximum age of a child to stay in the room with the parent(s) of such child and permit each child to stay in the room free of charge.
		/// </summary>
		[JsonProperty(PropertyName = "UsualStayFreeCutoffAge")]
		public int? UsualStayFreeCutoffAge { get; set; }

		/// <summary>
		/// Number to equal one adult, it may be stated that when this field is 2, two children stay free per one adult
		/// </summary>
		[JsonProperty(PropertyName = "UsualStayFreeChildPerAdult")]
		public int? UsualStayFreeChildPerAdult { get; set; }

		/// <summary>
		/// Indicates the number of guests staying (age does not matter)
		/// </summary>
		[JsonProperty(PropertyName = "TotalGuestCount")]
		public int? TotalGuestCount { get; set; }

		/// <summary>
		/// Indicates whether or not taxes and services are generally included in the provided rate
		/// Valid Values:
		/// true
		/// false
		/// </summary>
		[JsonProperty(PropertyName = "DefaultTaxServiceInclusive")]
		public bool? DefaultTaxServiceInclusive { get; set; }

		/// <summary>
		/// Indicates whether kids stay free with their parents.
		/// </summary>
		[JsonProperty(PropertyName = "KidsStayFree")]
		public bool? KidsStayFree { get; set; }

		/// <summary>
		/// Indicate the maximum age the kid will stay free.
		/// </summary>
		[JsonProperty(PropertyName = "MaxChildAge")]
		public int? MaxChildAge { get; set; }

		/// <summary>
		/// true when policy contains internet guarantee required value
		/// </summary>
		[JsonProperty(PropertyName = "InternetGuaranteeRequiredInd")]
		public bool? InternetGuaranteeRequiredInd { get; set; }
    }
	
}
