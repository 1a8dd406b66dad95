/*
 * Serializable price holders: AirPriceModel keeps a total Amount and Currency beside its component
 * list; nothing here checks that components add up to that total.
 */
using System;
using System.Collections.Generic;

namespace Fenvato.TravelData.ShoppingBroker.Models
{
    [Serializable]
	public class AirPriceComponentModel {
		public string Code { get; set; }
		public uint Quantity { get; set; }
		public string Type { get; set; }
		public float Amount { get; set; }
		public string Currency { get; set; }
	}

	[Serializable]
	public class AirPriceModel {
		public List<AirPriceComponentModel> Components { get; set; }
		public float Amount { get; set; }
		public string Currency { get; set; }
	}
}
