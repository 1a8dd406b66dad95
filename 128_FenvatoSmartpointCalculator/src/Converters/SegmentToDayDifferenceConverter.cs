namespace Fenvato.Smartpoint.Calculator.Converters
{
    using System;
    using System.Globalization;
    using Fenvato.TravelData;

    /// <summary>
    /// Converts an air segment into the difference in days between the segment's start and end datetimes.
    /// </summary>
    public class SegmentToDayDifferenceConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Converts an air segment into the difference in days between the segment and arrival datetimes.
        /// </summary>
        /// <param name="value">
        /// The air segment.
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
        /// The difference in days between the segment and arrival datetime.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value is AirSegment)
            {
                AirSegment segment = value as AirSegment;
                string daysAfterText = string.Empty;
                // Time of day is dropped, so only the change of calendar date counts; 22:00 on the
                // 5th to 06:00 on the 6th yields "+1".
                DateTime arrivalDate = new DateTime(segment.EndDateTime.Year, segment.EndDateTime.Month, segment.EndDateTime.Day);
                DateTime departureDate = new DateTime(segment.StartDateTime.Year, segment.StartDateTime.Month, segment.StartDateTime.Day);
                TimeSpan difference = arrivalDate.Subtract(departureDate);
                switch (difference.Days)
                {
                    case -1:
                        daysAfterText = "-1";
                        break;
                    case 0:
                        daysAfterText = "0";
                        break;
                    case 1:
                        daysAfterText = "+1";
                        break;
                    default:
                        // Every other difference, including 2 and any value below -1, is prefixed
                        // with an asterisk, so 2 days gives "*2" and -2 gives "*-2".
                        daysAfterText = string.Format("*{0}", difference.Days);
                        break;
                }

                return daysAfterText;
            }

            // Null is returned for null input or anything other than an AirSegment.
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
            // Only one-way binding is supported; binding back throws.
            throw new NotSupportedException();
        }
    }
}
