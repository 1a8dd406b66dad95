using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// The work areas of a terminal window (its SmartpointUserControl is the DataContext): one
    /// button for each area, checked for the current one and showing the area's state in its
    /// tooltip; a click changes to that area. The sixth area shows only where the host has one.
    /// </summary>
    public class AreaSwitcherControl : UserControl
    {
        public AreaSwitcherControl()
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(this.AreaButton("A", "WorkAreaAState"));
            panel.Children.Add(this.AreaButton("B", "WorkAreaBState"));
            panel.Children.Add(this.AreaButton("C", "WorkAreaCState"));
            panel.Children.Add(this.AreaButton("D", "WorkAreaDState"));
            panel.Children.Add(this.AreaButton("E", "WorkAreaEState"));
            ToggleButton sixth = this.AreaButton("F", "WorkAreaFState");
            sixth.SetBinding(VisibilityProperty, new Binding("IsSixthWorkAreaVisible") { Converter = new BooleanToVisibilityConverter() });
            panel.Children.Add(sixth);
            this.Content = panel;
        }

        /// <summary>
        /// A button for the area of this letter, the name the host gives it (the factory's change
        /// command is "S" and the letter).
        /// </summary>
        private ToggleButton AreaButton(string area, string stateProperty)
        {
            var button = new ToggleButton { Content = area, Width = 24, Margin = new Thickness(1) };
            button.SetBinding(ToolTipProperty, new Binding(stateProperty));
            button.SetBinding(ToggleButton.IsCheckedProperty, new Binding("CurrentWorkArea") { Mode = BindingMode.OneWay, Converter = new AreaIsCurrentConverter(area) });
            button.Click += (s, e) =>
            {
                var terminalControl = this.DataContext as SmartpointUserControl;
                if (terminalControl != null)
                {
                    terminalControl.UpdateWorkArea(area);
                }
            };
            return button;
        }

        private sealed class AreaIsCurrentConverter : IValueConverter
        {
            private readonly string area;

            internal AreaIsCurrentConverter(string area)
            {
                this.area = area;
            }

            public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return this.area.Equals(value as string);
            }

            public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return Binding.DoNothing;
            }
        }
    }
}
