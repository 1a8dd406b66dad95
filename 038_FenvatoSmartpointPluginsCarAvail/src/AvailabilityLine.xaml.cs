/*
 * Renders one car availability result as a WPF Span whose XAML binds to the string properties
 * here, because the constructor sets DataContext to the instance itself. Each property turns a
 * field of the CarRentalSegment into a short code or fixed-width text for its column: status and
 * rate-guarantee letters, link mark, time, and amounts formatted with en-US culture. Clicking the
 * vendor opens a LocationDescriptionScreen and clicking the rate opens a CarRateRulesScreen, each
 * replacing the current terminal's content; both handlers require this line to sit inside a Span
 * whose parent is an AvailabilityScreen. Clicking the car type toggles a CarDescription span kept
 * as the last inline.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Documents;

using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.CarAvailability
{
    /// <summary>
    /// Interaction logic for AvailabilityLine.xaml
    /// </summary>
    public partial class AvailabilityLine : Span
    {
        /// <summary>
        /// Flipped by each car type click; starts false, so the description is hidden until the
        /// first click.
        /// </summary>
        private bool showCarDescriptionLine = false;

        // Public Properties
        /// <summary>
        /// Gets or sets LineNumber.
        /// </summary>
        public string LineNumber { get; private set; }
        /// <summary>
        /// Gets or sets Segment.
        /// </summary>
        public CarRentalSegment Segment { get; private set; }
        /// <summary>
        /// Gets or sets LastDropOffLocationNumber.
        /// </summary>
        public string LastDropOffLocationNumber { get; private set; }

        /// <summary>
        /// Not used for display; passed unchanged to CarRateRulesScreen when the rate is clicked,
        /// and may be null.
        /// </summary>
        public int? InsertAfter { get; private set; }

        /// <summary>
        /// Initializes a new instance of the AvailabilityLine class.Creates the contructor for this class.
        /// </summary>
        /// <param name="seg">The seg .</param>
        /// <param name="lineNumber">The line number.</param>
        public AvailabilityLine(CarRentalSegment seg, int lineNumber, string lastDropOffLocationNumber, int? insertAfter)
        {
            // Builds the XAML inlines first, so the Inlines collection that ShowCarDescription
            // edits already exists.
            this.InitializeComponent();

            // Kept as text for binding; the vendor click converts it back with int.Parse.
            this.LineNumber = lineNumber.ToString();

            this.Segment = seg;
            this.LastDropOffLocationNumber = lastDropOffLocationNumber;
            this.InsertAfter = insertAfter;

            // start using data bind for as many pieces as possible
            this.DataContext = this;
        }

        public string StartTime
        {
            get
            {
                // Hour and minute are each padded to two digits in 24-hour form, e.g. 09:05 gives
                // "0905" and 17:30 gives "1730".
                return Segment.StartDateTime.Hour.ToString().PadLeft(2, '0') + Segment.StartDateTime.Minute.ToString().PadLeft(2, '0');
            }
        }

        public string LinkIndicator
        {
            get
            {
                // Link vendors are marked "*" and all others "+".
                if (Segment.VendorIsLinkVendor)
                {
                    return "*";
                }
                else
                {
                    return "+";
                }
            }
        }

        public string Vendor
        {
            get
            {
                // Falls back to the vendor code only when ShortName is null; an empty ShortName is
                // still used.
                string v = Segment.Vendor.ShortName == null ? Segment.Vendor.Code : Segment.Vendor.ShortName;
                // Pads to at least ten characters and then cuts to exactly ten, so the column is
                // always ten wide, e.g. "abc" becomes "ABC" plus seven spaces, and a longer name
                // is truncated.
                return v.ToString().PadRight(10, ' ').Substring(0, 10).ToUpper();
            }
        }

        public string LocationCategory
        {
            get
            {
                // Only TrainStation yields "T"; every other category yields "C". The trailing
                // space separates the next column.
                string lc = Segment.LocationCategory == CarPickupLocation.TrainStation ? "T" : "C";
                return lc + " ";
            }
        }

        public string AvailStatus
        {
            get
            {
                return GetAvailStatus();
            }
        }

        public string RateGuaranted
        {
            get
            {
                return GetRateGuaranted();
            }
        }

        public string CarType
        {
            get
            {
                return Segment.CarType.ToString();
            }
        }

        public string CarTypeDescription
        {
            get
            {
                return Segment.CarType.Description;
            }
        }

        public string RateAmount
        {
            get
            {
                // With "#######.00" the integer part has no forced digit, so 45.5 gives "45.50"
                // and 0 gives ".00". en-US keeps a period as the decimal separator whatever the
                // user's culture.
                return Segment.UnitRateAmount.ToString("#######.00", CultureInfo.GetCultureInfo("en-US"));
            }
        }

        public string MilageLimit
        {
            get
            {
                string ml = "";
                if (Segment.IncludedMileagePerDayIsUnlimited)
                {
                    ml = "UNL";
                }
                else
                {
                    // The number is rounded to a whole value, and zero gives an empty string
                    // because "#####" forces no digit.
                    ml = Segment.IncludedMileagePerDay.ToString("#####");
                }

                return ml;
            }
        }

        public string MilageRate
        {
            get
            { 
                // As with the rate amount, 0.25 gives ".25"; no leading zero is written.
                return Segment.ExtraMileageRate.ToString("##.00", CultureInfo.GetCultureInfo("en-US"));
            }
        }

        public string ApproximateTotalAmount
        {
            get
            {
                // return empty string because don't show 0.00
                if (Segment.ApproximateTotalAmount == 0.00)
                {
                    // Only an exact zero is blanked; any other value, even a tiny one, is
                    // formatted.
                    return string.Empty;
                }
                return Segment.ApproximateTotalAmount.ToString("#######.00", CultureInfo.GetCultureInfo("en-US"));
            }
        }

        public string ReturnedToPickupPoint
        {
            get
            {
                if (Segment.CarMustBeReturnedToPickupPoint)
                {
                    return "R";
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string RateType
        {
            get
            {
                return Common.GetCarRateTypeCode(Segment.RateType);
            }
        }

        /// <summary>
        /// Handles the MouseLeftButtonDown event of the Vendor link.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void VendorLink_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The bar is hidden before the terminal content is replaced; the Back link of
            // LocationDescriptionScreen shows it again.
            App.UIHelper.CurrentTEControl.HideButtonBar();

            // The double cast requires this line's parent to be a Span inside an
            // AvailabilityScreen; any other nesting throws here.
            var carAvailabilityParagraph = (AvailabilityScreen)((Span)this.Parent).Parent;
            LocationDescriptionScreen ldp = new LocationDescriptionScreen(Segment, int.Parse(this.LineNumber), carAvailabilityParagraph);
            // Stored per terminal control, replacing any location description screen kept earlier
            // for the same control.
            CarAvailability.screensLocationDescription[App.UIHelper.CurrentTEControl] = ldp;
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, ldp, true);
        }

        /// <summary>
        /// Handles the MouseLeftButtonDown event of the RateAmountLink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void RateAmountLink_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            App.UIHelper.CurrentTEControl.HideButtonBar();

            Span spParent = (Span)this.Parent;
            AvailabilityScreen baseScreen = (AvailabilityScreen)spParent.Parent;

            // Built from the current terminal's rich text box before SetTerminalContent replaces
            // that content.
            PositionedFlowDocument position =
                new PositionedFlowDocument(App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl));

            // The rules screen receives the segment, the availability screen, the captured
            // position, the last drop-off location number and InsertAfter.
            CarRateRulesScreen crr = new CarRateRulesScreen(Segment, baseScreen, position, LastDropOffLocationNumber, InsertAfter);
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, crr, true);
        }

        private void CarType_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Each click flips the flag, so successive clicks alternate between showing and hiding
            // the description.
            this.showCarDescriptionLine = !this.showCarDescriptionLine;
            this.ShowCarDescription();
        }

        private void ShowCarDescription()
        {
            // remove the car description
            if (this.Inlines.LastInline.GetType() == typeof(CarDescription))
            {
                // The old description is removed first, so repeated shows never stack two of them;
                // this depends on the description always being the last inline, and the type check
                // is exact.
                this.Inlines.Remove(this.Inlines.LastInline);
            }

            // Check if the car description should be shown
            if (this.showCarDescriptionLine)
            {
                // A new span is built on each show from the current CarType description.
                CarDescription carDescriptionLine = new CarDescription(Segment.CarType.Description);
                this.Inlines.Add(carDescriptionLine);
            }
        }

        // helper functions

        private string GetAvailStatus()
        {
            string s = "";

            // Available maps to "S", OnRequest to "N" and Unavailable to "C"; any other value
            // gives one space, so the column stays one character wide.
            switch (this.Segment.AvailabilityStatus)
            {
                case CarAvailabilityStatus.Available:
                    s = "S";
                    break;
                case CarAvailabilityStatus.OnRequest:
                    s = "N";
                    break;
                case CarAvailabilityStatus.Unavailable:
                    s = "C";
                    break;
                default:
                    s = " ";
                    break;
            }

            return s;
        }

        private string GetRateGuaranted()
        {
            string rg = ""; 

            // The four tests cover every combination exactly once: currency conversion gives "@"
            // whether or not the rate is guaranteed, otherwise guaranteed gives "G" and not
            // guaranteed gives "Q". So rg never stays empty.
            if (!this.Segment.RateIsGuaranteed && this.Segment.RateInvolvesCurrencyConversion)
            {
                rg = "@";
            }

            if (this.Segment.RateIsGuaranteed && this.Segment.RateInvolvesCurrencyConversion)
            {
                rg = "@";
            }

            if (!this.Segment.RateIsGuaranteed && !this.Segment.RateInvolvesCurrencyConversion)
            {
                rg = "Q";
            }

            if (this.Segment.RateIsGuaranteed && !this.Segment.RateInvolvesCurrencyConversion)
            {
                rg = "G";
            }

            return rg;
        }
    }
}
