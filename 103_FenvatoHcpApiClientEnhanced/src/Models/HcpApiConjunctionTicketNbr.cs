/*
 * Holds a ticket number in Value together with its list of coupon strings.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiConjunctionTicketNbr
	{
		[JsonProperty(PropertyName = "Value")] public string Value { get; set; }
		[JsonProperty(PropertyName = "Coupons")] public string[] Coupons { get; set; }
	}
}
