using System.Windows.Input;
using Fenvato.Smartpoint.Properties;

namespace Fenvato.Smartpoint.Controls.Calendar
{
    /// <summary>
    /// Calendar Commands
    /// </summary>
    public static class CalendarCommand
    {
        /// <summary>
        /// Identifies the <see cref="Availability"/> command.
        /// </summary>
        public static RoutedUICommand Availability = new RoutedUICommand(Resources.CALENDARCOMMANDAVAILABILITY, Resources.CALENDARCOMMANDAVAILABILITY, typeof(CalendarCommand));

        /// <summary>
        /// Identifies the <see cref="Cars"/> command.
        /// </summary>
        public static RoutedUICommand Cars = new RoutedUICommand(Resources.CALENDARCOMMANDCARS, Resources.CALENDARCOMMANDCARS, typeof(CalendarCommand));

        /// <summary>
        /// Identifies the <see cref="CloseWindow"/> command.
        /// </summary>
        public static RoutedCommand CloseWindow = new RoutedCommand("CloseWindow", typeof(CalendarCommand), new InputGestureCollection { new KeyGesture(Key.Escape) });

        /// <summary>
        /// Identifies the <see cref="Hotels"/> command.
        /// </summary>
        public static RoutedUICommand Hotels = new RoutedUICommand(Resources.CALENDARCOMMANDHOTELS, Resources.CALENDARCOMMANDHOTELS, typeof(CalendarCommand));

        /// <summary>
        /// Identifies the <see cref="LastAir"/> command.
        /// </summary>
        public static RoutedUICommand LastAir = new RoutedUICommand(Resources.CALENDARCOMMANDLASTAIR, Resources.CALENDARCOMMANDLASTAIR, typeof(CalendarCommand));

        /// <summary>
        /// Identifies the <see cref="Shopping"/> command.
        /// </summary>
        public static RoutedUICommand Shopping = new RoutedUICommand(Resources.CALENDARCOMMANDSHOPPING, Resources.CALENDARCOMMANDSHOPPING, typeof(CalendarCommand));

        /// <summary>
        /// Identifies the <see cref="ShoppingAndHotel"/> command.
        /// </summary>
        public static RoutedUICommand ShoppingAndHotel = new RoutedUICommand(Resources.CALENDARCOMMANDSHOPPINGANDHOTEL, Resources.CALENDARCOMMANDSHOPPINGANDHOTEL, typeof(CalendarCommand));
    }
}
