using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Fenvato.Smartpoint.Helpers.AreaSwitcher;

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
            panel.Children.Add(this.AreaButton("A", "S A", "WorkAreaAState"));
            panel.Children.Add(this.AreaButton("B", AreaHelper.WORK_AREA_B, "WorkAreaBState"));
            panel.Children.Add(this.AreaButton("C", AreaHelper.WORK_AREA_C, "WorkAreaCState"));
            panel.Children.Add(this.AreaButton("D", AreaHelper.WORK_AREA_D, "WorkAreaDState"));
            panel.Children.Add(this.AreaButton("E", AreaHelper.WORK_AREA_E, "WorkAreaEState"));
            ToggleButton sixth = this.AreaButton("F", AreaHelper.WORK_AREA_F, "WorkAreaFState");
            sixth.SetBinding(VisibilityProperty, new Binding("IsSixthWorkAreaVisible") { Converter = new BooleanToVisibilityConverter() });
            panel.Children.Add(sixth);
            this.Content = panel;
        }

        private ToggleButton AreaButton(string label, string area, string stateProperty)
        {
            var button = new ToggleButton { Content = label, Width = 24, Margin = new Thickness(1) };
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
