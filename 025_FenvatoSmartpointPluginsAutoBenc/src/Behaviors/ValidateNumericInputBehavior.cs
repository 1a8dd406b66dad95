using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.Behaviors
{
    /// <summary>
    /// Restricts a TextBox to numeric entry in two layers: key filtering in PreviewKeyDown, then a
    /// parse check against TargetType in PreviewTextInput.
    /// </summary>
    public class ValidateNumericInputBehavior : Behavior<System.Windows.Controls.TextBox>
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the type of the target.
        /// </summary>
        /// <value>The type of the target.</value>
        public Type TargetType { get; set; }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Hooks up the associated object events
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.Unloaded += ue_Unloaded;
            AssociatedObject.PreviewKeyDown += ue_PreviewKeyDown;
            // PreviewTextInput stays subscribed after Unloaded, so the TargetType parse check
            // keeps running if the box is shown again.
            AssociatedObject.PreviewTextInput += ue_PreviewTextInput;
        }

        /// <summary>
        /// Covers up the events.
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.Unloaded -= ue_Unloaded;
            AssociatedObject.PreviewKeyDown -= ue_PreviewKeyDown;
        }

        /// <summary>
        /// validates whether the number is proper value or not.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="T:System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        void ue_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // With no TargetType set, only the key filter applies and any composed text is
            // accepted.
            if (TargetType != null)
            {
                try
                {
                    // Parses the text as it would read after insertion at the caret; a failed
                    // conversion cancels the input. Selected text is not removed first, so
                    // replacing a selection is judged against the whole old text.
                    System.Convert.ChangeType(
                        AssociatedObject.Text.Insert(AssociatedObject.CaretIndex, e.Text), TargetType);
                }
                catch (Exception)
                {
                    // Any conversion failure, including overflow past the target type's range,
                    // blocks the character.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Uns the associates the handlers.
        /// </summary>
        private void ue_Unloaded(object sender, RoutedEventArgs e)
        {
            var element = sender as FrameworkElement;

            if (element != null)
            {
                element.Unloaded -= ue_Unloaded;
                element.PreviewKeyDown -= ue_PreviewKeyDown;
            }
        }

        /// <summary>
        /// validates whether it is a proper number or not.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="T:System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void ue_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var textBox = AssociatedObject;

            // If a digital decimal point already exists in the string, handle the keystroke.
            // If user is trying to enter a period and a period already exists, handle the keystroke.
            // If user is trying to enter a comma and a comma already exists, handle the keystroke.
            if (((e.Key == Key.OemPeriod) && ((TextBox)sender).Text.Contains(".")) ||
                ((e.Key == Key.OemComma) && ((TextBox)sender).Text.Contains(",")))
            {
                // Only one of each separator is allowed; a period and a comma together are still
                // let through here and left to the parse check.
                e.Handled = true;
            }

            // Handle the space key without considering what is alreay there.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }

            // If the key pressed is not a digit, not backspace or delete, not
            // a navigation key, and not an allowed key, handle the keystroke.
            if (!IsKeyADigit(e.Key) && !IsKeyAllowedChar(e.Key) && (e.Key != Key.Delete) &&
                (e.Key != Key.Back) && !IsNavigationKey(e.Key) && !IsControlKey(e.Key))
            {
                e.Handled = true;
            }

            if ((e.Key == Key.Back) || (e.Key == Key.Delete))
            {
                // Deleting when everything is selected clears to null rather than an empty string,
                // and handling the key stops the default deletion.
                if (textBox.SelectedText.Length == textBox.Text.Length)
                {
                    textBox.Text = null;
                    e.Handled = true;
                    return;
                }

                // Deleting the last remaining character also clears to null, so an emptied box
                // never holds a stray value.
                if (textBox.Text.Length == 1)
                {
                    textBox.Text = null;
                    e.Handled = true;
                    return;
                }
            }
            else if (IsKeyADigit(e.Key) || IsKeyAllowedChar(e.Key))
            {
                // Typing over a full selection starts fresh; minus and separator keys are written
                // directly because a lone "-" or separator would fail the parse check.
                if (textBox.SelectedText.Length == textBox.Text.Length)
                {
                    textBox.Text = null;
                    if ((e.Key == Key.OemMinus) || (e.Key == Key.Subtract))
                    {
                        textBox.Text = "-";
                        textBox.SelectionStart = 1;
                        e.Handled = true;
                        return;
                    }

                    if ((e.Key == Key.OemPeriod) || (e.Key == Key.OemComma) || (e.Key == Key.Decimal))
                    {
                        // Whichever separator key was pressed, the current culture's decimal
                        // separator is inserted, e.g. "," under a culture that uses a comma.
                        textBox.Text = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                        textBox.SelectionStart = 1;
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether [is control key] [the specified key].
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns><c>true</c> if [is control key] [the specified key]; otherwise, <c>false</c>.</returns>
        private bool IsControlKey(Key key)
        {
            return (key == Key.LeftCtrl) || (key == Key.RightCtrl)
                   || (key == Key.RightAlt) || (key == Key.LeftAlt)
                   || (key == Key.RightShift) || (key == Key.LeftShift);
        }

        /// <summary>
        /// Determines whether [is navigation key] [the specified key].
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns><c>true</c> if [is navigation key] [the specified key]; otherwise, <c>false</c>.</returns>
        private bool IsNavigationKey(Key key)
        {
            // The function keys are not listed, so they are handled (blocked) in this box.
            return (key == Key.Left) || (key == Key.Right) || (key == Key.Return) || (key == Key.Down) || (key == Key.Up)
                   || (key == Key.Tab) || (key == Key.Home) || (key == Key.End);
        }

        #endregion Private Methods

        #region Helpers

        /// <summary>
        /// Determines whether the specified key is digit.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns><c>true</c> if the specified key is digit; otherwise, <c>false</c>.</returns>
        public static bool IsKeyADigit(Key key)
        {
            // Relies on D0..D9 and NumPad0..NumPad9 being contiguous in the Key enum. Shifted
            // digit keys such as '!' still pass here.
            return (((key >= Key.D0) && (key <= Key.D9)) || ((key >= Key.NumPad0) && (key <= Key.NumPad9)));
        }

        /// <summary>
        /// Determines whether [is key allowed char] [the specified key].
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns><c>true</c> if [is key allowed char] [the specified key]; otherwise, <c>false</c>.</returns>
        public static bool IsKeyAllowedChar(Key key)
        {
            return (key == Key.OemPeriod) || (key == Key.OemMinus) || (key == Key.Subtract) || (key == Key.OemComma) ||
                   (key == Key.Decimal);
        }

        #endregion Helpers
    }
}
