/*
 * Tests three parts of GdCommandHelper: writing a response to the terminal window the agent sees,
 * telling hotel search entries from others, and turning the bar after a leading entry number into
 * a plus. The test reaches windows through fresh Viewpoint.PartitionManager instances, so it
 * relies on every instance reaching the same window.
 */
using System;
using System.Windows.Threading;
using Fenvato.GDAudit.Listener.Hepers;
using Fenvato.HotelRetail.Logging;
using Fenvato.MessageExchange;
using Xunit;

namespace Fenvato.Tests.GDAudit
{
    public class GdCommandHelperTests
    {
        /// <summary>
        /// A bus whose SendMessage drops the data, so building the helper sends nothing anywhere.
        /// </summary>
        private sealed class IdleBus : MessageBus
        {
            protected override void SendMessage(byte[] data)
            {
            }
        }

        private static Viewpoint.ScreenBuffer Screen(int window) => (Viewpoint.ScreenBuffer)new Viewpoint.PartitionManager()[window].screenBuffer;

        [Fact]
        public void A_response_goes_between_prompts_on_the_window_shown_to_the_agent()
        {
            // The helper's bus handlers post through StaDispatcher (Dispatcher.BeginInvoke with a
            // delegate and its argument), which Mono's WindowsBase does not implement; the bus
            // it is given here carries no message.
            var helper = new GdCommandHelper(new IdleBus(), new StaDispatcher(Dispatcher.CurrentDispatcher), new LoggingService());
            // Window 4 is made the active one and given stale text, so the assertion can show that
            // clearWindow wipes it.
            new Viewpoint.PartitionManager()[4].Activate();
            Screen(4).Write("OLD TEXT");

            helper.ShowResponseMessageOnTerminalWindow("NO AVAILABILITY", null, clearWindow: true);

            // The old text is gone, and the response sits between a leading '>' and a new '>'
            // after a carriage return.
            Assert.Equal(">NO AVAILABILITY\r>", Screen(4).Text);
        }

        /// <summary>
        /// Lower case passes, as does an entry number followed by a bar. A letter before the code,
        /// or an empty entry, does not count as a hotel search.
        /// </summary>
        [Theory]
        [InlineData("hoc1", true)]
        [InlineData("/2|HOA/LON", true)]
        [InlineData("/2|HOC", false)]
        [InlineData("AHOA", false)]
        [InlineData("", false)]
        public void Only_hotel_searches_are_handled(string entry, bool supported)
        {
            Assert.Equal(supported, GdCommandHelper.IsSupportedSearchCommand(entry));
        }

        [Fact]
        public void Only_the_bar_after_the_leading_entry_number_becomes_a_plus()
        {
            Assert.Equal("/12+HOA|X", GdCommandHelper.ConvertVerticalBarToPlus("/12|HOA|X"));
            // Without a leading entry number nothing is converted, and the bar stays.
            Assert.Equal("HOA|X", GdCommandHelper.ConvertVerticalBarToPlus("HOA|X"));
        }
    }
}
