/*
 * Holds a manually entered fare for one passenger type: base and equivalent amounts with
 * currencies, fare construction, endorsement, PFC and total, plus lists of Taxes and PnrSegment
 * rows, all through get/set properties.
 */
using System.Collections.Generic;

namespace Fenvato.TicketHelper
{
    public class PaxManualFareInfo
    {
        private string _pt;
        /// <summary>
        /// Every amount, Total included, is kept as a string exactly as given; nothing here parses
        /// it or checks that Total agrees with Amount and the taxes.
        /// </summary>
        private string _amt;
        private string _cur;
        private string _eqvAmt;
        private string _eqvCur;
        private string _farecon;
        private string _endorse;
        private string _pfc;
        /// <summary>
        /// Both lists are null until assigned, so a caller must set them before adding rows or
        /// looping over them.
        /// </summary>
        private List<Taxes> _taxes;
        private List<PnrSegment> _segs;
        private string _total;

        public string PTCType
        {
            get { return _pt; }
            set { _pt = value; }
        }
        public string Amount
        {
            get { return _amt; }
            set { _amt = value; }
        }
        public string Currency
        {
            get { return _cur; }
            set { _cur = value; }
        }
        public string EQVAmount
        {
            get { return _eqvAmt; }
            set { _eqvAmt = value; }
        }
        public string EQVCurrency
        {
            get { return _eqvCur; }
            set { _eqvCur = value; }
        }
        public string FareConstruction
        {
            get { return _farecon; }
            set { _farecon = value; }
        }
        public string Endorsement
        {
            get { return _endorse; }
            set { _endorse = value; }
        }
        public string PFC
        {
            get { return _pfc; }
            set { _pfc = value; }
        }
        /// <summary>
        /// The setter keeps the caller's list reference, so later changes to that list show through
        /// FareTaxes.
        /// </summary>
        public List<Taxes> FareTaxes
        {
            get { return _taxes; }
            set { _taxes = value; }
        }
        /// <summary>
        /// As with FareTaxes, the list object itself is stored, not a copy.
        /// </summary>
        public List<PnrSegment> Segments
        {
            get { return _segs; }
            set { _segs = value; }
        }
        public string Total
        {
            get { return _total; }
            set { _total = value; }
        }
    }
}
