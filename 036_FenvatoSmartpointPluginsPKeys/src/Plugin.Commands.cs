namespace Fenvato.Smartpoint.Plugins.PKeys
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Input;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Controls;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.Smartpoint.Helpers.UI;

    /// <summary>
    /// The key bindings of the PKeys plug-in.
    /// </summary>
    public partial class Plugin
    {
        /// <summary>
        /// The bindings the last load added to the terminal windows, taken off again when the keys
        /// are loaded anew (for example after the editor opened another PKeys file).
        /// </summary>
        private static readonly List<KeyValuePair<UIElement, CommandBinding>> boundCommands = new List<KeyValuePair<UIElement, CommandBinding>>();

        /// <summary>
        /// Builds a routed command, named after the key, for each loaded key that has a keyboard
        /// gesture (keys without one are logged and skipped), and binds the commands to every open
        /// terminal window so that pressing the key runs <see cref="Execute(object, ExecutedRoutedEventArgs)"/>.
        /// </summary>
        private void BuildRoutedCommands()
        {
            foreach (PKey pKey in functionKeys.Values)
            {
                KeyGesture keyGesture = pKey.GetKeyGesture();
                if (keyGesture == null)
                {
                    Tracing.LogVerbose(string.Format(CultureInfo.InvariantCulture, "Failed to load PKey: {0}", pKey.Name));
                    continue;
                }

                PKeysCommands.Add(pKey.Name, new RoutedCommand(pKey.Name, typeof(TEControl), new InputGestureCollection(new InputGesture[] { keyGesture })));
            }

            foreach (KeyValuePair<UIElement, CommandBinding> bound in boundCommands)
            {
                bound.Key.CommandBindings.Remove(bound.Value);
            }

            boundCommands.Clear();
            foreach (ISmartTerminalWindow window in UIHelper.Instance.SmartTerminalWindows)
            {
                BindRoutedCommands(window);
            }
        }

        /// <summary>
        /// Binds the loaded keys' commands to <paramref name="window"/>: the terminal windows open
        /// when the keys load, and each one created later (OnSmartPointWindowCreated).
        /// </summary>
        private void BindRoutedCommands(ISmartTerminalWindow window)
        {
            UIElement element = window as UIElement;
            if (element == null)
            {
                return;
            }

            foreach (RoutedCommand routedCommand in PKeysCommands.Values)
            {
                CommandBinding binding = CreateCommandBinding(routedCommand);
                element.CommandBindings.Add(binding);
                boundCommands.Add(new KeyValuePair<UIElement, CommandBinding>(element, binding));
            }
        }
    }
}
