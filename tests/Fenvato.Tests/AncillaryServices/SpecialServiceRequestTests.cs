extern alias AncillaryServices;

using AncillaryServices::Fenvato.Common.Controls.AncillaryServices.ViewModels;
using Xunit;

namespace Fenvato.Tests.AncillaryServices
{
    /// <summary>
    /// The free-form request of an ancillary (the special service requests window of part 053): a
    /// request can be saved only with its text and at least one segment it applies to; "select
    /// all" ticks every segment. (The part is referenced under an alias: its root namespace
    /// Fenvato.Common would hide the Common classes other tests name.)
    /// </summary>
    public class SpecialServiceRequestTests
    {
        [Fact]
        public void A_request_needs_its_text_and_a_chosen_segment()
        {
            var request = new SpecialServiceRequestViewModel("Pet in cabin", "PETC", "ZZ");
            request.SpecialServiceSegments.Add(new SpecialServiceSegmentViewModel("LHR-JFK"));
            request.SpecialServiceSegments.Add(new SpecialServiceSegmentViewModel("JFK-LHR"));

            request.IsCheckAll = true;
            Assert.False(request.IsValid);

            request.Notes = "CAT 6KG";
            Assert.True(request.IsValid);

            request.IsCheckAll = false;
            Assert.False(request.IsValid);
            Assert.Equal("*SSR PETC ZZ", request.SsrDescription);
        }
    }
}
