using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Fenvato.Controls.Extensions
{
    /// <summary>
    /// What the element that has the keyboard focus does with the keyboard.
    /// </summary>
    public static class KeyboardFocusExtension
    {
        /// <summary>True when the focused element shows its own caret (a text or password box).</summary>
        public static bool GetIfFocusedElementTakesCaret()
        {
            object focused = Keyboard.FocusedElement;
            if (focused is TextBoxBase textBox)
            {
                return !textBox.IsReadOnly || textBox.IsReadOnlyCaretVisible;
            }

            return focused is PasswordBox;
        }

        /// <summary>True when the focused element takes typed text (an editable text, password or combo box).</summary>
        public static bool GetIfFocusedElementAllowsInput()
        {
            return InputElementExtensions.AllowsInput(Keyboard.FocusedElement);
        }
    }
}
