/*
 * Builds one inline text span that shows a single seat allocation from a booking. The constructor
 * takes the seat's segment and passenger, formats the segment start date and a non-smoking marker,
 * and stores them as string properties. It then removes one of two named inner spans, depending on
 * isSameSegment. Finally it uses itself as DataContext, so the markup's bindings read these
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using Fenvato.TravelData;
using Fenvato.CrypticConverter;

namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
	/// <summary>
	/// Interaction logic for PNRSeatLine.xaml
	/// </summary>
	public partial class PNRSeatLine : Span
	{
		public SeatAllocation SeatProperty { get; private set; }
		public AirSegment AirSegmentProperty { get; private set; }
		public Person PassengerProperty { get; private set; }
		
		public string StartDate { get; private set; }
        public string NamePassenger { get; private set; }
		public string IsNONSomoking { get; private set; }
        public string SegmentType { get; private set; }

        /// <summary>
        /// The Constructor, which is used to initialize components
        /// </summary>
        /// <param name="seat"></param>
        /// <param name="isSameSegment"></param>
        public PNRSeatLine(SeatAllocation seat, bool isSameSegment)
        {
            this.InitializeComponent();

            this.SeatProperty = seat;
            AirSegmentProperty = SeatProperty.Segment;

            // A seat without a passenger leaves PassengerProperty and NamePassenger null.
            if (this.SeatProperty.Passenger != null)
            {
                this.PassengerProperty = SeatProperty.Passenger;
                NamePassenger = PassengerProperty.ToString();
            }

            this.StartDate = Common.formatedDate(this. AirSegmentProperty.StartDateTime);
            this.IsNONSomoking = ShowIsNonSmoking(this.SeatProperty.NonSmoking);

            WhichDataShow(isSameSegment);

            this.SegmentType = AirSegmentProperty.SegmentType.ToString().ToUpper();
            // Assigned after every display property has its value, so bindings read the final
            // values.
            this.DataContext = this;
        }

        /// <summary>
        /// When isSameSegment is false, spnSeatPassenger is removed and spnSegment stays; when it
        /// is true, the reverse happens.
        /// </summary>
        private void WhichDataShow(bool isSameSegment)
        {
            if (isSameSegment == false)
            {
                this.Inlines.Remove(spnSeatPassenger);
            }
            else
            {
                this.Inlines.Remove(spnSegment);
            }
        }

        /// <summary>
        /// Gives "N" or a single space, so the marker is one character long either way.
        /// </summary>
        private string ShowIsNonSmoking(bool isNonSmoking)
        {
            if (isNonSmoking == true)
            {
                return "N";
            }
            else
            {
                return " ";
            }
        }
	}
}
