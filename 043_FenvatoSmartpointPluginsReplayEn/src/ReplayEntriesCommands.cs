/*
 * Declares the routed command that opens the replay list, with the Alt+Y gesture. Windows connect
 * it to their handlers through the CommandBindings added to them.
 */
using System.Windows.Input;

namespace Fenvato.Smartpoint.Plugins.ReplayEntries
{
    public static class ReplayEntriesCommands
    {
        /// <summary>
        /// Shows the commands.
        /// </summary>
        /// <value>The show commands.</value>
        public static RoutedCommand ShowReplayEntries =
                    new RoutedCommand(
                            "ShowReplayEntries",
                            typeof(ReplayEntriesCommands),
                            new InputGestureCollection(
                                    new InputGesture[] 
                                    {
                                        new KeyGesture(Key.Y, ModifierKeys.Alt)
                                    }
                                    )
                            );
    }
}
