/*
 * Builds one AirlineEmdDetail per carrier from all cached airline EMD rows. It groups the rows by
 * CARRIER_CODE and passes every group the same RFIC code list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Cache;
using static Fenvato.TravelData.Cache.CacheDataset;

namespace Fenvato.TravelData
{
    public class AirlinesEmdDetail
    {
        public AirlinesEmdDetail()
        {
            var data = CacheHelper.GetAllAirlineEmdData();
            var emdRficCodes = CacheHelper.GetEmdRficCodes();

            var detailCollection = new Collection<AirlineEmdDetail>();
         
            // GroupBy keeps carriers in the order their first row appears in the cached data, so
            // the resulting list follows that order.
            foreach (var airlineEmdDe in data.GroupBy(dt => dt.CARRIER_CODE))
            {
                detailCollection.Add(new AirlineEmdDetail(airlineEmdDe, emdRficCodes));
            }
                      
            this.AirlinesEmdDetails = detailCollection.ToList().AsReadOnly();
        }

        public ReadOnlyCollection<AirlineEmdDetail> AirlinesEmdDetails { get; set; }        
    }
}
