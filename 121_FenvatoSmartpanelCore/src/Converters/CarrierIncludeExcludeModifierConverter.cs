/*
 * Strips the carrier modifier for display and puts it back on save when the edited text still
 * equals the stripped form. ConvertBack relies on the value Convert last saw, so Convert must run
 * first.
 */
namespace Fenvato.Smartpanel.Core.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    using Fenvato.Smartpanel.Core.Helpers;

    public class CarrierIncludeExcludeModifierConverter : IValueConverter
    {
        private string originalCarrierValue;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The most recent value shown is kept so that ConvertBack restores the current record's modifier.
            this.originalCarrierValue = (string)value;

            var carrierValue = (string)value;
            if(!String.IsNullOrEmpty(carrierValue))
            {
                carrierValue = CommonHelper.RemoveCarrierModifier(carrierValue);
            }

            return carrierValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var carrierValue = (string)value;
            // Only unchanged text gets the original modifier back; edited, empty or null text is
            // returned as typed, without a modifier.
            if(!string.IsNullOrEmpty(carrierValue) && !string.IsNullOrEmpty(this.originalCarrierValue) && CommonHelper.RemoveCarrierModifier(this.originalCarrierValue).Equals(carrierValue))
                carrierValue = this.originalCarrierValue;

            return carrierValue;
        }
    }
}
