/*
 * Builds the paragraph shown after a sell, which holds either one SegmentSellResponse span per
 * segment or the booking-file error lines, never both. The branch taken decides which property is
 * set. SegmentResponses stays null when errors exist, and ErrorMessages stays null when there are
 * none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint;
using Fenvato.TravelData;
using System.Windows.Documents;
using System.Collections.ObjectModel;

namespace _0150._00.AirSell
{
    /// <summary>
    /// Interaction logic for SellResponse.xaml
    /// </summary>
    public partial class SellResponse : SmartParagraph
    {
        public SellResponse(Collection<AirSegment> segments, BookingFileResponse bfResponse)
        {
            this.InitializeComponent();
            // A null or empty error list counts as success. Dictionary.Add throws if the same
            // segment object appears twice in the collection.
            if (bfResponse.ErrorMessages == null || bfResponse.ErrorMessages.Count == 0)
            {
                this.SegmentResponses = new Dictionary<AirSegment, Span>();
                segments.ToList().ForEach(i => this.SegmentResponses.Add(i, new SegmentSellResponse(i)));
                this.LoadSegmentResponses();
            }
            else
            {
                this.ErrorMessages = bfResponse.ErrorMessages;
                this.LoadErrorMessages();
            }
        }

        public Dictionary<AirSegment, Span> SegmentResponses
        {
            get;
            private set;
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<string> ErrorMessages
        {
            get;
            private set;
        }

        //to remove segment responses that have no remark lines.
        public void RemoveResponsesWithNoRemarkLines()
        {
            // Decrementing i after a removal re-checks the same index, which now holds the entry
            // that followed the removed one.
            for (int i = 0; i < SegmentResponses.Values.Count; i++)
            {
                SegmentSellResponse segResponse = SegmentResponses.Values.ElementAt(i) as SegmentSellResponse;

                if (segResponse.RemarkLines.Inlines.Count == 0)
                {
                    SegmentResponses.Remove(SegmentResponses.Keys.ElementAt(i));
                    i--;
                }
            }
        }

        private void LoadSegmentResponses()
        {
            // The cast to SegmentSellResponse holds because the constructor stores only that type
            // in the dictionary.
            foreach (SegmentSellResponse segmentResponse in this.SegmentResponses.Values)
            {
                this.Inlines.Add(segmentResponse);
            }
        }

        private void LoadErrorMessages()
        {
            // Each error message becomes its own line, ended by a LineBreak.
            foreach (string errorMessage in this.ErrorMessages)
            {
                this.Inlines.Add(errorMessage);
                this.Inlines.Add(new LineBreak());
            }
        }
    }
}
