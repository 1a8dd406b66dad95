/*
 * Picks the tooltip for a maximize/restore window button from the window state bound as the first
 * value of a multi-binding.
 */
namespace Fenvato.Smartpoint.HybridCommonModule.Common
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using Fenvato.Smartpoint.HybridCommonModule.Properties;

    public class WindowStateToMazimizeTooltipConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the first value is read; if it is not a WindowState, UnsetValue makes the
            // binding use its fallback.
            if (values[0] is WindowState state)
            {
                switch (state)
                {
                    // Normal and Minimized both offer Maximize; only Maximized offers Restore.
                    case WindowState.Normal:
                        return Resource.MaximizeToolTip;
                    case WindowState.Minimized:
                        return Resource.MaximizeToolTip;
                    case WindowState.Maximized:
                        return Resource.RestoreToolTip;
                }
            }
            return DependencyProperty.UnsetValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // ConvertBack throws, so the binding must be one-way.
            throw new NotSupportedException();
        }
    }
}
