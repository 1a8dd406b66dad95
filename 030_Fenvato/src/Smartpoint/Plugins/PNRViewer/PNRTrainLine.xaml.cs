/*
 * Turns one train segment into the precomputed display strings that the XAML binds to. Every value
 * is derived once in the constructor and is not refreshed afterwards.
 */
using System;
using System.Windows.Documents;
using Fenvato.TravelData;
using Fenvato.Smartpoint.Helpers;

namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    public partial class PNRTrainLine : Span
    {
        public TrainSegment TrainSegment { get; private set; }
        public String StartDate { get; private set; }
        public String StartTime { get; private set; }
        public String EndTime { get; private set; }
        public String DayChange { get; private set; }
        public String LinkAsterisk { get; private set; }

        public PNRTrainLine(TrainSegment trainSegment)
        {
            this.InitializeComponent();

            this.TrainSegment = trainSegment;
            this.StartDate = Common.formatedDate(this.TrainSegment.StartDateTime);
            this.StartTime = DateTimeHelper.ToTimeString(this.TrainSegment.StartDateTime);
            this.EndTime = DateTimeHelper.ToTimeString(this.TrainSegment.EndDateTime);
            this.DayChange = this.FormatDayChange();
            this.LinkAsterisk = this.FormatLinkAsterisk();

            this.DataContext = this;
        }

        private string FormatDayChange()
        {
            // Counts calendar days, not elapsed hours. Leaving at 23:30 on the 7th and arriving at
            // 00:45 on the 8th gives "+1", and a same-day arrival gives "+0".
            int dateDifference = (this.TrainSegment.EndDateTime.Date - this.TrainSegment.StartDateTime.Date).Days;
            return "+" + dateDifference;
        }

        private string FormatLinkAsterisk()
        {
            // Other sell types get a single space, so the string is one character long either way.
            if (this.TrainSegment.SellType == TrainSegmentSellType.Link)
            {
                return "*";
            }
            else
            {
                return " ";
            }
        }

    }
}
