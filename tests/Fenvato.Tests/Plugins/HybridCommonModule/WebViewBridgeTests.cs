/*
 * Drives both directions of the hybrid page bridge without a browser. Page addresses are parsed
 * into HybridCommonModel, and the models are serialised back to JSON by BrowserHelperWrapper.
 * ManageAddressChanges feeds a sequence of addresses to a helper and records which bookings reach
 * the refresh subscriber. A small subclass exposes the wrapper's protected address state to check
 * how extra opening parameters are appended. One test turns on the shared EmbedBrowser setting, so
 * Dispose resets the settings after every test.
 */
using System;
using System.Collections.Generic;
using Fenvato.Smartpoint.HybridCommonModule.Models;
using Fenvato.Smartpoint.HybridCommonModule.Properties;
using Fenvato.Smartpoint.HybridCommonModule.Wrappers;
using Xunit;

namespace Fenvato.Tests.Plugins.HybridCommonModule
{
    /// <summary>
    /// The bridge between the hybrid web page and the terminal: the page tells the terminal what to
    /// do through the address it navigates to (read into a HybridCommonModel), and the terminal
    /// answers with the connection data as JSON (window.updateConnection) or in the page address.
    /// The browser helper is made without its window helpers, which need WPF.
    /// </summary>
    public class WebViewBridgeTests : IDisposable
    {
        /// <summary>
        /// Settings.Default is process-wide, and one test sets EmbedBrowser to true. Resetting
        /// after each test keeps that value from leaking into later tests.
        /// </summary>
        public void Dispose()
        {
            Settings.Default.Reset();
        }

        [Fact]
        public void An_address_of_the_page_is_read_into_the_booking_to_show_and_what_to_do_with_the_window()
        {
            // The unknown parameter is ignored rather than refused. The flag closeWindow=TRUE
            // shows that flag values are read without regard to case.
            var message = new HybridCommonModel("http://127.0.0.1/pn/booking-file?pnr=ABC123&refreshPnr=true&closeWindow=TRUE&fullScreen=false&pcc=1G2K&routeOption=pnr&unknown=1");

            Assert.Equal("ABC123", message.Pnr);
            Assert.True(message.RefreshPnr);
            Assert.True(message.CloseWindow);
            Assert.False(message.FullScreen);
            // IsFullScreenParamPresent tells an explicit fullScreen=false apart from an address
            // that leaves fullScreen out.
            Assert.True(message.IsFullScreenParamPresent);
            Assert.Equal("1G2K", message.Pcc);
            // The route comes from routeOption=pnr, not from the path segment, which this test
            // only happens to match.
            Assert.Equal("/booking-file", message.BookingFileRoute);
        }

        [Fact]
        public void A_flag_of_the_address_that_is_neither_true_nor_false_is_refused()
        {
            // A flag must be true or false, in any case. A value such as yes throws
            // FormatException instead of being read as false.
            Assert.Throws<FormatException>(() => new HybridCommonModel("http://127.0.0.1/pn/?refreshPnr=yes"));
        }

        [Fact]
        public void The_connection_data_is_answered_as_json_with_camel_case_names_and_html_escaped()
        {
            var browserHelper = new BrowserHelperWrapper(null, null, null, "FenvatoFlightSearch");

            // BookingFileRoute is not set here. The assertion below shows the model derives it
            // from RouteOption pnr when serialising.
            string json = browserHelper.GetJson(new HybridCommonModel { Pnr = "ABC123", RouteOption = "pnr", AgentSignOn = "<ZZ>" });

            Assert.Contains("\"pnr\":\"ABC123\"", json);
            Assert.Contains("\"bookingFileRoute\":\"/booking-file\"", json);
            Assert.Contains("\"agentSignOn\":\"\\u003cZZ\\u003e\"", json);
        }

        [Fact]
        public void A_page_address_asking_for_a_refresh_hands_its_booking_to_the_subscriber_and_the_full_screen_flag_is_kept()
        {
            Settings.Default.EmbedBrowser = true;
            var browserHelper = new BrowserHelperWrapper(null, null, null, "FenvatoFlightSearch");
            var refreshed = new List<string>();
            // Each booking handed to the subscriber is recorded in order, so the assertion also
            // proves that nothing else was handed on.
            browserHelper.SubscribeOnBeforeBookingFileRefreshed(refreshed.Add);

            browserHelper.ManageAddressChanges("http://127.0.0.1/pn/booking-file?pnr=ABC123&refreshPnr=true&fullScreen=true");
            // This second address has no refreshPnr, so XYZ789 must not reach the subscriber. It
            // also omits fullScreen.
            browserHelper.ManageAddressChanges("http://127.0.0.1/pn/booking-file?pnr=XYZ789");

            Assert.Equal(new[] { "ABC123" }, refreshed);
            // The true from the first address survives the second one, which had no fullScreen
            // parameter.
            Assert.True(browserHelper.PreviousFullScreen);
        }

        [Fact]
        public void The_extra_parameters_of_an_opening_are_added_to_the_page_address_and_empty_ones_left_out()
        {
            var browserHelper = new OpeningBrowserHelper("http://127.0.0.1/pn/flights/backward?pnr=ABC123");

            browserHelper.AddParameters(new Dictionary<string, object>
            {
                { "Currency", "EUR" },
                { "Email", (Func<string>)(() => "agent@example.com") },
                { "Empty", string.Empty },
                { "Count", 2 },
            });

            // Worked example: names get a lowercase first letter (Currency becomes currency), the
            // Func is invoked for its value, and the integer 2 is written as 2. The empty string
            // is dropped, and each parameter is appended with an ampersand after the existing pnr
            // query.
            Assert.Equal("http://127.0.0.1/pn/flights/backward?pnr=ABC123&currency=EUR&email=agent@example.com&count=2", browserHelper.Url);
        }

        /// <summary>
        /// Gives the test access to the protected UrlValue and UpdateUrlWithAdditionalParameters of
        /// the wrapper, which the public surface does not expose.
        /// </summary>
        private sealed class OpeningBrowserHelper : BrowserHelperWrapper
        {
            internal OpeningBrowserHelper(string url)
                : base(null, null, null, "FenvatoFlightSearch")
            {
                this.UrlValue = url;
            }

            internal string Url => this.UrlValue;

            internal void AddParameters(Dictionary<string, object> parameters)
            {
                this.UpdateUrlWithAdditionalParameters(parameters);
            }
        }
    }
}
