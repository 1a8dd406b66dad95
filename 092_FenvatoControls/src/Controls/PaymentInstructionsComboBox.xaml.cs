/*
 * A multi-select combo box whose items are MultiSelectComboBoxItem wrappers around
 * PaymentInstruction values, each toggled by a CheckBox. Checking adds the value to the bound
 * SelectedValues collection while it holds fewer than SelectMax entries, and unchecking removes
 * it. After each change, and on any CollectionChanged of that collection, UpdateSelection copies
 * membership back into every item's IsSelected and rebuilds SelectedValuesText. The collection is
 * subscribed to when SelectedValues is assigned, so edits made elsewhere also reach the items.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Fenvato.Controls.Extensions;
using Fenvato.Core.Domain;
using Fenvato.Controls.Models;
using Binding = System.Windows.Data.Binding;
using UserControl = System.Windows.Controls.UserControl;

namespace Fenvato.Controls.Controls
{
    /// <summary>
    /// Interaction logic for PaymentInstructionsComboBox.xaml
    /// </summary>
    public partial class PaymentInstructionsComboBox : ComboBox
    {
        public PaymentInstructionsComboBox()
        {
            InitializeComponent();
        }


        public static readonly DependencyProperty SelectedValuesProperty = DependencyProperty.Register(
            "SelectedValues", typeof(ObservableCollection<PaymentInstruction>), typeof(PaymentInstructionsComboBox),
            new FrameworkPropertyMetadata(null, OnSelectedItemsChanged));

        public ObservableCollection<PaymentInstruction> SelectedValues
        {
            get { return (ObservableCollection<PaymentInstruction>)GetValue(SelectedValuesProperty); }
            set { SetValue(SelectedValuesProperty, value); }
        }

        /// <summary>
        /// Holds the selected values joined with "; " through their ToString, so values A and B
        /// give "A; B". It is left unchanged while SelectedValues is null.
        /// </summary>
        public static readonly DependencyProperty SelectedValuesTextProperty =
            DependencyProperty.Register("SelectedValuesText", typeof(string),
                typeof(PaymentInstructionsComboBox), new PropertyMetadata(null));

        public string SelectedValuesText
        {
            get { return (string)GetValue(SelectedValuesTextProperty); }
            set { SetValue(SelectedValuesTextProperty, value); }
        }

        /// <summary>
        /// Upper bound on how many values checking can add. With the default of 0 nothing is ever
        /// added. With 2 already chosen, a third check is not added and UpdateSelection sets that
        /// item's IsSelected back to false.
        /// </summary>
        public static readonly DependencyProperty SelectMaxProperty =
            DependencyProperty.Register("SelectMax", typeof(int), typeof(PaymentInstructionsComboBox),
                new UIPropertyMetadata(0));

        public int SelectMax
        {
            get { return (int)GetValue(SelectMaxProperty); }
            set { SetValue(SelectMaxProperty, value); }
        }

        private void SelectedValuesOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            UpdateSelection();
        }

        /// <summary>
        /// Runs each time the property is assigned. A null new value leaves nothing subscribed.
        /// </summary>
        private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as PaymentInstructionsComboBox;
            if (control?.SelectedValues == null)
            {
                return;
            }
            control.SelectedValues.CollectionChanged += control.SelectedValuesOnCollectionChanged;
        }

        private void SetText()
        {
            if (SelectedValues != null)
            {
                SelectedValuesText = string.Join("; ", SelectedValues);
            }
        }

        /// <summary>
        /// UpdateSelection runs even when nothing was added, so a refused check is undone on the
        /// item.
        /// </summary>
        private void OnItemSelected(object sender, RoutedEventArgs e)
        {
            var paymentInstruction = (sender as CheckBox)?.DataContext is MultiSelectComboBoxItem ? ((MultiSelectComboBoxItem)(sender as CheckBox)?.DataContext)?.Value : null;
            if (paymentInstruction is PaymentInstruction)
            {
                var item = (PaymentInstruction)paymentInstruction;
                if (SelectedValues != null && SelectedValues.Count < SelectMax)
                {
                    SelectedValues.Add(item);
                }
            }

            UpdateSelection();
        }


        /// <summary>
        /// Removes only a value the collection already holds, so a duplicate uncheck is harmless.
        /// </summary>
        private void OnItemUnselected(object sender, RoutedEventArgs e)
        {
            var paymentInstruction = (sender as CheckBox)?.DataContext is MultiSelectComboBoxItem ? ((MultiSelectComboBoxItem)(sender as CheckBox)?.DataContext)?.Value : null;
            if (paymentInstruction != null && paymentInstruction is PaymentInstruction && SelectedValues?.Contains((PaymentInstruction)paymentInstruction) == true)
            {
                SelectedValues.Remove((PaymentInstruction)paymentInstruction);
            }

            UpdateSelection();
        }

        /// <summary>
        /// Syncs each item's IsSelected from SelectedValues, then rebuilds the text; a null
        /// SelectedValues leaves every item unselected.
        /// </summary>
        private void UpdateSelection()
        {
            foreach (var item in Items)
            {
                var jungle = item as MultiSelectComboBoxItem;
                // Items whose Value is not a PaymentInstruction keep their IsSelected untouched.
                if (jungle?.Value is PaymentInstruction)
                {
                    jungle.IsSelected = SelectedValues?.Contains((PaymentInstruction)jungle.Value) == true;
                }
            }

            SetText();
        }

        /// <summary>
        /// Moves the selection to the first item on open and runs a layout pass at once instead of
        /// waiting for the dispatcher.
        /// </summary>
        private void OnDropDownOpened(object sender, System.EventArgs e)
        {
            if (HasItems)
            {
                SelectedIndex = 0;
                this.UpdateLayout();
            }
        }

        /// <summary>
        /// Moves focus to the template part named ToggleButton, then resyncs the items and the
        /// text.
        /// </summary>
        private void OnDropDownClosed(object sender, System.EventArgs e)
        {
            (this.FindChildByName("ToggleButton") as UIElement)?.Focus();
            UpdateSelection();
        }

        /// <summary>
        /// Up and Down move keyboard focus to the previous or next element and scroll it into view
        /// after a layout pass. The key is not marked handled, so the ComboBox still receives it.
        /// </summary>
        private void OnPreviewItemKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                (Keyboard.FocusedElement as UIElement)?.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                this.UpdateLayout();

                (Keyboard.FocusedElement as FrameworkElement)?.BringIntoView();
                return;
            }

            if (e.Key == Key.Up)
            {
                (Keyboard.FocusedElement as UIElement)?.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
                this.UpdateLayout();

                (Keyboard.FocusedElement as FrameworkElement)?.BringIntoView();
                return;
            }
        }
    }
}
