/*
 * Renders one air segment as a terminal-style line whose bindings read this object's formatted
 * properties. Five link handlers each flip one decode flag. Each then rebuilds a single
 * DecodeSection at the end of the span, which lists details for every flag that is on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Plugins.FocalpointShopping
{
    /// <summary>
    /// Interaction logic for ShoppingSegment.xaml
    /// </summary>
    public partial class ShoppingSegment : Span
    {
        /// <summary>
        /// Decode toggles; a link click flips one, and the shared section is rebuilt from all five.
        /// </summary>
        private bool showOriginDecode = false;
        private bool showDestinationDecode = false;
        private bool showVendorDecode = false;
        private bool showFlightDecode = false;
        private bool showEquipmentDecode = false;

        public ShoppingSegment(AirSegment segment, int lineNumber)
        {
            this.InitializeComponent();
            // Stored as text for binding.
            this.LineNumber = lineNumber.ToString();
            this.Segment = segment;
            this.DataContext = this;
        }

        public string LineNumber { get; set; }

        public AirSegment Segment { get; set; }

        public string OperatingCarrierSymbol
        {
            get
            {
                // "@" marks a segment with an operating carrier set; otherwise the value is a
                // single space.
                string marketingSymbol = " ";
                if (this.Segment.OperatedBy != null)
                {
                    marketingSymbol = "@";
                }

                return marketingSymbol;
            }
        }

        public string StartDate
        {
            get
            {
                // Day and upper-case month in the invariant culture, so 5 March gives "05MAR".
                return this.Segment.StartDateTime.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpper();
            }
        }

        public string DepartureDayOfWeek
        {
            get
            {
                // First two letters of the invariant day name, so Tuesday gives "TU".
                return this.Segment.StartDateTime.ToString("ddd", CultureInfo.InvariantCulture).Substring(0, 2).ToUpper();
            }
        }

        public string DateChangeIndicator
        {
            get
            {
                string dateChangeIndicator = string.Empty;

                // Only calendar dates are compared, so times are ignored: leaving at 23:00 on the
                // 4th and landing at 06:00 on the 5th gives 1 day and "#". A difference of -1
                // gives "-", 0 gives a space, 2 gives "*", and any other difference gives an empty
                // string.
                DateTime d1 = new DateTime(this.Segment.EndDateTime.Year, this.Segment.EndDateTime.Month, this.Segment.EndDateTime.Day);
                DateTime d2 = new DateTime(this.Segment.StartDateTime.Year, this.Segment.StartDateTime.Month, this.Segment.StartDateTime.Day);
                TimeSpan t = d1.Subtract(d2);

                switch (t.Days)
                {
                    case -1:
                        dateChangeIndicator = "-";
                        break;
                    case 0:
                        dateChangeIndicator = " ";
                        break;
                    case 1:
                        dateChangeIndicator = "#";
                        break;
                    case 2:
                        dateChangeIndicator = "*";
                        break;
                    default:
                        break;
                }

                return dateChangeIndicator;
            }
        }

        public string FareBasis
        {
            get
            {
                // Any fare link whose fare basis differs from the segment's own turns the value
                // into "*MULTI*"; with no links, the segment's fare basis is shown.
                string val = this.Segment.FareBasis;
                foreach (AirSegmentFareLink fareLink in this.Segment.FareLinks)
                {
                    if (fareLink.FareBasis != val)
                    {
                        val = "*MULTI*";
                        // stop looking, we found a multi series
                        break;
                    }
                }

                return val;
            }
        }

        public string StartTime
        {
            get
            {
                return DateTimeHelper.ToTimeString(this.Segment.StartDateTime);
            }
        }

        public string EndTime
        {
            get
            {
                return DateTimeHelper.ToTimeString(this.Segment.EndDateTime);
            }
        }

        private void OriginLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.showOriginDecode = !this.showOriginDecode;
            this.UpdateDecodeSection();
        }

        private void DestinationLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.showDestinationDecode = !this.showDestinationDecode;
            this.UpdateDecodeSection();
        }

        private void VendorLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.showVendorDecode = !this.showVendorDecode;
            this.UpdateDecodeSection();
        }

        private void FlightLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.showFlightDecode = !this.showFlightDecode;
            this.UpdateDecodeSection();
        }

        private void EquipmentLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.showEquipmentDecode = !this.showEquipmentDecode;
            this.UpdateDecodeSection();
        }

        private void UpdateDecodeSection()
        {
            // Only one decode section is kept, always as the last inline, so the old one is
            // dropped before a new one is built.
            if (this.Inlines.LastInline.GetType() == typeof(DecodeSection))
            {
                this.Inlines.Remove(this.Inlines.LastInline);
            }

            // With every flag off, the section stays removed.
            if (this.showOriginDecode || this.showDestinationDecode || this.showVendorDecode || this.showFlightDecode || this.showEquipmentDecode)
            {
                // Built from all five flags, so toggling one link keeps the other links' details
                // shown.
                DecodeSection decodeSection = new DecodeSection(this.showOriginDecode, this.showDestinationDecode, this.showVendorDecode, this.showFlightDecode, this.showEquipmentDecode);
                decodeSection.Segment = this.Segment;
                this.Inlines.Add(decodeSection);
            }
        }
    }
}
