/*
 * Builds the display fields for one itinerary segment remark line from a TravelData Segment. The
 * constructor stores the segment and formats its start date at once. The carrier or type, vendor
 * and city fields stay null until FormatValues is called. FormatValues switches on the segment's
 * SegmentType and reads the matching subclass. If the runtime type doesn't match the SegmentType,
 * or the type has no case, the fields keep their previous values. Each notifying setter raises a
 * property change so that bound views refresh.
 */
using System.Globalization;
using Fenvato.Smartpoint.Controls.Pnr.Views;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    /// <summary>
    /// View model of a segment remark line
    /// </summary>
    public class PnrSegmentRemarkLineVM : Fenvato.MvvmHelper.ViewModels.SimpleViewModelBase
    {
        #region Properties

        /// <summary>
        /// Get the destination code
        /// </summary>
        public string DestinationCityCode
        {
            get
            {
                return destinationCityCode;
            }
            // Only FormatValues writes this. It is set to empty for hotel, car rental, due-or-paid
            // and other segments, which have no destination.
            private set
            {
                destinationCityCode = value;
                OnPropertyChanged("DestinationCityCode");
            }
        }

        /// <summary>
        /// Gets the origin code
        /// </summary>
        public string OriginCityCode
        {
            get
            {
                return originCityCode;
            }
            private set
            {
                originCityCode = value;
                OnPropertyChanged("OriginCityCode");
            }
        }

        /// <summary>
        /// View model of <see cref="Fenvato.TravelData.Segment" />
        /// </summary>
        public Segment SegmentProperty
        {
            // Set once in the constructor and raises no change notification, so replacing it later
            // would not refresh the view.
            get; 
            private set;
        }

        /// <summary>
        /// Start date and time of the itinerary segment
        /// </summary>
        public string StartDateTime
        {
            // Formatted once from the segment in the constructor, so a later change to the
            // segment's start time is not reflected here.
            get; 
            private set;
        }

        /// <summary>
        /// Segment type
        /// </summary>
        public string TypeSegment
        {
            get
            {
                return typeSegment;
            }
            private set
            {
                typeSegment = value;
                OnPropertyChanged("TypeSegment");
            }
        }

        /// <summary>
        /// Vendor code or Hotel code
        /// </summary>
        public string Vendor
        {
            get
            {
                return vendor;
            }
            private set
            {
                vendor = value;
                OnPropertyChanged("Vendor");
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of <see cref="Fenvato.Smartpoint.Controls.Pnr.ViewModels.PnrSegmentRemarkLineVM" />
        /// </summary>
        /// <param name="segment">Segment to create the view model</param>
        public PnrSegmentRemarkLineVM(Segment segment)
        {
            SegmentProperty = segment;
            // The segment must not be null, because its StartDateTime is read here.
            StartDateTime = Common.FormatedDate(SegmentProperty.StartDateTime);
        }
        #endregion


        #region Variables

        /// <summary>
        /// <see cref="DestinationCityCode"/>
        /// </summary>
        private string destinationCityCode;

        /// <summary>
        /// <see cref="OriginCityCode"/>
        /// </summary>
        private string originCityCode;

        /// <summary>
        /// <see cref="TypeSegment"/>
        /// </summary>
        private string typeSegment;

        /// <summary>
        /// <see cref="Vendor"/>
        /// </summary>
        private string vendor;


        #endregion

        #region Functions
        /// <summary>
        /// Fill the propierties with the information of the segment
        /// </summary>
        public void FormatValues()
        {
            // Each "as" cast yields null when the runtime type differs, so every case below checks
            // its own cast before reading subclass fields.
            var the_segment = SegmentProperty;
            var air_segment = SegmentProperty as AirSegment;
            var open_air_segment = SegmentProperty as OpenAirSegment;
            var hotel_segment = SegmentProperty as HotelSegment;
            var car_segment = SegmentProperty as CarRentalSegment;
            var due_segment = SegmentProperty as DueOrPaidSegment;
            var other_segment = SegmentProperty as OtherSegment;

            if (the_segment != null)
            {
                // SegmentType values without a case leave all four display properties untouched.
                switch (the_segment.SegmentType)
                {
                    case(SegmentType.Air):
                    {
                        if (air_segment != null)
                        {
                            // A missing carrier or city gives an empty string rather than null, so
                            // the bound text always has a value.
                            TypeSegment = air_segment.Carrier == null ? string.Empty : air_segment.Carrier.Code;
                            // The flight number and booking class are joined with no separator,
                            // and a null part concatenates as empty.
                            Vendor = air_segment.FlightNumber + air_segment.BookingClass;
                            OriginCityCode = air_segment.Origin == null ? string.Empty : air_segment.Origin.Code;
                            DestinationCityCode = air_segment.Destination == null ? string.Empty : air_segment.Destination.Code;

                            // Left-pads with spaces to a width of six so vendors line up. For
                            // example, "123" and "Y" give "123Y", which becomes "  123Y". A value
                            // of six or more characters is left unchanged. Each pass raises a
                            // property change.
                            while (Vendor.Length < 6)
                                Vendor = " " + Vendor;
                        }
                        break;
                   }
                   case (SegmentType.OpenAir): 
                   {
                        if (open_air_segment != null)
                        {
                            TypeSegment = open_air_segment.Carrier == null ? string.Empty : open_air_segment.Carrier.Code;
                            // Open segments have no flight number, so the vendor reads "OPEN "
                            // plus the class, for example "OPEN Y", with no padding.
                            Vendor = "OPEN " + open_air_segment.BookingClass;
                            OriginCityCode = open_air_segment.Origin == null ? string.Empty : open_air_segment.Origin.Code;
                            DestinationCityCode = open_air_segment.Destination == null ? string.Empty : open_air_segment.Destination.Code;
                        }
                        break;
                   }
                   case (SegmentType.Hotel): 
                   {
                        if (hotel_segment != null)
                        {
                            TypeSegment = "Hotel";
                            Vendor = hotel_segment.Vendor == null ? string.Empty : hotel_segment.Vendor.Code;
                            // A hotel uses its property location as the only city.
                            OriginCityCode = hotel_segment.PropertyLocation == null ? string.Empty : hotel_segment.PropertyLocation.Code;
                            DestinationCityCode = string.Empty;
                        }
                        break;
                   }
                   case (SegmentType.CarRental): 
                   {
                        if (car_segment != null)
                        {
                            TypeSegment = "CarRental";
                            Vendor = car_segment.Vendor == null ? string.Empty : car_segment.Vendor.Code;
                            // A car rental uses its pickup Location as the only city.
                            OriginCityCode = car_segment.Location == null ? string.Empty : car_segment.Location.Code;
                            DestinationCityCode = string.Empty;
                        }
                        break;
                   }
                   case (SegmentType.DueOrPaid):  
                   {
                       if (due_segment != null)
                       {
                           // The related segment type's enum name is upper-cased and " SEG" is
                           // appended. For example, a value named Car gives "CAR SEG".
                           TypeSegment = due_segment.RelatedSegmentType.ToString().ToUpper(CultureInfo.InvariantCulture) + " SEG"; 
                           Vendor = string.Empty;
                           OriginCityCode = string.Empty;
                           DestinationCityCode = string.Empty;

                           // Right-pads to eight characters so the remark text lines up. For
                           // example, "CAR SEG" (7) becomes "CAR SEG ", while longer names stay as
                           // they are.
                           while (TypeSegment.Length < 8)
                               TypeSegment += " ";
                       }
                       break;
                   }
                    case (SegmentType.Other):
                   {
                        if (other_segment != null)
                        {
                            // Unlike the due-or-paid case, the subtype is neither upper-cased nor
                            // padded.
                            TypeSegment = other_segment.SegmentSubtype + " SEG";
                            // The vendor code is copied as is, with no empty-string fallback as in
                            // the other cases.
                            Vendor = other_segment.VendorCode;
                            OriginCityCode = other_segment.StartLocation == null ? string.Empty : other_segment.StartLocation.Code;
                            DestinationCityCode = string.Empty;
                        }
                        break;
                   }
                }
            }
        }
        #endregion
    }
}
