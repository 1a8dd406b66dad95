using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Fenvato.Controls.Extensions
{
    public static class InputElementExtensions
    {
        /// <summary>
        /// Collapses a selection the user did not make on purpose before a key is handled, so
        /// the key does not replace it: the caret goes to the start of the selection for keys
        /// that move back (Left, Up, Home), else to its end (or its start, without
        /// <paramref name="caretToSelectionEnd"/>). Keys with Ctrl, and moving keys with Shift
        /// (which extend the selection), leave it as it is.
        /// </summary>
        public static void DeselectTextOnInput(this TextBox textBox, Key key, bool isControlPressed, bool isShiftPressed, bool caretToSelectionEnd)
        {
            if (textBox.SelectionLength == 0 || isControlPressed)
            {
                return;
            }

            bool movesBack = key == Key.Left || key == Key.Up || key == Key.Home;
            bool movesForward = key == Key.Right || key == Key.Down || key == Key.End;
            if (isShiftPressed && (movesBack || movesForward))
            {
                return;
            }

            int caret = movesBack || !caretToSelectionEnd
                ? textBox.SelectionStart
                : textBox.SelectionStart + textBox.SelectionLength;
            textBox.Select(caret, 0);
        }

        /// <summary>Moves the keyboard focus to the first element inside that takes typed text.</summary>
        public static void FocusFirstAllowingInputElement(this DependencyObject parent)
        {
            UIElement target = parent?.GetChildrenOfType<UIElement>()
                .FirstOrDefault(element => element.IsVisible && element.IsEnabled && element.Focusable && AllowsInput(element));
            if (target != null)
            {
                target.Focus();
                Keyboard.Focus(target);
            }
        }

        internal static bool AllowsInput(object element)
        {
            if (element is TextBoxBase textBox)
            {
                return !textBox.IsReadOnly;
            }

            if (element is ComboBox comboBox)
            {
                return comboBox.IsEditable && !comboBox.IsReadOnly;
            }

            return element is PasswordBox;
        }
    }
}
