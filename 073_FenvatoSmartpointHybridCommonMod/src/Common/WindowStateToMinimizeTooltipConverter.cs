/*
 * Picks the tooltip for a minimize/restore window button from the window state bound as the first
 * value of a multi-binding.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interop;
using Fenvato.Smartpoint.HybridCommonModule.Properties;

namespace Fenvato.Smartpoint.HybridCommonModule.Common
{
    public class WindowStateToMinimizeTooltipConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A first value that is not a WindowState returns UnsetValue, so the binding uses its
            // fallback.
            if (values[0] is WindowState state)
            {
                switch (state)
                {
                    case WindowState.Normal:
                        return Resource.MinimizeToolTip;
                    // Only a minimized window offers Restore; Normal and Maximized offer Minimize.
                    case WindowState.Minimized:
                        return Resource.RestoreToolTip;
                    case WindowState.Maximized:
                        return Resource.MinimizeToolTip;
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
