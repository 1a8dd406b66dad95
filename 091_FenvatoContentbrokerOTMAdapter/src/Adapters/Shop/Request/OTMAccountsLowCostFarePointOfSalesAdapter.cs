/*
 * Adds point-of-sale entries to a LowCostFareSearch, passed by ref, for an array of OTM accounts.
 * Nothing happens when either argument is null. Each account adds one PointOfSale built from the
 * same two fixed strings, and the whole list, empty for an empty array, goes to AddPointOfSale in
 * one call.
 */
using System.Collections.Generic;
using Fenvato.Contentbroker.OTM.Adapter.Models.OTM;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Search;
using PointOfSale = Fenvato.TravelData.Domain.Common.PointOfSale;

namespace Fenvato.Contentbroker.OTM.Adapter.Adapters.Shop.Request
{
    internal class OTMAccountsLowCostFarePointOfSalesAdapter
    {
        internal static void PerformConversion(Account[] accounts, ref LowCostFareSearch request)
        {
            if ((null!=request) && (null != accounts))
            {
                List<PointOfSale> pointOfSales = new List<PointOfSale>();

                foreach (Account account in accounts)
                {
                    PointOfSale pointOfSale = new PointOfSale("PRC", "PCC");
                    pointOfSales.Add(pointOfSale);
                }

                request.AddPointOfSale(pointOfSales);
            }
        }
    }
}
