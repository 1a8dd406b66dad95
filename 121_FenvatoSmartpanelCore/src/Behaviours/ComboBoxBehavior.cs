/*
 * Watches text typed into a RadComboBox and, once the typed prefix matches exactly one item,
 * selects that item and raises a Tab key-down on the focused element. OnAttached registers
 * ComboBox_TextChanged for TextChanged events that bubble up from the combo's inner TextBox. That
 * handler builds the list of matches, and SetSelectedItem acts only on a single match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interactivity;

using Telerik.Windows.Controls;

namespace Fenvato.Smartpanel.Core.Behaviours
{
    public class ComboBoxBehavior : Behavior<RadComboBox>
    {
        protected override void OnAttached()
        {
            AssociatedObject.AddHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler(ComboBox_TextChanged));
        }

        /// <summary>
        /// Handles the TextChanged event of the ComboBox control to select the only item that starts with the typed text.
        /// </summary>
        /// <param name="sender">The current comboBox</param>
        /// <param name="e">The trigger event properties</param>
        private void ComboBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.OriginalSource != null)
            {
                TextBox source = e.OriginalSource as TextBox;
                if (source != null && this.AssociatedObject != null && this.AssociatedObject.Items != null && !string.IsNullOrEmpty(source.Text))
                {
                    // Each item's ToString() is compared by case-sensitive prefix with the combo's
                    // Text. With items "Madrid", "Malaga" and "Paris", typing "Ma" gives two
                    // matches and selects nothing, while "Mad" gives one.
                    var coincidences = AssociatedObject.Items.OfType<object>().Where(x => x.ToString().StartsWith(this.AssociatedObject.Text));
                    SetSelectedItem(coincidences);
                }
            }
        }

        private void SetSelectedItem(IEnumerable<object> coincidences)
        {
            if (coincidences != null && coincidences.Count() == 1)
            {
                AssociatedObject.SelectedItem = coincidences.First();
                AssociatedObject.Tag = coincidences.First();
                var moveFocusTo = Key.Tab;

                if (Keyboard.FocusedElement != null)
                {
                    var element = Keyboard.FocusedElement as UIElement;
                    if (element != null)
                    {
                        RoutedEvent routedEvent = Keyboard.KeyDownEvent;
                        // The key-down carries Tab with timestamp 0 and bubbles from the focused
                        // element, so KeyDown handlers on it and its ancestors receive it. Nothing
                        // is raised when the focused element is not a UIElement.
                        element.RaiseEvent(new KeyEventArgs(Keyboard.PrimaryDevice, PresentationSource.FromVisual(element), 0, moveFocusTo) { RoutedEvent = routedEvent });
                    }
                }
            }
        }
    }
}
