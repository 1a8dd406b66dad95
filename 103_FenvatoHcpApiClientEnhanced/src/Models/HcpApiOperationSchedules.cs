/*
 * Groups several schedule entries under the JSON key "OperationSchedule". Because it derives from
 * HcpApiOperationScheduleBase, the group also carries its own Start, Duration and End alongside
 * the entries.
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

	public class HcpApiOperationSchedules : HcpApiOperationScheduleBase
    {
		[JsonProperty(PropertyName = "OperationSchedule")]
		public HcpApiOperationSchedule[] OperationSchedule { get; set; }

    }
	
}
