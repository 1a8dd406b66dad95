/*
 * One segment row of a manual fare, with a Select flag and text for fare basis, baggage, NVB and
 * NVA, all stored exactly as set.
 */
namespace Fenvato.TicketHelper
{
    public class PnrSegment
    {
        private string _segment;
        /// <summary>
        /// A new row has Select false until a caller sets it.
        /// </summary>
        private bool _select;
        /// <summary>
        /// Fare basis and baggage are single strings here, whereas FiledFareSegment holds them in
        /// Hashtables.
        /// </summary>
        private string _fareBasis;
        private string _baggage;
        private string _nvb;
        private string _nva;
        public string Segment
        {
            get { return _segment; }
            set { _segment = value; }
        }
        public bool Select
        {
            get { return _select; }
            set { _select = value; }
        }
        public string FareBasis
        {
            get { return _fareBasis; }
            set { _fareBasis = value; }
        }
        public string Baggage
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
