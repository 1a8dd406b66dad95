/*
 * Code-behind for an address search with one main search box and from/to boxes that share one
 * autocomplete popup. Up and Down in any of the boxes move through the popup's items by index,
 * wrapping at either end, and show the item's text in the box as a hint. Enter, a click or Enter
 * on an item raises ItemSelected with a MapPlaceItem, except that Enter in the main box raises
 * EnterPressed instead. The shared index is reset to -1 whenever the popup opens, its items change
 * or a box loses keyboard focus.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Fenvato.Core.Domain.Map;
using Fenvato.Controls.Extensions;


namespace Fenvato.Controls.Controls
{
    /// <summary>
    /// Interaction logic for MapSearchControl.xaml
    /// </summary>
    public partial class MapSearchControl : UserControl
    {
        public event EventHandler<MapPlaceItem> ItemSelected;
        public event RoutedEventHandler EnterPressed;

        /// <summary>
        /// -1 means no item is highlighted yet, so the first Down lands on 0 and the first Up wraps
        /// to the last item.
        /// </summary>
        private int lastFocusedAutocompleteItemIndex = -1;

        public MapSearchControl()
        {
            InitializeComponent();

            // The main box and the from/to boxes differ only in Enter: the main box raises
            // EnterPressed, while the from/to boxes pick an autocomplete item.
            MapSearchAddressTextBox.PreviewKeyDown += OnAddressTextBoxKeyDown;
            MapFromAddressTextBox.PreviewKeyDown += OnAddressFromToTextBoxKeyDown;
            MapToAddressTextBox.PreviewKeyDown += OnAddressFromToTextBoxKeyDown;

            MapSearchAddressTextBox.LostKeyboardFocus += OnAddressTextBoxLostFocus;
            MapFromAddressTextBox.LostKeyboardFocus += OnAddressTextBoxLostFocus;
            MapToAddressTextBox.LostKeyboardFocus += OnAddressTextBoxLostFocus;

            // Containers are looked up by index, so a changed item list makes the old index
            // meaningless and it starts over.
            SearchPlacesAutocompleteItemsControl.ItemContainerGenerator.ItemsChanged += AutocompleteItemsChanged;
            AutocompletePopup.Opened += AutocompletePopupOnOpened;
        }

        private void AutocompletePopupOnOpened(object sender, EventArgs eventArgs)
        {
            ResetLastFocusedAutocompleteItemIndex();
        }

        private void OnAddressTextBoxLostFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            AutocompletePopup.IsOpen = false;
            ResetLastFocusedAutocompleteItemIndex();
        }

        private void AutocompleteItemsChanged(object sender, ItemsChangedEventArgs itemsChangedEventArgs)
        {
            ResetLastFocusedAutocompleteItemIndex();
        }

        private void ResetLastFocusedAutocompleteItemIndex()
        {
            lastFocusedAutocompleteItemIndex = -1;
        }

        private void OnAddressTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                // Enter is left unhandled here, so the text box still sees the key after
                // EnterPressed is raised.
                case Key.Return:
                    OnEnterPressed(new RoutedEventArgs());
                    return;
                case Key.Up:
                case Key.Down:
                    FocusAutocomplete(sender, e);
                    break;
            }
        }

        private void OnAddressFromToTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Return:
                    SelectFirstAutocompleteItem(sender);
                    break;
                case Key.Up:
                case Key.Down:
                    FocusAutocomplete(sender, e);
                    break;
            }
        }

        private void AutocompleteItem_OnClick(object sender, MouseButtonEventArgs e)
        {
            SelectAutocompleteItem(sender);
        }

        private void OnEnterPressed(RoutedEventArgs e)
        {
            EnterPressed?.Invoke(this, e);
        }

        /// <summary>
        /// If the typed text is empty or matches no item's text, the first item's container is
        /// selected. A matching text, as left by arrow navigation, is sent as a new MapPlaceItem
        /// with a null second argument. If item 0 has no generated container, its Key is null and
        /// SelectAutocompleteItem raises nothing. The caret is moved to the end afterwards.
        /// </summary>
        private void SelectFirstAutocompleteItem(object sender)
        {
            if (SearchPlacesAutocompleteItemsControl.Items.Count == 0)
            {
                return;
            }

            var searchBox = sender as SmartSelectionTextBox;
            if (string.IsNullOrEmpty(searchBox.Text) || !IsAutocompleteText(searchBox.Text))
            {
                var firstAutocompleteItem = GetAutocompleteItem(0);
                SelectAutocompleteItem(firstAutocompleteItem.Key);
            }
            else
            {
                ItemSelected?.Invoke(this, new MapPlaceItem(searchBox.Text, null));
            }

            var textBox = sender as TextBox;
            if (textBox != null)
            {
                textBox.CaretIndex = textBox.Text.Length;
            }
        }

        private void SelectLink(object sender, RoutedEventArgs e)
        {
            (sender as TextBox)?.SelectAll();
        }

        /// <summary>
        /// Allow only keyboard selection of the text.
        /// </summary>
        private void SelectivelyIgnoreMouseButton(object sender, MouseButtonEventArgs e)
        {
            var textBox = sender as TextBox;
            // If the text box is not yet focused, give it the focus and
            // stop further processing of this click event.
            if (textBox != null && !textBox.IsKeyboardFocusWithin)
            {
                e.Handled = true;
                textBox.Focus();
            }
        }

        /// <summary>
        /// Does nothing unless the popup is open. Example with 4 items: index 3 plus Down gives 4,
        /// which is above 3, so it wraps to 0, and index 0 plus Up gives -1, which wraps to 3. The
        /// key is marked handled only when a container was found, so otherwise the text box still
        /// moves its caret.
        /// </summary>
        private void FocusAutocomplete(object sender, KeyEventArgs e)
        {
            var textBox = sender as SmartSelectionTextBox;

            if (AutocompletePopup.IsOpen)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        lastFocusedAutocompleteItemIndex--;
                        if (lastFocusedAutocompleteItemIndex < 0)
                        {
                            lastFocusedAutocompleteItemIndex = (SearchPlacesAutocompleteItemsControl.Items.Count - 1);
                        }
                        break;
                    case Key.Down:
                        lastFocusedAutocompleteItemIndex++;
                        if (lastFocusedAutocompleteItemIndex > SearchPlacesAutocompleteItemsControl.Items.Count - 1)
                        {
                            lastFocusedAutocompleteItemIndex = 0;
                        }
                        break;
                    default:
                        return;
                }

                var item = GetAutocompleteItem(lastFocusedAutocompleteItemIndex);
                if (item.Key != null && textBox != null)
                {
                    // SetTextHint replaces the text without raising TextChanged, so the hint is
                    // not treated as typing.
                    textBox.SetTextHint((item.Value));
                    FocusManager.SetFocusedElement(textBox, item.Key);
                    e.Handled = true;
                }
            }
        }

        private void AutocompleteItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                SelectAutocompleteItem(sender);
            }
        }

        /// <summary>
        /// A null sender, a DataContext that is not a MapPlaceItem, or a blank Address all end here
        /// without raising ItemSelected.
        /// </summary>
        private void SelectAutocompleteItem(object sender)
        {
            var item = (sender as FrameworkElement)?.DataContext as MapPlaceItem;
            if (string.IsNullOrWhiteSpace(item?.Address))
            {
                return;
            }

            ItemSelected?.Invoke(this, item);
        }

        /// <summary>
        /// Key is the element named AutocompletePlaceGrid inside the container at index, or null if
        /// that container is not generated. Value is that element's DataContext turned to a string,
        /// the same text shown as the hint.
        /// </summary>
        private KeyValuePair<FrameworkElement, string> GetAutocompleteItem(int index)
        {
            var autocompleteItemPresenter = SearchPlacesAutocompleteItemsControl.ItemContainerGenerator.ContainerFromIndex(index) as ContentPresenter;
            var item = autocompleteItemPresenter?.FindChildByName("AutocompletePlaceGrid");
            return new KeyValuePair<FrameworkElement, string>(item, item?.DataContext?.ToString());
        }

        /// <summary>
        /// Compares exact, case-sensitive strings against each item in order and stops at the first
        /// match.
        /// </summary>
        private bool IsAutocompleteText(string text)
        {
            var itemsCount = SearchPlacesAutocompleteItemsControl.Items.Count;
            for (var i = 0; i < itemsCount; i++)
            {
                if (GetAutocompleteItem(i).Value == text)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
