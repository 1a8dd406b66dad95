using System;
using System.Globalization;
using Fenvato.Smartpoint.Controls.Search.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Xunit;

namespace Fenvato.Tests.Smartpoint
{
    /// <summary>
    /// The terminal sends an entry that ends in "/C" or in the mark of
    /// CoreHelper.GetCurrentDateEntryPrefix past the plug-ins, with its last character cut
    /// (TerminalCommunicationHelper.SendEntry): the PNR viewer sends "*R;" for the host's own
    /// record display, the smart panel resends an entry its plug-in could not take with ";".
    /// </summary>
    public class TerminalEntryMarkTests
    {
        [Fact]
        public void The_resend_mark_is_cut_whole_and_an_entry_for_today_still_reaches_the_plugins()
        {
            string mark = CoreHelper.GetCurrentDateEntryPrefix();
            string today = DateTime.Now.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpperInvariant();

            Assert.EndsWith(mark, "*R;");
            // The one character the terminal cuts is the whole mark, so the host gets "*R".
            Assert.Equal(1, mark.Length);
            Assert.False(("A" + today).EndsWith(mark, StringComparison.Ordinal));
            Assert.False(("TTBA117/" + today).EndsWith(mark, StringComparison.Ordinal));
        }

        [Fact]
        public void An_apollo_round_trip_for_two_without_a_class_carries_the_count_on_both_legs()
        {
            string entry = AirAvailabilityAndFsSearchHelper.CreateAirEntry("1V", false, true, new DateTime(2030, 3, 10), new DateTime(2030, 3, 15), "LON", "PAR", null, string.Empty, 2);

            Assert.Equal("0CLSGIVENBaaPH12/10MARLONPAR/RCLSGIVENBaaPH12/15MARPARLON", entry);
        }
    }
}
