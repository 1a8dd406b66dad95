/*
 * Keeps a carrier text box in step with the CarrierConnection value of the IAirLegModel in its
 * DataContext. On focus the box shows the stored connection if there is one; otherwise it reloads
 * its bound text. On focus loss, in availability mode without the include/exclude column, text
 * that fits the carrier pattern is stored as the connection. In every other case the connection is
 * cleared and the typed text is pushed to the binding source. Two bool dependency properties, set
 * from XAML, choose between these paths.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interactivity;
using Fenvato.Smartpanel.Interfaces.Models.Air;

namespace Fenvato.Smartpanel.Core.Behaviours
{
    public class CarrierTextBoxBehavior : Behavior<TextBox>
    {
        #region DependencyPropertyDeclaration and Instantiations
        /// <summary>
        /// Both properties default to false, so without XAML settings focus loss always clears
        /// CarrierConnection.
        /// </summary>
        public static readonly DependencyProperty IsIncludeExcludeColumnVisibleProperty = DependencyProperty.Register("IsIncludeExcludeColumnVisible", typeof(bool), typeof(CarrierTextBoxBehavior), new FrameworkPropertyMetadata(false, IsIncludeExcludeColumnVisibleChanged));
        public static readonly DependencyProperty IsAvailabilityModeProperty = DependencyProperty.Register("IsAvailabilityMode", typeof(bool), typeof(CarrierTextBoxBehavior), new FrameworkPropertyMetadata(false, IsAvailabilityModePropertyChanged));

        /// <summary>
        /// Is it being used for Add Flight, so includeexclude is present
        /// </summary>
        public bool IsIncludeExcludeColumnVisible
        {
            get
            {
                return (bool)GetValue(IsIncludeExcludeColumnVisibleProperty);
            }
            set
            {
                SetValue(IsIncludeExcludeColumnVisibleProperty, value);
            }
        }

        /// <summary>
        /// Is it being used in availability mode with flights available
        /// </summary>
        public bool IsAvailabilityMode
        {
            get
            {
                return (bool)GetValue(IsAvailabilityModeProperty);
            }
            set
            {
                SetValue(IsAvailabilityModeProperty, value);
            }
        }
        #endregion

        protected override void OnAttached()
        {
            AssociatedObject.GotFocus += OnGotFocus;
            AssociatedObject.LostFocus += OnLostFocus;
        }

        /// <summary>
        /// Change callback: parses the new value's text as a bool and writes it back to the same
        /// property on the behaviour. Objects that are not a CarrierTextBoxBehavior, or values that
        /// do not parse, are ignored.
        /// </summary>
        private static void IsIncludeExcludeColumnVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var carrierTextBoxBehavior = d as CarrierTextBoxBehavior;

            if (carrierTextBoxBehavior != null && bool.TryParse(e.NewValue.ToString(), out bool result))
            {
                carrierTextBoxBehavior.IsIncludeExcludeColumnVisible = result;
            }
        }

        private static void IsAvailabilityModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var carrierTextBoxBehavior = d as CarrierTextBoxBehavior;

            if (carrierTextBoxBehavior != null && bool.TryParse(e.NewValue.ToString(), out bool result))
            {
                carrierTextBoxBehavior.IsAvailabilityMode = result;
            }
        }

        private void OnGotFocus(object sender, RoutedEventArgs e)
        {
            var textbox = sender as TextBox;
            // Nothing happens when the sender is not a TextBox or has no DataContext.
            if (textbox != null && textbox.DataContext != null)
            {
                var airLeg = textbox.DataContext as IAirLegModel;

                // A non-empty stored connection takes priority over the bound value; otherwise
                // UpdateTarget rereads the text from the binding source.
                if (airLeg != null && !string.IsNullOrEmpty(airLeg.CarrierConnection))
                {
                    textbox.Text = airLeg.CarrierConnection;
                }
                else
                {
                    BindingExpression bindingExpression = textbox.GetBindingExpression(TextBox.TextProperty);
                    if (bindingExpression != null)
                    {
                        bindingExpression.UpdateTarget();
                    }
                }
            }
        }

        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            var textbox = sender as TextBox;
            if (textbox != null && textbox.DataContext != null)
            {
                var airLeg = textbox.DataContext as IAirLegModel;
                // Two upper-case letters, optionally preceded in this order by *, /, + and @.
                // Example: "AB", "*AB" and "/+AB" match; "ab", "ABC" and "+*AB" do not.
                var validationString = "^(\\*?\\/?\\+?\\@?[A-Z]{2})$";

                if (airLeg != null)
                {
                    // If being used for a availability updation and not multi selection, update the value in the model
                    if (IsAvailabilityMode && !IsIncludeExcludeColumnVisible && Regex.IsMatch(textbox.Text, validationString))
                    {
                        // The connection is stored only on this path, and OnGotFocus shows it
                        // again on the next focus.
                        airLeg.CarrierConnection = textbox.Text;
                    }
                    else
                    {
                        // Clearing the connection makes the next focus fall back to the bound
                        // text; UpdateSource then writes the typed text into the bound property
                        // right away.
                        airLeg.CarrierConnection = string.Empty;
                        BindingExpression bindingExpression = textbox.GetBindingExpression(TextBox.TextProperty);
                        if (bindingExpression != null)
                        {
                            bindingExpression.UpdateSource();
                        }
                    }
                }
            }
        }
    }
}
