/*
 * Defines an IsPrimaryButton attached property for buttons. When it becomes true on a Button, the
 * change callback replaces the button's Style with the application resource keyed
 * "PrimaryButtonStyle". Setting it back to false leaves the current style in place, and nothing
 * happens on non-Button targets or when no Application is running.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Fenvato.Smartpanel.Core.Behaviours
{
    public class CommandButtonBehavior : Behavior<Button>
    {
        #region Attached Properties

        public static readonly DependencyProperty IsPrimaryButtonProperty =
            DependencyProperty.RegisterAttached("IsPrimaryButton", typeof(bool), typeof(CommandButtonBehavior), new FrameworkPropertyMetadata(OnIsPrimaryChanged));

        #endregion

        [AttachedPropertyBrowsableForType(typeof(Button))]
        public static bool GetIsPrimaryButton(Button currentButton)
        {
            return (bool)currentButton.GetValue(IsPrimaryButtonProperty);
        }

        public static void SetIsPrimaryButton(Button currentButton, bool value)
        {
            currentButton.SetValue(IsPrimaryButtonProperty, value);
        }

        #region AttachedProperty Callback logic

        private static void OnIsPrimaryChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var buttonPrimary = dependencyObject as Button;
            bool newValue;
            // The new value is parsed from its text form, so any value that does not read as true
            // counts as false.
            bool.TryParse(e.NewValue.ToString(), out newValue);
            if (buttonPrimary != null && Application.Current != null && Application.Current.Resources != null && newValue)
            {
                buttonPrimary.Style = (Style)Application.Current.Resources["PrimaryButtonStyle"];
            }
        }

        #endregion
    }
}
