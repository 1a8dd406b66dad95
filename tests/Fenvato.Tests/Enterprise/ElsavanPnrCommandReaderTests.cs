using System;
using System.Collections.Generic;
using System.IO;
using Fenvato.GallaDor.Framework.PnrServices;
using Fenvato.Tests.Smartpoint;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using XmlSelectService;
using Xunit;

namespace Fenvato.Tests.Enterprise
{
    /// <summary>
    /// The GallaDor framework's Elsavan reader (what PnrEditionService uses to find the booking
    /// line of an entry it deletes or edits) over the sample booking that the Elsavan web services
    /// factory retrieves from the loopback stand-in of the XML Select service.
    /// </summary>
    public class ElsavanPnrCommandReaderTests : IDisposable
    {
        private readonly XmlSelectServiceStandIn service = new XmlSelectServiceStandIn();

        public void Dispose()
        {
            service.Dispose();
        }

        [Fact]
        public void An_itinerary_remark_pattern_with_a_segment_interval_gives_the_remarks_of_those_segments()
        {
            service.HoldAnswers(Path.Combine(SmartpointProgram.OutputFolder(string.Empty), "..", "..", "..", "stubs", "XmlSelectService", "sample"));
            BookingFile bookingFile = new ElsavanWebServicesFactory("PROFILE1", new Uri(service.Url)).RetrieveBookingFile("JQ7P2M");

            Dictionary<int, string> lines = new ElsavanPnrCommandReader().ReadPnrCommandFromPattern("RI.S1-2*CHECK IN THREE HOURS", bookingFile);

            Assert.Equal(new Dictionary<int, string> { { 1, "RI.S1-2*CHECK IN THREE HOURS BEFORE DEPARTURE" } }, lines);
        }
    }
}
