using System;
using System.Globalization;
using System.Threading;
using Fenvato.Smartpoint.Plugins.CalendarViewer;
using Xunit;

namespace Fenvato.Tests.Plugins.CalendarViewer
{
    /// <summary>
    /// The calendar's searches send host entries with the picked dates as day and English month
    /// (A05MARLHRJFK++12MAR), whatever the culture of the workstation.
    /// </summary>
    public class CalendarCommandDateTests
    {
        [Fact]
        public void A_picked_date_is_written_as_day_and_english_month_on_any_workstation()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("05MAR", CommonHelper.GetDayMonth(new DateTime(2025, 3, 5)));
                Assert.Equal("31DEC", CommonHelper.GetDayMonth(new DateTime(2025, 12, 31)));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
