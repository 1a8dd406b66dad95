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
	/// One operating-time window, with Start, Duration and End inherited from the base class plus
	/// one flag per weekday.
	/// </summary>
	public class HcpApiOperationTime : HcpApiOperationScheduleBase
    {
		/// <summary>
		/// The day flags are nullable, so null means the response did not say, which differs from
		/// false. Note that the JSON keys are "Weds" and "Thur", not the usual three-letter forms.
		/// </summary>
		[JsonProperty(PropertyName = "Mon")]
		public bool? Mon { get; set; }
		[JsonProperty(PropertyName = "Tue")]
		public bool? Tue { get; set; }
		[JsonProperty(PropertyName = "Weds")]
		public bool? Weds { get; set; }
		[JsonProperty(PropertyName = "Thur")]
		public bool? Thur { get; set; }
		[JsonProperty(PropertyName = "Fri")]
		public bool? Fri { get; set; }
		[JsonProperty(PropertyName = "Sat")]
		public bool? Sat { get; set; }
		[JsonProperty(PropertyName = "Sun")]
		public bool? Sun { get; set; }

		/// <summary>
		/// Code containing additional information about the operation.
		/// Valid Values:
		/// 40 - ALC House
		/// 16 - Blackout
		/// 25 - Closed
		/// 27 - Dispatched
		/// 33 - Function Room
		/// 24 - Information
		/// 22 - Messages
		/// 4 - Newspaper
		/// 34 - Outside Direct Dial
		/// 37 - Paging
		/// 38 - Parking
		/// 39 - Pet house
		/// 19 - Service
		/// 14 - Voicemail
		/// </summary>
		[JsonProperty(PropertyName = "AdditionalOperationInfoCode")]
		public string AdditionalOperationInfoCode { get; set; }

		/// <summary>
		/// Indicates the periodic interval at which the start, duration, end and recurrence are repeated.
		/// </summary>
		[JsonProperty(PropertyName = "Frequency")]
		public string Frequency { get; set; }
		/// <summary>
		/// Free text carried through as the raw string from the response.
		/// </summary>
		[JsonProperty(PropertyName = "Text")]
		public string Text { get; set; }
    }
	
}
