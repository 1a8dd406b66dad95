/*
 * Gathers the EMD rows for one carrier. The carrier code and name come from the first row, and
 * each row becomes an AirlineEmdData that shares the same RFIC code table.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using static Fenvato.TravelData.Cache.CacheDataset;

namespace Fenvato.TravelData
{
    public class AirlineEmdDetail
    {
        public AirlineEmdDetail(IEnumerable<AIRLINE_EMD_DATARow> rows, IEnumerable<EMD_RFIC_CODESRow> emdRficCodes)
        {
            // With null rows every property keeps its default, so AirlineEmdData is null rather
            // than empty.
            if (rows == null)
            {
                return;
            }

            // Materialising once keeps FirstOrDefault and Select from enumerating a lazy sequence,
            // such as a grouping, twice.
            var airlineEmdDataRows = rows as AIRLINE_EMD_DATARow[] ?? rows.ToArray();
            var firstRow = airlineEmdDataRows.FirstOrDefault();
            if (firstRow != null)
            {
                CarrierCode = firstRow.CARRIER_CODE;
                CarrierName = firstRow.CARRIER_NAME;
            }

            var airlineEmdDataRow = airlineEmdDataRows.Select(row => new AirlineEmdData(row, emdRficCodes));
            AirlineEmdData = new ReadOnlyCollection<AirlineEmdData>(airlineEmdDataRow.ToList());
        }

        public string CarrierCode { get; set; }
        public string CarrierName { get; set; }
        public ReadOnlyCollection<AirlineEmdData> AirlineEmdData { get; set; }
    }
}
