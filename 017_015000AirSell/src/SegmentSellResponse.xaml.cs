/*
 * Renders one sold air segment as a WPF text span whose properties format the segment into short
 * fixed-width display fields. The constructor sets DataContext to the span itself so the XAML
 * bindings read these properties. It drops the segment-number span when the number is 0 and then
 * appends the segment's sell-response remark lines. Each property is computed from the segment
 * when read rather than stored.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;

namespace _0150._00.AirSell
{
    /// <summary>
    /// Interaction logic for SegmentSellResponse.xaml
    /// </summary>
    public partial class SegmentSellResponse : Span
    {
        public SegmentSellResponse(AirSegment segment)
        {
            this.InitializeComponent();
            this.Segment = segment;
            this.DataContext = this;
            // A segment number of 0 removes the number span entirely instead of showing 0.
            if (Segment.SegmentNumber == 0)
            {
                this.Inlines.Remove(this.SegmentNumberSpan);
            }
            this.AddRemarkLines();
        }

        public AirSegment Segment
        {
            get;
            private set;
        }

        public string StartDate
        {
            get
            {
                // Invariant culture keeps English month abbreviations, so 5 March becomes 05MAR
                // whatever the user's locale.
                return Segment.StartDateTime.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpper();
            }
        }

        public string StartTime
        {
          get
           {
            // Hours and minutes are zero-padded to two digits each, so a 9:05 departure becomes
            // 0905.
            return Segment.StartDateTime.Hour.ToString().PadLeft(2,'0') + Segment.StartDateTime.Minute.ToString().PadLeft(2,'0');
           }
        }

        public string DateChangeIndicator
        {
            get
            {
                // Only calendar dates are compared, not times: a 23:30 departure arriving at 00:15
                // counts as 1 day and shows #.
                string dateChangeIndicator = " ";
                // Calendar dates count: an arrival 1 day later marks "#", 2 days "*",
                // anything else a blank.
                switch (Segment.EndDateTime.Date.Subtract(Segment.StartDateTime.Date).Days)
                {
                    case 1:
                        dateChangeIndicator = "#";
                        break;
                    case 2:
                        dateChangeIndicator = "*";
                        break;
                }
                return dateChangeIndicator;
            }
        }

        public string EndTime
        {
            get
            {
                return Segment.EndDateTime.Hour.ToString().PadLeft(2, '0') + Segment.EndDateTime.Minute.ToString().PadLeft(2, '0');
            }
        }

        public string SellType
        {
            get
            {
                return " ";
            }
        }

        public string ETicketIndicator
        {
            get
            {
                string eTicketIndicator = " ";
                if (Segment.IsETicketEligible)
                {
                    eTicketIndicator = "E";
                }
                return eTicketIndicator;
            }
        }

        public string DepartureDayOfWeek
        {
            get
            {
                // The invariant three-letter day name is cut to two letters and uppercased, so
                // Monday shows MO.
                return Segment.StartDateTime.ToString("ddd", CultureInfo.InvariantCulture).Substring(0,2).ToUpper();
            }
        }

        public string MarriageNumber
        {
            get
            {
                return "  ";
            }
        }

        /// <summary>
        /// Each remark line is followed by a LineBreak, and a null SellResponse adds nothing. The
        /// constructor already calls this method, so calling it again appends the same lines a
        /// second time.
        /// </summary>
        public void AddRemarkLines()
        {
            if (Segment.SellResponse == null)
            {
                return;
            }

            foreach (string remarkLine in Segment.SellResponse)
            {
                this.RemarkLines.Inlines.Add(remarkLine);
                this.RemarkLines.Inlines.Add(new LineBreak());
            }
        }
    }
}
