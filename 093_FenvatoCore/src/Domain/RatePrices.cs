/*
 * Price fields kept as strings; DailyRates has no initializer and stays null until assigned.
 */
using System.Collections.Generic;

namespace Fenvato.Core.Domain
{
	public class RatePrices
	{
		public string Base { get; set; }
		public string Tax { get; set; }
		public string Total { get; set; }
		public string DailyRate { get; set; }

		public Dictionary<DailyRatePriceType, string> DailyRates { get; set; }
	}
}
