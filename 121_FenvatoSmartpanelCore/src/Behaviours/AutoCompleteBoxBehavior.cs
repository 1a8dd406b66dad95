/*
 * Adds keyboard, mouse and sizing handling to the suggestion list of a Telerik RadAutoCompleteBox.
 * On attach it finds the enclosing Popup and the autocomplete box above it. A click in the list
 * sets the box's SelectedItem, and closing the popup copies the list's current item into it. Key
 * releases move the highlight into the list, or tab onward when a single exact code match remains.
 * Losing focus can select a default city taken from the host connection settings. The
 * FurtherFeatures string, split on '|', switches these last two features, and every change of the
 * list's current item widens the list to fit its longest entry.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Fenvato.Smartpanel.Core.Helpers;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpanel.Models.Air;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData;

namespace Fenvato.Smartpanel.Core.Behaviours
{
    public class AutoCompleteBoxBehavior : Behavior<RadListBox>
    {
        #region Private Fields

        /// <summary>
        /// Holds '|'-separated flags: position 0 enables the default city on focus loss and
        /// position 1 enables auto-tab. Example: "true|false" turns on only the default city; the
        /// empty default gives false for both because Convert.ToBoolean rejects an empty string.
        /// </summary>
        public static readonly DependencyProperty FurtherFeaturesProperty =
            DependencyProperty.Register("FurtherFeatures", typeof(string), typeof(AutoCompleteBoxBehavior), new FrameworkPropertyMetadata(string.Empty));

        private Popup currentPopup;
        private RadAutoCompleteBox currentAutocompleteBox;

        #endregion Private Fields

        #region Public Methods

        public static string GetFurtherFeatures(DependencyObject dp)
        {
            return (string)dp.GetValue(FurtherFeaturesProperty);
        }

        public static void SetFurtherFeatures(DependencyObject dp, string value)
        {
            dp.SetValue(FurtherFeaturesProperty, value);
        }

        protected override void OnAttached()
        {
            AssociatedObject.Items.CurrentChanged += new EventHandler(Items_CurrentChanged);
            // ParentOfType walks up from the list. When no Popup is found, only the current-item
            // sizing handler is attached.
            currentPopup = AssociatedObject.ParentOfType<Popup>();
            if (currentPopup != null)
            {
                this.currentPopup.Closed += new EventHandler(this.OnPopupClosed);

                // Handled on the list itself, including mouse-downs already marked handled by the
                // items. The container lookup below maps the source to its list item.
                AssociatedObject.AddHandler(
                    UIElement.MouseLeftButtonDownEvent,
                    new RoutedEventHandler(AssociatedObject_MouseDown),
                    true);

                // LostFocus and KeyUp are hooked only when the popup sits inside a
                // RadAutoCompleteBox; their handlers and the mouse handler all use
                // currentAutocompleteBox.
                currentAutocompleteBox = currentPopup.ParentOfType<RadAutoCompleteBox>();
                if (currentAutocompleteBox != null)
                {
                    currentAutocompleteBox.LostFocus += new RoutedEventHandler(OnLostFocus);
                    currentAutocompleteBox.KeyUp += new KeyEventHandler(OnKeyUp);
                }
            }
        }

        protected override void OnDetaching()
        {
            AssociatedObject.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new RoutedEventHandler(AssociatedObject_MouseDown));
            base.OnDetaching();
        }

        private bool GetUseDefaultCity(DependencyObject dp)
        {
            // Reads the property from this behaviour, not from the passed object. Text without '|'
            // still splits into one element, so features[0] exists; a non-boolean segment such as
            // "yes" throws FormatException and counts as false.
            string[] features = GetFurtherFeatures(this).Split(new char[] { '|' });
            try
            {
                return features.Any() ? Convert.ToBoolean(features[0]) : false;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        private bool GetAutoTab(DependencyObject dp)
        {
            string[] features = GetFurtherFeatures(this).Split(new char[] { '|' });
            try
            {
                // Needs at least two segments, so "true" on its own leaves auto-tab off.
                return (features.Any() && features.Count() >= 2) ? Convert.ToBoolean(features[1]) : false;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        private void AssociatedObject_MouseDown(object sender, RoutedEventArgs e)
        {
            // ContainerFromElement maps the clicked visual, such as text inside an item, up to its
            // RadListBoxItem; a click outside any item gives null and is ignored.
            var element = AssociatedObject.ContainerFromElement(e.OriginalSource as DependencyObject) as RadListBoxItem;

            if (element != null)
            {
                this.currentAutocompleteBox.SelectedItem = element.Content;
            }
        }

        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            // Runs only when the flag is on and nothing is selected. The first location whose code
            // equals the default city, ignoring case, becomes the selection; with no match
            // FirstOrDefault gives null and the selection stays empty.
            if (GetUseDefaultCity(this) && currentAutocompleteBox.SelectedItem == null)
            {
                this.currentAutocompleteBox.SelectedItem = (from y in currentAutocompleteBox.ItemsSource.OfType<IataLocation>()
                                                            where y.Code.Equals(GetDefaultCityFromPcc(), StringComparison.InvariantCultureIgnoreCase)
                                                            select y).FirstOrDefault();
            }
        }

        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (CommonHelper.IsSpecialKey(e.Key))
            {
                return;
            }

            var elements = currentAutocompleteBox.FilteredItems.OfType<IataLocation>().ToList();

            // FilteredItems reflects the text typed so far, and sending Down while the list has no
            // selection moves the highlight onto the first suggestion.
            if (elements.Any() && AssociatedObject.SelectedItem == null)
            {
                CommonHelper.SendKey(Key.Down, this.currentAutocompleteBox);
            }

            // Compares against SearchText with case-sensitive equality. Example: typing ABC with
            // one suggestion coded ABC sends Tab when auto-tab is on; typing abc does not.
            if (elements.Count == 1 && elements.First().Code == this.currentAutocompleteBox.SearchText)
            {
                if (GetAutoTab(this))
                {
                    CommonHelper.SendKey(Key.Tab, this.currentAutocompleteBox);
                }
            }
        }

        private void OnPopupClosed(object sender, EventArgs e)
        {
            // The cast requires the popup to be placed on a RadAutoCompleteBox.
            var autoCompleteBox = (RadAutoCompleteBox)this.currentPopup.PlacementTarget;
            if (AssociatedObject.Items.CurrentItem != null)
            {
                autoCompleteBox.SelectedItem = AssociatedObject.Items.CurrentItem;
            }
        }

        /// <summary>
        /// Each location is rendered as NAME (CODE) - COUNTRY in upper case. The first string with
        /// the most characters is measured in the list's font family and size, and MinWidth becomes
        /// that width plus 40. Example: a measured width of 210 gives a MinWidth of 250.
        /// </summary>
        private void Items_CurrentChanged(object sender, EventArgs e)
        {
            var listItemIataLoc = AssociatedObject.Items.SourceCollection.OfType<IataLocation>();

            if (listItemIataLoc.Any())
            {
                var text = listItemIataLoc.Select(s => string.Format("{0} ({1}) - {2}", s.Name, s.Code, s.CountryName).ToUpper()).ToList();
                var maxLengthFound = text.Max(s => s.Length);
                var longerText = text.First(s => s.Length == maxLengthFound);

                var typeface = new Typeface(AssociatedObject.FontFamily.Source);
                var ft = new FormattedText(longerText, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, AssociatedObject.FontSize, Brushes.Black);
                AssociatedObject.MinWidth = ft.WidthIncludingTrailingWhitespace + 40;
            }
        }

        private string GetDefaultCityFromPcc()
        {
            Connection connection = UIHelper.Instance.CurrentTEControl.Connection;
            // Uses TimeCity from AAAandAATInformation when that object exists, else the code of
            // DefaultAvailabilityOriginCity. A null result becomes empty, which then matches only
            // locations whose code is empty.
            string pccCity = (connection.HostUserSettings.CurrentAgencyInformation.AAAandAATInformation != null) ? connection.HostUserSettings.CurrentAgencyInformation.AAAandAATInformation.TimeCity : connection.HostUserSettings.DefaultAvailabilityOriginCity.Code;

            pccCity = pccCity ?? string.Empty;

            return pccCity;
        }

        #endregion Public Methods
    }
}
