/*
 * Wraps the checkout charge entries read from the CheckoutCharge key.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiCheckoutCharges
	{
		[JsonProperty(PropertyName = "CheckoutCharge")] public HcpApiCheckoutCharge[] CheckoutCharge { get; set; }
	}
}
