/*
 * Wraps the JSON "AcceptedPayment" array in one property, which stays null when the key is absent.
 */
using Newtonsoft.Json;
using Fenvato.Hcp.ApiClientEnhanced.Models;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiAcceptedPayments
	{
		[JsonProperty(PropertyName = "AcceptedPayment")]
		public HcpApiAcceptedPayment[] AcceptedPayment { get; set; }
	}
}
