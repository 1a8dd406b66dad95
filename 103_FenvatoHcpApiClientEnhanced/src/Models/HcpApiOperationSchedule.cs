/*
 * Holds one schedule entry: the Start, Duration and End inherited from
 * HcpApiOperationScheduleBase, plus its operation times, a contact name and any charges, all bound
 * by their JSON key names.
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

	public class HcpApiOperationSchedule : HcpApiOperationScheduleBase
    {
		[JsonProperty(PropertyName = "OperationTimes")]
		public HcpApiOperationTimes OperationTimes { get; set; }

		/// <summary>
		/// Unique contact name
		/// </summary>
		[JsonProperty(PropertyName = "Name")]
		public string Name { get; set; }

		/// <summary>
		/// Array of charges for this entry; left null when the JSON has no "Charge" key.
		/// </summary>
		[JsonProperty(PropertyName = "Charge")]
		public HcpApiCharge[] Charge { get; set; }

    }
	
}
