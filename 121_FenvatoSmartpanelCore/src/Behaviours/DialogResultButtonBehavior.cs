/*
 * Gives a Button an attached DialogResult value that becomes the DialogResult of the window
 * containing the button when it is clicked, after which that window is closed. Setting the
 * property wires the static Click handler, and the handler reads the property at click time, so
 * later changes to the value take effect without rewiring.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Fenvato.Smartpanel.Core.Behaviours
{
    public class DialogResultButtonBehavior : Behavior<Button>
    {
        public static readonly DependencyProperty DialogResultProperty =
            DependencyProperty.RegisterAttached("DialogResult", typeof(bool?), typeof(DialogResultButtonBehavior),
                new UIPropertyMetadata(DialogResultChanged));

        public static bool? GetDialogResult(DependencyObject obj)
        {
            return (bool?)obj.GetValue(DialogResultProperty);
        }

        public static void SetDialogResult(DependencyObject obj, bool? value)
        {
            obj.SetValue(DialogResultProperty, value);
        }

        private static void DialogResultChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d != null)
            {
                var dialogResultButton = d as Button;
                if (dialogResultButton != null)
                {
                    // A single Click handler is kept on the button; it reads the current value when
                    // clicked.
                    dialogResultButton.Click -= DialogResultButtonClick;
                    dialogResultButton.Click += DialogResultButtonClick;
                }
                else throw new InvalidOperationException(
                "DialogResultButtonBehavior.DialogResult is valid only on Button controls.");
            }
        }

        private static void DialogResultButtonClick(object sender, RoutedEventArgs e2)
        {
            var dialogResultButton = (Button)sender;
            var window = Window.GetWindow(dialogResultButton);
            // A button that is not hosted in a Window does nothing when clicked.
            if (window != null)
            {
                window.DialogResult = GetDialogResult(dialogResultButton);
                window.Close();
            }
        }
    }
}
