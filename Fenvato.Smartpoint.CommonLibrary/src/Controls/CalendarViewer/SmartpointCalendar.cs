using System.Windows.Controls;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.CalendarViewer
{
    /// <summary>One month of the calendar viewer; the viewer lists twelve of them.</summary>
    public class SmartpointCalendar : Calendar
    {
        public SmartpointCalendar()
        {
            this.SelectionMode = CalendarSelectionMode.SingleRange;
        }
    }
}
