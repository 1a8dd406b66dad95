using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

namespace Fenvato.Controls.Converters
{
    /// <summary>
    /// Gives the colour of a rate rule's name: the rules that cost the traveller money when not
    /// kept (cancellation, deposit, guarantee, penalty, non-refundable) stand out in red, the
    /// others keep the usual text colour. The first value is the rule's name.
    /// </summary>
    public class RateRulesColorConverter : IMultiValueConverter
    {
        private static readonly string[] AttentionWords = { "CANCEL", "DEPOSIT", "GUARANTEE", "PENALTY", "NON-REFUNDABLE", "NONREFUNDABLE" };

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string name = values?.FirstOrDefault() as string;
            bool needsAttention = !string.IsNullOrEmpty(name)
                                  && AttentionWords.Any(word => name.ToUpperInvariant().Contains(word));
            return needsAttention ? Brushes.Red : Brushes.Black;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
