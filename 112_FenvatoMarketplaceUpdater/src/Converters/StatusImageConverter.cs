/*
 * Maps an InstalledOperationStatus to a success or error icon. The image is loaded through a
 * component pack URI that names the Fenvato.Marketplace.Updater assembly, so it resolves even when
 * the binding lives in another assembly. ConvertBack hands the value back unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Fenvato.Marketplace.Updater.Converters
{
    public class StatusImageConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var status = (InstalledOperationStatus)value;
            var imageFile = string.Empty;
            switch (status)
            {
                case InstalledOperationStatus.Ok:
                    imageFile = "icons-16-success.png";
                    break;
                case InstalledOperationStatus.Error:
                    imageFile = "icons-16-error.png";
                    break;
            }

            // Only a value outside Ok and Error, for example (InstalledOperationStatus)5, reaches
            // this check, and null then leaves the image empty.
            if (string.IsNullOrEmpty(imageFile))
                return null;

            return new BitmapImage(new Uri(string.Format("pack://application:,,,/Fenvato.Marketplace.Updater;component/resources/{0}", imageFile)));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
