using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace Fenvato.Marketplace.Updater.Converters
{
    /// <summary>
    /// Converter from an administrator rights boolean to a UAC icon.
    /// </summary>
    public class AdminRightsToUacIconConverter : IValueConverter
    {
        /// <summary>
        /// Converts an administrator rights boolean to a UAC icon.
        /// </summary>
        /// <param name="value">a <see cref="System.Boolean"/></param>
        /// <param name="targetType">the target type.</param>
        /// <param name="parameter">any parameter.</param>
        /// <param name="culture">a culture.</param>
        /// <returns>the UAC shield icon, or null when no elevation is necessary.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Vista Or later only
            if (Environment.OSVersion.Platform != PlatformID.Win32NT || Environment.OSVersion.Version.Major < 6)
            {
                // The stock shield icon API exists only on Windows NT 6.0 and later; older systems
                // get no icon.
                return null;
            }

            // Throws if the bound value is not a boolean, including null.
            if (!(bool)value)
            {
                return null;
            }

            NativeMethods.SHSTOCKICONINFO stockIconInfo = new NativeMethods.SHSTOCKICONINFO();
            // cbSize must hold the struct size before the call, or SHGetStockIconInfo rejects the
            // request.
            stockIconInfo.cbSize = (uint)Marshal.SizeOf(stockIconInfo);
            NativeMethods.SHGetStockIconInfo(NativeMethods.SHSTOCKICONID.SIID_SHIELD, NativeMethods.SHGSI.SHGSI_ICON | NativeMethods.SHGSI.SHGSI_SMALLICON, ref stockIconInfo);
            // The icon handle from SHGetStockIconInfo is not released here.
            return Imaging.CreateBitmapSourceFromHIcon(stockIconInfo.hIcon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }

        /// <summary>
        /// Returns the value unchanged.
        /// </summary>
        /// <param name="value">the value.</param>
        /// <param name="targetType">not used.</param>
        /// <param name="parameter">not used.</param>
        /// <param name="culture">not used.</param>
        /// <returns>the same value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
