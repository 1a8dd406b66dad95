/*
 * Builds a WPF text span that shows one car rental segment. The constructor formats the pickup and
 * drop-off dates, then FillData builds one slash-separated detail string. That string draws on the
 * segment's optional keywords, pickup location, arrival flight, rate code, drop-off time and
 * confirmation number. The first 28 characters go into InfoCar, and any remainder is appended to
 * the span as indented lines of up to 60 characters. LocationCategory turns the pickup location
 * kind into the short suffix used in the pickup code.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using Fenvato.TravelData;
using Fenvato.Smartpoint.Helpers;


namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    /// <summary>
    /// Speacializes in property wrapper around a <see cref="CarRentalSegment"/>.  This class wraps a CarRentalSegment and allows
    /// it to be displayed in a customized UI.
    /// </summary>
    public partial class PNRCarRentalLine : Span
    {
        #region Constructors

        /// <summary>
        /// This constructor creates an instance of the <see cref="PNRCarRentalLine"/> class specified by a CarRentalSegment
        /// </summary>
        /// <param name="carSegment">
        /// The CarRentalSegment used to instantiate the class.
        /// </param>
        public PNRCarRentalLine(CarRentalSegment carSegment)
        {
            InitializeComponent();

            // The segment must be stored before the next two lines and FillData, since they all
            // read from it; a null segment makes the next line throw.
            CarSegmentProperty = carSegment;
            StartDate = Common.formatedDate(CarSegmentProperty.StartDateTime);
            EndDate = Common.formatedDate(CarSegmentProperty.EndDateTime);
            
            // FillData runs after InitializeComponent because it may append inlines after the
            // content the XAML already created.
            FillData();

            // Bindings read this instance's properties, which have private setters and raise no
            // change notice, so they are all filled before this point.
            this.DataContext = this;
        }

        #endregion

        #region Private Methods

        private void FillData()
        {
            string infoCar = "";
            // The order of this array fixes the output order. ID, DO, SI and SQ also mark where
            // the location, arrival flight, rate code and drop-off time pieces are inserted.
            string[] codes = { "RG", "RQ", "BS", "ID", "DO", "CD", "SI", "FT", "SQ", "DC", "GT", "NL", "NF" };
            string rateCode = "";
            string location = "";


            // The flight number is zero-padded to four digits, so flight 45 becomes "0045" after
            // the vendor code.
            string flightInfo = "/ARR-" + Common.formatedTime(CarSegmentProperty.StartDateTime);
            if (CarSegmentProperty.ArrivalAirVendor != null)
                flightInfo += "-" + CarSegmentProperty.ArrivalAirVendor.Code + " " + CarSegmentProperty.ArrivalFlightNumber.ToString("0000");

            string leaveDt = "/DT-" + Common.formatedTime(CarSegmentProperty.EndDateTime);

            if (CarSegmentProperty.RateCode != null)
            {
                rateCode = "/RC-" + CarSegmentProperty.RateCode;
            }

            if (CarSegmentProperty.Location != null)
            {
                location = "/PUP-" + CarSegmentProperty.Location.Code; 

                string category = LocationCategory(CarSegmentProperty.LocationCategory);
                location += category;
                
                // The location number is added as two digits, so 3 becomes "03", when there is a
                // category suffix or the number is nonzero. With no suffix and number 0, nothing
                // is added.
                if (!string.IsNullOrEmpty(category) || CarSegmentProperty.LocationNumber != 0)
                {
                    location += string.Format("{0:00}",CarSegmentProperty.LocationNumber);
                }

            }

            if (CarSegmentProperty.OptionalData != null && CarSegmentProperty.OptionalData.Count > 0)
            {
                for (int k = 0; k < codes.Count(); k++)
                {
                    try
                    {
                        // Single throws when the code is absent or appears more than once, and the
                        // empty catch then skips it; a duplicated keyword is dropped entirely.
                        Keyword rKCode = CarSegmentProperty.OptionalData.Where(r => r.Code == codes[k]).Single();

                        if (rKCode.Code == "NL")
                        {
                            infoCar = infoCar + "/NM-" + rKCode.Description;
                        }
                        else if (rKCode.Code == "NF")
                        {
                            // NF is appended after a space rather than a slash, so it follows the
                            // NL name text that comes just before it in the code order.
                            infoCar = infoCar + " " + rKCode.Description;
                        }
                        else
                        {
                            infoCar = infoCar + "/" + rKCode.Code + "-" + rKCode.Description;
                        }

                    }
                    catch { }

                    // These insertions sit outside the try, so they happen even when the keyword
                    // is missing. Because they are inside the OptionalData check, a segment with
                    // no optional data shows none of these four pieces.
                    if (codes[k] == "ID") infoCar += location;
                    if (codes[k] == "DO") infoCar += flightInfo;
                    if (codes[k] == "SI") infoCar += rateCode;
                    if (codes[k] == "SQ") infoCar += leaveDt;
                }
            }

            if (CarSegmentProperty.ConfirmationNumber != null)
            {
                infoCar = infoCar + "/CF-" + CarSegmentProperty.ConfirmationNumber;
            }

            // Splitting example: a 100-character string puts 28 characters in InfoCar, then 60 on
            // a new line, then the last 12 on another.
            if (infoCar.Length <= 28)
            {
                InfoCar = infoCar;
                return;
            }

            InfoCar = infoCar.Substring(0, 28);

            infoCar = infoCar.Substring(28);

            while (infoCar.Length > 0)
            {
                // Each continuation chunk starts on a new line and is indented by four spaces.
                this.Inlines.Add(new LineBreak());
                if (infoCar.Length > 60)
                {
                    this.Inlines.Add("    " + infoCar.Substring(0, 60));
                    infoCar = infoCar.Substring(60);
                }
                else { this.Inlines.Add("    " + infoCar); return; }
            }
        }

        /// <summary>
        /// DefaultForCity and any value not listed give an empty suffix, so the pickup code shows
        /// only the location code unless the location number is nonzero.
        /// </summary>
        private string LocationCategory(CarPickupLocation carLocation)
        {
            string category = "";

            switch (carLocation)
            {
                case CarPickupLocation.AirportTerminal:
                    category = "T"; break;
                case CarPickupLocation.City:
                    category = "C"; break;
                case CarPickupLocation.DefaultForCity:
                    category = ""; break;
                case CarPickupLocation.EastSuburban:
                    category = "ES"; break;
                case CarPickupLocation.NorthSuburban:
                    category = "NS"; break;
                case CarPickupLocation.OffAirport:
                    category = "O"; break;
                case CarPickupLocation.Port:
                    category = "P"; break;
                case CarPickupLocation.Resort:
                    category = "R"; break;
                case CarPickupLocation.SouthSuburban:
                    category = "SS"; break;
                case CarPickupLocation.TrainStation:
                    category = "X"; break;
                case CarPickupLocation.WestSuburban:
                    category = "WS"; break;
                default:
                    category = ""; break;
            }

            return category;
        }
        #endregion

        #region Public Instance Properties

        /// <summary>
        /// This property represents the CarRentalSegment proxyed by this class.
        /// </summary>
        public CarRentalSegment CarSegmentProperty { get; private set; }

        /// <summary>
        /// This property represents the formatted pickup date of the CarRentalSegment proxyed by this class.
        /// </summary>
        public string StartDate { get; private set; }

        /// <summary>
        /// This property represents the formatted drop off date of the CarRentalSegment proxyed by this class.
        /// </summary>
        public string EndDate { get; private set; }

        /// <summary>
        /// This property represents the first part of the rental details text of the CarRentalSegment proxyed by this class.
        /// </summary>
        public string InfoCar { get; private set; }

        #endregion
    }
}
