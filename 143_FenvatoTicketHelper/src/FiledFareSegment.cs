/*
 * Carries one segment of a filed fare: its number, fare-basis and baggage tables, and NVB and NVA
 * text, each behind a plain get/set property with no checks.
 */
using System.Collections;

namespace Fenvato.TicketHelper
{
    public class FiledFareSegment
    {
        /// <summary>
        /// Defaults to 0 until a caller sets SegmentNumber.
        /// </summary>
        private int _segmentNumber;
        /// <summary>
        /// Unlike the per-passenger-type fare class, these tables are not created here, so
        /// FareBasis and Baggage read null until assigned.
        /// </summary>
        private Hashtable _fareBasis;
        private Hashtable _baggage;
        private string _nvb;
        private string _nva;
        public int SegmentNumber
        {
            get { return _segmentNumber; }
            set { _segmentNumber = value; }
        }
        public Hashtable FareBasis
        {
            get { return _fareBasis; }
            set { _fareBasis = value; }
        }
        public Hashtable Baggage
        {
            get { return _baggage; }
            set { _baggage = value; }
        }
        public string NVB
        {
            get { return _nvb; }
            set { _nvb = value; }
        }
        public string NVA
        {
            get { return _nva; }
            set { _nva = value; }
        }
    }
}
