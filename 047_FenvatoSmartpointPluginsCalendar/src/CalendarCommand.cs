/*
 * Defines the shared routed commands that the calendar viewer offers: six commands that carry
 * display text for search and booking actions, and one plain command that closes a window. They
 * are static, so the elements that invoke them and the control that binds handlers on its host
 * window use the same instances. The close command is bound only on the search windows that the
 * viewer opens.
 */
using System.Windows.Input;

namespace Fenvato.Smartpoint.Plugins.CalendarViewer
{
    public static class CalendarCommand
    {
        /// <summary>
        /// Each RoutedUICommand takes its display text first and its name second. Both are the same
        /// string here, so a menu item bound to the command shows that string unless the item sets
        /// its own header.
        /// </summary>
        public static RoutedUICommand Availability = new RoutedUICommand("Availability",
                                                                        "Availability",
                                                                        typeof(CalendarCommand));

        public static RoutedUICommand LastAir = new RoutedUICommand("LastAir",
                                                                    "LastAir",
                                                                    typeof(CalendarCommand));

        public static RoutedUICommand Shopping = new RoutedUICommand("Shopping",
                                                                        "Shopping",
                                                                        typeof(CalendarCommand));

        public static RoutedUICommand Hotels = new RoutedUICommand("Hotels",
                                                                        "Hotels",
                                                                        typeof(CalendarCommand));

        public static RoutedUICommand Cars = new RoutedUICommand("Cars",
                                                                        "Cars",
                                                                        typeof(CalendarCommand));

        public static RoutedUICommand ShoppingAndHotel = new RoutedUICommand("ShoppingAndHotel",
                                                                        "ShoppingAndHotel",
                                                                        typeof(CalendarCommand));

        /// <summary>
        /// This is a plain RoutedCommand with Escape as its input gesture. Pressing Escape inside a
        /// window that binds it raises the command without any menu item.
        /// </summary>
        public static RoutedCommand CloseWindow = new RoutedCommand("CloseWindow", 
                                                                        typeof(CalendarCommand), 
                                                                        new InputGestureCollection(new[] { new KeyGesture(Key.Escape) })); 
    }
}
