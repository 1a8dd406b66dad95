/*
 * Builds the columns of one segment remark line from any supported segment kind: a type column, a
 * vendor column, origin and destination codes, and the formatted start date set in the
 * constructor. formatValues chooses the fields by SegmentType, casts the segment to its concrete
 * class, and pads some columns so the text lines up.
 */
namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using Fenvato.TravelData;

    /// <summary>
    /// Interaction logic for PRNSegmenRemarkLine.xaml
    /// </summary>
    public partial class PRNSegmenRemarkLine : Span
    {
        #region Properties
        public Segment SegmentProperty { get; private set; }
        #endregion //Properties

        #region Properties
        public string StartDateTime { get; private set; }
        #endregion //Properties

        #region Properties
        public string TypeSegment { get; private set; }
        #endregion //Properties

        #region Properties
        public string Vendor { get; private set; }
        #endregion //Properties

        #region Properties
        public string OriginCityCode { get; private set; }
        #endregion //Properties

        #region Properties
        public string DestinarionCityCode { get; private set; }
        #endregion //Properties

        #region Constructor
        public PRNSegmenRemarkLine(Segment segment)
        {
            this.InitializeComponent();

            this.SegmentProperty = segment;

            // Only the start date is filled here; every other column stays null until formatValues
            // runs.
            this.StartDateTime = Common.formatedDate(this.SegmentProperty.StartDateTime);

            // The DataContext is set at the end of formatValues, which the screen calls right
            // after this constructor, so the bindings read the values it fills.
        }
        #endregion //Constructor

        #region Methods
       
        public void formatValues()
        {
            // A SegmentType with no case below leaves all four columns null, yet DataContext is
            // still set after the switch.
            switch (this.SegmentProperty.SegmentType)
            {
                case SegmentType.Air:

                    // Each branch casts with 'as', so a segment whose SegmentType does not match
                    // its runtime class throws NullReferenceException at the first member access.
                    this.TypeSegment = (this.SegmentProperty as AirSegment).Carrier.Code;
                    this.Vendor = (this.SegmentProperty as AirSegment).FlightNumber.ToString() + (this.SegmentProperty as AirSegment).BookingClass;
                    this.OriginCityCode = (this.SegmentProperty as AirSegment).Origin.Code;
                    this.DestinarionCityCode = (this.SegmentProperty as AirSegment).Destination.Code;

                    // Left-pads the flight number and booking class to six characters: flight 123
                    // in class Y gives "  123Y". Longer values are left as they are.
                    while (this.Vendor.Length < 6)
                    {
                        this.Vendor = " " + this.Vendor;
                    }
                    break;

                case SegmentType.OpenAir:
                    this.TypeSegment = (this.SegmentProperty as OpenAirSegment).Carrier.Code;
                    // Open segments show OPEN followed by the booking class with no padding, so
                    // class Y gives OPENY.
                    this.Vendor = "OPEN" + (this.SegmentProperty as OpenAirSegment).BookingClass;
                    this.OriginCityCode = (this.SegmentProperty as OpenAirSegment).Origin.Code;
                    this.DestinarionCityCode = (this.SegmentProperty as OpenAirSegment).Destination.Code;
                    break;

                case SegmentType.Hotel:
                    // The hotel and car type texts are fixed six-character columns (HOTEL plus one
                    // space, CAR plus three), and neither has a destination.
                    this.TypeSegment = "HOTEL ";
                    this.Vendor = (this.SegmentProperty as HotelSegment).Vendor.Code;
                    this.OriginCityCode = (this.SegmentProperty as HotelSegment).PropertyLocation.Code;
                    this.DestinarionCityCode = "";
                    break;

                case SegmentType.CarRental:
                    this.TypeSegment = "CAR   ";
                    this.Vendor = (this.SegmentProperty as CarRentalSegment).Vendor.Code;
                    this.OriginCityCode = (this.SegmentProperty as CarRentalSegment).Location.Code;
                    this.DestinarionCityCode = "";
                    break;

                case SegmentType.DueOrPaid:
                    // The name of the related segment type is upper-cased and followed by " ZZ",
                    // then right-padded to eight characters. A type named Air gives "AIR ZZ" and
                    // then "AIR ZZ  "; longer results stay unpadded.
                    this.TypeSegment = (this.SegmentProperty as DueOrPaidSegment).RelatedSegmentType.ToString().ToUpper() + " ZZ";
                    this.Vendor = "";
                    this.OriginCityCode = "";
                    this.DestinarionCityCode = "";

                    while (this.TypeSegment.Length < 8)
                    {
                        this.TypeSegment = this.TypeSegment + " ";
                    }

                    break;

                case SegmentType.Other:
                    // Other segments add three spaces after the subtype without padding to a fixed
                    // width, and use StartLocation as the origin.
                    this.TypeSegment = (this.SegmentProperty as OtherSegment).SegmentSubtype + "   ";
                    this.Vendor = (this.SegmentProperty as OtherSegment).VendorCode;
                    this.OriginCityCode = (this.SegmentProperty as OtherSegment).StartLocation.Code;
                    this.DestinarionCityCode = "";

                    break;
            }

            // Set here, after the values above, because none of them raises change notification.
            this.DataContext = this;
        }
        #endregion
    }
}
