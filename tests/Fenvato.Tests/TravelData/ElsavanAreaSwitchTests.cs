/*
 * Runs the held sample answers through the factory. The first session read shows area A active.
 * Changing to B returns session information with B active for PCC 7XK1, informational text
 * announcing it, and no error.
 */
using System;
using System.IO;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using XmlSelectService;
using Xunit;

namespace Fenvato.Tests.TravelData
{
    /// <summary>
    /// A typed area switch (SB, the program's AreaSwitcherHelper.ChangeToWorkArea) through the
    /// Elsavan web services factory against the XML Select stand-in holding the README's sample.
    /// </summary>
    public class ElsavanAreaSwitchTests
    {
        [Fact]
        public void With_the_sample_the_first_call_gets_area_a_and_sb_gets_area_b_active_with_its_message()
        {
            // The sample folder is reached from the test output folder by going up three levels
            // into the stubs tree.
            string sample = Path.Combine(Fenvato.Tests.Smartpoint.SmartpointProgram.OutputFolder(string.Empty), "..", "..", "..", "stubs", "XmlSelectService", "sample");
            using (var service = new XmlSelectServiceStandIn())
            {
                service.HoldAnswers(sample);
                var factory = new ElsavanWebServicesFactory("PROFILE1", new Uri(service.Url));

                Assert.Equal("A", factory.GetSessionInformation().ActiveArea.Name);
                ChangeWorkAreaResponse response = factory.ChangeWorkArea("B");

                Assert.Null(response.ErrorText);
                Assert.Equal("B", response.SessionInformation.ActiveArea.Name);
                Assert.Equal("7XK1", response.SessionInformation.ActiveArea.AgentPcc);
                Assert.Contains("B ACTIVE", response.InformationalText);
            }
        }
    }
}
