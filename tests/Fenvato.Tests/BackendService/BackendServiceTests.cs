using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Fenvato.BackendService;
using Fenvato.BackendService.Factories;
using Fenvato.Core.Helpers;
using Fenvato.Core.Tracking;
using Fenvato.HotelRetail.Logging;
using Xunit;
using BackendSettings = Fenvato.BackendService.Properties.Settings;

namespace Fenvato.Tests.BackendService
{
    public class BackendServiceTests
    {
        /// <summary>Stand-in for the settings service on loopback: answers GET settings/{version}/{env}.</summary>
        private sealed class SettingsServer : IDisposable
        {
            private readonly HttpListener listener;
            /// <summary>
            /// Serve adds to this list under a lock from its own thread, and the tests read it
            /// after the load calls return.
            /// </summary>
            public readonly List<string> Requests = new List<string>();
            /// <summary>
            /// Every response gets this status, including those with a body, so setting 500 makes
            /// the service fail.
            /// </summary>
            public int Status = 200;
            public string LoyaltyBody = string.Empty;

            public SettingsServer()
            {
                // Loopback.Listen reports the URL it bound, and the port is taken from that URL.
                listener = Loopback.Listen("/", out string url);
                Port = new Uri(url).Port;
                // Serve runs in the background until the listener is closed.
                Task.Run(Serve);
            }

            public int Port { get; }

            private async Task Serve()
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // GetContextAsync throws once the listener is closed, and returning there ends
                    // the loop.
                    try { context = await listener.GetContextAsync(); } catch { return; }
                    var path = context.Request.Url.AbsolutePath;
                    lock (Requests) Requests.Add(context.Request.HttpMethod + " " + path);
                    var segments = path.Trim('/').Split('/');
                    // For "/settings/v1/Development" the segments are settings, v1 and
                    // Development, which give the endpoint ".../hcp/Development" and the path
                    // "property/v1"; a loyalty path gets LoyaltyBody and any other path an empty
                    // body.
                    var body = segments[0] == "settings" && segments.Length == 3
                        ? "{\"HcpMiniBridgeSettings\":{\"HcpEndpoint\":\"http://127.0.0.1/hcp/" + segments[2] + "\",\"HcpPropertyApiPath\":\"property/" + segments[1] + "\"},\"TripleAClubPseudoCityCodes\":[\" AB\",\"AB\"]}"
                        : segments[0] == "loyalty" ? LoyaltyBody : string.Empty;
                    context.Response.StatusCode = Status;
                    var bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }

            /// <summary>
            /// Closing the listener ends Serve's loop.
            /// </summary>
            public void Dispose() => listener.Close();
        }

        /// <summary>
        /// Discards every event, so the service can be built without statistics tracking.
        /// </summary>
        private class NoTracking : IStatisticTrackingService
        {
            public void TrackEvent(IEventTracking eventToTrack, IEnumerable<string> errorMessages = null) { }
            public void TrackEachEvent(IEventTracking eventToTrack, IEnumerable<string> errorMessages = null) { }
        }

        private static Fenvato.BackendService.BackendService CreateService()
        {
            var logging = new LoggingService();
            return new Fenvato.BackendService.BackendService(new BackendServiceClient(logging), new HotelRetailSettingsFactory(logging),
                new NoTracking(), logging, new BackendCacheService(logging));
        }

        /// <summary>Each test starts without the settings the program cached in its hotel retail folder.</summary>
        public BackendServiceTests()
        {
            // CompileDirectory gives the Cache folder under the program's hotel retail folder,
            // where settings.json is kept.
            File.Delete(Path.Combine(HotelRetailLocalDirectoryHelper.CompileDirectory("Cache"), "settings.json"));
        }

        [Fact]
        public void Settings_are_loaded_from_the_service_and_then_from_the_cache()
        {
            using (var server = new SettingsServer())
            {
                // The endpoints are shared settings, so each test points them at its own server's
                // port.
                BackendSettings.Default["BackendServiceEndpoint"] = $"http://127.0.0.1:{server.Port}";
                BackendSettings.Default["TokenEndpoint"] = $"http://127.0.0.1:{server.Port}/token";

                var settings = CreateService().LoadSettings();

                // The path shows the version "v1" and the environment "Development" that the
                // service asks for.
                Assert.Contains("GET /settings/v1/Development", server.Requests);
                Assert.Equal("http://127.0.0.1/hcp/Development", settings.HcpClientSettings.Endpoint);
                Assert.Equal("property/v1", settings.HcpClientSettings.PropertyApiPath);
                // Duplicates go before trimming, so " AB" and "AB" both stay.
                Assert.Equal(new[] { "AB", "AB" }, settings.GeneralApplicationSettings.TrpileAClubPseudoCityCodes);

                // The service now fails: the copy cached by the first call is used.
                server.Status = 500;
                // The server now answers 500, so this result can only come from the cache written
                // by the first call.
                var cached = CreateService().LoadSettings();
                Assert.Equal("http://127.0.0.1/hcp/Development", cached.HcpClientSettings.Endpoint);
            }
        }

        [Fact]
        public void Without_service_and_cache_the_default_settings_are_used()
        {
            using (var server = new SettingsServer())
            {
                server.Status = 500;
                BackendSettings.Default["BackendServiceEndpoint"] = $"http://127.0.0.1:{server.Port}";
                BackendSettings.Default["TokenEndpoint"] = $"http://127.0.0.1:{server.Port}/token";

                var settings = CreateService().LoadSettings();

                // Same asserts the very instance, not an equal copy.
                Assert.Same(DefaultHotelRetailsSettings.Instance, settings);
                Assert.Null(settings.HcpClientSettings);
            }
        }

        [Fact]
        public void Loyalty_data_that_is_not_well_formed_leaves_the_cached_copy_in_use()
        {
            // The cache is filled before the server starts, so the broken reply has a copy to fall
            // back to.
            var cached = new XmlDocument();
            cached.LoadXml("<Loyalty><Program Code=\"AB\" /></Loyalty>");
            new BackendCacheService(new LoggingService()).SaveLoyaltyToCache(cached);
            // "<Loyalty><Program" is cut off and so is not well-formed XML.
            using (var server = new SettingsServer { LoyaltyBody = "<Loyalty><Program" })
            {
                BackendSettings.Default["BackendServiceEndpoint"] = $"http://127.0.0.1:{server.Port}";
                BackendSettings.Default["TokenEndpoint"] = $"http://127.0.0.1:{server.Port}/token";

                var loyalty = CreateService().LoadLoyaltyData();

                Assert.Contains("GET /loyalty/v1/Development", server.Requests);
                // The ?. keeps the assertion from throwing when the result has no root element.
                Assert.Equal(cached.DocumentElement.OuterXml, loyalty.DocumentElement?.OuterXml);
            }
        }
    }
}
