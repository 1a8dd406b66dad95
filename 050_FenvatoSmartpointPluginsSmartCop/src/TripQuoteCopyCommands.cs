using System.Windows.Input;

namespace Fenvato.Smartpoint.Plugins.SmartCopy
{
    /// <summary>
    /// Define Keyboard commands for the trip quote widget.
    /// </summary>
    public static class TripQuoteCopyCommands
    {
        /// <summary>
        /// Shared routed command for the tools menu item. Alt+Y is its keyboard gesture, and each
        /// window binds it to open the main copy view.
        /// </summary>
        public static RoutedCommand TripQuoteCopy = new RoutedCommand(
            "TripQuoteCopy", 
            typeof(TripQuoteCopyCommands),
            new InputGestureCollection()
            {
                new KeyGesture(Key.Y, ModifierKeys.Alt),
            });
    }
}
