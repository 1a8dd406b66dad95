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
	/// Has the same Start, Duration and End fields as HcpApiOperationScheduleBase but does not
	/// inherit from it, so the two types cannot stand in for each other.
	/// </summary>
	public class HcpApiPeriod
    {
		/// <summary>
		/// Indicates the date the description becomes effective and the date to begin to listen for the response to a 
		/// request.
		/// </summary>
		[JsonProperty(PropertyName = "Start")]
		public string Start { get; set; }

		/// <summary>
		/// Length of the period Supplier is requesting for the effective period or length of time for which the request 
		/// is to be applicable.
		/// </summary>
		[JsonProperty(PropertyName = "Duration")]
		public string Duration { get; set; }

		/// <summary>
		/// Indicates the date the description is no longer effective or the date to stop listen for the response to 
		/// a request.
		/// </summary>
		[JsonProperty(PropertyName = "End")]
		public string End { get; set; }

    }
	
}
