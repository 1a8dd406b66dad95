using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Fenvato.Common.Controls.AncillaryServices.Behaviors
{
    /// <summary>
    /// Selects the textbox text upon focus
    /// </summary>
    public class TextBoxSelectAllOnFocusBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Determines whether the text inside the textbox selected when textbox received focus or not
        /// </summary>
        public static readonly DependencyProperty SelectAllOnFocusProperty = DependencyProperty.RegisterAttached(
                "SelectAllOnFocus",
                typeof(bool),
                typeof(TextBoxSelectAllOnFocusBehavior),
                new UIPropertyMetadata(false, OnSelectAllOnFocusChanged));

        /// <summary>
        /// Determines whether the textbox needs to ignore mouse down event or not
        /// </summary>
        public static readonly DependencyProperty IgnoreMouseDownProperty = DependencyProperty.RegisterAttached(
                "IgnoreMouseDown",
                typeof(bool),
                typeof(TextBoxSelectAllOnFocusBehavior),
                new UIPropertyMetadata(false, OnIgnoreMouseDownChanged));

        /// <summary>
        /// Reads the SelectAllOnFocus property
        /// </summary>
        /// <param name="textBox">The textbox</param>
        /// <returns>The dependency property value</returns>
        public static bool GetSelectAllOnFocus(TextBox textBox)
        {
            // Both accessors take a TextBox, so XAML can attach these properties only to text
            // boxes.
            return (bool)textBox.GetValue(SelectAllOnFocusProperty);
        }

        /// <summary>
        /// Writes the SelectAllOnFocus value
        /// </summary>
        /// <param name="textBox">The textbox</param>
        /// <param name="value">The dependency property value</param>
        public static void SetSelectAllOnFocus(TextBox textBox, bool value)
        {
            textBox.SetValue(SelectAllOnFocusProperty, value);
        }

        /// <summary>
        /// Reads the IgnoreMouseDown property
        /// </summary>
        /// <param name="textBox">The textbox</param>
        /// <returns>The dependency property value</returns>
        public static bool GetIgnoreMouseDown(TextBox textBox)
        {
            return (bool)textBox.GetValue(IgnoreMouseDownProperty);
        }

        /// <summary>
        /// Writes the IgnoreMouseDown value
        /// </summary>
        /// <param name="textBox">The textbox</param>
        /// <param name="value">The dependency property value</param>
        public static void SetIgnoreMouseDown(TextBox textBox, bool value)
        {
            textBox.SetValue(IgnoreMouseDownProperty, value);
        }

        /// <summary>
        /// Called when [select all on focus changed].
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnSelectAllOnFocusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Non-TextBox targets are ignored.
            TextBox textBox = d as TextBox;
            if ( textBox == null || ! ( e.NewValue is bool ) )
            {
                return;
            }
            // The current IgnoreMouseDown value is read so that both flags decide which handlers
            // are set.
            SetHandlers( textBox, (bool)e.NewValue, GetIgnoreMouseDown( textBox ) );
        }

        /// <summary>
        /// Called when [ignore mouse down changed].
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnIgnoreMouseDownChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = d as TextBox;
            if ( textBox == null || ! ( e.NewValue is bool ) )
            {
                return;
            }
            SetHandlers( textBox, GetSelectAllOnFocus( textBox ), (bool)e.NewValue );
        }

        /// <summary>
        /// Called when [got keyboard focus].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private static void OnGotKeyboardFocus(object sender, RoutedEventArgs e)
        {
            // Selects only when the element that received focus is itself a TextBox.
            TextBox textBox = e.OriginalSource as TextBox;
            if( textBox == null)
            {
                return;
            }
            textBox.SelectAll();            
        }

        /// <summary>
        /// Called when [preview mouse down].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private static void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only the first click on an unfocused box is intercepted. Swallowing it stops the
            // click from placing the caret and undoing SelectAll. Clicks in an already focused box
            // behave normally.
            TextBox textBox = sender as TextBox;
            if ( textBox == null || textBox.IsKeyboardFocusWithin )
            {
                return;
            }
            e.Handled = true;
            textBox.Focus();
        }

        /// <summary>
        /// Sets the handlers.
        /// </summary>
        /// <param name="textBox">The text box.</param>
        /// <param name="selectOnFocus">if set to <c>true</c> [select on focus].</param>
        /// <param name="ignoreMouseDown">if set to <c>true</c> [ignore mouse down].</param>
        private static void SetHandlers(TextBox textBox, bool selectOnFocus, bool ignoreMouseDown)
        {
            if ( selectOnFocus )
            {
                textBox.GotKeyboardFocus -= OnGotKeyboardFocus;
                textBox.PreviewMouseDown -= OnPreviewMouseDown;
                textBox.GotKeyboardFocus += OnGotKeyboardFocus;
                // With IgnoreMouseDown true, clicks are not intercepted, and the click's caret
                // placement can replace the selection.
                if ( ! ignoreMouseDown )
                {
                    textBox.PreviewMouseDown += OnPreviewMouseDown;
                }
            }
            else
            {
                // Removal mirrors the additions. Removing a handler that was never added has no
                // effect.
                textBox.GotKeyboardFocus -= OnGotKeyboardFocus;
                if ( ! ignoreMouseDown )
                {
                    textBox.PreviewMouseDown -= OnPreviewMouseDown;
                }
            }
        }
    }
}
