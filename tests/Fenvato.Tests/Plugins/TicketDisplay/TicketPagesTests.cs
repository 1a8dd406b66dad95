using System.Collections.ObjectModel;
using Xunit;

namespace Fenvato.Tests.Plugins.TicketDisplay
{
    /// <summary>
    /// A ticket display runs over several host pages (")>" asks for the next with MD); each next
    /// page repeats the header lines, and collecting goes on from the first line not yet seen.
    /// </summary>
    public class TicketPagesTests
    {
        [Fact]
        public void The_next_page_is_collected_after_the_header_lines_it_repeats()
        {
            var collected = new Collection<string> { "TKT: 0011234567890", "NAME: SMITH/JOHN", "1 AA 100 Y 15MAR ATLDFW OK", "2 AA 101 Y 20MAR DFWATL OK" };
            var nextPage = new ReadOnlyCollection<string>(new[] { "TKT: 0011234567890", "NAME: SMITH/JOHN", "FARE USD 250.00", "TOTAL USD 280.00" });

            int firstNewLine = Fenvato.Smartpoint.Plugins.TicketDisplay.TicketDisplay.GetIndex(collected, nextPage);

            Assert.Equal(2, firstNewLine);
            Assert.Equal("FARE USD 250.00", nextPage[firstNewLine]);
        }
    }
}
