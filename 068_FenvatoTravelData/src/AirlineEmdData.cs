/*
 * Turns one cached airline EMD data row into a flat object. It pairs the row with the description
 * of its RFICS code from the RFIC code table and reads the row's Y/N columns as booleans.
 */
using System.Collections.Generic;
using System.Linq;
using static Fenvato.TravelData.Cache.CacheDataset;

namespace Fenvato.TravelData
{
    public class AirlineEmdData
    {
        public AirlineEmdData(AIRLINE_EMD_DATARow airlineEmdDataRow, IEnumerable<EMD_RFIC_CODESRow> emdRficCodes)
        {
            RficCode = airlineEmdDataRow.RFIC;
            FeeDescription = airlineEmdDataRow.FEE_DESC;
            RficsCode = airlineEmdDataRow.RFICS;
            // The lookup matches this row's RFICS value, not its RFIC value, against RFIC_CODE.
            // The first match wins, and with no match RficsDescription stays null.
            var emdRficDescription = emdRficCodes.FirstOrDefault(code => code.RFIC_CODE == RficsCode);
            if (emdRficDescription != null)
            {
                RficsDescription = emdRficDescription.DESCRIPTION;
            }
            
            EmdGroup = airlineEmdDataRow.EMD_GROUP;
            EmdType = airlineEmdDataRow.EMD_EMDTYPE;
            // Each flag is true only for an exact, case-sensitive "Y", so "y", "N" or any other
            // text gives false.
            IcwAllowed = airlineEmdDataRow.ICW.Equals("Y");
            RefundAllowed = airlineEmdDataRow.REFUND.Equals("Y");
            VoidAllowed = airlineEmdDataRow.VOID.Equals("Y");
            ExchangeAllowed = airlineEmdDataRow.EXCHANGE.Equals("Y");
        }

        public string RficCode { get; set; }
        public string FeeDescription { get; set; }
        public string RficsCode { get; set; }
        public string RficsDescription { get; set; }
        public string EmdMethod { get; set; }
        public string EmdGroup { get; set; }
        public string EmdType { get; set; }

        public bool IcwAllowed { get; set; }
        public bool RefundAllowed { get; set; }
        public bool VoidAllowed { get; set; }
        public bool ExchangeAllowed { get; set; }
    }
}
