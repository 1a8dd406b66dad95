namespace Fenvato.Smartpoint.Calculator.Converters
{
    using System;
    using System.Globalization;
    using Fenvato.TravelData;

    /// <summary>
    /// Converts an air segment into a date change indicator.
    /// </summary>
    public class SegmentToDateChangeIndicatorConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Converts an air segment into a date change indicator.
        /// </summary>
        /// <param name="value">
        /// The pased air segment.
        /// </param>
        /// <param name="targetType">
        /// A parameter.
        /// </param>
        /// <param name="parameter">
        /// A parameter.
        /// </param>
        /// <param name="culture">
        /// A parameter.
        /// </param>
        /// <returns>
        /// The date change indicator.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value is AirSegment)
            {
                AirSegment segment = value as AirSegment;
                string daysAfterText = string.Empty;
                // Only the calendar dates are compared, so a flight leaving 23:30 on the 1st and
                // landing 00:15 on the 3rd gives 2 days, while one of 47 hours within the same
                // dates gives 0.
                DateTime arrivalDate = new DateTime(segment.EndDateTime.Year, segment.EndDateTime.Month, segment.EndDateTime.Day);
                DateTime departureDate = new DateTime(segment.StartDateTime.Year, segment.StartDateTime.Month, segment.StartDateTime.Day);
                TimeSpan difference = arrivalDate.Subtract(departureDate);
                // Differences outside -1 to 2 fall through and return the empty string, so no
                // indicator is shown for three or more days.
                switch (difference.Days)
                {
                    case -1:
                        daysAfterText = "-";
                        break;
                    case 0:
                        // A single space rather than empty keeps same-day rows aligned with the
                        // one-character markers of the other rows.
                        daysAfterText = " ";
                        break;
                    case 1:
                        daysAfterText = "+";
                        break;
                    case 2:
                        daysAfterText = "*";
                        break;
                    default:
                        break;
                }

                return daysAfterText;
            }

            // Null is returned for null or non-segment input; the empty string is reserved for a
            // segment whose day difference has no marker.
            return null;
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="value">
        /// A parameter.
        /// </param>
        /// <param name="targetType">
        /// A parameter.
        /// </param>
        /// <param name="parameter">
        /// A parameter.
        /// </param>
        /// <param name="culture">
        /// A parameter.
        /// </param>
        /// <returns>
        /// Nothing.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The indicator is display-only and cannot be turned back into a segment.
            throw new NotSupportedException();
        }
    }
}
