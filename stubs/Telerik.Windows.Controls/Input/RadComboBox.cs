// Stand-in for Telerik UI for WPF (Input): RadComboBox, RadWatermarkTextBox and RadDateTimePicker.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    /// <summary>A combo box; the WPF ComboBox does the work.</summary>
    public class RadComboBox : ComboBox
    {
    }

    /// <summary>A text box; the WPF TextBox does the work.</summary>
    public class RadWatermarkTextBox : TextBox
    {
    }

    /// <summary>
    /// A date picker with the picked date as <see cref="SelectedValue"/> (a time of day already in
    /// it is kept when another day is picked), raising <see cref="DropDownClosed"/> when its
    /// calendar closes.
    /// </summary>
    public class RadDateTimePicker : DatePicker
    {
        public static readonly DependencyProperty SelectedValueProperty =
            DependencyProperty.Register(nameof(SelectedValue), typeof(DateTime?), typeof(RadDateTimePicker),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedValueChanged));

        private bool syncing;

        public RadDateTimePicker()
        {
            SelectedDateChanged += (s, e) =>
            {
                if (syncing)
                {
                    return;
                }
                var time = SelectedValue?.TimeOfDay ?? TimeSpan.Zero;
                Sync(() => SelectedValue = SelectedDate?.Date + time);
            };
        }

        public event RoutedEventHandler DropDownClosed;

        public DateTime? SelectedValue
        {
            get { return (DateTime?)GetValue(SelectedValueProperty); }
            set { SetValue(SelectedValueProperty, value); }
        }

        protected override void OnCalendarClosed(RoutedEventArgs e)
        {
            base.OnCalendarClosed(e);
            DropDownClosed?.Invoke(this, e);
        }

        private static void OnSelectedValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (RadDateTimePicker)d;
            if (!picker.syncing)
            {
                picker.Sync(() => picker.SelectedDate = ((DateTime?)e.NewValue)?.Date);
            }
        }

        private void Sync(Action action)
        {
            syncing = true;
            try
            {
                action();
            }
            finally
            {
                syncing = false;
            }
        }
    }
}
