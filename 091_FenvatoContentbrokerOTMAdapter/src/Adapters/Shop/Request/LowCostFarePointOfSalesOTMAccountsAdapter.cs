/*
 * Fills the query's account summary with one Account per point of sale, so the account count
 * equals the point-of-sale count.
 */
using Fenvato.Contentbroker.OTM.Adapter.Models.OTM;
using Fenvato.TravelData.Domain.Common;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using PointOfSale = Fenvato.TravelData.Domain.Common.PointOfSale;
namespace Fenvato.Contentbroker.OTM.Adapter.Adapters.Shop.Request
{ 
	internal class LowCostFarePointOfSalesOTMAccountsAdapter
	{
		internal static void PerformConversion(ReadOnlyCollection<PointOfSale> pointOfSales, ref OffersSearchQuery request)
		{
			var lowCostFarePointOfSalesOTMAccountsList = new List<Account>();

			// If either argument is null nothing is assigned; otherwise PricingModifiersAirSubGrp
			// and its FareModifiersSubGrp must already be set, as the assignment reaches through
			// both.
			if (pointOfSales != null && request != null)
			{
				foreach (var pointOfSale in pointOfSales)
				{
					var OTMAccountInstance = new Account();
					lowCostFarePointOfSalesOTMAccountsList.Add(OTMAccountInstance);
				}
				request.PricingModifiersAirSubGrp.FareModifiersSubGrp.AccountSummary = lowCostFarePointOfSalesOTMAccountsList.ToArray();
			}
		}
	}
}
