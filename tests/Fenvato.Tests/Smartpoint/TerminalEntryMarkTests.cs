using System;
using System.Globalization;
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
    }
}
