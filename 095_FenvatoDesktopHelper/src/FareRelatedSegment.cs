/*
 * Holds one flight segment as used in fare construction: its number, route, carrier, date and fare
 * basis, plus assembly-internal flags and locations marking where fare components start and end.
 * Assigning filed fare data also supplies the fare basis and ticket designator.
 */
using System;
using Fenvato.TravelData;

namespace Fenvato.DesktopHelper
{
    public class FareRelatedSegment
    {
        private AirFiledFareSegment filedFareInfo = null;

        public int SegmentNumber { get; set; }
        public IataLocation Origin { get; set; }
        public IataLocation Destination { get; set; }
        public AirVendor Carrier { get; set; }
        public DateTime StartDate { get; set; }
        public string FareBasis { get; set; }
        public string TicketDesignator { get; set; }
        /// <summary>
        /// The setter copies FareBasis and TicketDesignator from the assigned segment and
        /// overwrites any values set directly, so assign this first if those two properties are to
        /// be changed afterwards.
        /// </summary>
        public AirFiledFareSegment FiledFareInfo
        {
            get { return filedFareInfo; }
            set
            {
                this.filedFareInfo = value;
                this.FareBasis = value.FareBasis;
                this.TicketDesignator = value.TicketDesignator;
            }
        }

        /// <summary>
        /// These markers can only be set from within this assembly, and each is false until code
        /// there sets it.
        /// </summary>
        bool _isFareComponentBreakPoint;
        internal bool IsFareComponentBreakPoint { get { return _isFareComponentBreakPoint; } set { _isFareComponentBreakPoint = value; } }
        bool _isFareComponentStartPointForNextSegment;
        internal bool IsFareComponentStartPointForNextSegment { get { return _isFareComponentStartPointForNextSegment; } set { _isFareComponentStartPointForNextSegment = value; } }
        bool _endCityIsPointOfTurnAround;
        internal bool EndCityIsPointOfTurnAround { get { return _endCityIsPointOfTurnAround; } set { _endCityIsPointOfTurnAround = value; } }
        bool _isSideTrip;
        internal bool IsSideTrip { get { return _isSideTrip; } set { _isSideTrip = value; } }
        IataLocation _fareComponentStartLocation;
        internal IataLocation FareComponentStartLocation { get { return _fareComponentStartLocation; } set { _fareComponentStartLocation = value; } }
        IataLocation _fareComponentEndLocation;
        internal IataLocation FareComponentEndLocation { get { return _fareComponentEndLocation; } set { _fareComponentEndLocation = value; } }
        /// <summary>
        /// If never set, this keeps DateTime's default value, DateTime.MinValue.
        /// </summary>
        DateTime _fareComponentStartDate;
        internal DateTime FareComponentStartDate { get { return _fareComponentStartDate; } set { _fareComponentStartDate = value; } }
    }
}
