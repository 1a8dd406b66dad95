using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpoint.Plugins.Smartpanel.Edit.ViewModel;
using Fenvato.TravelData;
using Xunit;

namespace Fenvato.Tests.Smartpanel
{
    /// <summary>
    /// The smart panel's edit tab: a change to a booked segment (its status) goes to the segments
    /// married to it, sold together under one marriage number.
    /// </summary>
    public class EditTabTests
    {
        [Fact]
        public void The_segments_married_to_an_edited_segment_are_the_others_of_its_marriage()
        {
            IEditLegModel first = Leg("LHR", "FRA", 1);
            IEditLegModel second = Leg("FRA", "JFK", 1);
            IEditLegModel alone = Leg("JFK", "BOS", 0);
            IEditLegModel other = Leg("BOS", "ORD", 2);
            var tab = new EditTabViewModel { EditLegsList = new ObservableCollection<IEditLegModel> { first, second, alone, other } };

            Assert.Equal(new[] { second }, tab.GetCollectionEditSegmentsMarried(first));
            Assert.Empty(tab.GetCollectionEditSegmentsMarried(alone));
        }

        private static IEditLegModel Leg(string from, string to, int marriageNumber)
        {
            var segment = new AirSegment(new AirVendor("LH"), 400, new IataLocation(from), new IataLocation(to), "Y", new DateTime(2030, 5, 12, 10, 0, 0), new DateTime(2030, 5, 12, 13, 0, 0));
            // The marriage number is read from the host's booking display; it is set here as that parse would.
            typeof(AirSegment).GetProperty("MarriageNumber").SetValue(segment, marriageNumber);
            return new BookedLeg { Segment = segment };
        }

        /// <summary>A booked segment as the tab's grid holds it (the model's own needs the terminal).</summary>
        private sealed class BookedLeg : IEditLegModel
        {
            public AirSegment Segment { get; set; }
            public bool IsIncluded { get; set; }
            public int SegmentNumber => Segment.SegmentNumber;
            public string Carrier => Segment.Carrier.Code;
            public string FlightNumber => Segment.FlightNumber.ToString();
            public DateTime DepartureDateEdit { get; set; }
            public string From => Segment.Origin.Code;
            public string To => Segment.Destination.Code;
            public string CabinCode { get; set; }
            public string SelectedSegmentStatusValue { get; set; }
            public Collection<SegmentStatus> SegmentStatusListEdit => new Collection<SegmentStatus>();
            public bool IsError => false;
            public List<EditLegUpdateField> FieldsToUpdate { get; set; }
            public bool Equals(IEditLegModel otherLeg) => ReferenceEquals(this, otherLeg);
        }
    }
}
