/*
 * Extends the WPF TextBox with a suggestion list hosted in a popup under the box. Callers fill the
 * entry list through AddItem, checking Contains first if they want no repeated names. Each text
 * change filters that list again. Keys are handled in two places: the box's PreviewKeyDown moves
 * into the list or closes it, and the list's KeyDown picks or cancels. Choose writes the chosen
 * name back while the choosing flag is raised, so the TextChanged this causes does not reopen the
 * list.
 */
namespace Fenvato.Smartpoint.Plugins.CalendarViewer.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    /// <summary>
    /// A text box that offers, in a list under it, the entries whose keywords (name, airport code,
    /// city code, city, country) start with the text typed; picking one (click, or Enter in the
    /// list) puts its display name in the box. Down moves into the list, Escape closes it.
    /// </summary>
    public class AutoCompleteTextBox : TextBox
    {
        /// <summary>
        /// Entries keep the order in which they were added. AddItem accepts duplicates; only
        /// Contains compares display names, ordinally and case-sensitively.
        /// </summary>
        private readonly List<AutoCompleteEntry> entries = new List<AutoCompleteEntry>();

        private readonly ListBox suggestions = new ListBox { MaxHeight = 200 };

        private readonly Popup popup;

        /// <summary>
        /// True only while Choose assigns Text, so that OnTextChanged skips the filtering the
        /// assignment would trigger.
        /// </summary>
        private bool choosing;

        public AutoCompleteTextBox()
        {
            // Because StaysOpen is false, a click outside the popup closes it.
            this.popup = new Popup { Child = this.suggestions, PlacementTarget = this, Placement = PlacementMode.Bottom, StaysOpen = false };
            // Choose acts on whatever item is selected when the button is released; a release with
            // nothing selected does nothing.
            this.suggestions.PreviewMouseLeftButtonUp += (sender, e) => this.Choose();
            this.suggestions.KeyDown += this.Suggestions_KeyDown;
            this.TextChanged += this.OnTextChanged;
            this.PreviewKeyDown += this.OnPreviewKeyDown;
        }

        /// <summary>
        /// Whether an entry with the same display name is already offered.
        /// </summary>
        public bool Contains(AutoCompleteEntry entry)
        {
            return this.entries.Any(e => string.Equals(e.DisplayName, entry.DisplayName, StringComparison.Ordinal));
        }

        public void AddItem(AutoCompleteEntry entry)
        {
            this.entries.Add(entry);
        }

        public void SetFocus()
        {
            this.Focus();
            Keyboard.Focus(this);
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.choosing)
            {
                return;
            }

            string typed = this.Text ?? string.Empty;
            this.suggestions.Items.Clear();
            // With fewer than two characters the list stays empty and the popup closes below.
            // Example: typing "pa" matches an entry with the keyword "Paris", ignoring case; null
            // keywords are skipped.
            if (typed.Length >= 2)
            {
                foreach (AutoCompleteEntry entry in this.entries.Where(en => en.KeywordStrings.Any(k => k != null && k.StartsWith(typed, StringComparison.OrdinalIgnoreCase))))
                {
                    this.suggestions.Items.Add(entry);
                }
            }

            // Keeps the list at least as wide as the box.
            this.suggestions.MinWidth = this.ActualWidth;
            // No matches closes the popup; one or more opens it.
            this.popup.IsOpen = this.suggestions.Items.Count > 0;
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down && this.popup.IsOpen)
            {
                // Down selects the first suggestion and gives the list focus, so
                // Suggestions_KeyDown handles the next keys. While the popup is closed, Down is
                // left to the box.
                this.suggestions.SelectedIndex = 0;
                this.suggestions.Focus();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape && this.popup.IsOpen)
            {
                this.popup.IsOpen = false;
                e.Handled = true;
            }
        }

        private void Suggestions_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                this.Choose();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                this.popup.IsOpen = false;
                // Gives focus back to the box so typing can continue after Escape.
                this.SetFocus();
                e.Handled = true;
            }
        }

        private void Choose()
        {
            var entry = this.suggestions.SelectedItem as AutoCompleteEntry;
            if (entry == null)
            {
                return;
            }

            this.choosing = true;
            this.Text = entry.DisplayName;
            this.choosing = false;
            this.CaretIndex = this.Text.Length;
            this.popup.IsOpen = false;
            this.SetFocus();
        }
    }
}
