using ApplicationInsightsService;
using Fenvato.Tracing.ApplicationInsightsListener;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;
using Xunit;

namespace Fenvato.Tests.TracingApplicationInsights
{
    /// <summary>
    /// The Application Insights client of the trace listener (145): what it sends to the track
    /// endpoint, here a loopback stand-in. (The listener itself starts from a protected setting,
    /// the encrypted instrumentation key, which this build does not open.)
    /// </summary>
    public class ApplicationInsightsClientTests
    {
        [Fact]
        public void SentEvent_ReachesTrackEndpointWithKeyUserAndSession()
        {
            using (var server = new TrackServer())
            {
                TelemetryConfiguration.Active.TelemetryChannel.EndpointAddress = server.TrackEndpoint;
                var client = new ApplicationInsightsClient("3f2a1c9e-0000-4000-8000-000000000145");
                client.UserId = "AGENT7";
                client.SessionId = "desktop-session-1";

                var booking = new EventTelemetry("Booking");
                booking.Properties["Message"] = "PNR retrieved";
                client.SendEvent(booking);
                client.Flush();

                var item = Assert.Single(server.ItemsOf("Event"));
                Assert.Equal("3f2a1c9e-0000-4000-8000-000000000145", (string)item["iKey"]);
                Assert.Equal("AGENT7", (string)item["tags"]["ai.user.id"]);
                Assert.Equal("desktop-session-1", (string)item["tags"]["ai.session.id"]);
                Assert.Equal("Booking", (string)item["data"]["baseData"]["name"]);
                Assert.Equal("PNR retrieved", (string)item["data"]["baseData"]["properties"]["Message"]);
            }
        }
    }
}
