/*
 * Ties a RadListBox shown inside a RadAutoCompleteBox drop-down popup to that box and to the rail
 * leg being edited. On attach it looks up the hosting Popup and the autocomplete box above it,
 * then subscribes to list, popup and box events. Clicks on list items and the popup closing both
 * copy the chosen station into the box's SelectedItem. Typed search text loads stations from
 * RailStationModelService once three characters are entered. Each new result list widens the
 * list's MinWidth to fit its longest station description, and losing focus with nothing selected
 * can fill in a default departure station.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using System.Windows.Markup;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Fenvato.Smartpanel.Interfaces.Models.Rail;
using Fenvato.Smartpanel.Models.Rail;
using Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Services;
using Fenvato.Smartpoint.Plugins.Smartpanel.Rail.ViewModel;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Behaviors
{
    /// <summary>
    /// The behavior's state is the popup and autocomplete box found at attach time, and every
    /// handler below reads them.
    /// </summary>
    public class AutoCompleteBoxBehaviour : Behavior<RadListBox>
    {
        /// <summary>
        /// Defaults to false; OnLostFocus applies a default station only when this is true.
        /// </summary>
        public static readonly DependencyProperty UseDefaultCityProperty =
        DependencyProperty.Register("UseDefaultCity", typeof(bool), typeof(AutoCompleteBoxBehaviour),
          new FrameworkPropertyMetadata(false));

        public static bool GetUseDefaultCity(DependencyObject dp)
        {
            return (bool)dp.GetValue(UseDefaultCityProperty);
        }

        public static void SetUseDefaultCity(DependencyObject dp, bool value)
        {
            dp.SetValue(UseDefaultCityProperty, value);
        }

        private Popup currentPopup;
        private RadAutoCompleteBox currentAutocompleteBox;
        /// <summary>
        /// Every later handler relies on the lookups done here, and each one is wired only when its
        /// lookup succeeds: with no popup, only CurrentChanged is hooked.
        /// </summary>
        protected override void OnAttached()
        {
            this.AssociatedObject.Items.CurrentChanged += new EventHandler(this.Items_CurrentChanged);
            // ParentOfType is a Telerik tree extension; it locates the Popup that hosts this list.
            this.currentPopup = this.AssociatedObject.ParentOfType<Popup>();

            if (this.currentPopup != null)
            {
                this.currentPopup.Closed += new EventHandler(this.OnPopupClosed);
                // The handler fires for clicks inside this list, including ones already handled by an item.
                this.AssociatedObject.AddHandler(RadListBoxItem.MouseLeftButtonDownEvent, new RoutedEventHandler(this.AssociatedObject_MouseDown), true);
                // The search starts at the popup, not the list, and walks the visual tree upward
                // from there.
                this.currentAutocompleteBox = FindParent<RadAutoCompleteBox>(currentPopup);
                if (this.currentAutocompleteBox != null)
                {
                    this.currentAutocompleteBox.LostFocus += new RoutedEventHandler(OnLostFocus);
                    this.currentAutocompleteBox.SearchTextChanged += new EventHandler(SearchTextChanged);
                }
            }
        }

        /// <summary>
        /// Walks up the visual tree one parent at a time and returns the nearest ancestor of type
        /// T, or null once the root is passed.
        /// </summary>
        private static T FindParent<T>(DependencyObject child) where T : DependencyObject
        {
            var parentObject = VisualTreeHelper.GetParent(child);
            if (parentObject == null)
                return null;

            if (parentObject is T parent)
                return parent;
            else
                return FindParent<T>(parentObject);
        }

        private void AssociatedObject_MouseDown(object sender, RoutedEventArgs e)
        {
            // ContainerFromElement maps the clicked element, which may be a text block deep inside
            // an item template, to the RadListBoxItem that contains it; clicks on empty list space
            // give null.
            var itemUI = this.AssociatedObject.ContainerFromElement(e.OriginalSource as DependencyObject) as RadListBoxItem;
            if (itemUI != null && this.currentAutocompleteBox != null)
            {
                this.currentAutocompleteBox.SelectedItem = itemUI.Content;
            }
        }

        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            // The flag is read from this behavior instance, so it comes from the value set on the
            // behavior in markup.
            var useDefaultCity = GetUseDefaultCity(this);
            if (useDefaultCity && this.currentAutocompleteBox.SelectedItem == null && this.currentAutocompleteBox.DataContext != null)
            {
                var currentLeg = this.currentAutocompleteBox.DataContext as RailLegModel;

                if (currentLeg != null)
                {
                    // The default station depends on the leg's selected carrier code.
                    currentLeg.DepartureStation = RailStationModelService.Instance.GetDefaultStation(currentLeg.SelectedRailCarrierCode);
                }
            }
        }

        private void OnPopupClosed(object sender, EventArgs e)
        {
            // Expects the popup's PlacementTarget to be a RadAutoCompleteBox; the cast throws for
            // any other type.
            RadAutoCompleteBox radAutoCompleteBox = (RadAutoCompleteBox)this.currentPopup.PlacementTarget;
            // Closing with no current item leaves the box's existing selection untouched.
            if (this.AssociatedObject.Items.CurrentItem != null)
            {
                radAutoCompleteBox.SelectedItem = this.AssociatedObject.Items.CurrentItem;
            }
        }

        private void Items_CurrentChanged(object sender, EventArgs e)
        {
            // Only RailStationModel entries count; other item types in the source are ignored when
            // sizing.
            var resultList = ((System.Collections.IEnumerable)this.AssociatedObject.Items.SourceCollection).OfType<RailStationModel>();



            if (this.AssociatedObject.DataContext != null &&
                resultList.Any() )
            {
                
                var currentLeg = this.AssociatedObject.DataContext as RailLegModel;
                // The list can be bound either to a leg directly or to the modifiers view model,
                // which exposes the current leg.
                if (currentLeg == null && this.AssociatedObject.DataContext is RailModifiersViewModel)
                {
                    currentLeg = ((RailModifiersViewModel)this.AssociatedObject.DataContext).CurrentRailLegModel;
                }

                if (currentLeg != null)
                {
                    var descriptions = resultList.Select(s => s.GetStationDescription(currentLeg.CarrierDataCodes)).ToList();

                    var maxLengthFound = descriptions.Max(s => s.Length);
                    // Among descriptions of equal maximum length, the first in list order is
                    // measured.
                    var largestString = descriptions.First(s => s.Length == maxLengthFound);

                    Typeface typeface = new Typeface(this.AssociatedObject.FontFamily.Source);
                    FormattedText formattedText = new FormattedText(largestString,
                      System.Globalization.CultureInfo.CurrentCulture,
                      FlowDirection.LeftToRight, typeface, this.AssociatedObject.FontSize, Brushes.Black);

                    // The width is measured with the list's own font family and size, plus 40
                    // pixels; for example, a description measuring 180 pixels gives a MinWidth of
                    // 220.
                    this.AssociatedObject.MinWidth = formattedText.WidthIncludingTrailingWhitespace + 40;
                }
            }
        }

        private void SearchTextChanged(object sender, EventArgs e)
        {
            if (sender != null)
            {
                var autocompleteBox = sender as RadAutoCompleteBox;
                if (autocompleteBox != null && autocompleteBox.DataContext != null)
                {
                    // A modifiers view model takes precedence; a leg bound directly is used only
                    // when the DataContext is not that view model.
                    var currentLeg = (autocompleteBox.DataContext as RailModifiersViewModel)?.CurrentRailLegModel ?? autocompleteBox.DataContext as RailLegModel;

                    if (currentLeg != null)
                    {
                        // Stations are fetched only at exactly three characters and only while the
                        // current source holds no TravelData.RailStation items; longer text leaves
                        // the source alone, so the filtering behavior narrows the list already
                        // loaded.
                        if (autocompleteBox.SearchText.Length == 3 && !autocompleteBox.ItemsSource.OfType<TravelData.RailStation>().Any())
                        {
                            var carrierDataCodes = currentLeg.CarrierDataCodes;
                            // Both the carrier list and the selected carrier are mapped through
                            // GetRealCarrierCode before the service lookup.
                            carrierDataCodes = carrierDataCodes.Select(vc=>currentLeg.GetRealCarrierCode(vc)).ToList();
                            var selectedCarrier = currentLeg.GetRealCarrierCode(currentLeg.SelectedRailCarrierCode);
                            autocompleteBox.ItemsSource = RailStationModelService.Instance.GetRailStationModels(autocompleteBox.SearchText, carrierDataCodes, selectedCarrier);
                        }
                        else if (autocompleteBox.SearchText.Length < 3)
                        {
                            // Below three characters the source is replaced by an empty set and
                            // the selection is cleared, so removing a character from a
                            // three-character search empties the drop-down.
                            autocompleteBox.ItemsSource = new System.Collections.Generic.HashSet<IRailStationModel>();
                            autocompleteBox.SelectedItem = null;
                        }
                    }
                }
            }
        }
    }
}
