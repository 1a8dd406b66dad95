namespace Fenvato.Smartpoint.Plugins.CalendarViewer
{
    using System.Collections.Generic;
    using System.Windows;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Plugins.CalendarViewer.Controls;

    /// <summary>
    /// The calendar viewer plug-in. On start it tells the host it is present (general storage key
    /// "IsCalendarViewerPluginPressent"), so the terminal window's month-calendar command invokes
    /// "ShowCalendarViewer" instead of opening the desktop's own calendar. The window holds the
    /// twelve-month <see cref="CalendarViewerControl"/>; its context commands open the air, shopping,
    /// hotel and car search dialogs for the dates picked.
    /// </summary>
    [SmartPointPlugin(Company = "Fenvato", Description = "Calendar Viewer", Version = "1.0", Build = "1")]
    public class CalendarViewer : HostPlugin
    {
        private SmartpointWindow calendarWindow;

        public override void Execute()
        {
            App.HostContainer.StoreValueInGeneralStorage("IsCalendarViewerPluginPressent", true);
        }

        /// <summary>
        /// Shows the calendar window, created on first use and hidden (not closed) afterwards, so
        /// the dates picked stay selected.
        /// </summary>
        [PluginInvokedMethod(Command = "ShowCalendarViewer")]
        public Dictionary<string, object> ShowCalendarViewer(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            if (this.calendarWindow == null)
            {
                this.calendarWindow = SmartpointWindow.CreateControl("CALENDARVIEWER");
                this.calendarWindow.Title = "Calendar";
                this.calendarWindow.Content = new CalendarViewerControl();
                this.calendarWindow.Closing += (sender, e) =>
                {
                    e.Cancel = true;
                    this.calendarWindow.Hide();
                };
            }

            if (App.UIHelper.CurrentTEControl != null)
            {
                this.calendarWindow.Owner = Window.GetWindow(App.UIHelper.CurrentTEControl);
            }

            this.calendarWindow.Show();
            this.calendarWindow.Activate();
            return new Dictionary<string, object>();
        }
    }
}
