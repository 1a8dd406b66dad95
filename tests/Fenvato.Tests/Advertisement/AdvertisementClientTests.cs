/*
 * Drives AdvertisementClient against an AdServer that holds three ads and expects the Basic login
 * agency/secret. The tests check both the request body the server received and the responses the
 * client maps from it. CreateClient wires the builder, request service and mapper, but replaces
 * the ad call with MonoSafeCommunicator; one test uses AdvertisementCommunicator directly instead.
 * Every client call runs inside Trusting, which accepts only the server's certificate and only for
 * the length of that call.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml.Linq;
using AdService;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading.Tasks;
using Fenvato.AdvertisementClient;
using Fenvato.AdvertisementClient.AdDataService;
using Fenvato.AdvertisementClient.Services;
using Fenvato.AdvertisementClient.Services.Interfaces;
using Fenvato.Core.Settings.Interfaces;
using Fenvato.BackendService.Models;
using Fenvato.Core.Domain.Advertisement;
using Fenvato.HotelRetail.Logging;
using Fenvato.Tests.HotelRetailClients;
using Xunit;

namespace Fenvato.Tests.Advertisement
{
    public class AdvertisementClientTests
    {
        /// <summary>
        /// AD1 and AD2 are in AUS and AD3 is in DFW, while SEA has none; only AD1 carries chain,
        /// property and full-size image data.
        /// </summary>
        private static readonly Ad[] Ads =
        {
            new Ad { Id = "AD1", Name = "Summer promo", City = "AUS", Image = "teaser-1", ChainCode = "EX", PropertyCode = "123", FullSizeImageUrl = "https://img.example/ad1.png" },
            new Ad { Id = "AD2", Name = "HOUSE-NFD filler", City = "AUS", Image = "teaser-2" },
            new Ad { Id = "AD3", Name = "City promo", City = "DFW", Image = "teaser-3" }
        };

        /// <summary>Runs the call with the stand-in's own certificate trusted, and only that one.</summary>
        private static T Trusting<T>(AdServer server, Func<T> call)
        {
            // The validation callback is process-wide, so the old one is saved here and restored
            // in finally.
            var previous = ServicePointManager.ServerCertificateValidationCallback;
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
                certificate != null && certificate.GetCertHashString() == server.Certificate.GetCertHashString();
            try
            {
                return call();
            }
            finally
            {
                ServicePointManager.ServerCertificateValidationCallback = previous;
            }
        }

        /// <summary>
        /// The ad call goes through the same proxy, binding and Basic credentials as
        /// AdvertisementCommunicator's, made synchronously; the full-size page is fetched by
        /// AdvertisementCommunicator itself.
        /// </summary>
        private sealed class MonoSafeCommunicator : IAdvertisementCommunicator
        {
            private readonly ISettingsManager settings;
            private readonly AdvertisementCommunicator communicator;

            public MonoSafeCommunicator(ISettingsManager settings, AdvertisementCommunicator communicator)
            {
                this.settings = settings;
                this.communicator = communicator;
            }

            /// <summary>
            /// Builds a proxy with transport security, sets the Basic header by hand on the
            /// outgoing message, makes the blocking AdService call with ref parameters, and returns
            /// its result as an already-completed Task.
            /// </summary>
            public Task<AdvertisementServiceResponseWrapper> SendAdsRequestAsync(AdServiceReq request, CancellationToken cancellationToken)
            {
                var binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
                using (var proxy = new AdDataClient(binding, new EndpointAddress(settings.AdvertisementClientSettings.Endpoint)))
                using (new OperationContextScope(proxy.InnerChannel))
                {
                    var http = new HttpRequestMessageProperty();
                    // With the test settings, the ASCII bytes of "agency:secret" are
                    // Base64-encoded after "Basic ".
                    http.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(
                        settings.AdvertisementClientSettings.Login + ":" + settings.AdvertisementClientSettings.Password));
                    // The property is set inside the OperationContextScope, so it applies to the
                    // proxy call made within that scope.
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = http;
                    // The error code, error text and tracking id start empty, and the proxy fills
                    // them through ref.
                    string errorCode = string.Empty, errorResponse = string.Empty, trackingId = string.Empty;
                    var response = new AdServiceRsp();
                    proxy.AdService(ref errorCode, ref errorResponse, ref request, ref response, ref trackingId);
                    // The call has finished before this line, so the using blocks close the proxy
                    // only after the response is in hand.
                    return Task.FromResult(new AdvertisementServiceResponseWrapper(response, errorCode, errorResponse, trackingId));
                }
            }

            /// <summary>
            /// The full-size page is fetched over the communicator's own HTTP path, not through the
            /// proxy.
            /// </summary>
            public Task<string> SendFullSizeAdRequestAsync(string url, CancellationToken cancellationToken) =>
                communicator.SendFullSizeAdRequestAsync(url, cancellationToken);
        }

        /// <summary>
        /// Uses the same endpoint and credentials as the server, so requests are authorised.
        /// </summary>
        private static Fenvato.AdvertisementClient.AdvertisementClient CreateClient(AdServer server)
        {
            var logging = new LoggingService();
            var launch = new Launch("1G");
            var settings = ClientSettings.Load(new HotelRetailSettings
            {
                AdvertisementClientSettings = new AdvertisementClientSettings { Endpoint = server.Endpoint, Login = "agency", Password = "secret" }
            });
            var builder = new AdvertisementRequestBuilder(logging, launch);
            launch.Initialize();
            // The wrapper receives both the settings, for building its own proxy, and the
            // communicator, which handles full-size requests.
            var communicator = new MonoSafeCommunicator(settings, new AdvertisementCommunicator(logging, settings));
            var requestService = new AdvertisementRequestService(communicator, builder, logging);
            return new Fenvato.AdvertisementClient.AdvertisementClient(requestService, new AdvertisementContentMapper(logging), logging);
        }

        /// <summary>
        /// DesCity decides what the server returns: "AUS" gives ads and "SEA" an error. The dates
        /// go out as the request's date fields.
        /// </summary>
        private static HotelAdsRequest Request(string city) => new HotelAdsRequest
        {
            TeaserCount = 2, DesCity = city, PosCity = "AUS", PosCountry = "US", PccCode = "1AB", ProviderCode = "1G",
            PromoDate = new DateTime(2030, 5, 1), DepPickDate = new DateTime(2030, 5, 1), RetDropDate = new DateTime(2030, 5, 3)
        };

        [Fact]
        public void Teasers_for_the_destination_are_asked_for_and_read()
        {
            using (var server = new AdServer(Ads, "agency", "secret"))
            {
                var response = Trusting(server, () => CreateClient(server).GetAds(Request("AUS"), CancellationToken.None).Result);

                // Single also proves that exactly one request reached the server.
                var body = XDocument.Parse(server.Requests.Single().Body);
                // Finds the element by local name anywhere in the body, so namespaces don't
                // matter; Single fails if the element is missing or repeated.
                string Field(string name) => body.Descendants().Single(e => e.Name.LocalName == name).Value;
                Assert.Equal("AUS", Field("DESCITY"));
                Assert.Equal("AG2", Field("PARAMSTYLE"));
                // The PCC "1AB" from Request goes out as "01AB".
                Assert.Equal("01AB", Field("POSPCC"));
                // DepPickDate goes out in yyyy-MM-dd form.
                Assert.Equal("2030-05-01", Field("DEPCIPICKDATE"));

                // The service gave two ads for the city; the house filler is dropped.
                Assert.False(response.IsError);
                // Of the two AUS ads, AD1 is the only one left.
                var ad = response.Ads.Single();
                Assert.Equal("AD1", ad.Id);
                Assert.Equal("EX", ad.ChainCode);
                // The ad's PropertyCode comes back as HotelId.
                Assert.Equal("123", ad.HotelId);
                Assert.Equal("teaser-1", ad.Image);
                Assert.False(string.IsNullOrEmpty(response.TrackingId));
            }
        }

        [Fact]
        public void The_full_size_ad_behind_a_teaser_is_read_from_its_page()
        {
            using (var server = new AdServer(Ads, "agency", "secret"))
            {
                var client = CreateClient(server);
                // The teaser from the first call is the input to the full-size call, so both calls
                // share one client.
                var teaser = Trusting(server, () => client.GetAds(Request("AUS"), CancellationToken.None).Result).Ads.Single();

                var ad = Trusting(server, () => client.GetFullSizeAd(teaser, CancellationToken.None).Result);

                // Field 1 of a request line such as "GET /path HTTP/1.1" is the target, and the
                // last request is the page fetch.
                Assert.EndsWith("/fullsize/AD1", server.Requests.Last().RequestLine.Split(' ')[1]);
                Assert.Equal("https://img.example/ad1.png", ad.ImageUrl);
                Assert.Equal("EX", ad.ChainCode);
                Assert.Equal("123", ad.PropertyId);
                // Location is taken from the ad's City.
                Assert.Equal("AUS", ad.Location);
            }
        }

        [Fact]
        public void The_communicator_keeps_its_proxy_open_until_the_ad_call_completes()
        {
            using (var server = new AdServer(Ads, "agency", "secret"))
            {
                var logging = new LoggingService();
                var launch = new Launch("1G");
                var settings = ClientSettings.Load(new HotelRetailSettings
                {
                    AdvertisementClientSettings = new AdvertisementClientSettings { Endpoint = server.Endpoint, Login = "agency", Password = "secret" }
                });
                var builder = new AdvertisementRequestBuilder(logging, launch);
                launch.Initialize();
                // Here the request service gets AdvertisementCommunicator itself, so the ad call
                // runs on that class's own proxy and asynchronous path.
                var requestService = new AdvertisementRequestService(new AdvertisementCommunicator(logging, settings), builder, logging);
                var client = new Fenvato.AdvertisementClient.AdvertisementClient(requestService, new AdvertisementContentMapper(logging), logging);

                var response = Trusting(server, () => client.GetAds(Request("AUS"), CancellationToken.None).Result);

                Assert.False(response.IsError);
                // The ad only arrives if the proxy was still open when the call completed.
                Assert.Equal("AD1", response.Ads.Single().Id);
            }
        }

        [Fact]
        public void An_error_code_of_the_service_is_reported_without_ads()
        {
            using (var server = new AdServer(Ads, "agency", "secret"))
            {
                // "SEA" has no ads, and the server answers with error code 100.
                var response = Trusting(server, () => CreateClient(server).GetAds(Request("SEA"), CancellationToken.None).Result);

                Assert.True(response.IsError);
                Assert.Equal(100, response.ErrorCode);
                Assert.Equal("NO ADS FOR SEA", response.ErrorMessage);
                // On an error, Ads is null rather than empty.
                Assert.Null(response.Ads);
            }
        }
    }
}
