// Stand-in for Telerik UI for WPF (Calendar): the day button of a calendar.
using System.Windows.Controls;

namespace Telerik.Windows.Controls.Calendar
{
    /// <summary>A calendar's button; its text is what it shows.</summary>
    public class CalendarButton : Button
    {
        public string Text
        {
            get { return Content?.ToString(); }
            set { Content = value; }
        }
    }
}
