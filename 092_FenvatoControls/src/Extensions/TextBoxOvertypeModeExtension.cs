using System.Reflection;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Fenvato.Controls.Extensions
{
    /// <summary>
    /// The overtype mode of a text box (typed text replaces the text after the caret, as the
    /// Insert key switches it). The mode is kept on the text box and also handed to the WPF text
    /// editor inside it, so the text box itself types over.
    /// </summary>
    public static class TextBoxOvertypeModeExtension
    {
        private static readonly DependencyProperty OvertypeModeProperty = DependencyProperty.RegisterAttached(
            "OvertypeMode",
            typeof(bool),
            typeof(TextBoxOvertypeModeExtension),
            new PropertyMetadata(false));

        private static readonly PropertyInfo TextEditorProperty =
            typeof(TextBoxBase).GetProperty("TextEditor", BindingFlags.Instance | BindingFlags.NonPublic);

        public static bool GetOvertypeMode(this TextBoxBase textBox)
        {
            return (bool)textBox.GetValue(OvertypeModeProperty);
        }

        public static void SetOvertypeMode(this TextBoxBase textBox, bool overtypeMode)
        {
            textBox.SetValue(OvertypeModeProperty, overtypeMode);

            object editor = TextEditorProperty?.GetValue(textBox, null);
            editor?.GetType()
                .GetProperty("_OvertypeMode", BindingFlags.Instance | BindingFlags.NonPublic)
                ?.SetValue(editor, overtypeMode, null);
        }
    }
}
